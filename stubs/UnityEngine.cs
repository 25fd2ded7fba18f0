// A stand-in for the Unity engine (UnityEngine): only the members that the game and its start
// call, in Unity's names, doing the engine's work in plain C#. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        // The objects in the scene; a prefab is a GameObject outside it.
        internal static readonly List<GameObject> Scene = new List<GameObject>();

        public static GameObject Instantiate(GameObject original)
        {
            GameObject clone = new GameObject(original.name + "(Clone)");
            clone.components.Clear();
            foreach (Component c in original.components)
            {
                Component copy = (Component)c.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
                if (copy is Transform t) clone.transform = t;
            }
            return clone;
        }

        /// <summary>
        /// In this stub a component passed here stays on its GameObject, and a GameObject leaves
        /// the scene at once; Unity removes a destroyed component and carries out destruction only
        /// after the current update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Scene.Remove(obj as GameObject);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Scene.SelectMany(go => go.components.Prepend<Object>(go)).OfType<T>().ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour { }

    public class GameObject : Object
    {
        public string name;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; internal set; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            AddComponent(typeof(Transform));
            foreach (Type type in components) AddComponent(type);
            Scene.Add(this);
        }

        // The stand-in's way to make a prefab: a GameObject that is not in the scene.
        public static GameObject CreatePrefab(string name, params Type[] components)
        {
            GameObject prefab = new GameObject(name, components);
            Scene.Remove(prefab);
            return prefab;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        internal Component GetComponent(Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            // A RectTransform takes the place of the Transform.
            if (c is Transform t)
            {
                components.Remove(transform);
                transform = t;
            }
            components.Add(c);
            return c;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class RectTransform : Transform { }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
        public bool flipX;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { bools[name] = value; }

        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public float pitch = 1f;

        // In place of a sound, one line.
        public void Play()
        {
            Console.WriteLine("sound: " + gameObject.name + " (volume " + volume.ToString("0.00") + ", pitch " + pitch.ToString("0.00") + ")");
        }
    }

    public class Canvas : Behaviour { }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            float dx = target.x - current.x, dy = target.y - current.y;
            float distance = (float)Math.Sqrt(dx * dx + dy * dy);
            if (distance <= maxDistanceDelta || distance == 0f) return target;
            return new Vector2(current.x + dx / distance * maxDistanceDelta, current.y + dy / distance * maxDistanceDelta);
        }

        public static float Distance(Vector2 a, Vector2 b)
        {
            return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }

        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y) : this(x, y, 0f) { }

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

        public override bool Equals(object other)
        {
            return other is Vector3 v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
        }

        public override int GetHashCode() { return HashCode.Combine(x, y, z); }
    }

    public static class Time
    {
        // One frame is 1/60 s.
        public static float unscaledDeltaTime { get { return 1f / 60f; } }
        public static float timeScale = 1f;
        public static float deltaTime { get { return unscaledDeltaTime * timeScale; } }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        static readonly HashSet<object> pressed = new HashSet<object>();

        // The host presses a button or key for the next frame; World.Update clears it after that frame.
        public static void Press(string buttonName) { pressed.Add(buttonName); }

        public static void Press(KeyCode key) { pressed.Add(key); }

        internal static void Clear() { pressed.Clear(); }

        /// <summary>
        /// Any button name works in this stub; Unity throws an ArgumentException for a name that is
        /// not set up in its Input Manager.
        /// </summary>
        public static bool GetButtonDown(string buttonName) { return pressed.Contains(buttonName); }

        public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        /// <summary>
        /// The generator is System.Random, so a seed gives other numbers than the same seed gives
        /// in Unity.
        /// </summary>
        public static void InitState(int seed) { random = new System.Random(seed); }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = random.NextDouble() * 2 * Math.PI, radius = Math.Sqrt(random.NextDouble());
                return new Vector2((float)(radius * Math.Cos(angle)), (float)(radius * Math.Sin(angle)));
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>
        /// This stub only raises quitting and nothing stops, unlike a Unity player, which shuts
        /// down after the event.
        /// </summary>
        public static void Quit() { quitting?.Invoke(); }
    }
}
