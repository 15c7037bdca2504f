// Stand-in for the Unity engine (a host program, not rebuilt): the UnityEngine.UI components the game reads and writes.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Text : Graphic
    {
        [SerializeField] protected string m_Text = "";
        readonly TextGenerator generator = new TextGenerator();

        public virtual string text { get { return m_Text ?? ""; } set { m_Text = value; } }
        public TextGenerator cachedTextGenerator { get { return generator; } }
        public TextGenerationSettings GetGenerationSettings(Vector2 extents) { return new TextGenerationSettings { generationExtents = extents }; }
    }

    public struct UILineInfo
    {
        public int startCharIdx;
        public int height;
        public float topY;
    }

    public struct TextGenerationSettings
    {
        public Vector2 generationExtents;
    }

    /// <summary>Lays text out in lines; with no font here, lines break only at line breaks.</summary>
    public class TextGenerator
    {
        readonly List<UILineInfo> lineInfos = new List<UILineInfo>();
        public IList<UILineInfo> lines { get { return lineInfos; } }

        public bool Populate(string str, TextGenerationSettings settings)
        {
            lineInfos.Clear();
            lineInfos.Add(new UILineInfo { startCharIdx = 0 });
            // Each line gets only startCharIdx; height and topY stay 0, where Unity fills them
            // from the font.
            for (int i = 0; i < str.Length - 1; i++)
                if (str[i] == '\n') lineInfos.Add(new UILineInfo { startCharIdx = i + 1 });
            return true;
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public bool isOn;
    }

    public class Slider : Selectable
    {
        public float minValue = 0f;
        public float maxValue = 1f;
        [SerializeField] float m_Value;
        /// <summary>
        /// The clamp uses the range at the time of setting: a later change to minValue or maxValue
        /// leaves the value unclamped. There is also no onValueChanged, unlike Unity's Slider.
        /// </summary>
        public float value { get { return m_Value; } set { m_Value = Mathf.Clamp(value, minValue, maxValue); } }
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
        public RectTransform viewport;
        public float verticalNormalizedPosition;
    }

    public class Canvas : Behaviour { }
}
