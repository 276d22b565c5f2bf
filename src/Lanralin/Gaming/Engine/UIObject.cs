/*
 * Inspector-editable description of a GameObject to adjust, with an option, a mode, an axis and a
 * multiplier that defaults to 1.
 */
using System;
using UnityEngine;

namespace Lanralin.Gaming.Engine {
    [Serializable]
    public class UIObject {
        public GameObject ObjectToSet;
        public SettingOption Option;
        public SettingMode Mode;
        public AxisToSet Axis;
        public float SetMultiplier = 1f;
    }
}
