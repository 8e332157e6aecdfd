// Stand-in for the Unity engine: the object tree (Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour). No physics, drawing or sound output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            return EngineLoop.Instantiate(original, position, rotation);
        }

        /// <summary>
        /// Only GameObjects can be passed here, with no delay; Unity's Destroy takes any Object,
        /// components included, and an optional delay.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            EngineLoop.MarkDestroy(obj);
        }

        public static void DontDestroyOnLoad(GameObject target)
        {
            target.transform.Root.gameObject.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>()
        {
            return EngineLoop.Live().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool destroyed;
        internal bool keepOnLoad;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            EngineLoop.objects.Add(this);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            if (value)
            {
                EngineLoop.Awaken(this);
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            EngineLoop.Awaken(this);
            return component;
        }

        /// <summary>
        /// A tag that is not defined gives null here, and an empty array below, where Unity throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return EngineLoop.Live().FirstOrDefault(g => g.tag == tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return EngineLoop.Live().Where(g => g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal bool awoken;
        internal bool started;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Copy()
        {
            Component copy = (Component)MemberwiseClone();
            copy.awoken = false;
            copy.started = false;
            return copy;
        }
    }

    /// <summary>Position is the parent's position plus the local offset; rotation is kept as set.</summary>
    public sealed class Transform : Component
    {
        internal Vector3 localPosition;
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Quaternion rotation;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public int childCount => children.Count;

        internal Transform Root => parentTransform == null ? this : parentTransform.Root;

        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException here; Unity throws
        /// its own exception for a child out of bounds.
        /// </summary>
        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>Keeps the world position, as the engine does.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = world;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine to its first yield now; the frame loop resumes it.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // Returns nothing here, where Unity returns a Coroutine handle.
            EngineLoop.StartRoutine(this, routine);
        }
    }
}
