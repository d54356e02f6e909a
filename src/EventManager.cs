using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hands every broadcast event to the registered receivers, in the order they registered.
/// </summary>
public class EventManager : MonoBehaviour
{
    public static EventManager instance;

    private List<IEventReceiver> receivers = new List<IEventReceiver>();

    void Awake()
    {
        instance = this;
    }

    public void Register(IEventReceiver r)
    {
        // A receiver is only added once.
        if (!receivers.Contains(r))
        {
            receivers.Add(r);
        }
    }

    public void BroadcastEvent(AbstractEvent e)
    {
        // A copy is walked, so a handler can register or broadcast while this loop runs.
        IEventReceiver[] current = receivers.ToArray();
        for (int i = 0; i < current.Length; i++)
        {
            IEventReceiver r = current[i];
            // Receivers whose object has been destroyed are dropped.
            if ((r as UnityEngine.Object) == null)
            {
                receivers.Remove(r);
                continue;
            }
            r.HandleEvent(e);
        }
    }
}
