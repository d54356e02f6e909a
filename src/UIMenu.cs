using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// This moves a selection through a graph of UINavigationNodes with a gamepad or WASD and presses
/// the selected button on confirm.
/// </summary>
public class UIMenu : MonoBehaviour {

    public UINavigationNode root; //the starting node of our UI tree
    public GameObject rootElement; //Is set to the root node's UI element when initialised
    private EventSystem eventSystem;
    private int frame;

	// Use this for initialization
	public void Start () {
        eventSystem = EventSystemManager.currentSystem;

        // rootElement must be set before this Start runs, or nothing is selected.
        eventSystem.SetSelectedGameObject(rootElement, null);
	}
	
	// Update is called once per frame
	public void Update () {

        GamePadUpdate();
        KeyboardUpdate();
        
        if (Input.GetButtonDown(Controls.Jump) || Input.GetKeyDown(KeyCode.Return))
        {
            // Confirm presses rootElement, so it must carry a Button component.
            rootElement.GetComponent<Button>().onClick.Invoke();
        }
	}

    /// <summary>
    /// Stick moves are throttled: after a move, ten frames must pass before the next one, so a held
    /// stick keeps stepping at a fixed frame rate.
    /// </summary>
    void GamePadUpdate()
    {
        if (frame < 10)
        {
            frame++;
        }

        if (frame == 10)
        {
            // Raw axis values are rounded, so a stick pushed at least halfway counts in either
            // direction.
            if (Mathf.RoundToInt(Input.GetAxisRaw(Controls.Vertical)) == -1 && root.Down != null) //Check if the gamestick has been pushed 
            {
                eventSystem.SetSelectedGameObject(root.DownElement, null);
                rootElement = root.DownElement;
                root = root.Down;
                frame = 0;
            }
            else if (Mathf.RoundToInt(Input.GetAxisRaw(Controls.Vertical)) == 1 && root.Up != null) //Check if the gamestick has been pushed 
            {
                eventSystem.SetSelectedGameObject(root.UpElement, null);
                rootElement = root.UpElement;
                root = root.Up;
                frame = 0;
            }
            else if (Mathf.RoundToInt(Input.GetAxisRaw(Controls.Horizontal)) == 1 && root.Right != null) //Check if the gamestick has been pushed 
            {
                eventSystem.SetSelectedGameObject(root.RightElement, null);
                rootElement = root.RightElement;
                root = root.Right;
                frame = 0;
            }
            else if (Mathf.RoundToInt(Input.GetAxisRaw(Controls.Horizontal)) == -1 && root.Left != null) //Check if the gamestick has been pushed 
            {
                eventSystem.SetSelectedGameObject(root.LeftElement, null);
                rootElement = root.LeftElement;
                root = root.Left;
                frame = 0;
            }
        }
    }

    void KeyboardUpdate()
    {
        if (Input.GetKeyDown(KeyCode.S) && root.Down != null)
        {
            // Keys step once per press, with no throttle. When a key has no link in that
            // direction, the selection stays where it is.
            eventSystem.SetSelectedGameObject(root.DownElement, null);
            rootElement = root.DownElement;
            root = root.Down;
        }
        else if (Input.GetKeyDown(KeyCode.W) && root.Up != null)
        {
            eventSystem.SetSelectedGameObject(root.UpElement, null);
            rootElement = root.UpElement;
            root = root.Up;
        }
        else if (Input.GetKeyDown(KeyCode.D) && root.Right != null)
        {
            eventSystem.SetSelectedGameObject(root.RightElement, null);
            rootElement = root.RightElement;
            root = root.Right;
        }
        else if (Input.GetKeyDown(KeyCode.A) && root.Left != null)
        {
            eventSystem.SetSelectedGameObject(root.LeftElement, null);
            rootElement = root.LeftElement;
            root = root.Left;
        }
    }
}
