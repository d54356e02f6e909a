/*
 * Shows the Wolfe-1 light puzzle panels and controls the puzzle's slider in response to UIEvents.
 * Start registers this component with EventManager and hands the slider to UIManager. A
 * LightPuzzleStart message shows the opening panel and then activates the slider, while
 * LightPuzzleComplete shows the closing panel and leaves the slider as it is.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelW1UI : MonoBehaviour, IEventReceiver {

	public Image TextDisplay;
    /// <summary>
    /// The slider is passed to UIManager at Start, and this class only sets it active, when
    /// LightPuzzleStart arrives.
    /// </summary>
    public Slider slider;

	// Use this for initialization
	public void Start() {
		EventManager.instance.Register (this);
        UIManager.instance.AddSlider(slider);
	}
	
	public void HandleEvent (AbstractEvent e){
		UIEvent uie = e as UIEvent;
		if(uie!=null) {
			if(uie.message == "LightPuzzleStart") {
                LightPuzzleStart();
                // The slider is activated after the panel is built, and again on every repeat of
                // this message.
                slider.gameObject.SetActive(true);
			} else if(uie.message == "LightPuzzleComplete"){
				LightPuzzleComplete();
			} 
		}
	}
	
	void LightPuzzleStart() {
		Image NewTD = UIManager.instance.InstantiateImagePrefab (TextDisplay);
		NewTD.rectTransform.position = UIManager.instance.TransformPosition(new Vector3 (200f, 300f, 0f),NewTD.rectTransform.parent.localScale);
		Text[] theText = NewTD.GetComponentsInChildren<Text>();
		theText[0].text = "Wolfe-1";
		theText[1].text = "You have found a Light Puzzle! You will need to step on the platform that has the light over it many times in order to open the gates to continue!";
		
		//Makes the Text Display Disappear from the screen after 10 seconds
		NewTD.gameObject.AddComponent<Fade>();
		Fade f = NewTD.gameObject.GetComponent<Fade>();
		// Both panels in this class use Delay 10 and FadeDuration 15.
		f.FadeDuration = 15f;
		f.Delay = 10f;
	}
	
	void LightPuzzleComplete() {
		Image NewTD = UIManager.instance.InstantiateImagePrefab (TextDisplay);
		NewTD.rectTransform.position = UIManager.instance.TransformPosition(new Vector3 (200f, 300f, 0f),NewTD.rectTransform.parent.localScale);
		Text[] theText = NewTD.GetComponentsInChildren<Text>();
		theText[0].text = "Wolfe-1";
		theText[1].text = "You have completed the Light Puzzle, continue through the gates!";
		
		//Makes the Text Display Disappear from the screen after 10 seconds
		NewTD.gameObject.AddComponent<Fade>();
		Fade f = NewTD.gameObject.GetComponent<Fade>();
		f.FadeDuration = 15f;
		f.Delay = 10f;
	}
}
