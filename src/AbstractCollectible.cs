using UnityEngine;

/*
 * 
 * 
 * 
 *     THE ABSTRACT COLLECTIBLE USED TO MAKE SETTING UP NEW COLLECTIBLES EASIER
 *     
 *     
 * 
 * 
 * 
 * 
 */
public abstract class AbstractCollectible : MonoBehaviour
{
    // Variables
    public Collectible Type;
    public string Name;
    
    public AbstractCollectible()
    {
        Type = Collectible.Example;
        Name = "";
        
    }

    /// <summary>
    /// The player touching it removes it at once; subclasses that declare their own OnTriggerEnter
    /// hide this one.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            Destroy(gameObject);
        }
    }

   
    
}
