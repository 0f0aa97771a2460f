// Stand-in for Unity's UnityEngine.EventSystems: pointer event data and the handler interfaces the scripts implement.
namespace UnityEngine.EventSystems
{
    // Filled in by the caller (tests, the example) that sends a pointer event to a handler.
    public class PointerEventData
    {
        public Vector2 position;
        public Vector2 delta;
        public int pointerId;
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}
