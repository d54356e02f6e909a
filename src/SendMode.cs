/// <summary>
/// Lists two sending modes, Single and Continuous.
/// </summary>
public enum SendMode
{
    Single,
    Continuous
}
