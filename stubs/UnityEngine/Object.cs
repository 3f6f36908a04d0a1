// A stand-in for the Unity engine, not the engine: the objects, components and null rules
// that the scripts in src/Assets/Program call, written from those calls alone.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // Takes effect at the end of the frame, as in Unity.
        public static void Destroy(Object obj) => Engine.doomed.Add(obj);

        // A new object in the scene with the original's name, tag and position; each component a new
        // instance of its type (its field initialisers run) with the original's public fields copied.
        public static T Instantiate<T>(T original) where T : Object
        {
            var from = original as GameObject;
            var copy = new GameObject(from.name) { tag = from.tag };
            copy.transform.position = from.transform.position;
            foreach (var c in from.components)
            {
                var n = (Component)System.Activator.CreateInstance(c.GetType());
                foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    f.SetValue(n, f.GetValue(c));
                copy.Add(n);
            }
            return copy as T;
        }

        // Unity's null rules: a destroyed object equals null and is false.
        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !Alive(a) && !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool active { get; private set; } = true;
        public Transform transform { get; } = new Transform();
        internal List<Component> components = new List<Component>();

        // As in Unity, a new GameObject is in the scene.
        public GameObject(string name)
        {
            this.name = name;
            transform.gameObject = this;
            Engine.scene.Add(this);
        }

        public GameObject gameObject => this;
        public void SetActive(bool value) => active = value;
        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Add(c);
            return c;
        }

        internal void Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        // Both see only the active objects in the scene.
        public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.active && g.name == name);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(g => g.active && g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }

        public void Translate(float x, float y, float z) => position = new Vector3(position.x + x, position.y + y, position.z + z);
    }
}
