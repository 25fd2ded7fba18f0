// A stand-in for the Unity engine (Unity.Entities, the early hybrid ECS): systems whose [Inject]
// structs are filled from the scene before each OnUpdate, and a World that runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Unity.Entities
{
    [AttributeUsage(AttributeTargets.Field)]
    public class InjectAttribute : Attribute { }

    public abstract class ComponentSystem
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        protected abstract void OnUpdate();

        internal void Update()
        {
            foreach (FieldInfo field in GetType().GetFields(Fields).Where(f => f.IsDefined(typeof(InjectAttribute))))
            {
                field.SetValue(this, Inject(field.FieldType));
            }
            OnUpdate();
        }

        // Fills a group with the scene's objects that carry every component type it names.
        static object Inject(Type group)
        {
            FieldInfo[] fields = group.GetFields(Fields);
            Type[] needed = fields.Where(f => f.FieldType.IsGenericType).Select(f => f.FieldType.GetGenericArguments()[0]).ToArray();
            GameObject[] matches = UnityEngine.Object.Scene.Where(go => needed.All(t => go.GetComponent(t) != null)).ToArray();
            object value = Activator.CreateInstance(group);
            foreach (FieldInfo field in fields)
            {
                object filled = field.FieldType == typeof(int)
                    ? matches.Length
                    : Activator.CreateInstance(field.FieldType, Fields, null, new object[] { matches }, null);
                field.SetValue(value, filled);
            }
            return value;
        }
    }

    public class ComponentArray<T> where T : Component
    {
        readonly T[] items;

        internal ComponentArray(GameObject[] objects) { items = objects.Select(go => (T)go.GetComponent(typeof(T))).ToArray(); }

        public T this[int index] { get { return items[index]; } }
    }

    public class GameObjectArray
    {
        readonly GameObject[] items;

        internal GameObjectArray(GameObject[] objects) { items = objects; }

        public GameObject this[int index] { get { return items[index]; } }
    }

    public class World
    {
        readonly List<ComponentSystem> systems;

        // Creates every ComponentSystem of the game's assembly, as Unity's default world does.
        public World(Assembly game)
        {
            systems = game.GetTypes()
                .Where(t => t.IsSubclassOf(typeof(ComponentSystem)) && !t.IsAbstract)
                .OrderBy(t => t.Name, StringComparer.Ordinal)
                .Select(t => (ComponentSystem)Activator.CreateInstance(t))
                .ToList();
        }

        // One frame: each system in name order, then the frame's input is cleared.
        public void Update()
        {
            foreach (ComponentSystem system in systems) system.Update();
            Input.Clear();
        }
    }
}
