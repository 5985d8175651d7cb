// A stand-in for the Unity engine: objects, components, the loaded scene and the frame loop, only as
// far as the game's scripts and the example use them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Puts a copy of the prefab, its components with their field values, into the scene.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject prefab = (GameObject)original;
            GameObject copy = new GameObject(prefab.name + "(Clone)") { tag = prefab.tag };
            copy.SetActive(prefab.activeSelf);
            // The copy has its own Transform already.
            foreach (Component part in prefab.components.Skip(1))
            {
                Component clone = (Component)part.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.transform.position = position;
            return copy;
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.destroyed.Add((GameObject)obj);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        Vector3 facing = new Vector3(0, 1, 0);

        /// <summary>
        /// Setting it turns the object to face that way; a zero vector leaves it as it was.
        /// </summary>
        public Vector3 up
        {
            get { return facing; }
            set
            {
                float length = (float)Math.Sqrt(value.x * value.x + value.y * value.y + value.z * value.z);
                if (length > 0)
                {
                    facing = new Vector3(value.x / length, value.y / length, value.z / length);
                }
            }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();

        /// <summary>
        /// The new object goes into the loaded scene.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T part = new T { gameObject = this };
            components.Add(part);
            return part;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.Find(o => o.activeSelf && o.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.Find(o => o.activeSelf && o.tag == tag);
        }
    }

    /// <summary>
    /// The host's side: the scenes it registered, the loaded scene's objects and the frame loop.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static string scene;
        internal static string loading;
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

        public static void Register(string name, Action build)
        {
            builders[name] = build;
        }

        /// <summary>
        /// One fixed step: Start for new scripts, then FixedUpdate, the trigger messages, Update and
        /// LateUpdate, each called by name on the scripts of active objects.
        /// </summary>
        public static void Frame()
        {
            List<MonoBehaviour> scripts = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started))
            {
                script.started = true;
                Send(script, "Start");
            }
            Step(scripts, "FixedUpdate");
            Triggers();
            Step(scripts, "Update");
            Step(scripts, "LateUpdate");
            EndFrame();
        }

        /// <summary>
        /// Removes what was destroyed, then builds the scene that was loaded afresh.
        /// </summary>
        public static void EndFrame()
        {
            foreach (GameObject gone in destroyed)
            {
                objects.Remove(gone);
            }
            destroyed.Clear();
            if (loading != null)
            {
                objects.Clear();
                touching.Clear();
                scene = loading;
                loading = null;
                builders[scene]();
            }
        }

        static void Step(List<MonoBehaviour> scripts, string message)
        {
            foreach (MonoBehaviour script in scripts.Where(s => s.gameObject.activeSelf))
            {
                Send(script, message);
            }
        }

        /// <summary>
        /// Every collider is a circle of radius 0.5; a pair counts when one of the two has a
        /// Rigidbody2D. Both get OnTriggerEnter2D on the first step they overlap and
        /// OnTriggerStay2D on each step after.
        /// </summary>
        static void Triggers()
        {
            List<GameObject> colliders = objects.Where(o => o.activeSelf && o.GetComponent<Collider2D>() != null).ToList();
            HashSet<(GameObject, GameObject)> now = new HashSet<(GameObject, GameObject)>();
            foreach (GameObject a in colliders.Where(o => o.GetComponent<Rigidbody2D>() != null))
            {
                foreach (GameObject b in colliders)
                {
                    if (a != b && Vector2.Distance(a.transform.position, b.transform.position) < 1 && !now.Contains((b, a)))
                    {
                        now.Add((a, b));
                        string message = touching.Contains((a, b)) || touching.Contains((b, a)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                        Tell(a, message, b);
                        Tell(b, message, a);
                    }
                }
            }
            touching = now;
        }

        static void Tell(GameObject target, string message, GameObject other)
        {
            if (target.activeSelf)
            {
                foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>())
                {
                    Send(script, message, other.GetComponent<Collider2D>());
                }
            }
        }

        static void Send(MonoBehaviour script, string message, params object[] args)
        {
            Type type = script.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
            {
                method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(type, message)] = method;
            }
            method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}
