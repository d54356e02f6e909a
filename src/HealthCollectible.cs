/*
 * Health pickup whose Name and Type are set in Start, replacing the base constructor's defaults.
 */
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
	    Name = "HealthCollectible";
	    Type = Collectible.Health;
	} 

}
