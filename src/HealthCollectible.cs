using UnityEngine;

public class HealthCollectible : AbstractCollectible 
{
    public int amount;

    public HealthCollectible()
    {
        
    }

	// Use this for initialization
	public void Start()
	{
	    // This sets the GameObject name, not the Name field, so Name stays "".
	    name = "HealthCollectible";
	    Type = Collectible.Health;
	} 

}
