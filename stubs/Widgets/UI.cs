// Stand-in for Unity's UI package (UnityEngine.UI widgets) — headless; not the real engine. UIBehaviour comes
// from the core's EventSystems. Widgets keep their state; nothing is drawn. Setting Toggle.isOn /
// Slider.value to a new value raises onValueChanged as Unity does.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
        public bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable { get; set; } = true;
    }

    public class Image : MaskableGraphic
    {
        float m_FillAmount = 1f;

        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get; set; }
        public bool preserveAspect { get; set; }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = System.Math.Clamp(value, 0f, 1f); } }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
    }

    public class Selectable : UIBehaviour
    {
        Graphic m_TargetGraphic;

        public bool interactable { get; set; } = true;

        /// <summary>
        /// The graphic the selectable tints; like Unity's editor default it is the Image on the same
        /// object (a UI button always carries one).
        /// </summary>
        public Graphic targetGraphic
        {
            get
            {
                // When none was set, this stub finds a Graphic on the object or adds an Image to
                // it; Unity's getter only returns the assigned graphic and adds no component.
                if (m_TargetGraphic == null)
                {
                    m_TargetGraphic = GetComponent<Graphic>();
                    if (m_TargetGraphic == null)
                        m_TargetGraphic = gameObject.AddComponent<Image>();
                }
                return m_TargetGraphic;
            }
            set { m_TargetGraphic = value; }
        }

        public Image image
        {
            get { return targetGraphic as Image; }
            set { targetGraphic = value; }
        }

        /// <summary>
        /// Only the flag counts here; Unity's IsInteractable also returns false when an enclosing
        /// CanvasGroup disallows interaction.
        /// </summary>
        public bool IsInteractable() { return interactable; }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        /// <summary>What a click on the button does: onClick, when it is active and interactable.</summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            // The event data is ignored, so any pointer button clicks here; Unity reacts to the
            // left button only.
            if (!IsActive() || !interactable)
                return;
            onClick.Invoke();
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }

        bool m_IsOn;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                    return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }

        public void SetIsOnWithoutNotify(bool value) { m_IsOn = value; }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        float m_Value;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        /// <summary>
        /// Changing the range here leaves value as it is; Unity re-clamps value when minValue or
        /// maxValue changes.
        /// </summary>
        public float minValue { get; set; } = 0f;
        public float maxValue { get; set; } = 1f;
        public bool wholeNumbers { get; set; }

        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Clamp(value);
                if (m_Value == v)
                    return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }

        public float normalizedValue
        {
            get { return maxValue == minValue ? 0f : (m_Value - minValue) / (maxValue - minValue); }
            set { this.value = minValue + (maxValue - minValue) * value; }
        }

        public void SetValueWithoutNotify(float input) { m_Value = Clamp(input); }

        float Clamp(float v)
        {
            float lo = System.Math.Min(minValue, maxValue), hi = System.Math.Max(minValue, maxValue);
            v = System.Math.Clamp(v, lo, hi);
            if (wholeNumbers)
                v = (float)System.Math.Round(v);
            return v;
        }
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }

        string m_Text = "";

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();

        public string text
        {
            get { return m_Text; }
            set
            {
                string v = value ?? "";
                if (m_Text == v)
                    return;
                m_Text = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class ScrollRect : UIBehaviour
    {
        Vector2 m_Normalized;

        public RectTransform content { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public Vector2 velocity { get; set; }

        /// <summary>
        /// Only stored, unclamped, and moves no content; Unity computes it from the content and
        /// viewport bounds.
        /// </summary>
        public Vector2 normalizedPosition
        {
            get { return m_Normalized; }
            set { m_Normalized = value; }
        }

        public float horizontalNormalizedPosition
        {
            get { return m_Normalized.x; }
            set { m_Normalized = new Vector2(value, m_Normalized.y); }
        }

        public float verticalNormalizedPosition
        {
            get { return m_Normalized.y; }
            set { m_Normalized = new Vector2(m_Normalized.x, value); }
        }
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
    }
}
