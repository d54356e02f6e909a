/*
 * A switch body is pushed up by a constant force and held between its start height and half a unit
 * below it. Once it is pressed to within 0.1 of the bottom, it spawns one collectible at each
 * offset and destroys itself.
 */
using UnityEngine;

public class CollectibleSpawnerSwitch: MonoBehaviour 
{
    public GameObject collectiblePrefab;
    public Vector3[] positions;

    bool isPressed;

    float maxHeight;
    float minHeight;

    Vector3 force;
    float upForce = 10;

    float depressDistance = .5f;
    // Use this for initialization
	void Start () 
    {
        force = upForce * Vector3.up;
        maxHeight = transform.localPosition.y;
        // For example, a start local y of 2 gives a range of 1.5 to 2, and the press fires once y
        // drops below 1.6.
        minHeight = maxHeight - depressDistance;
	}


    void FixedUpdate()
    {
        Vector3 pos = transform.localPosition;
        if (pos.y - minHeight < .1f)
        {
            PressSwitch();
        }

        float clampY = Mathf.Clamp(pos.y, minHeight, maxHeight);
        if (clampY != pos.y)
        {
            // At either limit the velocity is zeroed, so motion starts again only from the applied
            // upward force.
            rigidbody.velocity = Vector3.zero;
        }

        transform.localPosition = new Vector3(pos.x, clampY, pos.z);
        rigidbody.AddRelativeForce(force);
    }
    void PressSwitch()
    {
        // Destroy only takes effect later, so this guard stops a second round of spawns from
        // another FixedUpdate in the meantime.
        if (isPressed)
        {
            return;
        }

        isPressed = true;

        for (int i = 0; i < positions.Length; ++i)
        {
            GameObject collectible = Instantiate(collectiblePrefab) as GameObject;
            collectible.transform.position = transform.position + positions[i];
        }


        Destroy(gameObject);
    }
}
