// Stand-in for the engine's player loop: loads a scene, sends the behaviours their messages frame by
// frame, and destroys objects at the end of the frame. The host drives it with Play and Frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> doomed = new List<Object>();
        internal static string nextLevel;
        static Action build;

        // Starts afresh: the scene is built by the host's code, since scenes are not written.
        public static void Play(string level, Action scene)
        {
            build = scene;
            Time.timeScale = 1;
            Time.time = 0;
            Screen.fullScreen = false;
            Load(level);
        }

        static void Load(string level)
        {
            doomed.AddRange(objects);
            Sweep();
            Application.loadedLevelName = level;
            build();
            Wake(Behaviours());
        }

        internal static IEnumerable<GameObject> Live() => objects.Where(o => o.activeSelf && !o.destroyed);

        static List<MonoBehaviour> Behaviours() => Live().SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();

        // Awake, then Main: UnityScript's top-level code, run when the object loads.
        internal static void Wake(IEnumerable<MonoBehaviour> behaviours)
        {
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.awake))
            {
                behaviour.awake = true;
                Send(behaviour, "Awake");
                Send(behaviour, "Main");
            }
        }

        // Calls a message the behaviour has; an exception in a script is printed and the frame goes on.
        internal static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message);
            try
            {
                method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(behaviour.GetType().Name + "." + message + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }

        static void SendAll(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                Send(behaviour, message);
            }
        }

        public static void Frame()
        {
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            Time.time += Time.deltaTime;
            SendAll("FixedUpdate");
            Physics.Step();
            SendAll("Update");
            SendAll("LateUpdate");
            GUI.drawn.Clear();
            GUI.sliders = 0;
            SendAll("OnGUI");
            Sweep();
            if (nextLevel != null)
            {
                string level = nextLevel;
                nextLevel = null;
                Load(level);
            }
            Input.NextFrame();
            GUI.clicked = null;
            GUI.slides.Clear();
        }

        static void Sweep()
        {
            foreach (Object obj in doomed)
            {
                obj.destroyed = true;
                if (obj is GameObject gameObject)
                {
                    objects.Remove(gameObject);
                    gameObject.components.ForEach(c => c.destroyed = true);
                }
            }
            doomed.Clear();
        }
    }
}
