// Stand-in for the Unity engine (which cannot run here): UI, audio mixer, scenes and events.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Slider : Component
    {
        float current;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get => current;
            set
            {
                // This stub never clamps the value, unlike Unity's Slider, which keeps it between
                // its minimum and maximum, 0 to 1 by default.
                if (current != value)
                {
                    current = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            // Any name is stored and accepted here; Unity returns false for a name that is not an
            // exposed parameter of the mixer.
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    /// <summary>
    /// The host registers a builder for each scene name; a load happens at the end of the frame.
    /// </summary>
    public static class SceneManager
    {
        public static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string active;

        public static Scene GetActiveScene() => new Scene { name = active };

        public static void LoadScene(string sceneName)
        {
            LoadSceneAsync(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Engine.loading = new AsyncOperation { scene = sceneName };
        }
    }
}

namespace UnityEngine.Events
{
    /// <summary>
    /// Listeners outlive scene loads; one whose target is a destroyed object is skipped.
    /// </summary>
    public class UnityEventBase
    {
        List<Delegate> calls = new List<Delegate>();

        protected void Add(Delegate call)
        {
            calls.Add(call);
        }

        protected IEnumerable<T> Live<T>() => calls.ToArray().Where(c => !(c.Target is Object o) || o != null).Cast<T>();
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(Action call) => Add(call);

        public void Invoke()
        {
            foreach (Action call in Live<Action>())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(Action<T0> call) => Add(call);

        public void Invoke(T0 arg)
        {
            foreach (Action<T0> call in Live<Action<T0>>())
            {
                call(arg);
            }
        }
    }
}
