using UnityEngine;

/// <summary>
/// Broadcast by LevelManager each time a checkpoint is reached.
/// </summary>
public class CheckPointReachedEvent : AbstractEvent
{
}
