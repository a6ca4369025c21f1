// Stand-in for the Unity engine (which cannot run here): values, input, physics, art and sound.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0);
        public static Vector3 right => new Vector3(1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        public static Vector3 operator -(Vector3 a) => a * -1;
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Time
    {
        public static float deltaTime => Engine.step;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        /// <summary>
        /// max is exclusive.
        /// </summary>
        public static int Range(int min, int max) => random.Next(min, max);

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }
    }

    /// <summary>
    /// The device: the host releases a key or lifts a touch, seen for one frame.
    /// </summary>
    public static class Input
    {
        static string releasedKey;
        static bool lifted;

        public static int touchCount => lifted ? 1 : 0;

        public static void Release(string key)
        {
            releasedKey = key;
        }

        public static void Tap()
        {
            lifted = true;
        }

        public static bool GetKeyUp(string key) => releasedKey == key;

        public static Touch GetTouch(int index) => new Touch { phase = TouchPhase.Ended };

        internal static void Clear()
        {
            releasedKey = null;
            lifted = false;
        }
    }

    public struct Touch
    {
        public TouchPhase phase;
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Ended
    }

    public enum RigidbodyType2D
    {
        Dynamic,
        Static
    }

    public enum ForceMode2D
    {
        Force
    }

    /// <summary>
    /// Physics is not rebuilt: a Dynamic body falls by gravity and moves by its velocity; nothing
    /// collides.
    /// </summary>
    public class Rigidbody2D : Component
    {
        RigidbodyType2D type;
        public Vector3 velocity;
        public float mass = 1f;
        public float gravityScale = 1f;

        public RigidbodyType2D bodyType
        {
            get => type;
            set
            {
                type = value;
                if (value == RigidbodyType2D.Static)
                {
                    velocity = Vector3.zero;
                }
            }
        }

        public void AddForce(Vector3 force, ForceMode2D mode)
        {
            if (type == RigidbodyType2D.Dynamic)
            {
                velocity += force * (Engine.step / mass);
            }
        }

        internal void Step()
        {
            if (type == RigidbodyType2D.Dynamic)
            {
                velocity.y -= 9.81f * gravityScale * Engine.step;
                transform.position += velocity * Engine.step;
            }
        }
    }

    // Art and sound are blank placeholders with a name.
    public class Sprite : Object
    {
    }

    public class Material : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class ParticleSystemRenderer : Component
    {
        public Material material;
    }

    /// <summary>
    /// The sound device is not rebuilt: the host is told of each sound as it starts.
    /// </summary>
    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play()
        {
            Engine.Log("sound " + clip?.name);
        }
    }

    /// <summary>
    /// Holds the bools; a parameter changed to a value the host tied to a message sends that
    /// message to this object after the clip's length, as an animation event does.
    /// </summary>
    public class Animator : Component
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        List<(string parameter, bool value, string message, float length)> events = new List<(string, bool, string, float)>();

        public void AddEvent(string parameter, bool value, string message, float length)
        {
            events.Add((parameter, value, message, length));
        }

        public bool GetBool(string name) => bools.GetValueOrDefault(name);

        public void SetBool(string name, bool value)
        {
            if (GetBool(name) == value)
            {
                return;
            }
            bools[name] = value;
            foreach (var tied in events.FindAll(e => e.parameter == name && e.value == value))
            {
                Engine.Later(tied.length, () =>
                {
                    if (this != null)
                    {
                        gameObject.SendMessage(tied.message);
                    }
                });
            }
        }
    }

    public class AsyncOperation
    {
        internal string scene;
        public bool allowSceneActivation = true;
    }
}
