// Stand-in for the Unity engine: objects, components, behaviours and the transform hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static implicit operator bool(Object o) => o != null && !o.destroyed;
        public override string ToString() => name;

        /// <summary>
        /// Here the original must be a GameObject, and any other Object throws
        /// InvalidCastException. Unity also accepts a component, copies its object and returns the
        /// copy's component.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = ((GameObject)(Object)original).Copy(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            SceneManager.Notify(copy.Live(), true);
            return (T)(Object)copy;
        }

        /// <summary>
        /// Only GameObjects can be destroyed here, and a component throws. Unity can destroy a
        /// single component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f) => SceneManager.Destroy((GameObject)obj, t);
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) =>
            SceneManager.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, options);
        internal Component Copy(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool isActiveAndEnabled => on && gameObject.activeInHierarchy && !destroyed;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (gameObject.activeInHierarchy) SceneManager.Notify(new[] { this }, value);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => SceneManager.Schedule(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => SceneManager.Schedule(this, methodName, time, repeatRate);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is Behaviour b && b.isActiveAndEnabled) SceneManager.Notify(new[] { b }, true);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            if (active == value) return;
            var was = Live();
            active = value;
            SceneManager.Notify(value ? Live() : was, value);
        }

        /// <summary>
        /// The options are ignored here, whereas Unity logs an error under RequireReceiver when no
        /// component takes the message.
        /// </summary>
        public void SendMessage(string methodName, SendMessageOptions options) => Message(methodName);

        internal void Message(string methodName, params object[] args)
        {
            foreach (var c in components.ToArray()) SceneManager.Send(c, methodName, args);
        }

        /// <summary>
        /// Only whole names match here. Unity's Find also accepts "/" paths through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => SceneManager.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        /// <summary>
        /// Any tag string is accepted here, and a tag nobody uses gives null. Unity throws for a
        /// tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => SceneManager.objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);

        internal IEnumerable<GameObject> Hierarchy() => new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Hierarchy()));

        // The behaviours of this object and its children that are enabled and active.
        internal List<Behaviour> Live() => Hierarchy().SelectMany(g => g.components).OfType<Behaviour>().Where(b => b.isActiveAndEnabled).ToList();

        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject(name) { tag = tag, active = active };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            // Component.Copy is a shallow MemberwiseClone, so a copy's fields still point at the
            // original's objects. Unity's Instantiate remaps references within the copied
            // hierarchy.
            copy.components.AddRange(components.Skip(1).Select(c => c.Copy(copy)));
            foreach (var child in transform.children) child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Transform : Component
    {
        Transform up;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        // Setting the parent keeps the world position and rotation, as in Unity.
        public Transform parent
        {
            get => up;
            set
            {
                var (p, r) = (position, rotation);
                up?.children.Remove(this);
                up = value;
                up?.children.Add(this);
                (position, rotation) = (p, r);
            }
        }

        public Vector3 position
        {
            get => up == null ? localPosition : up.position + up.rotation * localPosition;
            set => localPosition = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position);
        }

        public Quaternion rotation
        {
            get => up == null ? localRotation : up.rotation * localRotation;
            set => localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 forward => rotation * Vector3.forward;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
        public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}
