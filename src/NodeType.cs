/// <summary>
/// Names node types, of which only MaxHealth is defined.
/// </summary>
public enum NodeType {
    MaxHealth
}
