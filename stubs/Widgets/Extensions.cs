// Stand-ins for small UI/animation packages the code imports (Coffee.UIExtensions, Spine.Unity,
// DG.Tweening) — headless; not the real packages. Plain state only.
using UnityEngine;
using UnityEngine.UI;

namespace Coffee.UIExtensions
{
    public class ShinyEffectForUGUI : BaseMeshEffect
    {
        float m_Location;

        /// <summary>Position of the shine across the graphic, 0 to 1.</summary>
        public float location { get { return m_Location; } set { m_Location = System.Math.Clamp(value, 0f, 1f); } }
        public float width { get; set; } = 0.25f;
        public float rotation { get; set; }
        public float softness { get; set; } = 1f;
        public float brightness { get; set; } = 1f;
        public float gloss { get; set; } = 1f;
    }
}

namespace Spine.Unity
{
    public class SkeletonGraphic : MaskableGraphic
    {
        public string startingAnimation { get; set; } = "";
        public bool startingLoop { get; set; }
    }
}

namespace DG.Tweening
{
    public static class DOTween
    {
        public static int KillAll() { return 0; }
    }
}
