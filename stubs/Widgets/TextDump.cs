// Headless helper (not part of Unity): lists the texts a player would see, for the host's `show`.
using System.Collections.Generic;
using UnityEngine;

namespace Headless
{
    public static class TextDump
    {
        /// <summary>
        /// (path, text) for every TMP_Text and UI.Text that is active in the hierarchy and enabled, and
        /// that no disabled Canvas on itself or above hides (popups are hidden by disabling their Canvas).
        /// The path is the names from the root down, joined by '/'.
        /// </summary>
        public static List<(string path, string text)> ActiveTexts()
        {
            List<(string path, string text)> list = new List<(string path, string text)>();
            foreach (TMPro.TMP_Text t in Object.FindObjectsOfType<TMPro.TMP_Text>())
                if (Visible(t))
                    list.Add((PathOf(t.transform), t.text));
            foreach (UnityEngine.UI.Text t in Object.FindObjectsOfType<UnityEngine.UI.Text>())
                if (Visible(t))
                    list.Add((PathOf(t.transform), t.text));
            return list;
        }

        /// <summary>Shown: active in the hierarchy, enabled where it is a Behaviour, and under no disabled Canvas.</summary>
        public static bool Visible(Component b)
        {
            if (b == null || b is Behaviour behaviour && !behaviour.enabled || !b.gameObject.activeInHierarchy)
                return false;
            for (Transform t = b.transform; t != null; t = t.parent)
            {
                Canvas c = t.GetComponent<Canvas>();
                if (c != null && !c.enabled)
                    return false;
            }
            return true;
        }

        public static string PathOf(Transform t)
        {
            string path = t.name;
            for (Transform p = t.parent; p != null; p = p.parent)
                path = p.name + "/" + path;
            return path;
        }
    }
}
