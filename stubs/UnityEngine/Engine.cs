// Stands in for the Unity engine (see Core.cs): the components and services the game's scripts
// call, and Engine, the host's side that Unity does for them: the running scene, its frames, a
// plain physics step, scene loading and the input the start feeds. The console stands for the
// screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => Engine.DeltaTime;
    }

    public static class Input
    {
        public static float GetAxis(string axisName) => Engine.Axes.TryGetValue(axisName, out float value) ? value : 0f;

        public static bool GetKeyDown(KeyCode key) => Engine.KeysDown.Contains(key);
    }

    public static class Debug
    {
        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
            Engine.linesThisFrame++;
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.Quitting = true;
        }
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            if (parameters.TryGetValue(name, out bool old) ? old != value : value)
            {
                Console.WriteLine($"{gameObject.name}: {name} = {value.ToString().ToLower()}");
            }
            parameters[name] = value;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        internal Vector3 velocity;
    }

    /// <summary>
    /// A box of the given size around its object's position.
    /// </summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        public Bounds bounds => new Bounds(transform.position, size);
    }

    public class MeshCollider : Collider { }

    public class Collision
    {
        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;

        internal Collision(Collider collider)
        {
            this.collider = collider;
        }
    }

    /// <summary>
    /// The host: the start registers the scenes, feeds the input and runs the frames.
    /// </summary>
    public static class Engine
    {
        public const float DeltaTime = 0.02f;
        private const float Gravity = 9.81f;

        /// <summary>The axes and keys held down in the current frame, as the start feeds them.</summary>
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        /// <summary>How many lines Debug.DrawLine drew in the last frame.</summary>
        public static int LinesDrawn { get; private set; }
        /// <summary>Set by Application.Quit: the run ends.</summary>
        public static bool Quitting;
        public static string SceneName { get; private set; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static int linesThisFrame;
        private static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        private static object sceneToLoad;
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>The running scene's active objects.</summary>
        public static IEnumerable<GameObject> Objects => objects.Where(o => o.activeInHierarchy).ToList();

        public static void RegisterScene(int buildIndex, string name, Action build)
        {
            scenes[buildIndex] = (name, build);
        }

        internal static void Load(object scene)
        {
            sceneToLoad = scene;
        }

        /// <summary>
        /// Takes an object and its children out of the running scene, to be instantiated later.
        /// </summary>
        public static void MakePrefab(GameObject prefab)
        {
            objects.RemoveAll(o => IsWithin(o.transform, prefab.transform));
        }

        /// <summary>
        /// Awake and Start on the scripts that haven't had them, the physics step, Update,
        /// LateUpdate; then the destroyed objects go and a scene that was asked for loads.
        /// </summary>
        public static void Frame()
        {
            linesThisFrame = 0;
            foreach (MonoBehaviour script in Scripts().Where(s => !s.awoken))
            {
                script.awoken = true;
                Send(script, "Awake");
            }
            foreach (MonoBehaviour script in Scripts().Where(s => !s.started))
            {
                script.started = true;
                Send(script, "Start");
            }
            Physics();
            foreach (MonoBehaviour script in Scripts().Where(s => s.started))
            {
                Send(script, "Update");
            }
            foreach (MonoBehaviour script in Scripts().Where(s => s.started))
            {
                Send(script, "LateUpdate");
            }
            LinesDrawn = linesThisFrame;
            foreach (GameObject gone in destroyed)
            {
                objects.RemoveAll(o => IsWithin(o.transform, gone.transform));
                gone.transform.parent = null;
            }
            destroyed.Clear();
            if (sceneToLoad != null)
            {
                LoadNow();
            }
        }

        private static void LoadNow()
        {
            var scene = scenes.FirstOrDefault(s => s.Key.Equals(sceneToLoad) || s.Value.name.Equals(sceneToLoad));
            if (scene.Value.build == null)
            {
                Console.WriteLine($"Error: scene '{sceneToLoad}' is not in the build settings");
            }
            else
            {
                objects.Clear();
                touching.Clear();
                SceneName = scene.Value.name;
                Console.WriteLine($"== scene {SceneName}");
                scene.Value.build();
            }
            sceneToLoad = null;
        }

        private static bool IsWithin(Transform t, Transform ancestor) => t == ancestor || (t.parent != null && IsWithin(t.parent, ancestor));

        private static List<MonoBehaviour> Scripts() => Objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        /// <summary>
        /// Falling bodies move, then every pair of colliders on different objects that starts
        /// to overlap gets OnTriggerEnter or OnCollisionEnter; a pair that stops, OnTriggerExit.
        /// </summary>
        private static void Physics()
        {
            List<Component> components = Objects.SelectMany(o => o.components).ToList();
            foreach (Rigidbody body in components.OfType<Rigidbody>().Where(b => !b.isKinematic && b.useGravity))
            {
                body.velocity.y -= Gravity * DeltaTime;
                body.transform.position += body.velocity * DeltaTime;
            }
            List<Collider> colliders = components.OfType<Collider>().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject != b.gameObject && Overlap(a.bounds, b.bounds))
                    {
                        now.Add((a, b));
                        if (!touching.Contains((a, b)))
                        {
                            Touch(a, b, "Enter");
                        }
                    }
                }
            }
            foreach ((Collider a, Collider b) in touching.Where(p => !now.Contains(p) && colliders.Contains(p.Item1) && colliders.Contains(p.Item2)))
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Touch(a, b, "Exit");
                }
            }
            touching = now;
        }

        private static bool Overlap(Bounds a, Bounds b) =>
            Math.Abs(a.center.x - b.center.x) * 2 < a.size.x + b.size.x &&
            Math.Abs(a.center.y - b.center.y) * 2 < a.size.y + b.size.y &&
            Math.Abs(a.center.z - b.center.z) * 2 < a.size.z + b.size.z;

        private static void Touch(Collider a, Collider b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            foreach ((Collider self, Collider other) in new[] { (a, b), (b, a) })
            {
                foreach (MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (trigger)
                    {
                        Send(script, "OnTrigger" + phase, other);
                    }
                    else
                    {
                        Send(script, "OnCollision" + phase, new Collision(other));
                    }
                }
            }
        }

        /// <summary>
        /// Calls the script's message of that name, if it has one, private or not; an exception
        /// is printed and the frame goes on, as in the editor.
        /// </summary>
        private static void Send(MonoBehaviour script, string message, params object[] args)
        {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null || !script.gameObject.activeInHierarchy)
            {
                return;
            }
            try
            {
                method.Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine($"Exception in {script.GetType().Name}.{message}: {e.InnerException.GetType().Name}: {e.InnerException.Message}");
            }
        }

        /// <summary>
        /// Copies the object with its children and components into the running scene, with the
        /// public fields the inspector would show.
        /// </summary>
        internal static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.parent = parent;
            copy.transform.position = original.transform.position;
            copy.transform.eulerAngles = original.transform.eulerAngles;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                Component made = (Component)Activator.CreateInstance(component.GetType());
                made.gameObject = copy;
                copy.components.Add(made);
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    Type type = field.FieldType;
                    if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(Vector3) || type == typeof(Color) || typeof(Object).IsAssignableFrom(type))
                    {
                        field.SetValue(made, field.GetValue(component));
                    }
                }
            }
            foreach (Transform child in original.transform)
            {
                Copy(child.gameObject, copy.transform);
            }
            return copy;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the scene at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.Load(sceneBuildIndex);

        public static void LoadScene(string sceneName) => Engine.Load(sceneName);
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// Prints when it comes into view or leaves it, by its colour's alpha.
    /// </summary>
    public class Graphic : Component
    {
        private Color _color = new Color(1, 1, 1, 1);

        public Color color
        {
            get => _color;
            set
            {
                if ((value.a == 0) != (_color.a == 0))
                {
                    Console.WriteLine($"{gameObject.name}: {(value.a == 0 ? "hidden" : "shown")}");
                }
                _color = value;
            }
        }
    }

    public class Image : Graphic { }

    public class Text : Graphic
    {
        private string _text = "";

        /// <summary>Prints the new text when it changes.</summary>
        public string text
        {
            get => _text;
            set
            {
                if (value != _text)
                {
                    Console.WriteLine($"{gameObject.name}: \"{value}\"");
                }
                _text = value;
            }
        }
    }
}
