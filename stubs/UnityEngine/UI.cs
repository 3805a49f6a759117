// Stand-in for Unity's UI package (UnityEngine.UI): images, texts, buttons, sliders and outlines
// as plain components that hold their values; nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public bool preserveAspect;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Outline : MonoBehaviour { }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public Image image { get { return GetComponent<Image>(); } }
    }

    public class Slider : MonoBehaviour
    {
        float current;
        public float maxValue = 1f;
        /// <summary>Kept between 0 and maxValue.</summary>
        public float value
        {
            get { return current; }
            set { current = value < 0 ? 0 : value > maxValue ? maxValue : value; }
        }
    }
}
