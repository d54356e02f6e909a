/*
 * An event carrying only an integer id, set by its constructor.
 */
using UnityEngine;

public class LightChangedEvent : AbstractEvent
{
    public int id;

    public LightChangedEvent(int id)
    {
        this.id = id;
    }
}
