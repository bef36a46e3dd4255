// Stand-in for the Unity engine: only what the game's scripts call. Unity itself is not rebuilt;
// the host (the example or a test) plays Unity's player loop, one frame at a time, through Host.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public static void DontDestroyOnLoad(Object target)
        {
            // the stand-in loads no other scene, so every object stays
        }
    }

    public class GameObject : Object
    {
        private static readonly List<GameObject> mLive = new List<GameObject>();
        private readonly List<Component> mComponents = new List<Component>();

        public GameObject()
        {
            mLive.Add(this);
        }

        /// <summary>
        /// Adds the component and, for a MonoBehaviour, runs its Awake at once as Unity does.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            this.mComponents.Add(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null)
            {
                MonoBehaviour.Add(behaviour);
            }
            return component;
        }

        public static GameObject Find(string name)
        {
            return mLive.Find(item => item.name == name);
        }

        /// <summary>
        /// Calls the method of that name on each component that has one.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in this.mComponents.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, MonoBehaviour.Members);
                if (method != null)
                {
                    method.Invoke(component, new object[] { value });
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class MonoBehaviour : Component
    {
        internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private static readonly List<MonoBehaviour> mLive = new List<MonoBehaviour>();
        private static readonly List<Coroutine> mRunning = new List<Coroutine>();

        private class Coroutine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator routine;
            public float wakeTime;
        }

        internal static void Add(MonoBehaviour behaviour)
        {
            mLive.Add(behaviour);
            behaviour.CallIfPresent("Awake");
        }

        /// <summary>
        /// Starts the coroutine method of that name and runs it at once up to its first yield.
        /// </summary>
        public void StartCoroutine(string methodName, object value = null)
        {
            MethodInfo method = GetType().GetMethod(methodName, Members);
            object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
            Step(new Coroutine { owner = this, name = methodName, routine = (IEnumerator)method.Invoke(this, args) });
        }

        public void StopCoroutine(string methodName)
        {
            mRunning.RemoveAll(item => item.owner == this && item.name == methodName);
        }

        private void CallIfPresent(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, Members, null, Type.EmptyTypes, null);
            if (method != null)
            {
                method.Invoke(this, null);
            }
        }

        // Runs a coroutine to its next yield; unless it ended, it waits for the next frame
        // (yield return 0 or null) or for the seconds of a WaitForSeconds.
        private static void Step(Coroutine coroutine)
        {
            mRunning.Remove(coroutine);
            if (!coroutine.routine.MoveNext())
            {
                return;
            }
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            coroutine.wakeTime = wait == null ? 0 : Time.realtimeSinceStartup + wait.seconds;
            mRunning.Add(coroutine);
        }

        // One frame: Update on each live behaviour, then the coroutines that are due;
        // one started during this frame's Updates goes on from the next frame.
        internal static void RunFrame()
        {
            Coroutine[] waiting = mRunning.ToArray();
            foreach (MonoBehaviour behaviour in mLive.ToArray())
            {
                behaviour.CallIfPresent("Update");
            }
            foreach (Coroutine coroutine in waiting)
            {
                if (mRunning.Contains(coroutine) && Time.realtimeSinceStartup >= coroutine.wakeTime)
                {
                    Step(coroutine);
                }
            }
        }
    }

    /// <summary>
    /// The host's part of the player loop.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// Runs one frame: moves the clock on by step seconds and gives the frame these touches.
        /// </summary>
        public static void Frame(float step, params Touch[] touches)
        {
            Time.realtimeSinceStartup += step;
            Input.touches = touches;
            MonoBehaviour.RunFrame();
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float realtimeSinceStartup { get; internal set; }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public enum TouchPhase
    {
        Began,
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        internal static Touch[] touches = new Touch[0];

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }
    }

    public static class Random
    {
        private static readonly System.Random mRandom = new System.Random();

        public static float Range(float min, float max)
        {
            return min + (float)mRandom.NextDouble() * (max - min);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// Saved values, kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> mValues = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            object value;
            return mValues.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            mValues[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object value;
            return mValues.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            mValues[key] = value;
        }
    }
}
