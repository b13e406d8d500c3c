// Stand-in for the Unity engine: game objects, their components and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Any string is accepted as a tag here; Unity throws when a tag that is not defined in the
    /// project is assigned.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; }

        /// <summary>Joins the loaded scene, as a root object.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) Engine.Wake(this);
            else Engine.StopInactiveRoutines();
        }

        public T AddComponent<T>() where T : Component
        {
            T component = Activator.CreateInstance<T>();
            Attach(component);
            Engine.Wake(this);
            return component;
        }

        internal void Attach(Component component)
        {
            component.owner = this;
            components.Add(component);
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found) return found;
            }
            return default;
        }

        /// <summary>Searches this object and, depth first, its active children.</summary>
        public T GetComponentInChildren<T>()
        {
            if (GetComponent<T>() is T found) return found;
            foreach (Transform child in transform.children)
            {
                if (child.gameObject.activeSelf && child.gameObject.GetComponentInChildren<T>() is T inChild) return inChild;
            }
            return default;
        }

        /// <summary>The first active object with this name.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.objects)
            {
                if (go.name == name && go.activeInHierarchy) return go;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;

        public override string name { get => owner.name; set => owner.name = value; }

        public T GetComponent<T>() => owner.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        /// <summary>
        /// Setting enabled only flips the flag here; in Unity, a change also sends OnEnable or
        /// OnDisable to a MonoBehaviour.
        /// </summary>
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }

        internal bool isActiveAndEnabled => m_Enabled && owner.activeInHierarchy;
    }

    /// <summary>Its messages (Awake, Start, Update, ...) are found by name and sent by the engine's frame loop.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    /// <summary>Position only: a child's position is its parent's position plus its local position.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        [SerializeField] Vector3 m_LocalPosition;

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }

        public Vector3 position
        {
            get => parentTransform is null ? m_LocalPosition : parentTransform.position + m_LocalPosition;
            set => m_LocalPosition = parentTransform is null ? value : value - parentTransform.position;
        }

        /// <summary>
        /// Always the identity here, because this stub keeps no rotation; in Unity it gives the
        /// object's world orientation.
        /// </summary>
        public Quaternion rotation => Quaternion.identity;

        public Transform parent => parentTransform;

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>Moves this object under another, keeping its world position.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            Reparent(newParent);
            position = world;
            Engine.Wake(gameObject);
        }

        internal void Reparent(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }
    }

    public sealed class Coroutine { }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
