/* Stand-in for Unity's UnityEvent and the pointer-event interfaces: listeners are plain delegates,
 * and the host raises pointer events by calling the handlers with a PointerEventData it builds. */
using System;
using System.Runtime.CompilerServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public class UnityEvent
    {
        // Kept outside the fields, so that a copy made by Instantiate starts with no runtime
        // listeners, as in Unity.
        static readonly ConditionalWeakTable<UnityEvent, UnityAction> listeners = new ConditionalWeakTable<UnityEvent, UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.TryGetValue(this, out var calls);
            listeners.AddOrUpdate(this, calls + call);
        }

        public void Invoke()
        {
            if (listeners.TryGetValue(this, out var calls)) calls();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}
