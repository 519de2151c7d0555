// Stand-in for the Unity UI and event-system modules (UnityEngine.UI, UnityEngine.EventSystems):
// the widgets' values the scripts read and set, and the click handler type. Draws nothing.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Image : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
