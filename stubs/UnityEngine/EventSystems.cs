// Stand-in for the Unity engine: the EventSystems handler interfaces and PointerEventData (the host calls the handlers).
namespace UnityEngine.EventSystems
{
  public interface IEventSystemHandler { }
  public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
  public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

  public class PointerEventData { }
}
