/*
 * Shows hint panels for Level K1 when matching UIEvents arrive. Start registers this component
 * with EventManager, and HandleEvent sends each of five exact message strings to its own method
 * while ignoring everything else. Every method follows the same steps: it copies TextDisplay
 * through UIManager, places the copy at a fixed point scaled by its parent, writes the title Level
 * K1 and a body hint into the first two Text children, then adds a Fade and sets its Delay and
 * FadeDuration. Each event creates a new panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelK1UI : MonoBehaviour, IEventReceiver {
	
	/// <summary>
	/// Prefab copied for each hint; it needs at least two active Text components beneath it, with
	/// the title first.
	/// </summary>
	public Image TextDisplay;
	
	// Use this for initialization
	public void Start() {
		EventManager.instance.Register (this);
	}
	
	public void HandleEvent (AbstractEvent e){
		UIEvent uie = e as UIEvent;
		if(uie!=null) {
			// The as-cast above makes this skip events that are not UIEvents; messages must match
			// exactly, including case.
			if(uie.message == "gate") {
				GateHintUI();
			} else if(uie.message == "arena"){
				ArenaHintUI();
			} else if(uie.message == "planets"){
				PlanetHintUI();
			} else if(uie.message == "breakable"){
				BreakablePuzzleUI();
			} else if(uie.message == "deesh"){
				// The message deesh is routed to PlatformsUI; the string must match the sender's
				// exactly or no panel appears.
				PlatformsUI();
			}
		}
	}
	
	void GateHintUI() {
		Image NewTD = UIManager.instance.InstantiateImagePrefab (TextDisplay);
		// The fixed point (200, 300, 0) and the parent's local scale go to TransformPosition, so
		// the copied panel must already have a parent.
		NewTD.rectTransform.position = UIManager.instance.TransformPosition(new Vector3 (200f, 300f, 0f),NewTD.rectTransform.parent.localScale);
		// Text components come back in hierarchy order: index 0 is the title and index 1 the body.
		Text[] theText = NewTD.GetComponentsInChildren<Text>();
		theText[0].text = "Level K1";
		theText[1].text = "There's a gate blocking the way ahead! I wonder if there's a switch near by to open it?";
		
		//Makes the Text Display Disappear from the screen after 5 seconds
		NewTD.gameObject.AddComponent<Fade>();
		// The Fade just added is fetched so that its Delay of 5 and FadeDuration of 4 can be set.
		Fade f = NewTD.gameObject.GetComponent<Fade>();
		f.FadeDuration = 4f;
		f.Delay = 5f;
	}
	
	void ArenaHintUI() {
		Image NewTD = UIManager.instance.InstantiateImagePrefab (TextDisplay);
		NewTD.rectTransform.position = UIManager.instance.TransformPosition(new Vector3 (200f, 300f, 0f),NewTD.rectTransform.parent.localScale);
		Text[] theText = NewTD.GetComponentsInChildren<Text>();
		theText[0].text = "Level K1";
		theText[1].text = "The platforms ahead will fall after a short duration, be careful!";
		
		//Makes the Text Display Disappear from the screen after 5 seconds
		NewTD.gameObject.AddComponent<Fade>();
		Fade f = NewTD.gameObject.GetComponent<Fade>();
		f.FadeDuration = 4f;
		f.Delay = 5f;
	}
	
	void PlanetHintUI() {
		Image NewTD = UIManager.instance.InstantiateImagePrefab (TextDisplay);
		NewTD.rectTransform.position = UIManager.instance.TransformPosition(new Vector3 (200f, 300f, 0f),NewTD.rectTransform.parent.localScale);
		Text[] theText = NewTD.GetComponentsInChildren<Text>();
		theText[0].text = "Level K1";
		theText[1].text = "Explore the planets. You can jump between them if you get close enough. There's 3 switches that unlock the way to the next area.";
		
		//Makes the Text Display Disappear from the screen after 5 seconds
		NewTD.gameObject.AddComponent<Fade>();
		Fade f = NewTD.gameObject.GetComponent<Fade>();
		f.FadeDuration = 4f;
		f.Delay = 5f;
	}
	
	void BreakablePuzzleUI() {
		Image NewTD = UIManager.instance.InstantiateImagePrefab (TextDisplay);
		NewTD.rectTransform.position = UIManager.instance.TransformPosition(new Vector3 (200f, 300f, 0f),NewTD.rectTransform.parent.localScale);
		Text[] theText = NewTD.GetComponentsInChildren<Text>();
		theText[0].text = "Level K1";
		theText[1].text = "Looks like your attack might destroy those awkwardly place walls. I wonder what's underneath?";
		
		//Makes the Text Display Disappear from the screen after 5 seconds
		NewTD.gameObject.AddComponent<Fade>();
		Fade f = NewTD.gameObject.GetComponent<Fade>();
		// BreakablePuzzleUI and PlatformsUI use a FadeDuration of 5, and PlatformsUI also raises
		// Delay to 10 for its longer text.
		f.FadeDuration = 5f;
		f.Delay = 5f;
	}

	void PlatformsUI() {
		Image NewTD = UIManager.instance.InstantiateImagePrefab (TextDisplay);
		NewTD.rectTransform.position = UIManager.instance.TransformPosition(new Vector3 (200f, 300f, 0f),NewTD.rectTransform.parent.localScale);
		Text[] theText = NewTD.GetComponentsInChildren<Text>();
		theText[0].text = "Level K1";
		theText[1].text = "To the left and right side of this area are some challenges. You're welcome to try them, but maybe use the yellow spring pad ahead to reach the checkpoint before you try!";
		
		//Makes the Text Display Disappear from the screen after 10 seconds
		NewTD.gameObject.AddComponent<Fade>();
		Fade f = NewTD.gameObject.GetComponent<Fade>();
		f.FadeDuration = 5f;
		f.Delay = 10f;
	}
}
