// Stand-in for the Unity engine (Unity 5's API): its objects, components and the player loop
// that calls the scripts, plus the Inspector's part of setting their fields. Nothing is rendered.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object equals null and is false, as in the engine.
        public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? (object)a == b : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);

        // Carried out at the end of the frame in which the delay has run out, never at once.
        public static void Destroy(Object obj, float t = 0f) => PlayerLoop.Schedule(t, obj.OnDestroyed);

        // No scene is ever unloaded here, so every object already outlives a load.
        public static void DontDestroyOnLoad(Object target) { }

        internal virtual void OnDestroyed() => destroyed = true;
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();

        public string tag;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            all.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // The components of type T on every active object.
        internal static IEnumerable<T> Live<T>() => all.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>());

        public static GameObject[] FindGameObjectsWithTag(string tag) => all.Where(g => g.activeSelf && g.tag == tag).ToArray();

        // Calls the method on every MonoBehaviour of the object, disabled ones too.
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
                PlayerLoop.Call(behaviour, methodName, value);
        }

        internal override void OnDestroyed()
        {
            base.OnDestroyed();
            all.Remove(this);
            foreach (Component component in components.ToArray())
                component.OnDestroyed();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        internal override void OnDestroyed()
        {
            base.OnDestroyed();
            gameObject.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        // Runs after the delay even while the behaviour is disabled; not once it is destroyed.
        public void Invoke(string methodName, float time) => PlayerLoop.Schedule(time, () => { if (this) PlayerLoop.Call(this, methodName); });
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    /// <summary>
    /// Plays the game frame by frame, as the engine's player loop does.
    /// </summary>
    public static class PlayerLoop
    {
        static List<(float due, Action action)> pending = new List<(float, Action)>();

        /// <summary>
        /// One frame of the given length: Awake, then Start, then Update, then what has come due.
        /// </summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            foreach (MonoBehaviour b in Live().Where(b => !b.awoken))
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            // Enabled is read as each behaviour's turn comes: a Start may switch off a later one.
            foreach (MonoBehaviour b in Live().Where(b => b.awoken && !b.started && b.enabled))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in Live().Where(b => b.started && b.enabled))
                Call(b, "Update");
            Time.time += Time.deltaTime;
            List<(float due, Action action)> due = pending.FindAll(p => p.due <= Time.time);
            pending.RemoveAll(p => p.due <= Time.time);
            due.ForEach(p => p.action());
        }

        /// <summary>
        /// A clean engine: every object destroyed, nothing pending, PlayerPrefs cleared, scene 0.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in GameObject.all.ToArray())
                go.OnDestroyed();
            pending.Clear();
            Time.time = 0f;
            Time.timeScale = 1f;
            PlayerPrefs.DeleteAll();
            SceneManagement.SceneManager.LoadScene(0);
        }

        static MonoBehaviour[] Live() => GameObject.Live<MonoBehaviour>().ToArray();

        internal static void Schedule(float delay, Action action) => pending.Add((Time.time + delay, action));

        internal static void Call(object target, string methodName, params object[] args) =>
            (Find(target, methodName) as MethodInfo)?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);

        // Private members of base classes too, as the engine finds M_SceneBase's Awake.
        internal static MemberInfo Find(object target, string name)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
                foreach (MemberInfo member in type.GetMember(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    return member;
            return null;
        }
    }

    /// <summary>
    /// Sets a component's fields, private serialized ones included, as the Inspector does.
    /// </summary>
    public static class Inspector
    {
        public static void Set(Object target, params object[] namesAndValues)
        {
            for (int i = 0; i < namesAndValues.Length; i += 2)
                ((FieldInfo)PlayerLoop.Find(target, (string)namesAndValues[i])).SetValue(target, namesAndValues[i + 1]);
        }
    }
}
