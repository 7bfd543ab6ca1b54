// Stand-in for the Unity engine, which can't run here: the objects, messages and coroutines that
// the game calls, working as the engine does, and Host, the host-side calls that load a scene,
// register prefabs and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be copied here, and any other original fails with a null
            // reference. Unity also clones components and assets.
            return Instantiate(original, (original as GameObject).transform.position, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = Copy(original as GameObject, null);
            copy.name += "(Clone)";
            copy.transform.position = position;
            // Awake goes to every component of the copy and its children, even inactive ones.
            // Unity calls Awake only on objects that are active in the hierarchy.
            Host.Awake(copy);
            return copy as T;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.parent = parent;
            copy.transform.position = original.transform.position;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components)
                copy.components.Add(c.CopyTo(copy));
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, copy.transform);
            return copy;
        }

        /// <summary>
        /// Removal happens at once and only for GameObjects, with no OnDestroy. Unity destroys at
        /// the end of the frame and also removes a component that is passed in, which this stub
        /// ignores.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject g)
            {
                g.transform.parent = null;
                Host.Remove(g);
            }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Host.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes: there is no OnEnable or OnDisable, and coroutines keep running.
        /// Unity stops an object's coroutines when it is deactivated.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Host.Send(component, "Awake");
            return component;
        }

        /// <summary>
        /// Only an exact name matches, unlike Unity, which also accepts a path with slashes.
        /// </summary>
        public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public static GameObject FindGameObjectWithTag(string tag) => Host.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// A world position that stays put when the parent moves, unlike Unity, where children
        /// follow their parent; this stub has no rotation.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform GetChild(int index) => children[index];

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
    }

    public class MonoBehaviour : Component
    {
        public Coroutine StartCoroutine(string methodName)
        {
            return Begin(methodName, (IEnumerator)Host.Method(GetType(), methodName, 0).Invoke(this, null));
        }

        public Coroutine StartCoroutine(IEnumerator routine) => Begin(null, routine);

        public void StopCoroutine(string methodName) => Host.coroutines.RemoveAll(c => c.owner == this && c.name == methodName);

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            StartCoroutine(Repeat(methodName, time, repeatRate));
        }

        IEnumerator Repeat(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                Host.Send(this, methodName);
                yield return new WaitForSeconds(repeatRate);
            }
        }

        Coroutine Begin(string name, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, name = name, routine = routine };
            Host.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator routine;
        internal float wake;

        internal void Step()
        {
            if (!routine.MoveNext())
                Host.coroutines.Remove(this);
            else
                wake = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// The host's side: what the engine does around the game's code.
    /// </summary>
    public static class Host
    {
        public const float FrameTime = 0.02f;
        /// <summary>
        /// Builds a scene's objects when SceneManager loads it, in place of the engine's scene files.
        /// </summary>
        public static Action<string> BuildScene;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static float fixedTime;

        /// <summary>
        /// Forgets every object, prefab, setting and device record, as a fresh start of the game.
        /// </summary>
        public static void Reset()
        {
            Clear();
            Resources.loaded.Clear();
            PlayerPrefs.DeleteAll();
            Time.time = fixedTime = 0;
            Time.timeScale = 1;
            Input.acceleration = Vector3.zero;
            AudioSource.played.Clear();
            Handheld.vibrations = 0;
            Debug.logs.Clear();
        }

        /// <summary>
        /// Keeps the object as a prefab that Resources.Load finds under the path, out of the scene.
        /// </summary>
        public static void AddPrefab(string path, GameObject prefab)
        {
            Remove(prefab);
            Resources.loaded[path] = prefab;
        }

        /// <summary>
        /// Runs one frame: Start, the fixed steps with physics, mouse-down from new touches, Update
        /// and coroutines. The frame's touches are used up.
        /// </summary>
        public static void Frame()
        {
            foreach (MonoBehaviour b in Behaviours())
                if (started.Add(b))
                    Send(b, "Start");
            Time.time += FrameTime * Time.timeScale;
            while (fixedTime + FrameTime < Time.time + 0.001f)
            {
                fixedTime += FrameTime;
                Broadcast("FixedUpdate");
                Physics2D.Step();
            }
            foreach (Touch touch in Input.touches)
            {
                Collider2D hit = touch.phase == TouchPhase.Began ? Physics2D.OverlapCircle(Camera.main.ScreenToWorldPoint(touch.position), 0) : null;
                if (hit != null)
                    SendAll(hit.gameObject, "OnMouseDown");
            }
            Broadcast("Update");
            foreach (Coroutine c in coroutines.ToList())
                if (coroutines.Contains(c) && c.wake <= Time.time)
                    c.Step();
            Input.touches = new Touch[0];
        }

        internal static void Clear()
        {
            objects.Clear();
            coroutines.Clear();
        }

        internal static void Remove(GameObject g)
        {
            objects.Remove(g);
            coroutines.RemoveAll(c => c.owner.gameObject == g);
            foreach (Transform child in g.transform.children)
                Remove(child.gameObject);
        }

        internal static void Awake(GameObject g)
        {
            foreach (Component c in g.components.ToList())
                Send(c, "Awake");
            foreach (Transform child in g.transform.children.ToList())
                Awake(child.gameObject);
        }

        static List<MonoBehaviour> Behaviours() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (objects.Contains(b.gameObject) && b.gameObject.activeInHierarchy)
                    Send(b, message);
        }

        internal static void SendAll(GameObject g, string message, params object[] args)
        {
            foreach (Component c in g.components.ToList())
                Send(c, message, args);
        }

        /// <summary>
        /// Calls the message on the component's class or its bases, private ones included; the most
        /// derived declaration wins.
        /// </summary>
        internal static void Send(Component c, string message, params object[] args)
        {
            try
            {
                Method(c.GetType(), message, args.Length)?.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static MethodInfo Method(Type type, string name, int count)
        {
            if (!methods.TryGetValue((type, name, count), out MethodInfo found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == count);
                methods[(type, name, count)] = found;
            }
            return found;
        }
    }
}
