using UnityEngine;

/// <summary>
/// Builds the level-select navigation chain, locks unreached levels and draws the path line through
/// reached ones.
/// </summary>
public class LevelSelect : MonoBehaviour {
	/// <summary>
	/// The Selectable Levels
	/// </summary>
	public GameObject[] levels;
    public TriggerLevel[] levelArray;
    //The skill tree level
    public TriggerLevel skillTreeLevel;
	/// <summary>
	/// The singleton instance. Should only ever be one object with this script.
	/// </summary>
	public static LevelSelect instance;

    //Last complete level
    private int furthestLevel; 
	/// <summary>
	/// Checks whether this instance is the initial instance and sets it as the singleton instance.
	/// If the instance is not this instance, it destroys the attached gameObject.
	/// </summary>
	void Awake() {
		// A second LevelSelect destroys its own GameObject, so no other components should live on
		// that object.
		if(instance != null && instance != this) {
			Destroy(this.gameObject);
		} else {
			instance = this;
		}
	}
	
	/// <summary>
	/// Setup this instance.
	/// </summary>
	void Setup() {
		// Setup runs through Invoke after Start, so TriggerLevel indices and disabling are already
		// applied when the chain is built.
		gameObject.AddComponent<LevelSelectMenu>();
		LevelSelectMenu lsm = GetComponent<LevelSelectMenu>();
		//The node attached to the first element in the level select
		UINavigationNode aNode = null;
		//Iterates through the array and sets up the menu nodes
		for(int i = 0; i < levels.Length; i++) { 
			//If this array index value is 0, then make the initial node
			if(i == 0) { 
				// The first level becomes the menu root and starts highlighted; the loop builds a
				// doubly linked left/right chain in array order.
				UINavigationNode node = new UINavigationNode();
                //sets the menu reference
				lsm.root = node;
                //sets this level as the first one
				lsm.rootElement = levels[i];
                //Enables this level's emission
				levels[i].GetComponent<ParticleSystem>().enableEmission = true;
				aNode = node;
				//If this array index value is in the middle of the array, add the indexed value to its left
				//and make this level its right
			} else if(i < levels.Length - 1) { 
				UINavigationNode node = new UINavigationNode();
                //Add previous node as left
				node.Left = aNode;
                //Add previous ID as the Left ID
				node.LeftElement = levels[i-1];
                //Add next node to the rigt
				aNode.Right = node;
                //Add next ID to the Right ID
				aNode.RightElement = levels[i];
                //Set the next node to the new node.
				aNode = node;
				//If this array index value is not in the middle of the array, 
				//add the indexed value to its left and make this level its right
			} else if(i == levels.Length - 1) {
				// The last node is linked the same way as middle nodes, but aNode is not advanced
				// because the loop ends.
				UINavigationNode node = new UINavigationNode();
				node.Left = aNode;
                //Adds the last ID to the left                
				node.LeftElement = levels[i-1];
                //Adds the last Node to the right                
				aNode.Right = node;
                //Adds the last ID to the right                
				aNode.RightElement = levels[i];
			}
		}
	}
	
	// Use this for initialization
	void Start() {
        //Get the Furthest Level from the PlayerPrefs
        furthestLevel = PlayerPrefs.GetInt("FurthestLevel");
        print("Furthest Level: " + furthestLevel);

	    //Sets the index of each trigger
	    for (int i = 0; i < levelArray.Length; i++) { 
	        // Index is the position in levelArray and is the value passed to
	        // GameManager.LoadLevel, so array order must match the level order.
	        levelArray[i].Index = i;
	    }
	    
        //Disable any levels the player has yet to reach
	    for (int i = furthestLevel+1; i < levelArray.Length; i++) {
	        levelArray[i].Disable();
	    }

        // -1 is the sentinel LoadLevel uses to route to the skill tree level.
        skillTreeLevel.Index = -1;

	    SetUpLineRenderer();
	    Invoke("Setup", .01f);
	}

    void SetUpLineRenderer() {
        LineRenderer lr = GetComponentInChildren<LineRenderer>();
        // One vertex per reached level; a FurthestLevel beyond levelArray.Length - 1 makes
        // SetPosition below index out of range.
        lr.SetVertexCount(furthestLevel+1);
        lr.useWorldSpace = false;

        lr.material = new Material(Shader.Find("Particles/Additive"));
        lr.SetColors(Color.cyan, Color.yellow);

        for (int i = 0; i <= furthestLevel; i++) {
            // World positions are written while useWorldSpace is false, so the line lines up only
            // if the LineRenderer's transform is at identity relative to world.
            lr.SetPosition(i, levelArray[i].transform.position);
        }

        lr.enabled = true;
    }

    public void LoadLevel(int index) {
        //Load the skill tree level
        if (index == -1) {
            GameManager.instance.LoadSkillTreeLevel();
            return;
        }
        
        // Only the upper bound is checked; negative indices other than -1 reach GameManager
        // unchanged.
        if (index < levelArray.Length) {
            GameManager.instance.LoadLevel(index);
        } else {
            Debug.LogError("Invalid level index: " + index); 
        }
    }
}
