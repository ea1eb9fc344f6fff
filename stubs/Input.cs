// Stand-in for the engine's input: this frame's keys, mouse buttons, mouse position and axes, set by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition;
        public static HashSet<string> keysDown = new HashSet<string>();
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        static bool[] held = new bool[3], up = new bool[3];

        // Mouse buttons: 0 left, 1 right, 2 middle. Pressed ones stay held until released.
        public static void Press(int button) => held[button] = true;

        public static void Release(int button)
        {
            held[button] = false;
            up[button] = true;
        }

        internal static void NextFrame()
        {
            keysDown.Clear();
            axes.Clear();
            Array.Clear(up);
        }

        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonUp(int button) => up[button];
        public static bool GetKeyDown(string name) => keysDown.Contains(name);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
    }
}
