/*
 * Toggles a pause menu when Start or Escape is pressed. Pausing unlocks the cursor, builds the
 * menu through UIManager, saves the time scale and sets it to zero. Resuming destroys that menu
 * and restores the saved scale. The menu's Exit button restores time, clears the checkpoint index
 * and loads the level select scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMenuController : MonoBehaviour {

    public Image DisplayMenu;
    public Button DisplayButton;

    Image pauseMenu;

    /// <summary>
    /// Scale in effect before pausing, so resume or exit returns to it rather than to a fixed 1.
    /// </summary>
    float oldTimescale;
    bool isPaused;

	// Use this for initialization
	void Start () {
        isPaused = false;
    }

    // Update is called once per frame
    void Update () {
        if (Input.GetButtonDown(Controls.Start) || Input.GetKeyDown(KeyCode.Escape)) {

            if (!isPaused) {
                Screen.lockCursor = false;

                CreatePauseMenu();

                oldTimescale = Time.timeScale;
                Time.timeScale = 0;
                isPaused = true;
            }
            else {
                Screen.lockCursor = true;

                // pauseMenu was set by CreatePauseMenu on the last pause, so this removes that
                // menu together with its child button.
                Destroy(pauseMenu.gameObject);

                Time.timeScale = oldTimescale;
                isPaused = false;
            }
        }
    }

    private void CreatePauseMenu() {
        Image mimg = UIManager.instance.InstantiateImagePrefab(DisplayMenu);
        mimg.rectTransform.position = UIManager.instance.TransformPosition(new Vector3(960, 425, 0), mimg.transform.parent.localScale);
        Text[] mtxts = mimg.GetComponentsInChildren<Text>();
        // The first Text child of the menu prefab becomes the title.
        mtxts[0].text = "Pause";

        Button mbtn = UIManager.instance.InstantiateButton(DisplayButton);
        mbtn.onClick.AddListener(() => { Exit(); });
        // Parenting the button to the menu means destroying the menu on resume also removes the
        // button.
        mbtn.transform.parent = mimg.transform;
        mbtn.transform.position = UIManager.instance.TransformPosition(new Vector3(960, 300, 0), mimg.transform.parent.localScale);
        mtxts = mbtn.GetComponentsInChildren<Text>();
        mtxts[0].text = "Exit";

        mimg.gameObject.AddComponent<UIMenu>();
        this.pauseMenu = mimg;
        // UIMenu gets an empty navigation root, with the Exit button as its starting element.
        UINavigationNode root = new UINavigationNode();
        mimg.gameObject.GetComponent<UIMenu>().root = root;
        mimg.gameObject.GetComponent<UIMenu>().rootElement = mbtn.gameObject;
    }

    void Exit() {
        // Loading a scene does not reset Time.timeScale, so it is restored before leaving.
        Time.timeScale = oldTimescale;
        isPaused = false;
        LevelManager.CurrentCheckpointIndex = -1;
        Application.LoadLevel("LevelSelect");
    }
}
