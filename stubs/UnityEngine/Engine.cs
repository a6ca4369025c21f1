// Stand-in for the Unity engine (which cannot run here): the frame loop that the host drives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// One frame is 0.02 s: Awake and Start of new behaviours, FixedUpdate and the physics step,
    /// Update, coroutines and timed events, then destroys and scene loads.
    /// </summary>
    public static class Engine
    {
        public const float step = 0.02f;
        internal static double time;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> doomed = new List<GameObject>();
        internal static AsyncOperation loading;
        static List<(double at, Action action)> later = new List<(double, Action)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Where the host hears of scene loads and sounds.
        /// </summary>
        public static Action<string> Log = Console.WriteLine;

        public static GameObject[] Objects => objects.ToArray();

        public static void Run(float seconds)
        {
            for (int frames = (int)Math.Round(seconds / step); frames > 0; frames--)
            {
                Frame();
            }
        }

        /// <summary>
        /// Destroys every object not kept, builds the scene with the host's builder and runs Awake.
        /// </summary>
        public static void Load(string scene)
        {
            foreach (GameObject gameObject in objects.Where(g => !Root(g).kept).ToArray())
            {
                Kill(gameObject);
            }
            SceneManager.active = scene;
            SceneManager.builders[scene]();
            Wake(false);
            Flush();
            Log("scene " + scene);
        }

        /// <summary>
        /// As a new run of the program: no objects, no pending events, PlayerPrefs read again.
        /// </summary>
        public static void Restart()
        {
            objects.ToList().ForEach(Kill);
            later.Clear();
            loading = null;
            PlayerPrefs.Reload();
            Social.reported.Clear();
        }

        internal static void Later(float seconds, Action action)
        {
            later.Add((time + seconds, action));
        }

        static void Frame()
        {
            time += step;
            Wake(true);
            Send("FixedUpdate");
            foreach (Rigidbody2D body in Live<Rigidbody2D>())
            {
                body.Step();
            }
            Send("Update");
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
            {
                behaviour.Resume();
            }
            foreach (var due in later.Where(l => time >= l.at - 1e-6).ToArray())
            {
                later.Remove(due);
                due.action();
            }
            Input.Clear();
            Flush();
            if (loading != null && loading.allowSceneActivation)
            {
                string scene = loading.scene;
                loading = null;
                Load(scene);
            }
        }

        internal static void Wake(bool start)
        {
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            if (start)
            {
                foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(b => !b.started))
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
            {
                Call(behaviour, message);
            }
        }

        static T[] Live<T>()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        /// <summary>
        /// Calls a method without arguments, whatever its access; as in the engine, an exception
        /// is reported and the frame goes on.
        /// </summary>
        internal static bool Call(MonoBehaviour target, string name)
        {
            var key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                methods[key] = method = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            }
            try
            {
                method?.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
            return method != null;
        }

        static void Flush()
        {
            foreach (GameObject gameObject in doomed.ToArray())
            {
                Kill(gameObject);
            }
            doomed.Clear();
        }

        static void Kill(GameObject gameObject)
        {
            foreach (GameObject part in gameObject.Tree().ToArray())
            {
                part.destroyed = true;
                part.components.ForEach(c => c.destroyed = true);
                objects.Remove(part);
            }
            gameObject.transform.parent = null;
        }

        static GameObject Root(GameObject gameObject)
        {
            return gameObject.transform.parent == null ? gameObject : Root(gameObject.transform.parent.gameObject);
        }
    }
}
