// Stand-in for the Unity engine: objects, components, behaviours and the transform hierarchy
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        // The object leaves the scene at the end of the frame
        public static void Destroy(Object obj)
        {
            // Unlike Unity, a destroyed behaviour gets no OnDisable or OnDestroy message.
            obj.destroyed = true;
            Engine.destroyed.Add(obj);
        }

        // Copy a GameObject with its components and children into the scene, active
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Copy(original, null);
            copy.name = original.name + "(Clone)";
            // Unlike Unity, the clone is always made active, even when the original is inactive;
            // Unity would copy an inactive original as inactive.
            copy.SetActive(true);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        private static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;

            // Components keep their fields; behaviours start afresh
            foreach (Component component in original.components)
            {
                // This is a shallow copy. Fields that refer to objects inside the original still
                // point at them, whereas Unity's Instantiate remaps such references to the
                // matching parts of the clone.
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                (clone as MonoBehaviour)?.ResetState();
                copy.components.Add(clone);
            }

            foreach (Transform child in original.transform)
            {
                Copy(child.gameObject, copy.transform);
            }
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            // The transform is not put in components, so GetComponent<Transform>() gives null
            // here, unlike Unity, which returns the transform.
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component, IEnumerable
    {
        private Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        // Position and rotation are world values through the parents
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        // Setting the parent keeps the world position and rotation
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Vector3 TransformPoint(Vector3 point) => position + rotation * point;

        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<(System.Type, string), MethodInfo> messages = new Dictionary<(System.Type, string), MethodInfo>();
        internal bool started;
        private List<(IEnumerator routine, int frame, double time)> routines = new List<(IEnumerator, int, double)>();
        private List<(string method, double time)> invokes = new List<(string, double)>();

        internal void ResetState()
        {
            started = false;
            routines = new List<(IEnumerator, int, double)>();
            invokes = new List<(string, double)>();
        }

        public void StartCoroutine(IEnumerator routine) => Advance(routine);

        public void Invoke(string methodName, float time) => invokes.Add((methodName, Engine.time + time));

        // Run a coroutine to its next yield: it waits for the next frame, or the seconds of a WaitForSeconds
        private void Advance(IEnumerator routine)
        {
            try
            {
                if (!routine.MoveNext())
                {
                    return;
                }
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
                return;
            }
            float wait = routine.Current is WaitForSeconds delay ? delay.seconds : 0f;
            routines.Add((routine, Engine.frameCount + 1, Engine.time + wait));
        }

        // Resume the coroutines and call the Invoke'd methods that are due
        internal void RunDue()
        {
            // The engine calls RunDue only for behaviours on active objects. Coroutines therefore
            // pause while the object is inactive and resume when it is active again, unlike Unity,
            // which stops them when the object is deactivated.
            foreach (var due in routines.Where(r => Engine.frameCount >= r.frame && Engine.time >= r.time - 1e-6).ToList())
            {
                routines.Remove(due);
                Advance(due.routine);
            }
            foreach (var due in invokes.Where(i => Engine.time >= i.time - 1e-6).ToList())
            {
                invokes.Remove(due);
                Send(due.method);
            }
        }

        // Messages are found by name, private ones too; what they throw is logged
        internal void Send(string message, object argument = null)
        {
            if (!messages.TryGetValue((GetType(), message), out MethodInfo method))
            {
                method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[(GetType(), message)] = method;
            }
            try
            {
                method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }
}
