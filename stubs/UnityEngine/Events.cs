// Stand-in for the Unity engine: events, the event system and pointer events, with the members
// the game's scripts use. Not Unity's code; see README.md.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        // Persistent calls are those set in the inspector: copies of an object keep them, pointed
        // at the copy's own objects. Listeners added in code are not copied.
        List<(Object target, string method, object[] args)> persistent = new List<(Object, string, object[])>();
        List<UnityAction> listeners = new List<UnityAction>();

        /// <summary>Calls the target's public method (or "set_" property) with these arguments.</summary>
        public void AddPersistentListener(Object target, string method, params object[] args) => persistent.Add((target, method, args));

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (var (target, method, args) in persistent.ToList())
                if (target != null)
                    target.GetType().GetMethod(method).Invoke(target, args);
            foreach (var listener in listeners.ToList())
                listener();
        }

        internal UnityEvent Copy(Func<object, object> map)
        {
            var copy = (UnityEvent)MemberwiseClone();
            copy.persistent = persistent.Select(p => ((Object)map(p.target), p.method, p.args.Select(map).ToArray())).ToList();
            copy.listeners = new List<UnityAction>();
            return copy;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public Camera pressEventCamera;
        /// <summary>The object that receives the drag events after the first.</summary>
        public GameObject pointerDrag;
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        public GameObject currentSelectedGameObject { get; private set; }

        void OnEnable() => current = this;

        /// <summary>
        /// Only the object is stored, while Unity also sends deselect to the old selection and
        /// select to the new one.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer) => currentSelectedGameObject = selected;

        /// <summary>The drawn graphics whose rect holds the pointer, top-most (last drawn) first.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            // Every drawn graphic under the point counts here, with no raycaster or raycast-target
            // check, while Unity asks each canvas's raycasters and skips graphics that are not set
            // as raycast targets.
            raycastResults.AddRange(Engine.Active<Graphic>().Where(g => g.drawn && g.rectTransform.Contains(eventData.position))
                .Reverse().Select(g => new RaycastResult { gameObject = g.gameObject }));
        }
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static EventFunction<IPointerEnterHandler> pointerEnterHandler => (h, d) => h.OnPointerEnter((PointerEventData)d);
        public static EventFunction<IPointerExitHandler> pointerExitHandler => (h, d) => h.OnPointerExit((PointerEventData)d);
        public static EventFunction<IPointerDownHandler> pointerDownHandler => (h, d) => h.OnPointerDown((PointerEventData)d);
        public static EventFunction<IPointerUpHandler> pointerUpHandler => (h, d) => h.OnPointerUp((PointerEventData)d);
        public static EventFunction<IBeginDragHandler> beginDragHandler => (h, d) => h.OnBeginDrag((PointerEventData)d);
        public static EventFunction<IDragHandler> dragHandler => (h, d) => h.OnDrag((PointerEventData)d);
        public static EventFunction<IEndDragHandler> endDragHandler => (h, d) => h.OnEndDrag((PointerEventData)d);

        /// <summary>The object's T components that are active and enabled.</summary>
        static List<T> Handlers<T>(GameObject go) => go.components.OfType<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToList();

        public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler => Handlers<T>(go).Count > 0;

        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            var handlers = Handlers<T>(target);
            // An exception from one handler ends the loop and reaches the caller, while Unity logs
            // it and goes on to the next handler.
            handlers.ForEach(h => functor(h, eventData));
            return handlers.Count > 0;
        }
    }
}
