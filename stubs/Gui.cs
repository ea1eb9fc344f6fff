// Stand-in for the engine's immediate-mode GUI: records what each frame draws and answers the host's
// clicks and slider values.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GUIStyle
    {
        public string name;

        // A string names a style of the current skin.
        public static implicit operator GUIStyle(string styleName) => GUI.skin.customStyles.FirstOrDefault(s => s.name == styleName);
    }

    public class GUISkin
    {
        public GUIStyle[] customStyles;
    }

    public class GUILayoutOption { }

    public static class GUI
    {
        public static GUISkin skin;

        // The host's side: what this frame drew, the caption clicked and the slider values set this frame.
        public static List<string> drawn = new List<string>();
        public static string clicked;
        public static Dictionary<int, float> slides = new Dictionary<int, float>();
        internal static int sliders;

        public static void Box(Rect position, string text) => drawn.Add("box " + text);

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            drawn.Add("button " + text + (style?.name == "true" ? " *" : ""));
            return text == clicked;
        }

        // The n-th slider of a frame returns the host's value for it, kept within its bounds.
        internal static float Slider(float value, float leftValue, float rightValue)
        {
            if (slides.TryGetValue(++sliders, out float set))
            {
                value = Mathf.Clamp(set, System.Math.Min(leftValue, rightValue), System.Math.Max(leftValue, rightValue));
            }
            drawn.Add("slider " + sliders + " = " + value);
            return value;
        }
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }

        public static void Label(string text, params GUILayoutOption[] options) => GUI.drawn.Add("label " + text);
        public static bool Button(string text, params GUILayoutOption[] options) => GUI.Button(default(Rect), text, null);
        public static bool RepeatButton(string text, params GUILayoutOption[] options) => GUI.Button(default(Rect), text, null);
        public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) => GUI.Slider(value, leftValue, rightValue);
    }
}
