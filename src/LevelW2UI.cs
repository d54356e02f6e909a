/*
 * Shows the Level W2 panels: a welcome panel shortly after the scene starts, and a second panel
 * when a playerWon UIEvent arrives. Both copy TextDisplay through UIManager, place it at a fixed
 * point, fill in the title and body text and add a Fade with Delay 5 and FadeDuration 10.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelW2UI : MonoBehaviour, IEventReceiver {
	
	public Image TextDisplay;
	
	// Use this for initialization
	public void Start() {
		EventManager.instance.Register (this);
		// Invoke with a 0.001 second delay runs CreateWelcomeText on a later frame instead of
		// inside Start; the method name string must match exactly or no welcome panel appears.
		Invoke ("CreateWelcomeText", 0.001f);
	}
	
	public void HandleEvent (AbstractEvent e){
		UIEvent uie = e as UIEvent;
		if(uie!=null) {
			// Only playerWon is handled; every other message and every event that is not a UIEvent
			// is ignored.
			if(uie.message == "playerWon") {
				ShowBreakableTerrainText();
			} 
		}
	}
	
	void CreateWelcomeText() {
		Image NewTD = UIManager.instance.InstantiateImagePrefab (TextDisplay);
		NewTD.rectTransform.position = UIManager.instance.TransformPosition(new Vector3 (200f, 300f, 0f),NewTD.rectTransform.parent.localScale);
		Text[] theText = NewTD.GetComponentsInChildren<Text>();
		theText[0].text = "Level W2";
		theText[1].text = "There is a castle ahead, I wonder what could be inside? The Ryft Monster seems to be leaving more and more enemies behind recently...";
		
		//Makes the Text Display Disappear from the screen after 5 seconds
		NewTD.gameObject.AddComponent<Fade>();
		Fade f = NewTD.gameObject.GetComponent<Fade>();
		f.FadeDuration = 10f;
		f.Delay = 5f;
	}

    void ShowBreakableTerrainText() {
        Image NewTD = UIManager.instance.InstantiateImagePrefab(TextDisplay);
        NewTD.rectTransform.position = UIManager.instance.TransformPosition(new Vector3(200f, 300f, 0f), NewTD.rectTransform.parent.localScale);
        Text[] theText = NewTD.GetComponentsInChildren<Text>();
        theText[0].text = "Level W2";
        theText[1].text = "I've finally eliminated all those waves of Ryft Monsters! The castle still shows no signs of opening up though. The back castle wall seems like it could be broken!";

        //Makes the Text Display Disappear from the screen after 5 seconds
        NewTD.gameObject.AddComponent<Fade>();
        Fade f = NewTD.gameObject.GetComponent<Fade>();
        f.FadeDuration = 10f;
        f.Delay = 5f;
    }
}
