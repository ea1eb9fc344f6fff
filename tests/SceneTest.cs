using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads the start's scene afresh and drives it as the start does: one frame a command.
public abstract class SceneTest
{
    // Player prefs live in the current folder: each run starts with none.
    static SceneTest() => Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);

    protected SceneTest() => Engine.Play("SolarSystemSim", SolarSystemScene.Build);

    protected static MouseOrbit Orbit(string camera = "Main Camera Left") => (MouseOrbit) GameObject.Find(camera).GetComponent("MouseOrbit");

    protected static GameObject Sun => GameObject.Find("Sun");

    protected static void Frame(int count = 1)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    protected static void Key(string key)
    {
        Input.keysDown.Add(key);
        Frame();
    }

    protected static void Click(string caption)
    {
        GUI.clicked = caption;
        Frame();
    }

    protected static void Slide(int slider, float value)
    {
        GUI.slides[slider] = value;
        Frame();
    }
}
