// Stand-in for the Unity engine, written for this project from what the scripts of src/ call:
// the frame loop that the engine runs, and what its host (example/, the tests) drives it with.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<(int frame, MonoBehaviour behaviour, string method)> invokes = new List<(int, MonoBehaviour, string)>();
        private static readonly List<(int frame, GameObject target)> destroys = new List<(int, GameObject)>();
        private static readonly List<(GameObject target, GameObject other, bool stay)> contacts = new List<(GameObject, GameObject, bool)>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static string sceneToLoad;
        private static bool inFrame;

        /// <summary>The keys the host holds down.</summary>
        public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
        /// <summary>Where Debug.Log writes.</summary>
        public static TextWriter Log = Console.Error;
        /// <summary>Frames played since the scene loaded.</summary>
        public static int Frames { get; private set; }
        /// <summary>How many times a scene has loaded.</summary>
        public static int Loads { get; private set; }

        /// <summary>The builder that creates the named scene's objects.</summary>
        public static void Register(string scene, Action build)
        {
            scenes[scene] = build;
        }

        /// <summary>Reports other's collider in target's trigger at the next fixed step.</summary>
        public static void Contact(GameObject target, GameObject other, bool stay)
        {
            contacts.Add((target, other, stay));
        }

        /// <summary>Loads at the end of the frame, or at once when asked between frames.</summary>
        internal static void Load(string scene)
        {
            sceneToLoad = scene;
            if (!inFrame)
            {
                LoadNow();
            }
        }

        internal static void Invoke(MonoBehaviour behaviour, string method, float time)
        {
            invokes.Add((Frames + FramesIn(time), behaviour, method));
        }

        internal static void Destroy(GameObject target, float time)
        {
            destroys.Add((Frames + FramesIn(time), target));
        }

        /// <summary>Plays one frame as the engine does.</summary>
        public static void Frame()
        {
            inFrame = true;
            Frames++;
            foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
            {
                Send(b, "FixedUpdate");
            }
            foreach (Rigidbody2D body in Live<Rigidbody2D>())
            {
                body.Step(Time.fixedDeltaTime);
            }
            foreach (var (target, other, stay) in contacts.ToList())
            {
                Collider2D collider = other.GetComponent<Collider2D>();
                if (target.Live && other.Live && collider != null && target.GetComponent<Collider2D>() != null)
                {
                    foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList())
                    {
                        Send(b, stay ? "OnTriggerStay2D" : "OnTriggerEnter2D", collider);
                    }
                }
            }
            contacts.Clear();
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
            {
                Send(b, "Update");
            }
            foreach (var call in invokes.Where(i => i.frame <= Frames).ToList())
            {
                invokes.Remove(call);
                if (!call.behaviour.gameObject.destroyed)
                {
                    Send(call.behaviour, call.method);
                }
            }
            foreach (var due in destroys.Where(d => d.frame <= Frames).ToList())
            {
                destroys.Remove(due);
                MarkDestroyed(due.target);
            }
            objects.RemoveAll(o => o.destroyed);
            inFrame = false;
            if (sceneToLoad != null)
            {
                LoadNow();
            }
        }

        /// <summary>Plays that many seconds of frames.</summary>
        public static void Play(float seconds)
        {
            for (int i = FramesIn(seconds); i > 0; i--)
            {
                Frame();
            }
        }

        private static void LoadNow()
        {
            string scene = sceneToLoad;
            sceneToLoad = null;
            objects.Clear();
            invokes.Clear();
            destroys.Clear();
            contacts.Clear();
            Frames = 0;
            Loads++;
            scenes[scene]();
        }

        /// <summary>How many frames play in that many seconds.</summary>
        public static int FramesIn(float seconds)
        {
            return (int)Math.Round(seconds / Time.deltaTime);
        }

        private static void MarkDestroyed(GameObject target)
        {
            target.destroyed = true;
            foreach (Transform child in target.transform.children)
            {
                MarkDestroyed(child.gameObject);
            }
        }

        private static List<T> Live<T>()
        {
            return objects.Where(o => o.Live).SelectMany(o => o.components.OfType<T>()).ToList();
        }

        /// <summary>Calls the named method, private ones too, as the engine sends its messages.</summary>
        private static void Send(MonoBehaviour behaviour, string name, params object[] args)
        {
            var key = (behaviour.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                method = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[key] = method;
            }
            method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : args);
        }
    }
}
