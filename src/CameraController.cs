using UnityEngine;

public class CameraController : MonoBehaviour
{
    // Setting this to null stops the camera following.
    public Transform followObject;

    private Vector3 offset;

    void Start()
    {
        if (followObject != null)
        {
            offset = transform.position - followObject.position;
        }
    }

    void LateUpdate()
    {
        // Keeps the offset the camera had at Start.
        if (followObject != null)
        {
            transform.position = followObject.position + offset;
        }
    }
}
