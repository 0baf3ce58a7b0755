// Stand-in for the Unity engine: the frame loop and plain 2D physics that a host runs
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyed = new List<Object>();
        internal static HashSet<(CircleCollider2D, CircleCollider2D)> contacts = new HashSet<(CircleCollider2D, CircleCollider2D)>();
        internal static int frameCount;
        internal static double time;

        // Run a number of frames, after a scene that is waiting to load
        public static void Run(int frames)
        {
            SceneManager.LoadPending();
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        private static void Frame()
        {
            // Start once, before the first FixedUpdate or Update
            Each(b => !b.started, b =>
            {
                b.started = true;
                b.Send("Start");
            });
            Each(b => b.started, b => b.Send("FixedUpdate"));
            Step();
            Each(b => b.started, b => b.Send("Update"));
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.gameObject.activeInHierarchy))
            {
                behaviour.RunDue();
            }
            Each(b => b.started, b => b.Send("LateUpdate"));

            // What was destroyed leaves the scene with its children
            foreach (Object obj in destroyed.ToList())
            {
                Remove(obj);
            }
            destroyed.Clear();
            frameCount++;
            time = frameCount * (double)Time.deltaTime;
            SceneManager.LoadPending();
        }

        private static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        // Call the enabled behaviours on active objects
        private static void Each(System.Func<MonoBehaviour, bool> when, System.Action<MonoBehaviour> message)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy && when(behaviour))
                {
                    message(behaviour);
                }
            }
        }

        private static void Remove(Object obj)
        {
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                return;
            }
            GameObject gameObject = (GameObject)obj;
            foreach (Transform child in gameObject.transform)
            {
                Remove(child.gameObject);
            }
            gameObject.transform.parent = null;
            objects.Remove(gameObject);
        }

        // Velocities move bodies; circles that overlap send trigger or collision messages
        private static void Step()
        {
            // Bodies only move by their velocity. Unlike Unity, there is no gravity and no
            // collision response, so bodies that meet pass through each other.
            foreach (Rigidbody2D body in objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList())
            {
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            }

            List<CircleCollider2D> colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<CircleCollider2D>()).Where(c => c.enabled).ToList();
            HashSet<(CircleCollider2D, CircleCollider2D)> overlaps = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    CircleCollider2D a = colliders[i], b = colliders[j];
                    if (((Vector2)(a.transform.position - b.transform.position)).magnitude >= a.radius + b.radius)
                    {
                        continue;
                    }
                    overlaps.Add((a, b));
                    bool entered = !contacts.Contains((a, b));
                    // Only circle colliders are tested, and only enter and stay messages are sent.
                    // Unlike Unity, there are no exit messages and no OnCollisionStay2D, and
                    // triggers fire with no Rigidbody2D involved.
                    if (a.isTrigger || b.isTrigger)
                    {
                        Notify(a, entered ? "OnTriggerEnter2D" : "OnTriggerStay2D", b);
                        Notify(b, entered ? "OnTriggerEnter2D" : "OnTriggerStay2D", a);
                    }
                    else if (entered)
                    {
                        Notify(a, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                        Notify(b, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                    }
                }
            }
            contacts = overlaps;
        }

        private static void Notify(Component receiver, string message, object argument)
        {
            foreach (MonoBehaviour behaviour in receiver.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Send(message, argument);
            }
        }
    }

    public static class Time
    {
        /// <summary>
        /// Every frame, Update included, takes a fixed 0.02 s. In Unity, deltaTime in Update
        /// follows the real frame time.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float time => (float)Engine.time;
    }

    public static class Input
    {
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static readonly Dictionary<string, int> pressedAt = new Dictionary<string, int>();

        /// <summary>
        /// An axis or button that was never set reads as 0 or false here, while Unity throws for a
        /// name not set up in the Input Manager.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetButton(string buttonName) => pressedAt.ContainsKey(buttonName);
        public static bool GetButtonDown(string buttonName) => pressedAt.TryGetValue(buttonName, out int frame) && frame == Engine.frameCount;

        // A host sets what the gamepad holds for the frames to come
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        public static void SetButton(string buttonName, bool held)
        {
            if (!held)
            {
                pressedAt.Remove(buttonName);
            }
            else if (!pressedAt.ContainsKey(buttonName))
            {
                pressedAt[buttonName] = Engine.frameCount;
            }
        }

        public static void ResetInputAxes()
        {
            axes.Clear();
            pressedAt.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
        public static void LogError(object message) => System.Console.Error.WriteLine(message);
        public static void LogException(System.Exception exception) => LogError(exception.GetType().Name + ": " + exception.Message);
    }

    // Ints kept in a plain text file of key=value lines, read when first needed
    public static class PlayerPrefs
    {
        private static string path = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "arm", "PlayerPrefs.txt");
        private static Dictionary<string, int> ints;

        public static string filePath
        {
            get { return path; }
            set
            {
                path = value;
                ints = null;
            }
        }

        private static Dictionary<string, int> Ints => ints ??= System.IO.File.Exists(path)
            ? System.IO.File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => Ints.GetValueOrDefault(key, defaultValue);
        public static void SetInt(string key, int value) => Ints[key] = value;
        public static void DeleteKey(string key) => Ints.Remove(key);

        /// <summary>
        /// Unlike Unity, values reach the file only when Save is called, not also when the
        /// application quits.
        /// </summary>
        public static void Save()
        {
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path)));
            System.IO.File.WriteAllLines(path, Ints.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    // Nothing is drawn
    public static class Gizmos
    {
        public static Color color;

        public static void DrawWireSphere(Vector3 center, float radius)
        {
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
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
        private static string activeScene;
        private static string pendingScene;

        // A host registers a scene's name with the code that builds it
        public static void Register(string sceneName, System.Action build) => scenes[sceneName] = build;

        public static Scene GetActiveScene() => new Scene { name = activeScene };

        public static void LoadScene(string sceneName)
        {
            if (scenes.ContainsKey(sceneName))
            {
                pendingScene = sceneName;
            }
            else
            {
                Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been registered");
            }
        }

        // At the end of the frame every object is destroyed and the scene is built afresh
        internal static void LoadPending()
        {
            if (pendingScene == null)
            {
                return;
            }
            activeScene = pendingScene;
            pendingScene = null;
            // Unlike Unity, the old objects are dropped without OnDisable or OnDestroy being sent.
            Engine.objects.Clear();
            Engine.destroyed.Clear();
            Engine.contacts.Clear();
            scenes[activeScene]();
        }
    }
}
