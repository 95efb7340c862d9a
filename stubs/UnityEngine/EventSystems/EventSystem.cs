// Stand-in for UnityEngine.EventSystems: the EventSystem, PointerEventData and the handler interfaces; PlayerLoop's click and drag commands send the events.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        static EventSystem _current;

        /// <summary>The first EventSystem placed in the scene.</summary>
        public static EventSystem current
        {
            // Here the first active EventSystem is found by a scan of the scene on the first read
            // and then kept, whereas Unity sets current as EventSystems are enabled.
            get { return _current != null ? _current : (_current = FindEventSystem()); }
        }

        static EventSystem FindEventSystem()
        {
            foreach (var go in GameObject.Scene)
                if (go.activeInHierarchy && go.GetComponent<EventSystem>() is EventSystem e) return e;
            return null;
        }

        /// <summary>No pointer moves over anything between the player's commands.</summary>
        public bool IsPointerOverGameObject(int pointerId = -1) { return false; }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
        public Vector2 delta { get; set; }
        public int clickCount { get; set; }
        public GameObject pointerDrag { get; set; }
    }

    public interface IEventSystemHandler { }

    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }

    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
}
