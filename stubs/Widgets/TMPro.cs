// Stand-in for TextMesh Pro (TMPro: TMP_Text, TextMeshProUGUI, TextMeshPro) — headless; not the real
// package. The texts keep their string and colour; nothing is drawn.
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        string m_Text = "";

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        public float fontSize { get; set; } = 36f;

        public void SetText(string text) { this.text = text; }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TextMeshPro : TMP_Text
    {
    }
}
