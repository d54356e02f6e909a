// Part of a stand-in for the Unity engine: the 4.6 UI, with its events and event system. Nothing is
// drawn; the parts keep their state.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic
    {
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    [RequireComponent(typeof(RectTransform))]
    public class Selectable : MonoBehaviour
    {
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public float value;
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public class EventSystem : MonoBehaviour
    {
        public GameObject currentSelectedGameObject;

        /// <summary>
        /// Only stores the selection and ignores the pointer data, unlike Unity, which also sends
        /// deselect and select events to the old and new objects.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            currentSelectedGameObject = selected;
        }
    }

    public static class EventSystemManager
    {
        // The EventSystem enabled in the scene.
        public static EventSystem currentSystem
        {
            get
            {
                foreach (GameObject go in Engine.SceneObjects())
                {
                    EventSystem e = go.GetComponent<EventSystem>();
                    if (e != null && e.enabled && go.activeInHierarchy)
                    {
                        return e;
                    }
                }
                return null;
            }
        }
    }
}
