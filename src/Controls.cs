/// <summary>
/// Input names, as set up in the Input Manager.
/// </summary>
public static class Controls
{
    public const string Jump = "Jump";
    public const string Horizontal = "Horizontal";
    public const string Vertical = "Vertical";
    public const string Start = "Start";
    public const string SwordAttack = "SwordAttack";
    // Pad inputs; PlayerSwordThrow also reads the "SwordThrow" and "SwordGravity" buttons.
    public const string SwordThrow = "SwordThrowPad";
    public const string SwordGravity = "SwordGravityAxis";
}
