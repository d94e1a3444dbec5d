// Stand-in for the Unity engine's UI: UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems and the
// editor's UnityEventTools, with the members that the game's scripts and the example call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// Calls set in the scene (persistent) run first and stay through RemoveAllListeners, which
    /// clears only the calls that scripts added.
    /// </summary>
    public class UnityEvent
    {
        internal readonly List<UnityAction> persistentCalls = new List<UnityAction>();
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void RemoveAllListeners()
        {
            calls.Clear();
        }

        public void Invoke()
        {
            foreach (UnityAction call in persistentCalls.Concat(calls).ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            calls.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEditor.Events
{
    using UnityEngine.Events;

    /// <summary>
    /// Wires a call the way the scene file does, as a persistent call.
    /// </summary>
    public static class UnityEventTools
    {
        public static void AddPersistentListener(UnityEvent unityEvent, UnityAction call)
        {
            unityEvent.persistentCalls.Add(call);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public Vector2 pressPosition;
        public bool dragging;
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public class Graphic : Behaviour
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (gameObject.activeInHierarchy && enabled && interactable)
            {
                onClick.Invoke();
            }
        }
    }

    /// <summary>
    /// A drag moves content along the allowed axes; setting normalizedPosition raises onValueChanged.
    /// The layout itself is not rebuilt.
    /// </summary>
    public class ScrollRect : Behaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public Transform content;
        public bool horizontal = true;
        public bool vertical = true;
        public UnityEvent<Vector2> onValueChanged = new UnityEvent<Vector2>();
        Vector2 normalized;
        Vector3 dragStart;

        public Vector2 normalizedPosition
        {
            get { return normalized; }
            // onValueChanged fires at once, even for an unchanged value, and content does not
            // move; Unity moves content and reports the change in its LateUpdate.
            set { normalized = value; onValueChanged.Invoke(value); }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            dragStart = content.localPosition;
        }

        public void OnDrag(PointerEventData eventData)
        {
            Vector2 moved = eventData.position - eventData.pressPosition;
            // Content follows the pointer with no clamping, elasticity or onValueChanged call, and
            // OnEndDrag leaves no inertia, unlike Unity's ScrollRect.
            content.localPosition = new Vector3(dragStart.x + (horizontal ? moved.x : 0f), dragStart.y + (vertical ? moved.y : 0f), dragStart.z);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
        }
    }
}
