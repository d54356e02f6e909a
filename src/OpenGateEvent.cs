/*
 * Gates compare this id with their own; only an equal one opens.
 */
using UnityEngine;

public class OpenGateEvent : AbstractEvent
{
    public int id;

    public OpenGateEvent(int id)
    {
        this.id = id;
    }
}
