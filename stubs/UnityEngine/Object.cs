// Stand-in for the Unity engine: objects, components and the messages Unity sends them by name.
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Here the object leaves the scene at once, anything that is not a GameObject is ignored,
        /// and no OnDestroy is sent. Unity destroys after the current Update loop, also removes
        /// components passed to it, and calls OnDestroy.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject gameObject = obj as GameObject;
            if (gameObject == null || gameObject.destroyed)
            {
                return;
            }
            if (gameObject.activeInHierarchy)
            {
                gameObject.Propagate("OnDisable");
            }
            gameObject.Remove();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        // Sends a message the way Unity does: by name, to a private or public method, if the script has it.
        internal void Send(string message, object[] args)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null || method.GetParameters().Length != args.Length)
            {
                return;
            }
            try
            {
                method.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    public class Transform : Component
    {
        private Transform parentTransform;

        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// Position is stored on each transform alone and does not follow the parent, unlike
        /// Unity's world position.
        /// </summary>
        public Vector3 position { get; set; }

        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
            }
        }
    }

    public class GameObject : Object
    {
        private bool active = true;

        internal bool kept;
        internal bool destroyed;
        internal readonly List<Component> components = new List<Component>();

        public string tag = "Untagged";

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            Engine.objects.Add(this);
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == active)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            active = value;
            if (wasActive != activeInHierarchy)
            {
                Propagate(value ? "OnEnable" : "OnDisable");
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            MonoBehaviour script = component as MonoBehaviour;
            if (script != null)
            {
                script.Send("Awake", new object[0]);
                if (!destroyed && activeInHierarchy)
                {
                    script.Send("OnEnable", new object[0]);
                }
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>
        /// A message that no script handles is skipped silently here, whereas Unity's SendMessage
        /// by default logs an error when nothing receives it.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            Send(methodName, new object[] { value });
        }

        /// <summary>
        /// A tag that is not defined just gives null here, while Unity throws for it.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
        }

        internal void Send(string message, object[] args)
        {
            foreach (Component component in components.ToArray())
            {
                if (component is MonoBehaviour script && !destroyed)
                {
                    script.Send(message, args);
                }
            }
        }

        // Takes the object and its children out of the scene.
        internal void Remove()
        {
            destroyed = true;
            Engine.objects.Remove(this);
            foreach (Transform child in transform.children)
            {
                child.gameObject.Remove();
            }
        }

        // Sends OnEnable or OnDisable to this object and to each child that is active itself.
        internal void Propagate(string message)
        {
            Send(message, new object[0]);
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.Propagate(message);
                }
            }
        }
    }
}
