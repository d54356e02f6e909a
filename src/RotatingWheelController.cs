/*
 * Builds eight copies of platform as children at fixed offsets around this object and gives each
 * its index. All of them share one positions array that holds their starting world positions.
 */
using UnityEngine;

public class RotatingWheelController : MonoBehaviour {

    public GameObject platform;

    public float distance;


    GameObject[] platforms;

    Vector3[] positions;

	// Use this for initialization
	public void Start () {

        platforms = new GameObject[8];

        positions = new Vector3[8];


	    for (int i = 0; i < platforms.Length; i++)
        {
            platforms[i] = Instantiate(platform) as GameObject;
            platforms[i].transform.parent = transform;
            platforms[i].GetComponent<RotatingWheel>().id = i;
            // Every copy gets the same array reference, so the values filled in by the last loop
            // reach all of them, even though the array is handed out before it is filled.
            platforms[i].GetComponent<RotatingWheel>().positions = positions;
        }

        platforms[0].transform.position = new Vector3(transform.position.x, transform.position.y + distance, transform.position.z);

        // Diagonal slots use half of distance on both axes; for example, distance 4 puts slot 1 at
        // (-2, +2) from the center.
        platforms[1].transform.position = new Vector3(transform.position.x - distance / 2, transform.position.y + distance / 2, transform.position.z);

        platforms[2].transform.position = new Vector3(transform.position.x - distance, transform.position.y, transform.position.z);

        platforms[3].transform.position = new Vector3(transform.position.x - distance / 2, transform.position.y - distance / 2, transform.position.z);

        platforms[4].transform.position = new Vector3(transform.position.x, transform.position.y - distance, transform.position.z);

        platforms[5].transform.position = new Vector3(transform.position.x + distance / 2, transform.position.y - distance / 2, transform.position.z);

        platforms[6].transform.position = new Vector3(transform.position.x + distance, transform.position.y, transform.position.z);

        platforms[7].transform.position = new Vector3(transform.position.x + distance / 2, transform.position.y + distance / 2, transform.position.z);

        // The positions are read back after placement, so entry i holds slot i's world position,
        // running top, upper left, left and on counterclockwise.
        for (int i = 0; i < platforms.Length; i++)
        {
            positions[i] = platforms[i].transform.position;
        }
	}
}
