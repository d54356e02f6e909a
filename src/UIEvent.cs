/*
 * An event carrying one message string, set by its constructor.
 */
using UnityEngine;

public class UIEvent : AbstractEvent
{
    public string message;

    public UIEvent(string message)
    {
        this.message = message;
    }
}
