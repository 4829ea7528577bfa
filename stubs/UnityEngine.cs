// Stand-in for the Unity engine: only the members this project calls. Objects are named and shown or
// hidden, nothing is drawn; Engine is the frame loop that the headset console and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        readonly List<Component> components = new List<Component>();
        readonly GameObject parent;

        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            this.parent = parent;
            all.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (parent == null || parent.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;

        public bool IsUnder(GameObject root) => parent != null && (parent == root || parent.IsUnder(root));

        /// <summary>Finds an object by name, hidden ones too.</summary>
        public static GameObject Find(string name) => all.Find(o => o.name == name);

        public static IEnumerable<string> Shown() => all.Where(o => o.activeInHierarchy).Select(o => o.name);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject;
    }

    public class Transform : Component { }

    public class MonoBehaviour : Component
    {
        readonly List<Coroutine> running = new List<Coroutine>();

        /// <summary>Runs the routine at once up to its first yield, then on the frames it waits for.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            running.RemoveAll(c => c.stopped);
            var coroutine = new Coroutine(routine);
            running.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine) => routine.stopped = true;

        public void StopAllCoroutines() => running.ForEach(c => c.stopped = true);
    }

    public class Coroutine
    {
        readonly IEnumerator routine;
        internal bool stopped;

        internal Coroutine(IEnumerator routine) => this.routine = routine;

        internal void Step()
        {
            if (stopped) return;
            if (!routine.MoveNext())
            {
                stopped = true;
                return;
            }
            Engine.After(routine.Current is WaitForSeconds wait ? wait.seconds : 0, Step);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.WriteLine("[error] " + message);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        /// <summary>There is no speaker: prints the clip's name.</summary>
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("[audio] " + clip.name);
    }

    /// <summary>
    /// The frame loop, on the one thread that drives it. Whatever is due runs in the next frame:
    /// coroutine steps, waits and the posts of async handlers; their exceptions are logged.
    /// </summary>
    public static class Engine
    {
        public const double FrameSeconds = 0.02;
        static readonly List<(double due, Action action)> waits = new List<(double, Action)>();
        static double now;

        public static void NewScene()
        {
            GameObject.all.Clear();
            waits.Clear();
            now = 0;
            SynchronizationContext.SetSynchronizationContext(new FrameContext());
        }

        public static void After(double seconds, Action action) => waits.Add((now + seconds, action));

        public static void Frame(double seconds)
        {
            now += seconds;
            Predicate<(double due, Action action)> isDue = w => w.due <= now + 1e-6;
            var due = waits.FindAll(isDue);
            waits.RemoveAll(isDue);
            foreach (var wait in due.OrderBy(w => w.due))
            {
                try { wait.action(); }
                catch (Exception e) { Debug.LogError(e); }
            }
        }

        /// <summary>Advances whole frames until at least that much game time has passed.</summary>
        public static void Wait(double seconds)
        {
            for (var frames = Math.Ceiling(seconds / FrameSeconds - 1e-6); frames > 0; frames--) Frame(FrameSeconds);
        }

        class FrameContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback callback, object state) => After(0, () => callback(state));
            public override void Send(SendOrPostCallback callback, object state) => callback(state);
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>A blank placeholder for the window's art.</summary>
    public class Image : MonoBehaviour { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);
        public void Invoke() => calls.ToList().ForEach(call => call());
    }
}
