// Stand-in for the Unity engine, not the engine: the frame loop that a driver (the example or a
// test) steps by hand, playing the engine's part. Not a Unity API.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls a message by name, found on the class or its bases whatever its access.</summary>
        internal static void Send(MonoBehaviour behaviour, string message)
        {
            var key = (behaviour.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                for (var type = key.Item1; method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[key] = method;
            }
            try
            {
                method?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        /// <summary>
        /// Steps one frame: Start where due, FixedUpdate and the physics step (skipped at time scale 0),
        /// Update, OnGUI, then the destructions that are due.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var behaviour in Live().Where(b => !b.started && IsLive(b)))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            if (Time.timeScale > 0)
            {
                Run("FixedUpdate");
                foreach (var body in objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList())
                {
                    body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
                }
            }
            Run("Update");
            GUI.labels.Clear();
            Run("OnGUI");
            Input.EndFrame();
            foreach (var due in destroyQueue.Where(d => d.time <= Time.time).ToList())
            {
                destroyQueue.Remove(due);
                (due.obj as GameObject)?.Remove();
            }
        }

        /// <summary>Destroys every object, as Destroy does, and resets time and input.</summary>
        public static void Clear()
        {
            objects.Where(o => o.transform.parent == null).ToList().ForEach(o => o.Remove());
            destroyQueue.Clear();
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.Reset();
            SceneManagement.SceneManager.activeIndex = 0;
        }

        static List<MonoBehaviour> Live()
        {
            return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool IsLive(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        static void Run(string message)
        {
            foreach (var behaviour in Live().Where(b => b.started && IsLive(b)))
            {
                Send(behaviour, message);
            }
        }
    }
}
