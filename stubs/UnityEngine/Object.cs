// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour
// and Transform, with the members that the game's scripts, the example and the plugin stand-ins call.
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>
        /// == is not overloaded here, so a destroyed object still compares unequal to null, unlike
        /// Unity.
        /// </summary>
        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        /// <summary>
        /// Clones the object with its whole child tree and components, keeps the active state, and
        /// runs Awake on the copy's behaviours when the copy is active.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = original.Clone();
            copy.name = original.name + "(Clone)";
            if (SceneRunner.loaded && copy.activeInHierarchy)
            {
                SceneRunner.Activated(copy);
            }
            return copy;
        }

        /// <summary>
        /// Takes effect at the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            SceneRunner.pendingDestroy.Add(obj);
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        /// <summary>
        /// Any string is accepted as a tag, and FindGameObjectWithTag returns null for an unknown
        /// one, whereas Unity throws for a tag not defined in the project.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            all.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            if (SceneRunner.loaded && activeInHierarchy && component is MonoBehaviour behaviour)
            {
                SceneRunner.Awake(behaviour);
            }
            return component;
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            // Only Awake runs on activation here. OnEnable and OnDisable are never called, and
            // deactivating calls nothing, unlike Unity.
            if (value && activeInHierarchy)
            {
                SceneRunner.Activated(this);
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Self first, then the active children depth-first.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            if (found != null)
            {
                return found;
            }
            foreach (Transform child in transform.children)
            {
                if (child.gameObject.activeSelf)
                {
                    found = child.gameObject.GetComponentInChildren<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return default(T);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject g in all)
            {
                if (g.tag == tag && g.activeInHierarchy)
                {
                    return g;
                }
            }
            return null;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        internal GameObject Clone()
        {
            GameObject copy = new GameObject(name);
            copy.tag = tag;
            copy.active = active;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components)
            {
                if (!(c is Transform))
                {
                    copy.Attach(c.CopyFor(copy));
                }
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Clone().transform.SetParent(copy.transform);
            }
            return copy;
        }

        internal void DestroyNow()
        {
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.DestroyNow();
            }
            transform.SetParent(null);
            foreach (Component c in components)
            {
                c.destroyed = true;
            }
            destroyed = true;
            all.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// A member-wise copy re-attached to the clone; Awake and Start run again on it.
        /// </summary>
        internal Component CopyFor(GameObject owner)
        {
            // This is a shallow copy, so fields pointing into the cloned tree still point at the
            // originals; Unity's Instantiate remaps them to the copies.
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            if (copy is Behaviour behaviour)
            {
                behaviour.awoken = false;
                behaviour.started = false;
            }
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken;
        internal bool started;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public Vector3 position
        {
            // Positions are only added up here; parent scale is not applied as it is in Unity.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// localPosition stays as it was, whereas Unity's SetParent by default adjusts it to keep
        /// the world position.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
        }
    }
}
