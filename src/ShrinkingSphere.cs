using UnityEngine;

public class ShrinkingSphere : MonoBehaviour {

	void Start () 
    {
	}
	
	// Shrink the sphere every frame until it is small enough, then remove it
	void Update () 
    {
        // Only the x scale is checked; all three axes shrink by 3 per second.
        if (transform.localScale.x > 0.2f)
        {
            transform.localScale -= new Vector3(3f, 3f, 3f) * Time.deltaTime;
        }
        else
        {
            Destroy(gameObject);
        }
	}
}
