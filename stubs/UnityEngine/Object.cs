// Stand-in for the Unity engine, not the engine: objects, components and the transform hierarchy,
// with only the members that the scripts under src/ call. Engine.cs runs their frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            return other is Object o && this == o;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            // Gives the name alone; Unity's ToString adds the type in brackets after the name.
            return name;
        }

        /// <summary>Clones a GameObject with its components and children, then wakes the clone.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be cloned here and passing a component throws an invalid cast,
            // while Unity clones the component's object and returns the copied component.
            var clone = ((GameObject)original).Clone(null);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.Refresh();
            return clone;
        }

        /// <summary>Removes the object at the end of the frame, or once t seconds of game time have passed.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            // Any object is queued, but the frame loop removes only GameObjects, so a destroyed
            // component stays here; Unity removes the component itself.
            Engine.destroyQueue.Add((obj, Time.time + t));
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        /// <summary>
        /// Any string is taken here; Unity throws when set to a tag the project does not define.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = Attach(new Transform());
            Engine.objects.Add(this);
        }

        T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = Attach(new T());
            (component as MonoBehaviour)?.Refresh();
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Refresh();
        }

        /// <summary>Brings the messages of every behaviour in this tree up to date with its state.</summary>
        internal void Refresh()
        {
            foreach (var behaviour in Behaviours().ToList())
            {
                behaviour.Refresh();
            }
        }

        internal IEnumerable<MonoBehaviour> Behaviours()
        {
            return transform.Descendants().SelectMany(t => t.gameObject.components.OfType<MonoBehaviour>());
        }

        public static GameObject Find(string name)
        {
            // A name with a slash is compared whole here; Unity reads it as a path through the
            // hierarchy.
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }

        internal GameObject Clone(Transform parent)
        {
            var clone = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
            clone.transform.SetParent(parent);
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localScale = transform.localScale;
            clone.transform.eulerAngles = transform.eulerAngles;
            foreach (var component in components.Where(c => !(c is Transform)))
            {
                clone.Attach(component.Copy());
            }
            foreach (Transform child in transform)
            {
                child.gameObject.Clone(clone.transform);
            }
            return clone;
        }

        /// <summary>Runs OnDisable, then takes the object and its children out of the scene.</summary>
        internal void Remove()
        {
            if (destroyed)
            {
                return;
            }
            var tree = transform.Descendants().Select(t => t.gameObject).ToList();
            tree.ForEach(go => go.destroyed = true);
            Refresh();
            foreach (var go in tree)
            {
                go.components.ForEach(c => c.destroyed = true);
                Engine.objects.Remove(go);
            }
            transform.SetParent(null);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Copy()
        {
            // A shallow copy, so a field pointing into the cloned tree still points at the
            // original, whereas Unity's Instantiate points it at the copy.
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                (this as MonoBehaviour)?.Refresh();
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        bool live;

        /// <summary>
        /// Awake once its object is first active, then OnEnable or OnDisable as it turns live or not.
        /// </summary>
        internal void Refresh()
        {
            if (!awoken && gameObject.activeInHierarchy)
            {
                awoken = true;
                Engine.Send(this, "Awake");
            }
            var nowLive = awoken && enabled && gameObject.activeInHierarchy && !gameObject.destroyed;
            if (nowLive != live)
            {
                live = nowLive;
                Engine.Send(this, live ? "OnEnable" : "OnDisable");
            }
        }

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = copy.live = false;
            return copy;
        }
    }

    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;
        public Transform parent { get; private set; }

        /// <summary>A child moves with its parent; the parent's scale and rotation are left out.</summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public void SetParent(Transform newParent)
        {
            var world = position;
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
            position = world;
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform Find(string childName)
        {
            // Looks only at direct children by full name here; Unity's Find also takes a slash
            // path to deeper children.
            return children.FirstOrDefault(c => c.name == childName);
        }

        public void Rotate(float x, float y, float z)
        {
            eulerAngles = eulerAngles + new Vector3(x, y, z);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }

        /// <summary>This transform and every one below it, parents before children.</summary>
        internal IEnumerable<Transform> Descendants()
        {
            return new[] { this }.Concat(children.SelectMany(c => c.Descendants()));
        }
    }
}
