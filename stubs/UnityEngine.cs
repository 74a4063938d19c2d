// Stand-in for Unity's UnityEngine: only the members the scripts in src/ use, plus Scene,
// which plays the engine's part (messages, serialized fields, coroutines, frames).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    /// <summary>Marks a private field that a scene fills.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object {
        public string name;

        public override string ToString() { return $"{name} ({GetType().Name})"; }
    }

    public class GameObject : Object {
        readonly List<MonoBehaviour> _components = new List<MonoBehaviour>();

        public GameObject(string name) { this.name = name; }

        public bool activeSelf { get; private set; } = true;

        /// <summary>
        /// Adds a component, its serialized fields filled by name as a scene would, then Awake and OnEnable if active.
        /// </summary>
        public T AddComponent<T>(params (string field, object value)[] fields) where T : MonoBehaviour, new() {
            T component = new T { gameObject = this };
            component.Fill(fields);
            _components.Add(component);
            if (activeSelf) { component.Activate(); }
            return component;
        }

        public void SetActive(bool value) {
            if (value == activeSelf) { return; }
            activeSelf = value;
            foreach (MonoBehaviour component in _components) {
                // Deactivating only sends OnDisable here, so running coroutines go on, unlike
                // Unity, which stops a MonoBehaviour's coroutines when its GameObject is
                // deactivated.
                if (value) { component.Activate(); } else { component.Send("OnDisable"); }
            }
        }
    }

    public class MonoBehaviour : Object {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        bool _awoken;
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Coroutine StartCoroutine(IEnumerator routine) { return Scene.current.Start(routine); }

        public void StopCoroutine(Coroutine routine) { routine.stopped = true; }

        internal void Fill((string field, object value)[] fields) {
            for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType) {
                foreach (FieldInfo field in type.GetFields(Members)) {
                    if (field.IsDefined(typeof(SerializeField)) && field.FieldType.IsGenericType && field.GetValue(this) == null) {
                        field.SetValue(this, Activator.CreateInstance(field.FieldType));
                    }
                    foreach ((string name, object value) in fields) {
                        if (name == field.Name) { field.SetValue(this, value); }
                    }
                }
            }
        }

        internal void Activate() {
            if (!_awoken) { _awoken = true; Send("Awake"); }
            Send("OnEnable");
            if (!started) { Scene.current.starting.Add(this); }
        }

        /// <summary>Calls a message method declared on this class or a base class, as Unity does.</summary>
        internal void Send(string message) {
            for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType) {
                MethodInfo method = type.GetMethod(message, Members, Type.EmptyTypes);
                if (method != null) { method.Invoke(this, null); return; }
            }
        }
    }

    public class Coroutine {
        internal IEnumerator routine;
        internal float resumeAt;
        internal bool stopped;
    }

    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time {
        public static float time { get; internal set; }
    }

    public static class Debug {
        public static void Log(object message) { Console.WriteLine(message); }

        /// <summary>
        /// The context is ignored here, unlike Unity, which links the message to that object in the
        /// editor console.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }
    }

    /// <summary>
    /// Stand-in only: the host that runs frames. A new Scene starts game time at zero.
    /// </summary>
    public class Scene {
        internal static Scene current = new Scene();
        internal readonly List<MonoBehaviour> starting = new List<MonoBehaviour>();
        readonly List<Coroutine> _running = new List<Coroutine>();

        public Scene() {
            current = this;
            Time.time = 0;
        }

        /// <summary>Runs one frame: time moves on, Start runs for new components, then waiting coroutines resume.</summary>
        public void RunFrame(float deltaTime) {
            Coroutine[] waiting = _running.ToArray();
            Time.time += deltaTime;
            MonoBehaviour[] toStart = starting.ToArray();
            starting.Clear();
            foreach (MonoBehaviour component in toStart) {
                if (component.gameObject.activeSelf && !component.started) { component.started = true; component.Send("Start"); }
            }
            foreach (Coroutine coroutine in waiting) {
                if (coroutine.stopped || Time.time >= coroutine.resumeAt) { Step(coroutine); }
            }
        }

        internal Coroutine Start(IEnumerator routine) {
            Coroutine coroutine = new Coroutine { routine = routine };
            _running.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        void Step(Coroutine coroutine) {
            // Stopped before it ran, finished, or stopped from inside itself.
            if (coroutine.stopped || !coroutine.routine.MoveNext() || coroutine.stopped) {
                _running.Remove(coroutine);
                return;
            }
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            coroutine.resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
        }
    }
}
