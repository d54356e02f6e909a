using UnityEngine;

public class LandPuzzPlat : MonoBehaviour {

	
	
	public int[] others; //array of all other indexes it should activate upon being walked on
	
	public int index; //single index that this platform will activate
	
	public LandPuzzle landPuzzle;
	
	void OnTriggerEnter(Collider collider)
	{
		if (collider.tag == "Player")
		{
			print ("Player Collided With Platform: " + index);
			// With no entries in others, only this platform's own index is passed on.
			if (others.Length > 0) //have to keep it here or it wont work
				landPuzzle.ActivatePlatforms(others, index);
			else
				landPuzzle.ActivatePlatforms(index);
			//2 different functions with different parameters for neatness sake
		}
	}
}
