// Stands in for the Unity engine's event system (UnityEngine.EventSystems): not the engine, only what the
// game's scripts call. The host hands pointer events to the handlers.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
