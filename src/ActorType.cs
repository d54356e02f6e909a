/// <summary>
/// Lists the kinds of actor, including the player and breakable terrain.
/// </summary>
public enum ActorType {
    Default,
    Ghost,
    Skeleton,
    Monster,
    Turret,
    Player,
    BreakableTerrain
}
