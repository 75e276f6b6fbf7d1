// Stand-in for the Unity engine: objects, game objects, components, transforms and behaviours,
// written from the calls of the game's scripts. Not Unity's code; see README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        static bool Dead(Object o) => (object)o == null || o.destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => (object)a == b || Dead(a) && Dead(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other == null ? destroyed : ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        /// <summary>
        /// Only a GameObject is passed on to be copied, and a component reaches Clone as null,
        /// where Unity copies the component's whole object and returns the copy's component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(object)Engine.Clone(original as GameObject);

        /// <summary>Destroys the object at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // Anything but a GameObject is ignored, where Unity also destroys a single component
            // or asset.
            if (obj is GameObject go)
                Engine.destroyQueue.Add(go);
        }

        public static void DontDestroyOnLoad(Object target) => Engine.kept.Add((target as Component)?.gameObject ?? (GameObject)target);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            Add(new RectTransform());
            if (inScene)
                Engine.roots.Add(transform);
        }

        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => !destroyed && activeSelf
            && ((object)transform.parent == null ? Engine.roots.Contains(transform) : transform.parent.gameObject.activeInHierarchy);
        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Refresh(this);
        }

        /// <summary>
        /// The whole name must match exactly, with no path lookup, where Unity also reads a name
        /// with slashes as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.Scene().FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>()
        {
            var results = new List<T>();
            GetComponentsInChildren(results);
            return results.FirstOrDefault();
        }

        /// <summary>Fills results with the T components of this object and its active descendants.</summary>
        public void GetComponentsInChildren<T>(List<T> results)
        {
            results.Clear();
            results.AddRange(Engine.Tree(this).Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()));
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(required.m_Type0) == null)
                    AddComponent(required.m_Type0);
            var component = Add((Component)Activator.CreateInstance(type));
            Engine.Refresh(this);
            return component;
        }

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    /// <summary>Position, rotation and scale of one object. The position is relative to the
    /// parent; rotation and scale are the object's own and do not compose down the hierarchy.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get; private set; }
        public int childCount => children.Count;

        public Vector3 position
        {
            // The local offset is added as it stands, so a parent's rotation and scale never turn
            // or stretch a child's position, unlike Unity.
            get => (object)parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = (object)parent == null ? value : value - parent.position;
        }

        public Transform GetChild(int index) => children[index];

        List<Transform> Siblings() => (object)parent == null ? Engine.roots : parent.children;

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            var world = position;
            Detach();
            this.parent = parent;
            Siblings().Add(this);
            if (worldPositionStays)
                position = world;
            Engine.Refresh(gameObject);
        }

        internal void Detach() => Siblings().Remove(this);

        public void SetAsLastSibling()
        {
            Detach();
            Siblings().Add(this);
        }

        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);
    }

    /// <summary>Every transform is one. The rect is sizeDelta around the position.</summary>
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        internal bool Contains(Vector2 point) =>
            Math.Abs(point.x - position.x) <= sizeDelta.x / 2 && Math.Abs(point.y - position.y) <= sizeDelta.y / 2;
    }

    public class Behaviour : Component
    {
        [SerializeField]
        bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                m_Enabled = value;
                Engine.Refresh(gameObject);
            }
        }

        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, enabledCalled, started;

        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void StopCoroutine(IEnumerator routine) => Engine.routines.RemoveAll(c => c.routine == routine);

        /// <summary>Calls a message such as Awake or Update, private ones included, as Unity does.</summary>
        internal void Send(string message)
        {
            if (!messages.TryGetValue((GetType(), message), out var method))
            {
                for (var type = GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                    method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(GetType(), message)] = method;
            }
            try
            {
                method?.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal int frame;
        internal float until;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame { }

    public sealed class WaitForFixedUpdate { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public sealed class DisallowMultipleComponent : Attribute { }

    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
