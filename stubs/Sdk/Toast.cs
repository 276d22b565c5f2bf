// Stand-in for the ToastPlugin Android toast plugin (headless); not the real plugin. A toast is printed.
using UnityEngine;

namespace ToastPlugin
{
    public static class ToastHelper
    {
        public static void ShowToast(string text, bool isLong = false)
        {
            Debug.Log("[toast] " + text);
        }
    }
}
