/*
 * Picks a background for the current screen shape when the component starts. Each configured entry
 * is hidden, then shown again if its width-to-height ratio matches the screen's, with both rounded
 * to two decimals. The default background appears only when no entry matched.
 */
using System;
using UnityEngine;

namespace Lanralin.Gaming.Engine {
    /// <summary>
    /// Abstract, so only a derived component can be attached and run Start.
    /// </summary>
    public abstract class _BackImageRatio : MonoBehaviour {
        public ScreeRatioSetting[] Background;
        public GameObject DefaultBG;
        private bool isActive;

        // Start is called before the first frame update
        void Start() {
            DefaultBG.active = false;
            foreach (var item in Background) {
                item.DisplayObject.active = false;
                // For example, a 1920x1080 screen gives 1.78 and matches ScreenRatio (16, 9),
                // while a portrait 1080x1920 screen gives 0.56 and needs (9, 16). If several
                // entries match, all of them stay visible.
                if (System.Math.Round(((float)Screen.width / (float)Screen.height), 2) == Math.Round((item.ScreenRatio.x / item.ScreenRatio.y), 2)) {
                    item.DisplayObject.active = true;
                    isActive = true;
                }
            }
            if (!isActive) {
                DefaultBG.active = true;
            }
        }
    }

    [Serializable]
    public class ScreeRatioSetting {
        public GameObject DisplayObject;
        public Vector2 ScreenRatio;
    }
}
