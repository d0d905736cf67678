// Stand-in for the game engine's object model (UnityEngine): game objects, components, behaviours,
// transforms and colliders, with messages sent by name through reflection. Not the engine: only the
// members the scripts call, driven by the frame loop in Engine.cs.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal readonly int id = ++lastId;
        string ownName;

        public virtual string name { get => ownName; set => ownName = value; }

        /// <summary>
        /// Only a GameObject can be copied here, and the copy is always made active at the root.
        /// Unity also clones components and keeps the original's active state.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)Engine.Clone((GameObject)(Object)original);

        /// <summary>
        /// The argument is cast to GameObject, so passing a component throws InvalidCastException
        /// here. Unity instead removes just that component.
        /// </summary>
        public static void Destroy(Object obj) => ((GameObject)obj).destroyed = true;

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed, kept;

        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws when the tag is not
        /// defined.
        /// </summary>
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component => (T)Attach((Component)Activator.CreateInstance(typeof(T), true));

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        internal void Detach(Component component)
        {
            component.removed = true;
            components.Remove(component);
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (var component in components)
                if (component is T found)
                    return found;
            return null;
        }

        /// <summary>
        /// No OnEnable or OnDisable is sent here, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// Matches the name only, so a path such as "Parent/Child" finds nothing unless an object
        /// is named exactly that. Unity's Find also follows paths.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (var go in Engine.objects)
                if (go.name == name && go.activeInHierarchy)
                    return go;
            return null;
        }

        public void SendMessage(string methodName) => Message(methodName, null);

        public void SendMessage(string methodName, object value) => Message(methodName, value);

        internal void Message(string methodName, object value)
        {
            foreach (var component in components.ToArray())
                if (component is MonoBehaviour behaviour && !component.removed)
                    behaviour.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        internal bool removed;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal bool started;
        internal readonly List<Pending> invokes = new List<Pending>();

        internal sealed class Pending
        {
            public string name;
            public float left, rate;
            public bool cancelled;
        }

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1f);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            invokes.Add(new Pending { name = methodName, left = time, rate = repeatRate });

        public void CancelInvoke(string methodName)
        {
            foreach (var pending in invokes)
                if (pending.name == methodName)
                    pending.cancelled = true;
            invokes.RemoveAll(p => p.cancelled);
        }

        /// <summary>Counts the invokes down by one frame's scaled time and calls those that are due.</summary>
        internal void RunInvokes(float deltaTime)
        {
            foreach (var pending in invokes.ToArray())
            {
                if (pending.cancelled)
                    continue;
                pending.left -= deltaTime;
                if (pending.left > 0.0001f)
                    continue;
                if (pending.rate < 0)
                    invokes.Remove(pending);
                else
                    pending.left += pending.rate;
                Call(pending.name, null);
            }
        }

        /// <summary>Calls a method of this script by name, private ones included; a script without it ignores the call.</summary>
        internal void Call(string methodName, object value)
        {
            var key = (GetType(), methodName);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var type = key.Item1; method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                    foreach (var candidate in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (candidate.Name == methodName && candidate.GetParameters().Length <= 1)
                            method = candidate;
                methods[key] = method;
            }
            if (method != null)
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }

    public sealed class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Quaternion rotation;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        /// <summary>A child's world position is its parent's position plus its local position.</summary>
        public Vector3 position
        {
            // Adds positions only and ignores the parents' rotation and scale, which Unity
            // applies.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        internal Vector3 lossyScale
        {
            get
            {
                var scale = parent == null ? new Vector3(1f, 1f, 1f) : parent.lossyScale;
                return new Vector3(scale.x * localScale.x, scale.y * localScale.y, scale.z * localScale.z);
            }
        }

        public void Translate(float x, float y, float z) => localPosition = localPosition + new Vector3(x, y, z);
    }

    public class Camera : Behaviour
    {
    }

    public class Collider2D : Behaviour
    {
    }

    /// <summary>A trigger box of half size radius times the object's world scale on each axis.</summary>
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
