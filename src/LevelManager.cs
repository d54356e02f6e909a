/*
 * Keeps one live instance per scene, tracks the last checkpoint reached and reloads the scene when
 * the player dies. The checkpoint index is static, so it lasts through the reload in RestartLevel.
 * Start then reactivates that checkpoint and moves the player onto it. An index of -1 means no
 * checkpoint, so the player keeps the scene's own starting position.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

	public Checkpoint[] Checkpoints;
	
    public static int CurrentCheckpointIndex = -1;
    public static LevelManager instance;


    private CameraController cameraController;
    private PlayerController playerController;


	void Awake ()
    {
        // A second manager destroys its whole GameObject and leaves the first in place.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        instance = this;
    }

    void Start ()
    {
	    if (Checkpoints.Length == 0)
        {
            print("No Checkpoints set in LevelManager.");
        }

        playerController = FindObjectOfType<PlayerController>();
        cameraController = FindObjectOfType<CameraController>();

        // Runs after every reload; Checkpoints must still hold the saved index in the new scene.
        if (CurrentCheckpointIndex >= 0)
        {
            Checkpoints[CurrentCheckpointIndex].ActivateCheckpoint();
            playerController.transform.position = Checkpoints[CurrentCheckpointIndex].transform.position;
        }
	}

    public void ReachedCheckpoint(Checkpoint c)
    {
        // Broadcast before the duplicate check, so reaching the current checkpoint again still
        // sends the event.
        EventManager.instance.BroadcastEvent(new CheckPointReachedEvent());
		if (CurrentCheckpointIndex >= 0)
		{
			if (Checkpoints[CurrentCheckpointIndex] == c)
			{
				return;
			}
			Checkpoints[CurrentCheckpointIndex].DeactivateCheckpoint();
		}

        // If c is missing from Checkpoints, the index keeps its old value.
        for (int i = 0; i < Checkpoints.Length; i++)
        {
            if (Checkpoints[i] == c)
            {
                CurrentCheckpointIndex = i;
                break;
            }
        }
    }
    
    public void RestartLevelFromBeginning()
    {
        CurrentCheckpointIndex = -1;
        RestartLevel();
    }

    public void RestartLevel()
    {
        Application.LoadLevel(Application.loadedLevel);
    }

    public void PlayerDeath()
    {
        // Clearing the follow target stops the camera from tracking the player during the two
        // seconds before the reload.
        cameraController.followObject = null;
        print("You died.");
        Invoke("RestartLevel", 2);
    }
}
