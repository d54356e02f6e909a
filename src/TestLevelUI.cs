/*
 * Test-level UI that shows a sample dialog on a "show" UI event and toggles a pause overlay with
 * the Start button or P. Pausing saves Time.timeScale, freezes time at zero and builds a two-panel
 * button menu whose navigation graph is handed to a UIMenu on the first panel. Unpausing destroys
 * both panels and restores the saved scale, and the Exit button's handler also restores it before
 * loading LevelSelect. isPaused, pauseMenu, pauseMenu2 and oldTimescale carry the pause state
 * between Update calls and Exit.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestLevelUI : MonoBehaviour, IEventReceiver {

    //The event text display
    public Image DisplayText;
    public Image DisplayMenu;
    public Button DisplayButton;
    /// <summary>
    /// The panel destroyed on unpause; its buttons go with it because each button is parented to
    /// it.
    /// </summary>
    private Image pauseMenu;
    /// <summary>
    /// Second panel of the demonstration menu, destroyed separately on unpause since it is not a
    /// child of pauseMenu.
    /// </summary>
    private Image pauseMenu2;
    private bool isPaused;
    /// <summary>
    /// Time scale saved at pause, so unpausing or Exit puts back whatever scale was active rather
    /// than a fixed 1.
    /// </summary>
    private float oldTimescale;
	// Use this for initialization
	public void Start () {
        EventManager.instance.Register(this);
        isPaused = false;
	}

    public void HandleEvent(AbstractEvent e)
    {
        UIEvent UIe = e as UIEvent;

        if (UIe != null)
        {
            //if the event is 'show'
            if (UIe.message == "show")
            {
                TriggerActivated();
            }
        }
    }

    public void TriggerActivated()
    {
        Image Dialog = UIManager.instance.InstantiateImagePrefab(DisplayText);
        // Unlike the other dialogs, this position is assigned directly, without
        // UIManager.TransformPosition.
        Dialog.rectTransform.position = new Vector2(200, 300);

        Text[] DialogText = Dialog.GetComponentsInChildren<Text>();
        DialogText[0].text = "Level 00";
        DialogText[1].text = "Editable Text";

        Dialog.gameObject.AddComponent<Fade>();
        Fade fade = Dialog.gameObject.GetComponent<Fade>();
        fade.FadeDuration = 10.0f;
        fade.Delay = 5.0f;

    }

    public void Update()
    {
        // Input is still read while Time.timeScale is 0, so the same button both pauses and
        // unpauses.
        if (Input.GetButtonDown(Controls.Start) || Input.GetKeyDown(KeyCode.P))
        {
            if (!isPaused)
            {
                Screen.lockCursor = false;
                CreateDemonstrationMenu();
                // The scale must be saved before it is set to 0; saving it afterwards would store
                // 0 and leave the game frozen after unpausing.
                oldTimescale = Time.timeScale;
                Time.timeScale = 0.0f;
                isPaused = true;
            }
            else
            {
                Screen.lockCursor = true;
                Destroy(pauseMenu.gameObject);
                // A panel that was never created stays null, and Unity's overloaded null check
                // also treats an already destroyed one as null, so either case skips the Destroy.
                if (pauseMenu2 != null)
                {
                    Destroy(pauseMenu2.gameObject);
                }
                Time.timeScale = oldTimescale;
                isPaused = false;
            }
        }
    }

    /// <summary>
    /// Builds a single pause panel with three stacked buttons at y 400, 300 and 200 and a
    /// three-node navigation ring; only the Exit button gets a click listener.
    /// </summary>
    private void CreatePauseMenu()
    {
        Image Menu = UIManager.instance.InstantiateImagePrefab(DisplayMenu);
        Menu.rectTransform.position = UIManager.instance.TransformPosition(new Vector3(200, 300, 0), Menu.transform.parent.localScale);

        Text[] MenuText = Menu.GetComponentsInChildren<Text>();
        MenuText[0].text = "Pause";

        Button Option1 = UIManager.instance.InstantiateButton(DisplayButton);
        // Parenting each button to the panel means destroying the panel removes the buttons too;
        // the position is set after parenting.
        Option1.transform.parent = Menu.transform;
        Option1.transform.position = UIManager.instance.TransformPosition(new Vector3(200, 400, 0), Menu.transform.parent.localScale);

        MenuText = Option1.GetComponentsInChildren<Text>();
        MenuText[0].text = "Skill Tree";

        Button Option2 = UIManager.instance.InstantiateButton(DisplayButton);
        Option2.transform.parent = Menu.transform;
        Option2.transform.position = UIManager.instance.TransformPosition(new Vector3(200, 300, 0), Menu.transform.parent.localScale);

        MenuText = Option2.GetComponentsInChildren<Text>();
        MenuText[0].text = "Options";
        
        Button Option3 = UIManager.instance.InstantiateButton(DisplayButton);
        Option3.onClick.AddListener(() => Exit());
        Option3.transform.parent = Menu.transform;
        Option3.transform.position = UIManager.instance.TransformPosition(new Vector3(200, 200, 0), Menu.transform.parent.localScale);

        MenuText = Option3.GetComponentsInChildren<Text>();
        MenuText[0].text = "Exit";
        
        // UIMenu's Start runs after this call returns, so the root and rootElement assigned below
        // are already in place when it selects the first button.
        Menu.gameObject.AddComponent<UIMenu>();
        pauseMenu = Menu;


        UINavigationNode pause1 = new UINavigationNode();
        UINavigationNode pause2 = new UINavigationNode();
        UINavigationNode pause3 = new UINavigationNode();

        // Down walks Skill Tree to Options to Exit and wraps back to Skill Tree; Up walks the same
        // ring backwards. Each Element field holds the button of the node it points to.
        pause1.Down = pause2;
        pause1.DownElement = Option2.gameObject;
        pause1.Up = pause3;
        pause1.UpElement = Option3.gameObject;

        pause2.Down = pause3;
        pause2.DownElement = Option3.gameObject;
        pause2.Up = pause1;
        pause2.UpElement = Option1.gameObject;

        pause3.Down = pause1;
        pause3.DownElement = Option1.gameObject;
        pause3.Up = pause2;
        pause3.UpElement = Option2.gameObject;


        Menu.gameObject.GetComponent<UIMenu>().root = pause1;
        Menu.gameObject.GetComponent<UIMenu>().rootElement = Option1.gameObject;
    }

    /// <summary>
    /// Like CreatePauseMenu, but adds a second panel at x 550 with three buttons of its own and
    /// links the two columns side by side. The second panel's buttons get no click listeners.
    /// </summary>
    private void CreateDemonstrationMenu()
    {
        Image Menu = UIManager.instance.InstantiateImagePrefab(DisplayMenu);
        Menu.rectTransform.position = UIManager.instance.TransformPosition(new Vector3(200, 300, 0), Menu.transform.parent.localScale);

        Text[] MenuText = Menu.GetComponentsInChildren<Text>();
        MenuText[0].text = "Pause";

        Button Option1 = UIManager.instance.InstantiateButton(DisplayButton);
        Option1.transform.parent = Menu.transform;
        Option1.transform.position = UIManager.instance.TransformPosition(new Vector3(200, 400, 0), Menu.transform.parent.localScale);

        MenuText = Option1.GetComponentsInChildren<Text>();
        MenuText[0].text = "Skill Tree";

        Button Option2 = UIManager.instance.InstantiateButton(DisplayButton);
        Option2.transform.parent = Menu.transform;
        Option2.transform.position = UIManager.instance.TransformPosition(new Vector3(200, 300, 0), Menu.transform.parent.localScale);

        MenuText = Option2.GetComponentsInChildren<Text>();
        MenuText[0].text = "Options";

        Button Option3 = UIManager.instance.InstantiateButton(DisplayButton);
        Option3.onClick.AddListener(() => Exit());
        Option3.transform.parent = Menu.transform;
        Option3.transform.position = UIManager.instance.TransformPosition(new Vector3(200, 200, 0), Menu.transform.parent.localScale);

        MenuText = Option3.GetComponentsInChildren<Text>();
        MenuText[0].text = "Exit";

        Image Menu2 = UIManager.instance.InstantiateImagePrefab(DisplayMenu);
        Menu2.rectTransform.position = UIManager.instance.TransformPosition(new Vector3(550, 300, 0), Menu2.transform.parent.localScale);

        MenuText = Menu2.GetComponentsInChildren<Text>();
        MenuText[0].text = "Pause";

        Button Option21 = UIManager.instance.InstantiateButton(DisplayButton);
        Option21.transform.parent = Menu2.transform;
        Option21.transform.position = UIManager.instance.TransformPosition(new Vector3(550, 400, 0), Menu2.transform.parent.localScale);

        MenuText = Option21.GetComponentsInChildren<Text>();
        MenuText[0].text = "Sam";

        Button Option22 = UIManager.instance.InstantiateButton(DisplayButton);
        Option22.transform.parent = Menu2.transform;
        Option22.transform.position = UIManager.instance.TransformPosition(new Vector3(550, 300, 0), Menu2.transform.parent.localScale);

        MenuText = Option22.GetComponentsInChildren<Text>();
        MenuText[0].text = "Dr. Morgan";


        Button Option23 = UIManager.instance.InstantiateButton(DisplayButton);
        Option23.transform.parent = Menu2.transform;
        Option23.transform.position = UIManager.instance.TransformPosition(new Vector3(550, 200, 0), Menu2.transform.parent.localScale);

        MenuText = Option23.GetComponentsInChildren<Text>();
        MenuText[0].text = "Dr. Rivers";

        UINavigationNode pause1 = new UINavigationNode();
        UINavigationNode pause2 = new UINavigationNode();
        UINavigationNode pause3 = new UINavigationNode();

        UINavigationNode pause4 = new UINavigationNode();
        UINavigationNode pause5 = new UINavigationNode();
        UINavigationNode pause6 = new UINavigationNode();

        // Each column is its own vertical ring; Right joins row to row and Left undoes it. For
        // example, from Options (pause2), Right moves to pause5, the middle button of the second
        // panel, and Left from there returns to Options.
        pause1.Down = pause2;
        pause1.DownElement = Option2.gameObject;
        pause1.Up = pause3;
        pause1.UpElement = Option3.gameObject;
        pause1.Right = pause4;
        pause1.RightElement = Option21.gameObject;
        

        pause2.Down = pause3;
        pause2.DownElement = Option3.gameObject;
        pause2.Up = pause1;
        pause2.UpElement = Option1.gameObject;
        pause2.Right = pause5;
        pause2.RightElement = Option22.gameObject;

        pause3.Down = pause1;
        pause3.DownElement = Option1.gameObject;
        pause3.Up = pause2;
        pause3.UpElement = Option2.gameObject;
        pause3.Right = pause6;
        pause3.RightElement = Option23.gameObject;

        pause4.Down = pause5;
        pause4.DownElement = Option22.gameObject;
        pause4.Up = pause6;
        pause4.UpElement = Option23.gameObject;
        pause4.Left = pause1;
        pause4.LeftElement = Option1.gameObject;

        pause5.Down = pause6;
        pause5.DownElement = Option23.gameObject;
        pause5.Up = pause4;
        pause5.UpElement = Option21.gameObject;
        pause5.Left = pause2;
        pause5.LeftElement = Option2.gameObject;

        pause6.Down = pause4;
        pause6.DownElement = Option21.gameObject;
        pause6.Up = pause5;
        pause6.UpElement = Option22.gameObject;
        pause6.Left = pause3;
        pause6.LeftElement = Option3.gameObject;

        // One UIMenu on the first panel drives both panels, because the six nodes span both
        // columns.
        Menu.gameObject.AddComponent<UIMenu>();
        Menu.gameObject.GetComponent<UIMenu>().root = pause1;
        Menu.gameObject.GetComponent<UIMenu>().rootElement = Option1.gameObject;
        pauseMenu = Menu;
        // Keeping the second panel lets the unpause branch in Update destroy it too.
        pauseMenu2 = Menu2;
    }

    /// <summary>
    /// Restores the saved time scale before the scene load, because Time.timeScale is global and a
    /// 0 would carry into LevelSelect; the checkpoint index is also set to -1 before loading.
    /// </summary>
    private void Exit()
    {
        Time.timeScale = oldTimescale;
        isPaused = false;
        LevelManager.CurrentCheckpointIndex = -1;
        Application.LoadLevel("LevelSelect");
    }
}
