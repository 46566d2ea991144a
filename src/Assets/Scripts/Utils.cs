/*
 * Static helpers for Unity objects. SetChildText relies on FindDeepChild's recursive name search
 * to find a descendant and set its UI text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts
{
    public static class Utils
    {
        public static Color ColorFromInt(int r, int g, int b, int a)
        {
            // Divides each channel by 255 without clamping, so 255 gives 1.0f and 128 gives about
            // 0.502f.
            return new Color(r / 255.0f, g / 255.0f, b / 255.0f, a / 255.0f);
        }

        public static Transform FindDeepChild(this Transform parent, string name)
        {
            // Checks direct children first, then searches depth-first into each child in order.
            // Returns null when no descendant has the name.
            var result = parent.Find(name);
            if (result != null)
                return result;
            foreach (Transform child in parent)
            {
                result = child.FindDeepChild(name);
                if (result != null)
                    return result;
            }
            return null;
        }

        public static void SetChildText(this GameObject gameObject, string childName, string textValue)
        {
            var child = gameObject.transform.FindDeepChild(childName);
            if (child == null)
                throw new Exception("Не найден объект: " + childName);
            var text = child.GetComponent<Text>();

            text.text = textValue;
        }

        /// <summary>
        /// Just bring window to the top.
        /// </summary>
        public static void WindowOnTop(Component component)
        {
            var windowRect = component.GetComponent<RectTransform>();
            // The last sibling is drawn after the others, so the window renders above them.
            windowRect.SetAsLastSibling();
        }
    }
}
