// Stands in for UnityEngine.EventSystems: pointer event data, the handler interfaces the host's taps, holds and drags call, and UIBehaviour.
namespace UnityEngine.EventSystems
{
    /// <summary>The host sets delta; there is no event system behind it.</summary>
    public class PointerEventData
    {
        public Vector2 delta { get; set; }
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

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

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public abstract class UIBehaviour : MonoBehaviour
    {
        public bool IsActive() => enabled && gameObject.activeInHierarchy;
    }
}
