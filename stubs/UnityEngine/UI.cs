// Stand-in for Unity's UI (not Unity): texts, images and sprites hold their values for the screen the
// host prints; a click reaches the pointer-click handlers.
namespace UnityEngine
{
    public class Sprite : Object { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";

        internal override string Describe()
        {
            return "\"" + text + "\"";
        }
    }

    public class Image : Behaviour
    {
        public Sprite sprite;

        public void SetNativeSize() { }

        internal override string Describe()
        {
            return sprite == null ? null : "[" + sprite.name + "]";
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
