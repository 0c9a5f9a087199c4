/* Stand-in for Unity's UI components (UnityEngine.UI): they hold what the scripts set, with
 * Unity's defaults; nothing is drawn. A Button's onClick is raised by the host with Invoke(). */
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Button : MonoBehaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        [System.Serializable]
        public class ButtonClickedEvent : UnityEvent { }
    }

    public class InputField : MonoBehaviour { }

    public class CanvasScaler : MonoBehaviour
    {
        public float matchWidthOrHeight;
    }
}
