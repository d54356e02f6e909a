using UnityEngine;

public class Disappear : MonoBehaviour {

    // This script destroys this game object after the amount of time (duration)
    // Uses of this script includes platforms disappearing, enemy despawning, etc.


    // The amount of time until the object disappears
    public float duration;

    public void Update ()
    {
        // Decriment the amount of time, and when it reaches 0, delete it
        duration -= Time.deltaTime;

        // A duration of zero or less removes the object on its first Update.
        if (duration <= 0)
        {
            // Pretty straight forward
            Destroy(gameObject);
        }
    }
}
