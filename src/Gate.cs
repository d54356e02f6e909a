using UnityEngine;

public class Gate : MonoBehaviour, IEventReceiver
{
    public int id;

    /// <summary>
    /// An open gate has its collider and renderer off, so the player can pass.
    /// </summary>
    public bool IsOpen
    {
        get { return !collider.enabled; }
        set
        {
            collider.enabled = !value;
            renderer.enabled = !value;
        }
    }

    void Start()
    {
        EventManager.instance.Register(this);
    }

    public void HandleEvent(AbstractEvent e)
    {
        OpenGateEvent openEvent = e as OpenGateEvent;

        // Only the gate with the event's id opens.
        if (openEvent != null && openEvent.id == id)
        {
            IsOpen = true;
        }
    }
}
