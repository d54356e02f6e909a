/*
 * Event object recording which ActorType died, set once at construction.
 */
using UnityEngine;

public class ActorDeathEvent : AbstractEvent
{
    public ActorType type;

    public ActorDeathEvent(ActorType actorType)
    {
        type = actorType;
    }
}
