// Stand-in for UnityEngine.EventSystems: the pointer handler interfaces the game implements and the event data it reads.
// The host calls the handlers itself (there is no event system or raycasting).
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public class PointerEventData
    {
        /// <summary>
        /// 画面上の位置(ピクセル)
        /// </summary>
        public Vector2 position { get; set; }
    }
}
