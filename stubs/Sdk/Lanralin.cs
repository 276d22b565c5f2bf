// Stand-in for the Lanralin engine helper library's bases (headless); not the real library. The game's
// subclasses add nothing; the bases are empty but for what their names say.
using UnityEngine;

namespace Lanralin.Gaming.Engine
{
    public class _EngineInput : MonoBehaviour
    {
    }

    public class _EngineInputMBox : MonoBehaviour
    {
    }

    /// <summary>Keeps its object across scene loads.</summary>
    public class _DontDestroyOnLoad : MonoBehaviour
    {
        protected virtual void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    public class _UILayoutManual : MonoBehaviour
    {
    }

    public enum AxisToSet
    {
    }

    public enum SettingMode
    {
    }

    public enum SettingOption
    {
    }
}
