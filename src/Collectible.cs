/// <summary>
/// Names the kinds of collectible item, such as stardust, health and gems.
/// </summary>
public enum Collectible {
    Example,
    Stardust,
    Health,
    Gem
}
