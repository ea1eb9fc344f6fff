// Stand-in for the engine's global settings: time, application, screen, render settings and player prefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;

        public static float time;

        // One frame at the target frame rate (60 while unset), scaled.
        public static float deltaTime => (Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 1f / 60) * timeScale;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        public static string loadedLevelName;

        // The host builds the scene again under this name at the end of the frame.
        public static void LoadLevel(string name) => Engine.nextLevel = name;

        // The web page is not here, so the script is printed.
        public static void ExternalEval(string script) => Console.WriteLine("ExternalEval: " + script);
    }

    public static class Screen
    {
        public static int width = 1024, height = 768;

        public static bool fullScreen;
    }

    public static class RenderSettings
    {
        public static float haloStrength;

        public static Material skybox;
    }

    // Floats by key in a plain text file in the current folder, written on each SetFloat and read at first use.
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, float> prefs;

        static Dictionary<string, float> Prefs => prefs ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(line => line.Split('\t')).ToDictionary(p => p[0], p => float.Parse(p[1], CultureInfo.InvariantCulture))
            : new Dictionary<string, float>();

        public static float GetFloat(string key) => Prefs.TryGetValue(key, out float value) ? value : 0;

        public static void SetFloat(string key, float value)
        {
            Prefs[key] = value;
            File.WriteAllLines(FileName, Prefs.Select(p => p.Key + "\t" + p.Value.ToString("R", CultureInfo.InvariantCulture)));
        }
    }
}
