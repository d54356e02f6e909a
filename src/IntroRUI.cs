/*
 * Shows tutorial text panels for the introduction level in response to UI events. Start registers
 * this component with EventManager, which then passes events to HandleEvent. Only UIEvent messages
 * matching one of six exact strings are acted on, and each string maps to one method. Each method
 * makes a new copy of the TextDisplay prefab through UIManager, places it at a fixed point, fills
 * in its title and body text and attaches a Fade with its own Delay and FadeDuration. Nothing is
 * kept between calls, so a repeated message stacks another panel on top of the last.
 */
using UnityEngine;
using UnityEngine.UI;

public class IntroRUI : MonoBehaviour, IEventReceiver {

	/// <summary>
	/// Prefab copied for every message; it needs at least two active Text components beneath it,
	/// where the first is used as the title and the second as the body.
	/// </summary>
	public Image TextDisplay;

	// Use this for initialization
	public void Start() {
		// Registration happens in Start, so this component only handles events passed to it after
		// that point.
		EventManager.instance.Register (this);
	}
	
	public void HandleEvent (AbstractEvent e){
		// The as-cast gives null for any other event type, which is then ignored; messages are
		// compared exactly, so a string that differs in case or spelling, or is not listed, does
		// nothing.
		UIEvent uie = e as UIEvent;
		if(uie!=null) {
			if(uie.message == "first") {
				IntroductionUI();
			} else if(uie.message == "jump"){
				JumpUI();
			} else if(uie.message == "checkpoint"){
				CheckpointUI();
			} else if(uie.message == "round"){
				RoundSurfUI();
			} else if(uie.message == "sword"){
				SwordUI();
			} else if(uie.message == "final"){
				FinalUI();
			}
		}
	}

	void IntroductionUI() {
		Image NewTD = UIManager.instance.InstantiateImagePrefab (TextDisplay);
		// The fixed point (200, 300, 0) is passed with the parent's local scale to
		// TransformPosition; because this reads rectTransform.parent, the new instance must
		// already have a parent or this line throws.
		NewTD.rectTransform.position = UIManager.instance.TransformPosition(new Vector3 (200f, 300f, 0f),NewTD.rectTransform.parent.localScale);
		// GetComponentsInChildren returns active Text components in hierarchy order, so index 0 is
		// the title and index 1 the body; a prefab with fewer than two throws
		// IndexOutOfRangeException.
		Text[] theText = NewTD.GetComponentsInChildren<Text>();
		theText[0].text = "Introduction";
		theText[1].text = "As your crippling headache begins to subside, you start taking in your surroundings. " +
						  "What's left of the planet seems to be in pieces. There's also a bunch of weird creatures around, and they don't look too friendly!";

        //Makes the Text Display Disappear from the screen after 10 seconds
		NewTD.gameObject.AddComponent<Fade>();
		// The Fade that was just added is fetched so its timing can be set: Delay 10 and
		// FadeDuration 4 for this longer opening text.
		Fade f = NewTD.gameObject.GetComponent<Fade>();
		f.FadeDuration = 4f;
		f.Delay = 10f;
	}

	void JumpUI() {
		Image NewTD = UIManager.instance.InstantiateImagePrefab (TextDisplay);
		NewTD.rectTransform.position = UIManager.instance.TransformPosition(new Vector3 (200f, 300f, 0f),NewTD.rectTransform.parent.localScale);
		Text[] theText = NewTD.GetComponentsInChildren<Text>();
		// The title stays Introduction for every hint in this class; only the body text and the
		// timing differ between methods.
		theText[0].text = "Introduction";
		theText[1].text = "Careful! You have no way of fighting the monster. Use the A Button to jump up ahead!";
		
        //Makes the Text Display Disappear from the screen after 5 seconds
		NewTD.gameObject.AddComponent<Fade>();
		Fade f = NewTD.gameObject.GetComponent<Fade>();
		f.FadeDuration = 4f;
		f.Delay = 5f;
	}

	void CheckpointUI() {
		Image NewTD = UIManager.instance.InstantiateImagePrefab (TextDisplay);
		NewTD.rectTransform.position = UIManager.instance.TransformPosition(new Vector3 (200f, 300f, 0f),NewTD.rectTransform.parent.localScale);
		Text[] theText = NewTD.GetComponentsInChildren<Text>();
		theText[0].text = "Introduction";
		theText[1].text = "This is a checkpoint. Once it's green, any time you die, you will return to this point.";
		
        //Makes the Text Display Disappear from the screen after 5 seconds
		NewTD.gameObject.AddComponent<Fade>();
		Fade f = NewTD.gameObject.GetComponent<Fade>();
		f.FadeDuration = 4f;
		f.Delay = 5f;
	}

	void RoundSurfUI() {
		Image NewTD = UIManager.instance.InstantiateImagePrefab (TextDisplay);
		NewTD.rectTransform.position = UIManager.instance.TransformPosition(new Vector3 (200f, 300f, 0f),NewTD.rectTransform.parent.localScale);
		Text[] theText = NewTD.GetComponentsInChildren<Text>();
		theText[0].text = "Introduction";
		theText[1].text = "You can walk around rounded surfaces. Try it on the blue surface ahead!";
		
        //Makes the Text Display Disappear from the screen after 5 seconds
		NewTD.gameObject.AddComponent<Fade>();
		Fade f = NewTD.gameObject.GetComponent<Fade>();
		// RoundSurfUI, SwordUI and FinalUI use a FadeDuration of 5 instead of 4, and SwordUI and
		// FinalUI also raise Delay to 10.
		f.FadeDuration = 5f;
		f.Delay = 5f;
	}

	void SwordUI() {
		Image NewTD = UIManager.instance.InstantiateImagePrefab (TextDisplay);
		NewTD.rectTransform.position = UIManager.instance.TransformPosition(new Vector3 (200f, 300f, 0f),NewTD.rectTransform.parent.localScale);
		Text[] theText = NewTD.GetComponentsInChildren<Text>();
		theText[0].text = "Introduction";
		theText[1].text = "What's that light shining on ahead? Is that a sword?";
		
        //Makes the Text Display Disappear from the screen after 10 seconds
		NewTD.gameObject.AddComponent<Fade>();
		Fade f = NewTD.gameObject.GetComponent<Fade>();
		f.FadeDuration = 5f;
		f.Delay = 10f;
	}

	void FinalUI() {
		Image NewTD = UIManager.instance.InstantiateImagePrefab (TextDisplay);
		NewTD.rectTransform.position = UIManager.instance.TransformPosition(new Vector3 (200f, 300f, 0f),NewTD.rectTransform.parent.localScale);
		Text[] theText = NewTD.GetComponentsInChildren<Text>();
		theText[0].text = "Introduction";
		theText[1].text = "Those platforms don't look stable. Try not to stay on them for long.";

		//Makes the Text Display Disappear from the screen after 10 seconds
		NewTD.gameObject.AddComponent<Fade>();
		Fade f = NewTD.gameObject.GetComponent<Fade>();
		f.FadeDuration = 5f;
		f.Delay = 10f;
	}
}
