/// <summary>
/// Empty base type for event objects passed to receivers' HandleEvent methods.
/// </summary>
public abstract class AbstractEvent
{
    protected AbstractEvent()
    {
        
    }
}
