// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform and
// MonoBehaviour, with the life cycle (Awake, OnEnable, Start, Update) that Engine drives. No
// rendering, no physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only a GameObject original works here and rotation is ignored, unlike Unity, which also
        /// clones the object of a component original, returns the copied component and applies the
        /// rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = (original as GameObject).Copy(null);
            copy.transform.position = position;
            Engine.Wake(copy, false);
            return copy as T;
        }

        public static void Destroy(Object obj)
        {
            Engine.ToDestroy.Add(obj as GameObject);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject).Kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.ActiveObjects.SelectMany(o => o.Components).OfType<T>().FirstOrDefault();
        }

        public override string ToString() => name;
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> Components = new List<Component>();
        internal bool Kept;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Components.Add(transform);
            Engine.Objects.Add(this);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool enable = value && !active;
            active = value;
            if (enable)
                Engine.Wake(this, true);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            if (component is Transform t)
            {
                Transform old = transform;
                Transform parent = old.parent;
                old.parent = null;
                t.parent = parent;
                t.localPosition = old.localPosition;
                t.localScale = old.localScale;
                t.Children = old.Children;
                t.Children.ForEach(c => c.Parent = t);
                Components.Remove(old);
                transform = t;
            }
            Components.Add(component);
            Engine.Wake(this, false);
            return component;
        }

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => Components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
                return default;
            return Components.OfType<T>().Concat(transform.Children.Select(c => c.gameObject.GetComponentInChildren<T>()))
                .FirstOrDefault(c => c != null);
        }

        /// <summary>
        /// Matches the whole name only, unlike Unity, which also takes a slash-separated path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, active = active };
            copy.Components.Clear();
            foreach (Component c in Components)
            {
                Component clone = c.Clone();
                clone.gameObject = copy;
                copy.Components.Add(clone);
                if (c == transform)
                    copy.transform = (Transform)clone;
            }
            copy.transform.Children = new List<Transform>();
            copy.transform.parent = parent;
            foreach (Transform child in transform.Children)
                child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool Awoken, Started;

        public Transform transform => gameObject.transform;

        internal Component Clone()
        {
            Component clone = (Component)MemberwiseClone();
            clone.Awoken = clone.Started = false;
            return clone;
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Engine.Invokes.Add((Time.time + time, this, methodName));
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal Transform Parent;
        internal List<Transform> Children = new List<Transform>();

        /// <summary>
        /// The child keeps its localPosition here, so its world position moves, unlike Unity, which
        /// keeps the world position when parent is set.
        /// </summary>
        public Transform parent
        {
            get => Parent;
            set
            {
                Parent?.Children.Remove(this);
                Parent = value;
                Parent?.Children.Add(this);
            }
        }

        /// <summary>
        /// Adds parent offsets only, unlike Unity, which also applies each parent's rotation and
        /// scale.
        /// </summary>
        public Vector3 position
        {
            get => Parent == null ? localPosition : Parent.position + localPosition;
            set => localPosition = Parent == null ? value : value - Parent.position;
        }

        public IEnumerator GetEnumerator() => Children.ToList().GetEnumerator();

        public Transform Find(string name) => Children.FirstOrDefault(c => c.gameObject.name == name);

        public void Translate(Vector3 translation)
        {
            position = position + translation;
        }
    }
}
