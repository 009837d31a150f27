// Stands in for the Unity engine, which can't be had outside it: only the members the game's
// scripts call, with the host's side in Engine.cs. Rendering, animation and physics are cut down
// to what the scripts need: there is no art, an object is its transform and colliders, a rotation
// is kept as Euler angles, an Animator only prints its parameters.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject copy = Engine.Copy(original as GameObject, null);
            copy.name += "(Clone)";
            return copy as T;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Transform transform = (copy as GameObject).transform;
            transform.position = position;
            transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// The object goes at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.destroyed.Add(obj as GameObject);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public static void print(object message)
        {
            System.Console.WriteLine(message);
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool activeSelf = true;
        internal readonly List<Component> components = new List<Component>();

        /// <summary>
        /// Joins the running scene.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// This object's and its active children's components, as Unity gives them by default.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            IEnumerable<T> found = components.OfType<T>();
            foreach (Transform child in transform.children)
            {
                if (child.gameObject.activeInHierarchy)
                {
                    found = found.Concat(child.gameObject.GetComponentsInChildren<T>());
                }
            }
            return found.ToArray();
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }

    /// <summary>
    /// Positions are kept in world space; moving a transform moves its children by as much.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        private Vector3 _position;
        private Vector3 _eulerAngles;
        private Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => _position;
            set
            {
                Vector3 moved = value - _position;
                _position = value;
                foreach (Transform child in children)
                {
                    child.position += moved;
                }
            }
        }

        /// <summary>
        /// Each angle is kept in [0, 360), as Unity gives it.
        /// </summary>
        public Vector3 eulerAngles
        {
            get => _eulerAngles;
            set => _eulerAngles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        public Quaternion rotation
        {
            get => new Quaternion(_eulerAngles);
            set => eulerAngles = value.eulerAngles;
        }

        public Transform parent
        {
            get => _parent;
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                _parent?.children.Add(this);
            }
        }

        public Transform root => parent == null ? this : parent.root;

        // Pitch about x, then yaw about y; the roll about z is left out.
        public Vector3 forward => new Vector3(Sin(_eulerAngles.y) * Cos(_eulerAngles.x), -Sin(_eulerAngles.x), Cos(_eulerAngles.y) * Cos(_eulerAngles.x));
        public Vector3 right => new Vector3(Cos(_eulerAngles.y), 0, -Sin(_eulerAngles.y));
        private Vector3 up => new Vector3(Sin(_eulerAngles.y) * Sin(_eulerAngles.x), Cos(_eulerAngles.x), Cos(_eulerAngles.y) * Sin(_eulerAngles.x));

        /// <summary>
        /// Moves along the object's own axes.
        /// </summary>
        public void Translate(float x, float y, float z)
        {
            position += right * x + up * y + forward * z;
        }

        public void Rotate(Vector3 eulers)
        {
            eulerAngles += eulers;
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        internal static float Wrap(float angle) => (angle % 360 + 360) % 360;
        private static float Sin(float degrees) => Mathf.Sin(degrees * Mathf.Deg2Rad);
        private static float Cos(float degrees) => Mathf.Cos(degrees * Mathf.Deg2Rad);
    }
}
