// Stands in for the Unity engine (namespace UnityEngine): the members that the scripts call, with the engine's
// behaviour that they rely on (Awake, Start, Update, Instantiate, Destroy). It draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public record struct Vector2(float x, float y);
    public record struct Vector3(float x, float y, float z);
    public record struct Color(float r, float g, float b, float a = 1)
    {
        public override string ToString() => $"({r}, {g}, {b}, {a})";
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public static class JsonUtility
    {
        // public fields only, as the engine writes them; properties are left out
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver
            {
                Modifiers = { info =>
                {
                    for (int i = info.Properties.Count - 1; i >= 0; i--)
                        if (info.Properties[i].AttributeProvider is PropertyInfo) info.Properties.RemoveAt(i);
                } }
            }
        };
        /// <summary>
        /// Unity's JsonUtility also writes private fields marked [SerializeField]; this stub writes
        /// public fields only.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    // The scene's objects and the frame loop.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();

        // unloads the scene, as loading another one does
        public static void Clear() => objects.Clear();

        public static void RunFrame()
        {
            foreach (MonoBehaviour b in objects.ToList().SelectMany(g => g.GetComponents<MonoBehaviour>()))
            {
                if (!b.gameObject.activeInHierarchy) continue;
                if (!b.started)
                {
                    b.started = true;
                    b.Call("Start");
                }
                b.Call("Update");
            }
        }

        // an exception that a script throws is printed and the engine goes on
        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Console.Error.WriteLine(e is TargetInvocationException ? e.InnerException : e); }
        }
    }

    public class Object
    {
        internal bool destroyed;

        public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;

        /// <summary>
        /// The copy keeps the original's name here, whereas Unity adds " (Clone)" to the name of an
        /// instantiated root.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = original.Copy(copies);
            foreach (var pair in copies)
                if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, copies);
            copy.transform.parent = parent;
            copy.Wake();
            return copy;
        }

        // public and [SerializeField] fields; one that points inside the copied hierarchy points at the copy
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> copies)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                    {
                        object value = f.GetValue(from);
                        if (value is Object o && copies.TryGetValue(o, out Object inside)) value = inside;
                        // The value itself is set, so a list or array field ends up shared by
                        // original and copy, whereas Unity's Instantiate gives the copy its own
                        // serialized list.
                        f.SetValue(to, value);
                    }
        }

        /// <summary>
        /// Unity destroys a component passed here and removes the object only after the current
        /// Update loop; this stub removes a GameObject at once and ignores anything else.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject g)
            {
                g.transform.parent = null;
                g.Remove();
            }
        }
    }

    public class GameObject : Object
    {
        public string name;
        public bool activeSelf = true;
        public Transform transform;
        readonly List<Component> components = new List<Component>();

        // every object here is UI: its transform is a RectTransform
        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            Wake();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SetActive(bool value)
        {
            activeSelf = value;
            Wake();
        }

        // Awake runs once, when the object first becomes active in the hierarchy
        internal void Wake()
        {
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
            {
                if (!activeInHierarchy) return;
                if (b.awoken) continue;
                b.awoken = true;
                b.Call("Awake");
            }
            for (int i = 0; i < transform.childCount && activeInHierarchy; i++)
                transform.GetChild(i).gameObject.Wake();
        }

        internal GameObject Copy(Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(name) { activeSelf = activeSelf };
            copies[transform] = copy.transform;
            foreach (Component c in components.Skip(1))
            {
                var cc = (Component)Activator.CreateInstance(c.GetType());
                cc.gameObject = copy;
                copy.components.Add(cc);
                copies[c] = cc;
            }
            for (int i = 0; i < transform.childCount; i++)
                transform.GetChild(i).gameObject.Copy(copies).transform.parent = copy.transform;
            return copy;
        }

        internal void Remove()
        {
            destroyed = true;
            foreach (Component c in components) c.destroyed = true;
            Engine.objects.Remove(this);
            for (int i = 0; i < transform.childCount; i++) transform.GetChild(i).gameObject.Remove();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        // itself first, then its active children
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++)
                if (transform.GetChild(i).gameObject.activeInHierarchy)
                    found = transform.GetChild(i).GetComponentInChildren<T>();
            return found;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        /// <summary>
        /// Unity also calls OnEnable, OnDisable, LateUpdate and OnDestroy; here only Awake, Start
        /// and Update are ever called.
        /// </summary>
        internal void Call(string method)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (m != null) Engine.Guard(() => m.Invoke(this, null));
        }
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        [SerializeField] Vector3 positionValue;

        public bool positionSet { get; private set; }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        /// <summary>
        /// A stored value that moving a parent does not change, unlike Unity's world-space
        /// position.
        /// </summary>
        public Vector3 position
        {
            get => positionValue;
            set { positionValue = value; positionSet = true; }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
    }

    public class RectTransform : Transform
    {
        [SerializeField] Vector2 anchoredPositionValue;
        public Vector2 sizeDelta;

        public bool anchoredPositionSet { get; private set; }

        public Vector2 anchoredPosition
        {
            get => anchoredPositionValue;
            set { anchoredPositionValue = value; anchoredPositionSet = true; }
        }
    }
}
