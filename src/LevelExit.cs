/*
 * Ends the level two seconds after the player enters the trigger, or at once when P is pressed. It
 * broadcasts a LevelEndReachedEvent and then tells GameManager to complete the level.
 */
using UnityEngine;

public class LevelExit : MonoBehaviour
{

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Input.GetKeyDown("p"))
        {
            CompleteLevel();
        }
	}

    void OnTriggerEnter(Collider collider)
    {
        if (collider.tag == "Player")
        {
            Invoke("CompleteLevel", 2f);
        }
    }

    void CompleteLevel()
    {
        EventManager.instance.BroadcastEvent( new LevelEndReachedEvent());
        GameManager.instance.CompleteLevel();
       
    }
    
}
