// Stand-in for the Unity engine (which cannot run here): objects, components and behaviours.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Removed at the end of the frame, with its children.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            // Only a GameObject is accepted, with no delay argument, unlike Unity, whose Destroy
            // also takes components and other objects and an optional delay.
            Engine.doomed.Add(obj);
        }

        public static void DontDestroyOnLoad(GameObject target)
        {
            target.kept = true;
        }

        /// <summary>
        /// Clones the original with its children under parent, runs Awake at once and Start before
        /// the clone's first Update.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject clone = Clone(original, parent);
            clone.name = original.name + "(Clone)";
            Engine.Wake(false);
            return clone;
        }

        static GameObject Clone(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name);
            copy.activeSelf = original.activeSelf;
            copy.transform.parent = parent;
            copy.transform.position = parent.position + original.transform.position;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                // This is a shallow copy: fields that point at objects inside the original keep
                // pointing there, while Unity points them at the clone's own copies.
                Component copied = (Component)component.MemberwiseClone();
                copied.gameObject = copy;
                if (copied is MonoBehaviour behaviour)
                {
                    behaviour.awoken = behaviour.started = false;
                    behaviour.routines = new List<Routine>();
                }
                copy.components.Add(copied);
            }
            foreach (Transform child in original.transform.children)
            {
                Clone(child.gameObject, copy.transform);
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
            // behaviours.
            activeSelf = value;
        }

        /// <summary>
        /// For the host: the component's Awake runs with the scene's, once its fields are set.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Calls the named method on every behaviour of this object, as a click or an animation
        /// event does.
        /// </summary>
        public void SendMessage(string methodName)
        {
            if (components.OfType<MonoBehaviour>().ToArray().Count(b => Engine.Call(b, methodName)) == 0)
            {
                Engine.Log("SendMessage " + methodName + " has no receiver");
            }
        }

        internal IEnumerable<GameObject> Tree()
        {
            return transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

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

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class RectTransform : Transform
    {
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;
        internal List<Routine> routines = new List<Routine>();

        /// <summary>
        /// Runs the routine to its first yield now; the frame loop resumes it.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // Nothing is returned here, unlike Unity, which returns a Coroutine handle that
            // StopCoroutine can take.
            Routine added = new Routine { steps = routine };
            routines.Add(added);
            Advance(added);
        }

        public void StopAllCoroutines()
        {
            routines.Clear();
        }

        internal void Resume()
        {
            foreach (Routine routine in routines.ToArray())
            {
                if (routines.Contains(routine) && Engine.time >= routine.at - 1e-6)
                {
                    Advance(routine);
                }
            }
        }

        /// <summary>
        /// Any yielded value other than WaitForSeconds, such as a nested IEnumerator, waits one
        /// frame here, while Unity waits until the nested routine ends.
        /// </summary>
        void Advance(Routine routine)
        {
            if (!routine.steps.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            // yield return null waits for the next frame.
            routine.at = Engine.time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : Engine.step);
        }
    }

    internal class Routine
    {
        public IEnumerator steps;
        public double at;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // There is no time scale here, so real time and game time are one.
    public class WaitForSecondsRealtime : WaitForSeconds
    {
        public WaitForSecondsRealtime(float seconds) : base(seconds)
        {
        }
    }
}
