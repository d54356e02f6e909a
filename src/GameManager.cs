using UnityEngine;

/*
 * Attach this script and make it a prefab that is carried over every level
 * Needs to work seemlessly between levels and resets cleanly
 * Controls over what is done with set arguements
 */
public class GameManager : MonoBehaviour 
{
	public string[] levelNames;					// List of all the levels gathered together
	public string skillTreeLevelName;			// Where the players are directed to when progressing to a new level
	private int furthestLevel;					// Where the player stands within the game
	
	public static GameManager instance;			

	// Keeps it in memory, so the only instance of it is itself
	private void Awake()
	{
		// A second copy that arrives with a new scene destroys itself, so the first one stays the
		// single instance.
		if(instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;

		// Keeps the manager alive across scene loads.
		DontDestroyOnLoad(this);
	}


	// Use this for initialization
	void Start () 
    {
		// Returns 0 when nothing has been saved yet, so only the first level can be loaded.
		furthestLevel = PlayerPrefs.GetInt("FurthestLevel");
	}

	// Returns the furthest level that the player is at
	public int GetFurthestLevel()
	{
		return furthestLevel;
	}

    // Loads the level i to the user 
	public void LoadLevel(int index)
	{
		// Only levels up to the furthest one reached can be loaded.
		if (index < 0 || index > furthestLevel)
		{
			Debug.LogError("Invalid level index to load: " + index);
			return;
		}

		Application.LoadLevel(levelNames[index]);
	}

    // Loads the skill tree level
	public void LoadSkillTreeLevel()
	{
		Application.LoadLevel(skillTreeLevelName);
	}

    // Checks see if the level that the user just completed was the end of the game or not 
    // Non trivial as it is not as simple as incriment the level that we are ending in
	public void CompleteLevel()
	{
        // Initialize the index variable to an easy index to return to
		int index = 0;
		
        // Insure that all the level names index's correspond to the appropritate level in the index list in the editor
		for(int i = 0;i < levelNames.Length;i++)
		{
			if(Application.loadedLevelName == levelNames[i])
			{
				index = i;
				break;
			}
		}
		
		// The last level goes to the title screen instead of the level select, and the next
		// level played starts from its beginning.
		if(index == levelNames.Length - 1)
		{
			print ("You beat the game!");
			LevelManager.CurrentCheckpointIndex = -1;
			Screen.lockCursor = false;
            Application.LoadLevel("titleScreen");
			return;
		}
		else if (index >= furthestLevel)
		{
			furthestLevel = index + 1;
			PlayerPrefs.SetInt("FurthestLevel", furthestLevel);
			print ("Furthest Level is now: " + furthestLevel);
		}
		
		GoToLevelSelect();
	}

    // Goes back to the level select menu after you are done with a level
	public void GoToLevelSelect()
	{
		//allow level manager to be reinitialized in the level select screen
		LevelManager.CurrentCheckpointIndex = -1;

        // Make the cursor free
        Screen.lockCursor = false;

		// Go to the level selection screen
		Application.LoadLevel("LevelSelect");
	}

    // Clears all of the data on the application, and restarts it over again
    public void NewGame()
    {
        //resets total stardust
        PlayerController.stardust = 0;
        PlayerController.gem = 0;
        PlayerController.SaveStardustGems();

        furthestLevel = 0;


        // Writes the reset progress to PlayerPrefs so that Start reads 0 next time.
        PlayerPrefs.SetInt("FurthestLevel", furthestLevel);

        Application.LoadLevel("LevelSelect");

        print("Furthest Level is now: " + furthestLevel);
    }
	
}
