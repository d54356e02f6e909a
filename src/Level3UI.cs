/*
 * Shows Level 3 hint panels when UIEvents arrive from EventManager, after Start has registered
 * this component. HandleEvent maps four exact message strings to one method each and ignores all
 * other events. Each method copies TextDisplay through UIManager, places it at the same fixed
 * point, writes the title Level 3 and a body hint, and adds a Fade whose Delay and FadeDuration it
 * sets.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level3UI : MonoBehaviour, IEventReceiver {
	
	/// <summary>
	/// Prefab copied once per hint; it must hold at least two active Text children, with the title
	/// first and the body second.
	/// </summary>
	public Image TextDisplay;
	
	// Use this for initialization
	public void Start() {
		EventManager.instance.Register (this);
	}
	
	public void HandleEvent (AbstractEvent e){
		UIEvent uie = e as UIEvent;
		if(uie!=null) {
			// Message strings are matched exactly; any other message, or an event that is not a
			// UIEvent, falls through with no effect.
			if(uie.message == "gate") {
				GateHintUI();
			} else if(uie.message == "mplat"){
				MovingPlatformUI();
			} else if(uie.message == "warning"){
				WarningUI();
			} else if(uie.message == "endplat"){
				EndofPlatUI();
			}
		}
	}
	
	void GateHintUI() {
		Image NewTD = UIManager.instance.InstantiateImagePrefab (TextDisplay);
		// The new instance must have rectTransform.parent set, because its local scale is passed
		// to TransformPosition together with the fixed point (200, 300, 0).
		NewTD.rectTransform.position = UIManager.instance.TransformPosition(new Vector3 (200f, 300f, 0f),NewTD.rectTransform.parent.localScale);
		// Index 0 receives the title and index 1 the body, so fewer than two Text components here
		// throws.
		Text[] theText = NewTD.GetComponentsInChildren<Text>();
		theText[0].text = "Level 3";
		theText[1].text = "Quick! Throw your sword on the purple switch over to the right to open the gate! You can't complete the level without the moving platform!";
		
		//Makes the Text Display Disappear from the screen after 5 seconds
		NewTD.gameObject.AddComponent<Fade>();
		// The Fade is fetched right after it is added so that Delay 5 and FadeDuration 4 can be
		// set on it.
		Fade f = NewTD.gameObject.GetComponent<Fade>();
		f.FadeDuration = 4f;
		f.Delay = 5f;
	}
	
	void MovingPlatformUI() {
		Image NewTD = UIManager.instance.InstantiateImagePrefab (TextDisplay);
		NewTD.rectTransform.position = UIManager.instance.TransformPosition(new Vector3 (200f, 300f, 0f),NewTD.rectTransform.parent.localScale);
		Text[] theText = NewTD.GetComponentsInChildren<Text>();
		theText[0].text = "Level 3";
		theText[1].text = "The platform ahead will start moving once you set foot on it. Stay with the platform in order to complete the level!";
		
		//Makes the Text Display Disappear from the screen after 5 seconds
		NewTD.gameObject.AddComponent<Fade>();
		Fade f = NewTD.gameObject.GetComponent<Fade>();
		f.FadeDuration = 4f;
		f.Delay = 5f;
	}
	
	void WarningUI() {
		Image NewTD = UIManager.instance.InstantiateImagePrefab (TextDisplay);
		NewTD.rectTransform.position = UIManager.instance.TransformPosition(new Vector3 (200f, 300f, 0f),NewTD.rectTransform.parent.localScale);
		Text[] theText = NewTD.GetComponentsInChildren<Text>();
		theText[0].text = "Level 3";
		theText[1].text = "Quickly get through the next area to make it back to the moving platform!";
		
		//Makes the Text Display Disappear from the screen after 5 seconds
		NewTD.gameObject.AddComponent<Fade>();
		Fade f = NewTD.gameObject.GetComponent<Fade>();
		f.FadeDuration = 4f;
		f.Delay = 5f;
	}
	
	void EndofPlatUI() {
		Image NewTD = UIManager.instance.InstantiateImagePrefab (TextDisplay);
		NewTD.rectTransform.position = UIManager.instance.TransformPosition(new Vector3 (200f, 300f, 0f),NewTD.rectTransform.parent.localScale);
		Text[] theText = NewTD.GetComponentsInChildren<Text>();
		theText[0].text = "Level 3";
		theText[1].text = "Jump to the platform to the right! You are done with the moving platform section. Jump on the yellow piece for a boost to the next platform!";
		
		//Makes the Text Display Disappear from the screen after 5 seconds
		NewTD.gameObject.AddComponent<Fade>();
		Fade f = NewTD.gameObject.GetComponent<Fade>();
		// EndofPlatUI is the only method in this class that uses a FadeDuration of 5.
		f.FadeDuration = 5f;
		f.Delay = 5f;
	}
}
