// Stand-in for the engine's scene objects: objects, game objects, components, behaviours, transforms.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object compares equal to null and tests false, as in the engine.
        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Unity's ToString adds the type, as in "Sun (UnityEngine.GameObject)"; here it gives only
        /// the name, which is what Program's inspect prints.
        /// </summary>
        public override string ToString() => name;

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) => Engine.doomed.Add(obj);

        // Copies the object a prefab's component sits on into an active "Name(Clone)", and returns
        // the copy's matching component.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a component is accepted here, while Unity also instantiates a GameObject. Unity
            // also keeps the clone of an inactive original inactive, whereas this copy is always
            // active.
            GameObject source = ((Component) original).gameObject;
            GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
            copy.components.Clear();
            foreach (Component component in source.components)
            {
                Component part = component.Copy();
                part.gameObject = copy;
                copy.components.Add(part);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.renderer)
            {
                copy.renderer.material = new Material(copy.renderer.material);
            }
            Engine.Wake(copy.components.OfType<MonoBehaviour>());
            return copy.components[source.components.IndexOf((Component) original)];
        }

        public static Object[] FindObjectsOfType(Type type) => Engine.Live().SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();

        public string tag = "Untagged";

        public int layer;

        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform) components[0];
        public Rigidbody rigidbody => (Rigidbody) GetComponent("Rigidbody");
        public Renderer renderer => (Renderer) GetComponent("Renderer");
        public AudioSource audio => (AudioSource) GetComponent("AudioSource");
        public Camera camera => (Camera) GetComponent("Camera");

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

        public Component[] GetComponents(Type type) => components.Where(type.IsInstanceOfType).ToArray();

        // Prefabs are kept inactive: nothing updates, finds or hits them.
        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// Unity logs an error when no behaviour has the method; here a missing receiver is
        /// silently skipped.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Send(behaviour, methodName, value);
            }
        }

        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(o => o.name == name.TrimStart('/'));
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public Rigidbody rigidbody => gameObject.rigidbody;
        public Renderer renderer => gameObject.renderer;
        public AudioSource audio => gameObject.audio;
        public Camera camera => gameObject.camera;

        public Component GetComponent(string type) => gameObject.GetComponent(type);

        internal Component Copy() => (Component) MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        public static void print(object message) => Console.WriteLine(message);
    }

    // No parents here, so local and world rotation are one.
    public class Transform : Component
    {
        public Vector3 position;

        public Quaternion rotation = Quaternion.identity;

        public Vector3 localScale = new Vector3(1, 1, 1);

        public Quaternion localRotation { get => rotation; set => rotation = value.normalized; }

        public Vector3 eulerAngles => rotation.eulerAngles;

        public void LookAt(Transform target)
        {
            Vector3 f = (target.position - position).normalized;
            rotation = Quaternion.Euler(-MathF.Asin(f.y) * 180 / MathF.PI, MathF.Atan2(f.x, f.z) * 180 / MathF.PI, 0);
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
