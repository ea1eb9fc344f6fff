/*
 * Drives the scene that SolarSystemScene.Build makes from standard input. Each command sets stub
 * input, a click, a slider value or a message, then runs frames and prints the last frame's GUI,
 * any inspection and the main camera's MouseOrbit. Keys, axes, clicks and slides last one frame,
 * while held buttons and the mouse position persist.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

// One command a line; each runs one frame (frame N runs N), then prints what the GUI drew and a status line.
Engine.Play("SolarSystemSim", SolarSystemScene.Build);
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ');
    string rest = string.Join(' ', words.Skip(1));
    int frames = 1;
    switch (words[0])
    {
        // frame 0 runs nothing and reprints the last frame's output; a non-number throws and ends
        // the loop.
        case "frame": frames = words.Length > 1 ? int.Parse(words[1]) : 1; break;
        case "key": Input.keysDown.Add(rest); break;
        case "press": foreach (string button in words.Skip(1)) Input.Press(int.Parse(button)); break;
        case "release": foreach (string button in words.Skip(1)) Input.Release(int.Parse(button)); break;
        case "at": Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0); break;
        // Every word between the command and the value forms the axis name: "axis Mouse X 2" sets
        // "Mouse X" to 2.
        case "axis": Input.axes[string.Join(' ', words[1..^1])] = Number(words[^1]); break;
        case "click": GUI.clicked = rest; break;
        case "slide": GUI.slides[int.Parse(words[1])] = Number(words[2]); break;
        case "send": Camera.main.gameObject.SendMessage(words[1], string.Join(' ', words.Skip(2))); break;
        case "inspect": break;
        // An unknown or empty line prints the help and skips both the frames and the status line.
        default: Console.WriteLine("commands: frame N, key K, press B, release B, at X Y, axis NAME V, click CAPTION, slide N V, send METHOD ARG, inspect NAME"); continue;
    }
    for (int i = 0; i < frames; i++)
    {
        Engine.Frame();
    }
    GUI.drawn.ForEach(Console.WriteLine);
    if (words[0] == "inspect")
    {
        Inspect(GameObject.Find(rest));
    }
    MouseOrbit orbit = (MouseOrbit) Camera.main.GetComponent("MouseOrbit");
    // The ?. operator tests the plain reference, not the engine's destroyed-equals-null rule, so a
    // destroyed target still prints its name.
    Console.WriteLine($"> camera {orbit.transform.position} target {orbit.target?.name} distance {orbit.distance} time {Time.time:0.00}{(Screen.fullScreen ? " fullscreen" : "")}");
}

static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

// The public fields of the object's components, as the engine's inspector shows them.
static void Inspect(GameObject target)
{
    foreach (Component component in target?.GetComponents(typeof(Component)) ?? Array.Empty<Component>())
    {
        foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Console.WriteLine($"{component.GetType().Name}.{field.Name} = {field.GetValue(component)}");
        }
    }
}
