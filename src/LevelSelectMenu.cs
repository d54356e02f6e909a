using UnityEngine;

/// <summary>
/// Keyboard and gamepad navigation over the UINavigationNode chain; root and rootElement must be
/// set before the first Update.
/// </summary>
public class LevelSelectMenu : MonoBehaviour {
	/// <summary>
	/// The current root node of the UINavigationTree.
	/// </summary>
	public UINavigationNode root;
	/// <summary>
	/// The current element of the root node.
	/// </summary>
	public GameObject rootElement;
	/// <summary>
	/// The number of frames since a button was last pressed.
	/// </summary>
	private int frame;
	
	/// <summary>
	/// Every update, GamePadUpdate() is called and if the Jump button is pressed, it loads the currently
	/// highlighed level.
	/// </summary>
	public void Update() {
		// Movement is processed before the confirm check, so a move and a confirm in the same
		// frame load the newly selected level.
		GamePadUpdate();
        //if the Jump button or enter key is pressed
        if (Input.GetButtonDown(Controls.Jump) || Input.GetKeyDown(KeyCode.Return)) {
            //Calls the Level Select and loads the level
            LevelSelect.instance.LoadLevel(rootElement.GetComponent<TriggerLevel>().Index);
        }
	}
	
	/// <summary>
	/// Calls the events that are to be called every frame and deals with the transversal of the UINavigationTree.
	/// </summary>
	private void GamePadUpdate() {
        //The level select only moves once per 10 frames
		if (frame < 10) { 
			// The counter caps at 10, so after a pause the next input moves immediately; after a
			// move there are 10 frames of input lockout.
			frame++;
        }
        //If the auxillary emthods return true, than play the effect of transversing another level.
        //Else call the auxillary methods.
        //Then reset the frame counter
        if(frame == 10) {
            //Check for Up, Down, Left and Right Pushes
            if(Mathf.RoundToInt(Input.GetAxisRaw(Controls.Vertical)) == -1 && root.Down != null && root.DownElement.GetComponent<TriggerLevel>().Index <= PlayerPrefs.GetInt("FurthestLevel")) {
				rootElement.GetComponent<ParticleSystem>().enableEmission = false;
				rootElement = root.DownElement;
				root = root.Down;
				rootElement.GetComponent<ParticleSystem>().enableEmission = true;
                frame = 0;
            } else if(Mathf.RoundToInt(Input.GetAxisRaw(Controls.Vertical)) == 1 && root.Up != null  && root.UpElement.GetComponent<TriggerLevel>().Index <= PlayerPrefs.GetInt("FurthestLevel")) {
				rootElement.GetComponent<ParticleSystem>().enableEmission = false;
                rootElement = root.UpElement;
				root = root.Up;
                rootElement.GetComponent<ParticleSystem>().enableEmission = true;
                frame = 0;
            } else if(Mathf.RoundToInt(Input.GetAxisRaw(Controls.Horizontal)) == 1 && root.Right != null && root.RightElement.GetComponent<TriggerLevel>().Index <= PlayerPrefs.GetInt("FurthestLevel")) {
                rootElement.GetComponent<ParticleSystem>().enableEmission = false;
				rootElement = root.RightElement;
                root = root.Right;
                rootElement.GetComponent<ParticleSystem>().enableEmission = true;
                frame = 0;
            } else if(Mathf.RoundToInt(Input.GetAxisRaw(Controls.Horizontal)) == -1 && root.Left != null && root.LeftElement.GetComponent<TriggerLevel>().Index <= PlayerPrefs.GetInt("FurthestLevel")) {
                rootElement.GetComponent<ParticleSystem>().enableEmission = false;
				rootElement = root.LeftElement;
                root = root.Left;
                rootElement.GetComponent<ParticleSystem>().enableEmission = true;
				frame = 0;
            }
        }
    }
}
