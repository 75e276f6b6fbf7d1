// Stand-in for the Unity engine: the scene and the frame loop that the host drives (lifecycle
// messages, coroutines, the layout pass, end-of-frame destroys) and the copying of objects.
// Not Unity's code; see README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The scene's root transforms, in order.</summary>
        public static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        static int frameCount;
        static bool loading;

        /// <summary>Set by Application.Quit: the host's loop ends.</summary>
        public static bool quit;

        /// <summary>An object outside the scene, as a prefab asset is: no messages until a copy is made.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, false);

        /// <summary>Empties the scene and the clock.</summary>
        public static void Reset()
        {
            foreach (var go in Scene().ToList())
                MarkDestroyed(go);
            roots.Clear();
            routines.Clear();
            destroyQueue.Clear();
            kept.Clear();
            frameCount = 0;
            Time.time = 0;
            quit = false;
            Application.loadedLevelName = null;
        }

        /// <summary>Builds a scene as a level load does: Awake and OnEnable come after every object
        /// and reference is in place.</summary>
        public static void Load(Action build)
        {
            loading = true;
            try
            {
                build();
            }
            finally
            {
                loading = false;
            }
            foreach (var root in roots.ToList())
                Refresh(root.gameObject);
        }

        public static IEnumerable<GameObject> Scene() => roots.ToList().SelectMany(r => Tree(r.gameObject));

        internal static IEnumerable<GameObject> Tree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

        internal static List<T> Active<T>() => Scene().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

        /// <summary>Runs frames for that much game time, or until Quit.</summary>
        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / Time.deltaTime); n > 0 && !quit; n--)
                Frame();
        }

        public static void Frame()
        {
            Time.time = ++frameCount * Time.deltaTime;
            Resume(c => c.wait is WaitForFixedUpdate);
            foreach (var b in Active<MonoBehaviour>())
                if (b.isActiveAndEnabled && !b.started)
                {
                    b.started = true;
                    b.Send("Start");
                }
            foreach (var b in Active<MonoBehaviour>())
                if (b.isActiveAndEnabled && b.started)
                    b.Send("Update");
            // Half a frame of slack keeps the sum of float frame times from missing a wait's end.
            Resume(c => c.wait == null || c.wait is WaitForSeconds && Time.time >= c.until - Time.deltaTime / 2);
            foreach (var group in Active<UI.LayoutGroup>().Where(g => g.enabled))
            {
                group.CalculateLayoutInputHorizontal();
                group.SetLayoutHorizontal();
                group.CalculateLayoutInputVertical();
                group.SetLayoutVertical();
            }
            Resume(c => c.wait is WaitForEndOfFrame);
            foreach (var go in destroyQueue.ToList())
            {
                MarkDestroyed(go);
                Refresh(go);
                go.transform.Detach();
            }
            destroyQueue.Clear();
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (var g in Tree(go))
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
        }

        /// <summary>Sends Awake, OnEnable and OnDisable where the activation of the object or its
        /// descendants has changed, and stops the coroutines of deactivated ones.</summary>
        internal static void Refresh(GameObject go)
        {
            if (loading)
                return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (go.activeInHierarchy && !b.awoken)
                {
                    b.awoken = true;
                    b.Send("Awake");
                }
                if (b.isActiveAndEnabled != b.enabledCalled)
                {
                    b.enabledCalled = !b.enabledCalled;
                    b.Send(b.enabledCalled ? "OnEnable" : "OnDisable");
                }
                if (!go.activeInHierarchy)
                    routines.RemoveAll(c => c.owner == b);
            }
            foreach (var child in go.transform.children.ToList())
                Refresh(child.gameObject);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine { owner = owner, routine = routine };
            routines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        static void Resume(Func<Coroutine, bool> due)
        {
            foreach (var c in routines.Where(c => c.frame < frameCount && due(c)).ToList())
                if (routines.Contains(c))
                    Step(c);
        }

        static void Step(Coroutine c)
        {
            c.frame = frameCount;
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(c);
                return;
            }
            c.wait = c.routine.Current;
            if (c.wait is WaitForSeconds w)
                c.until = Time.time + w.seconds;
        }

        /// <summary>Copies an object with its children and components. References to objects of
        /// the original's hierarchy point at their copies; the copy is a new root.</summary>
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = CopyTree(original, map);
            foreach (var pair in map)
                if (pair.Key is Component component)
                    CopyFields(component, pair.Value, map);
            copy.name = original.name + "(Clone)";
            copy.transform.localPosition = original.transform.position;
            roots.Add(copy.transform);
            Refresh(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject original, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name, false) { activeSelf = original.activeSelf };
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var component in original.components.Skip(1))
                map[component] = copy.Add((Component)Activator.CreateInstance(component.GetType()));
            foreach (var child in original.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        /// <summary>Copies the serialized fields: public ones and those marked [SerializeField].</summary>
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (var type = from.GetType(); type != null; type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsInitOnly)
                        field.SetValue(to, Map(field.GetValue(from), map));
        }

        static object Map(object value, Dictionary<object, object> map)
        {
            if (value != null && map.TryGetValue(value, out var mapped))
                return mapped;
            if (value is Events.UnityEvent unityEvent)
                return unityEvent.Copy(v => Map(v, map));
            if (value is Array array)
            {
                array = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++)
                    array.SetValue(Map(array.GetValue(i), map), i);
                return array;
            }
            if (value is IList list)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list)
                    copy.Add(Map(item, map));
                return copy;
            }
            return value;
        }
    }
}
