/*
 * An event carrying only an integer id, set by its constructor.
 */
using UnityEngine;

public class LightTriggerEvent : AbstractEvent
{
    public int id;

    public LightTriggerEvent(int id)
    {
        this.id = id;
    }
}
