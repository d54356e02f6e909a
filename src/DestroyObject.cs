using UnityEngine;

public class DestroyObject : MonoBehaviour {

    public float time;
	
	// Update is called once per frame
	public void Update () {
        // time is a countdown in seconds, and a value of 0 or less destroys the object on the
        // first frame.
        time -= Time.deltaTime;
        if (time <= 0)
        {
            Destroy(this.gameObject);
        }
	}
}
