// Stand-in for the engine's camera, renderer, audio source and material.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);

        // The camera on the object tagged "MainCamera".
        public static Camera main => (Camera) Object.FindObjectsOfType(typeof(Camera)).FirstOrDefault(c => ((Camera) c).gameObject.tag == "MainCamera");

        // A plain perspective through the camera's transform: 60 degrees vertical field of view.
        public Ray ScreenPointToRay(Vector3 position)
        {
            float scale = MathF.Tan(MathF.PI / 6) / (Screen.height / 2f);
            Vector3 direction = new Vector3((position.x - Screen.width / 2f) * scale, (position.y - Screen.height / 2f) * scale, 1);
            return new Ray(transform.position, transform.rotation * direction);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;

        public Material material;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
    }

    public class Material : Object
    {
        public Color color = Color.white;

        public Material() { }

        public Material(Material source) { color = source.color; name = source.name; }
    }
}
