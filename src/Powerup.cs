/// <summary>
/// Names powerup kinds, with Example as the only value defined.
/// </summary>
public enum Powerup {
    Example
}
