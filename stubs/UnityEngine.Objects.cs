// Stand-in for the Unity engine's object model (UnityEngine): Object, GameObject, the components
// the scripts use and the script lifecycle they rely on. Not the engine: no rendering, no physics
// simulation, no audio. README.md names each stand-in; Engine.cs holds the host hooks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        internal virtual void Kill() => destroyed = true;

        /// <summary>Takes the object out of the scene at once; a GameObject takes its children along.</summary>
        public static void Destroy(Object obj)
        {
            if (obj) obj.Kill();
        }

        /// <summary>Takes the object out at once, as Destroy does here.</summary>
        public static void DestroyImmediate(Object obj) => Destroy(obj);

        /// <summary>Keeps the root of the target's object through level loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            // Walks up to the root and keeps it, so a child's whole tree survives loads here.
            // Unity honours DontDestroyOnLoad only for root objects and warns otherwise.
            Transform t = (target as GameObject)?.transform ?? (target as Component)?.transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.kept = true;
        }

        /// <summary>Active objects (and their components) of type T.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var active = GameObject.all.Where(g => g.activeInHierarchy).ToList();
            return active.Cast<Object>().Concat(active.SelectMany(g => g.components)).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            all.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        [Obsolete("GameObject.active is obsolete. Use GameObject.SetActive(), GameObject.activeSelf or GameObject.activeInHierarchy.")]
        public bool active => activeInHierarchy;

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            Engine.ActiveChanged(this, was);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Awake runs at once when the object is active in the hierarchy, else on activation.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            if (typeof(Rigidbody).IsAssignableFrom(typeof(T)) && GetComponent<Rigidbody>() != null) return null;
            var c = new T();
            Attach(c);
            if (c is MonoBehaviour script)
            {
                Engine.scripts.Add(script);
                if (activeInHierarchy) script.Wake();
            }
            return c;
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        /// <summary>
        /// Any string matches here, unlike Unity, which throws for a tag that is not defined in the
        /// project.
        /// </summary>
        public static GameObject FindWithTag(string tag) => all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        /// <summary>Calls methodName on every script of this object that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A method name that no script has is skipped silently here. Unity's SendMessage by
            // default logs an error when there is no receiver.
            foreach (var script in components.OfType<MonoBehaviour>().ToList()) script.Call(methodName, value);
        }

        internal override void Kill()
        {
            foreach (var child in transform.children.ToList()) child.gameObject.Kill();
            foreach (var c in components.ToList()) c.Kill();
            transform.parent?.children.Remove(transform);
            all.Remove(this);
            base.Kill();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal override void Kill()
        {
            gameObject.components.Remove(this);
            base.Kill();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
            Call("OnEnable");
        }

        /// <summary>Calls the named method (private too) if this script has it, with value if it takes one.</summary>
        internal void Call(string method, object value = null)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
        }

        internal override void Kill()
        {
            Engine.scripts.Remove(this);
            base.Kill();
        }

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });

        /// <summary>
        /// Runs the routine's first step even on an inactive object, where Unity refuses to start
        /// the coroutine and logs an error. It also returns nothing, where Unity returns a
        /// Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            // Keeps localPosition and localRotation, so the world pose moves with the new parent.
            // Unity's parent setter keeps the world pose instead.
            set
            {
                bool was = gameObject.activeInHierarchy;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                Engine.ActiveChanged(gameObject, was);
            }
        }

        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            // Adds only the parent's position and ignores its rotation and scale, which Unity
            // applies.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : parent.rotation.Inverse() * value;
        }

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);

        /// <summary>The old call: turns the object by angle radians about a world axis through its position.</summary>
        [Obsolete("use Transform.Rotate instead.")]
        public void RotateAround(Vector3 axis, float angle) => rotation = Quaternion.AngleAxis(angle * 180f / MathF.PI, axis) * rotation;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public RigidbodyConstraints constraints;
    }

    public enum RigidbodyConstraints { FreezeAll = 126 }

    public class Collider : Component { }
    public class BoxCollider : Collider { }

    /// <summary>A contact as OnCollisionEnter receives it; the host makes one for the other object.</summary>
    public class Collision
    {
        public Collision(GameObject other) => gameObject = other;
        public GameObject gameObject { get; }
    }

    public class Camera : Behaviour { }
    public class Canvas : Behaviour { }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class AnimationClip : Object { }

    /// <summary>Plays nothing; it records that the clip was started.</summary>
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool isPlaying { get; private set; }

        public bool Play() => isPlaying = true;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, so AddComponent adds no required component as Unity does.
        /// </summary>
        public RequireComponent(Type requiredComponent) { }
    }
}
