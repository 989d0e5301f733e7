// Stand-in for the Unity engine: UI and event-system types.
namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text; public Color color; }
    public class Image : Behaviour { public Color color; }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { public Vector2 position; }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
}
