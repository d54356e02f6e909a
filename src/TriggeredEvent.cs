/*
 * An event carrying one message string, set by its constructor.
 */
using UnityEngine;

public class TriggeredEvent : AbstractEvent
{
    public string message;

    public TriggeredEvent(string message)
    {
        this.message = message;
    }
}
