// Stand-in for the Unity engine, not Unity itself: objects, components and behaviours, with only
// the members that the game's scripts, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be copied here; passing a component throws
            // InvalidCastException. Unity accepts a component too: it clones the component's whole
            // object and returns the copy's matching component.
            return (T)(Object)UnityPlayer.Clone((GameObject)(Object)original);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Transform t = ((GameObject)(Object)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        // Carried out at the end of the frame, as the engine does.
        public static void Destroy(Object obj)
        {
            UnityPlayer.destroyed.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((target as Component)?.gameObject ?? (GameObject)target).transform.root.gameObject.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return UnityPlayer.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        internal readonly List<Component> components = new List<Component>();
        // isOn: the object has had its OnEnable calls; keep: DontDestroyOnLoad.
        internal bool isOn, keep;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            UnityPlayer.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (!UnityPlayer.building && UnityPlayer.objects.Contains(this))
            {
                UnityPlayer.Activation(this, activeInHierarchy);
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>(components.OfType<T>());
            foreach (Transform child in transform.children)
            {
                if (child.gameObject.activeSelf)
                {
                    found.AddRange(child.gameObject.GetComponentsInChildren<T>());
                }
            }
            return found.ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (isOn && component is MonoBehaviour behaviour)
            {
                behaviour.awoken = true;
                behaviour.Call("Awake");
                if (behaviour.enabled) behaviour.Call("OnEnable");
            }
            return component;
        }

        public void SendMessage(string methodName)
        {
            Send(methodName, new object[0]);
        }

        public void SendMessage(string methodName, object value)
        {
            Send(methodName, new[] { value });
        }

        void Send(string methodName, object[] args)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                received |= behaviour.Call(methodName, args);
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        // Finds an active object by name, or by a path of names such as "Canvas/Pause".
        public static GameObject Find(string name)
        {
            name = name.TrimStart('/');
            return UnityPlayer.objects.FirstOrDefault(g => g.activeInHierarchy && (g.Path() == name || g.Path().EndsWith("/" + name)));
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return UnityPlayer.objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
        }

        public static GameObject FindWithTag(string tag)
        {
            // A tag that no active object carries just gives null here. Unity throws for a tag
            // that is not defined in the project.
            return FindGameObjectWithTag(tag);
        }

        internal string Path()
        {
            return transform.parent == null ? name : transform.parent.gameObject.Path() + "/" + name;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal bool destroyed;

        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour behaviour && behaviour.awoken && gameObject.isOn)
                {
                    behaviour.Call(value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        // Calls the named method, private ones too, as the engine's messages do; an exception is
        // logged and play goes on. Tells whether this script has the method.
        internal bool Call(string methodName, params object[] args)
        {
            MethodInfo method = Method(GetType(), methodName, args.Length);
            if (method == null) return false;
            ParameterInfo[] parameters = method.GetParameters();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] is IConvertible && !parameters[i].ParameterType.IsInstanceOfType(args[i]))
                {
                    args[i] = Convert.ChangeType(args[i], parameters[i].ParameterType);
                }
            }
            try
            {
                object result = method.Invoke(this, args);
                if (result is IEnumerator routine) StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + " in " + GetType().Name + "." + methodName + ": " + e.InnerException.Message);
            }
            return true;
        }

        static MethodInfo Method(Type type, string name, int argc)
        {
            if (!methods.TryGetValue((type, name, argc), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argc);
                }
                methods[(type, name, argc)] = method;
            }
            return method;
        }

        /// <summary>
        /// Returns nothing, whereas Unity returns a Coroutine that can be yielded on or passed to
        /// StopCoroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Routine r = new Routine { body = routine };
            routines.Add(r);
            r.Advance(this);
        }

        public void StartCoroutine(string methodName)
        {
            Call(methodName);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            StartCoroutine(Repeat(methodName, time, repeatRate));
        }

        IEnumerator Repeat(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                Call(methodName);
                yield return new WaitForSeconds(repeatRate);
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame
    {
    }

    // A running coroutine: it goes on at resumeAt (game time), or at the end of the frame.
    internal sealed class Routine
    {
        internal IEnumerator body;
        internal float resumeAt;
        internal bool endOfFrame;

        internal void Advance(MonoBehaviour owner)
        {
            if (!body.MoveNext())
            {
                owner.routines.Remove(this);
                return;
            }
            endOfFrame = body.Current is WaitForEndOfFrame;
            resumeAt = Time.time + (body.Current is WaitForSeconds wait ? wait.seconds : 0);
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// This is a plain world-space field, so moving a parent leaves its children where they
        /// are. In Unity, position is a property and children move with their parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform root => parent == null ? this : parent.root;
        public int childCount => children.Count;
        public Vector3 forward => rotation * Vector3.forward;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        // A direct child by name, active or not.
        public Transform Find(string name)
        {
            // Only a direct child's own name matches here. Unity's Transform.Find also accepts a
            // path such as "Arm/Hand".
            return children.FirstOrDefault(c => c.gameObject.name == name);
        }

        public void Rotate(Vector3 eulers)
        {
            rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position);
        }

        public void LookAt(Vector3 worldPosition)
        {
            if ((worldPosition - position).magnitude > 0)
            {
                rotation = Quaternion.LookRotation(worldPosition - position);
            }
        }

        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }
    }

    public class RectTransform : Transform
    {
    }
}
