using UnityEngine;

/// <summary>
/// Broadcast by LevelExit just before the level is completed.
/// </summary>
public class LevelEndReachedEvent : AbstractEvent
{
}
