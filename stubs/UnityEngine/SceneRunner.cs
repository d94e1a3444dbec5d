// Stand-in for the Unity player loop: loads the scene that the host built, runs frames, delivers pointer
// events and unloads. The example and the tests drive it.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine.SceneManagement
{
    public static class SceneRunner
    {
        public const float FrameTime = 1f / 30f;
        internal static bool loaded;
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Awake on each behaviour of an active object (others when first activated), then Start.
        /// </summary>
        public static void Load()
        {
            loaded = true;
            // timeScale is reset to 1 on each load and on each unload; Unity keeps it across scene
            // loads.
            Time.timeScale = 1f;
            foreach (GameObject root in Roots())
            {
                if (root.activeInHierarchy)
                {
                    Activated(root);
                }
            }
            foreach (MonoBehaviour behaviour in ActiveScripts(ActiveObjects()))
            {
                StartOnce(behaviour);
            }
            EndOfFrame();
        }

        /// <summary>
        /// One frame: Update on each enabled behaviour of an active object, animation events, then the
        /// deferred Destroy calls.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.unscaledDeltaTime = deltaTime;
            List<GameObject> active = ActiveObjects();
            foreach (MonoBehaviour behaviour in ActiveScripts(active))
            {
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy && !behaviour.destroyed)
                {
                    StartOnce(behaviour);
                    // Update is the only per-frame message sent; Unity also sends FixedUpdate and
                    // LateUpdate and steps coroutines.
                    Call(behaviour, "Update");
                }
            }
            foreach (GameObject g in active)
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c is Animation animation && animation.enabled && g.activeInHierarchy)
                    {
                        animation.Advance(Time.deltaTime);
                    }
                }
            }
            EndOfFrame();
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 0.001f);
            for (int i = 0; i < frames; i++)
            {
                Frame(FrameTime);
            }
        }

        /// <summary>
        /// Pointer down, seconds of frames, pointer up and click.
        /// </summary>
        public static void Tap(GameObject target, float seconds = 0.1f)
        {
            PointerEventData data = Press(target);
            Run(seconds);
            Send<IPointerUpHandler>(target, h => h.OnPointerUp(data));
            Send<IPointerClickHandler>(target, h => h.OnPointerClick(data));
            EndOfFrame();
        }

        /// <summary>
        /// Pointer down, a drag by delta over five frames, pointer up; a drag is no click.
        /// </summary>
        public static void Drag(GameObject target, Vector2 delta)
        {
            PointerEventData data = Press(target);
            data.dragging = true;
            Send<IBeginDragHandler>(target, h => h.OnBeginDrag(data));
            for (int i = 1; i <= 5; i++)
            {
                data.position = data.pressPosition + new Vector2(delta.x * i / 5f, delta.y * i / 5f);
                Send<IDragHandler>(target, h => h.OnDrag(data));
                Frame(FrameTime);
            }
            Send<IEndDragHandler>(target, h => h.OnEndDrag(data));
            Send<IPointerUpHandler>(target, h => h.OnPointerUp(data));
            EndOfFrame();
        }

        /// <summary>
        /// Pointer down alone, as a second finger or a quick repeat would give.
        /// </summary>
        public static PointerEventData Press(GameObject target)
        {
            PointerEventData data = new PointerEventData();
            // The press position is this stub's Transform.position, a sum of local positions, not
            // a screen point from a camera as Unity's EventSystem gives.
            data.position = target.transform.position;
            data.pressPosition = data.position;
            Send<IPointerDownHandler>(target, h => h.OnPointerDown(data));
            EndOfFrame();
            return data;
        }

        internal static void Unload()
        {
            foreach (GameObject g in GameObject.all.ToArray())
            {
                if (!g.destroyed)
                {
                    g.DestroyNow();
                }
            }
            pendingDestroy.Clear();
            loaded = false;
            Time.timeScale = 1f;
        }

        /// <summary>
        /// An object became active: Awake on behaviours not yet awake, and animations restart.
        /// </summary>
        internal static void Activated(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
            {
                if (c is MonoBehaviour behaviour)
                {
                    Awake(behaviour);
                }
                else if (c is Animation animation)
                {
                    animation.Restart();
                }
            }
            foreach (Transform child in g.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Activated(child.gameObject);
                }
            }
        }

        internal static void Awake(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
        }

        /// <summary>
        /// Calls a script's method by name; an exception is logged and the frame goes on.
        /// </summary>
        internal static void Call(MonoBehaviour target, string method)
        {
            MethodInfo info = Find(target.GetType(), method);
            if (info == null)
            {
                return;
            }
            try
            {
                info.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        static MethodInfo Find(Type type, string method)
        {
            if (!methods.TryGetValue((type, method), out MethodInfo info))
            {
                for (Type t = type; t != null && info == null; t = t.BaseType)
                {
                    info = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[(type, method)] = info;
            }
            return info;
        }

        static void StartOnce(MonoBehaviour behaviour)
        {
            if (!behaviour.started)
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
        }

        /// <summary>
        /// Sends the event to the first object, from target upwards, with an enabled handler for it.
        /// </summary>
        static void Send<T>(GameObject target, Action<T> handle)
        {
            // The event goes straight to the target with no raycast, so objects drawn over it do
            // not block it as they would in Unity.
            if (!target.activeInHierarchy)
            {
                return;
            }
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                bool handled = false;
                foreach (Component c in t.gameObject.components.ToArray())
                {
                    if (c is T handler && c is Behaviour b && b.enabled)
                    {
                        handled = true;
                        try
                        {
                            handle(handler);
                        }
                        catch (Exception e)
                        {
                            Debug.LogException(e);
                        }
                    }
                }
                if (handled)
                {
                    return;
                }
            }
        }

        static void EndOfFrame()
        {
            Object[] doomed = pendingDestroy.ToArray();
            pendingDestroy.Clear();
            foreach (Object obj in doomed)
            {
                if (obj is GameObject g && !g.destroyed)
                {
                    g.DestroyNow();
                }
                else if (obj is Component c)
                {
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                }
            }
        }

        static List<GameObject> Roots()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject g in GameObject.all)
            {
                if (g.transform.parent == null)
                {
                    roots.Add(g);
                }
            }
            return roots;
        }

        static List<GameObject> ActiveObjects()
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject root in Roots())
            {
                Collect(root, found);
            }
            return found;
        }

        static void Collect(GameObject g, List<GameObject> found)
        {
            if (!g.activeSelf)
            {
                return;
            }
            found.Add(g);
            foreach (Transform child in g.transform.children)
            {
                Collect(child.gameObject, found);
            }
        }

        static List<MonoBehaviour> ActiveScripts(List<GameObject> active)
        {
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject g in active)
            {
                foreach (Component c in g.components)
                {
                    if (c is MonoBehaviour behaviour && behaviour.enabled)
                    {
                        scripts.Add(behaviour);
                    }
                }
            }
            return scripts;
        }
    }
}
