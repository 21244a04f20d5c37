// Stand-in for Unity's UI modules (UnityEngine.UI, TMPro, UnityEngine.EventSystems, UnityEngine.Events):
// texts and images that hold what the scripts set, and the pointer events the host delivers.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = string.Empty;
        public Color color = Color.white;
        public int fontSize = 14;
    }

    public class Image : Component
    {
        public Color color = Color.white;
        public float fillAmount = 1;
        public Sprite sprite;
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TMP_Text : Component
    {
        public string text = string.Empty;
        public Color color = Color.white;
        public float fontSize = 36;
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>The host creates one at a press and moves its position while the finger drags.</summary>
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }

    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.Events
{
    public class UnityEvent { }
}
