/*
 * After a short delay, puts a UIMenu on Image with a two-node left/right graph that starts on
 * NewGameButton; Continue and NewGame hand off to GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleScreen : MonoBehaviour {

    public Image Image;
    public Button NewGameButton;
    public Button ContinueGameButton;
    public string NewGameSceneName = "LevelSelect";
    public string ContinueGameSceneName = "LevelSelect";
	// Use this for initialization
	public void Start () {
	    Invoke("Setup", 0.01f);
	}

    /// <summary>
    /// The UIMenu is added before its nodes are set, which works because its Start, where it
    /// selects rootElement, runs after this method returns.
    /// </summary>
    void Setup()
    {
        Image.gameObject.AddComponent<UIMenu>();
        UINavigationNode node = new UINavigationNode();
        UINavigationNode new_node = new UINavigationNode();
        
        node.Right = new_node;
        node.RightElement = ContinueGameButton.gameObject;

        new_node.Left = node;
        new_node.LeftElement = NewGameButton.gameObject;


        Image.gameObject.GetComponent<UIMenu>().root = node;
        Image.gameObject.GetComponent<UIMenu>().rootElement = NewGameButton.gameObject;
    }

    public void Continue()
    {
        GameManager.instance.GoToLevelSelect();
    }

    public void NewGame()
    {
        GameManager.instance.NewGame();

    }

    public void ShowOptions()
    {
      
    }
}
