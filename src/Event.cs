/// <summary>
/// Event categories, plus an interface for objects that handle events.
/// </summary>
public enum Event { None, UI }
  
public interface IEventReceiver {
    void HandleEvent(AbstractEvent e);
}
