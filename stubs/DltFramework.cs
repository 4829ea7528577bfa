// Stand-in for the DltFramework UI and listener framework: listener events called by name, windows
// bound, shown and hidden, scene entities shown by name, and timed tasks on game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;

namespace DltFramework
{
    /// <summary>Marks a method, of any access, that the listener framework can call.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class AddListenerEventAttribute : Attribute { }

    public partial class ListenerFrameComponent : MonoBehaviour
    {
        public static ListenerFrameComponent Instance;
        readonly Dictionary<string, (object target, MethodInfo method)> events = new Dictionary<string, (object, MethodInfo)>();

        /// <summary>Registers every marked method of the target under its class's name and its own.</summary>
        public void AddListenerObject(object target)
        {
            foreach (var method in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (method.IsDefined(typeof(AddListenerEventAttribute)))
                    events[target.GetType().Name + "." + method.Name] = (target, method);
        }

        public void ExecuteEvent(string className, string methodName, params object[] args)
        {
            if (events.TryGetValue(className + "." + methodName, out var e)) e.method.Invoke(e.target, args);
            else Debug.LogError("No listener event " + className + "." + methodName);
        }
    }

    public abstract class BaseWindow : MonoBehaviour
    {
        static readonly Dictionary<Type, BaseWindow> windows = new Dictionary<Type, BaseWindow>();

        public abstract void Init();
        protected abstract void InitView();
        protected abstract void InitListener();

        /// <summary>Binds the window once and enters it in the table of windows.</summary>
        public void StartWindow()
        {
            InitView();
            InitListener();
            windows[GetType()] = this;
        }

        /// <summary>The object of that name under this window, or its component T.</summary>
        protected void BindUi<T>(ref T field, string uiName) where T : class
        {
            var obj = GameObject.all.Find(o => o.name == uiName && o.IsUnder(gameObject));
            field = obj as T ?? obj.GetComponent<T>();
        }

        protected void DisPlayObj(bool isShow, GameObject obj) => obj.SetActive(isShow);
        protected void DisPlayObj(bool isShow, Component component) => component.gameObject.SetActive(isShow);

        public static void ShowView(Type type)
        {
            windows[type].gameObject.SetActive(true);
            windows[type].Init();
        }

        public void HideThisView()
        {
            gameObject.SetActive(false);
            OnViewHide();
        }

        public virtual void OnViewHide() { }
    }

    public abstract class SceneComponent : MonoBehaviour
    {
        readonly Dictionary<string, Coroutine> tasks = new Dictionary<string, Coroutine>();

        public abstract void StartComponent();
        public abstract void EndComponent();

        protected void DisplayEntity(bool isShow, params string[] entityNames)
        {
            foreach (var entityName in entityNames) GameObject.Find(entityName).SetActive(isShow);
        }

        /// <summary>
        /// Runs init, then count times each action after delay seconds of game time, then end, and
        /// finishes the returned task.
        /// </summary>
        protected UniTask AddTask(string taskName, float delay, int count, UnityAction init, UnityAction end, params UnityAction[] actions)
        {
            var task = new UniTask();
            tasks[taskName] = StartCoroutine(RunTask(task, delay, count, init, end, actions));
            return task;
        }

        IEnumerator RunTask(UniTask task, float delay, int count, UnityAction init, UnityAction end, UnityAction[] actions)
        {
            init?.Invoke();
            for (var i = 0; i < count; i++)
            {
                foreach (var action in actions)
                {
                    yield return new WaitForSeconds(delay);
                    action();
                }
            }
            end?.Invoke();
            task.Finish();
        }

        /// <summary>Stops a pending task: its remaining steps never run and its awaiters never resume.</summary>
        protected void DeleteTask(string taskName)
        {
            if (tasks.TryGetValue(taskName, out var coroutine)) StopCoroutine(coroutine);
        }
    }

    /// <summary>The generated component that every window requires; empty here.</summary>
    public class BaseWindowGenerateScripts : MonoBehaviour { }
}
