using UnityEngine;

public class RotatingWheel : MonoBehaviour
{
    public int id;
    public Vector3[] positions;
    public float speed;

    private int currentSlot;

    void Start()
    {
        // The platform starts at its own slot.
        currentSlot = id;
    }

    void Update()
    {
        // positions is filled by RotatingWheelController after instantiating, so it is read here.
        int nextSlot = (currentSlot + 1) % positions.Length;
        transform.position = Vector3.MoveTowards(transform.position, positions[nextSlot], speed * Time.deltaTime);

        // On reaching a slot, the platform heads for the one after it, round the wheel.
        if (transform.position == positions[nextSlot])
        {
            currentSlot = nextSlot;
        }
    }
}
