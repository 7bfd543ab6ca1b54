// Stand-in for the Unity engine's values, input, physics, resources, settings, UI and device calls
// that the game uses. The device calls (sound, vibration, log) record what happened.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);

        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        public static int Abs(int value) => Math.Abs(value);
    }

    public static class Random
    {
    }

    public static class Time
    {
        public static float time;
        public static float timeScale = 1;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public int fingerId;
        public TouchPhase phase;
    }

    /// <summary>
    /// The host sets the touches of the next frame and the device's acceleration.
    /// </summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Vector3 acceleration;
    }

    public static class Screen
    {
        public static int width = 1080, height = 1920;
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2 * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x - Screen.width / 2f) * unit, c.y + (position.y - Screen.height / 2f) * unit, c.z + position.z);
        }
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
        public Vector2 offset;

        Vector2 Center => new Vector2(transform.position.x + offset.x, transform.position.y + offset.y);

        Vector2 Half
        {
            get
            {
                // Only box colliders can be measured, because any other Collider2D fails this
                // cast.
                Vector2 size = ((BoxCollider2D)this).size;
                return new Vector2(size.x * Math.Abs(transform.localScale.x) / 2, size.y * Math.Abs(transform.localScale.y) / 2);
            }
        }

        internal float Distance(Vector2 point)
        {
            float dx = Math.Max(Math.Abs(point.x - Center.x) - Half.x, 0), dy = Math.Max(Math.Abs(point.y - Center.y) - Half.y, 0);
            return MathF.Sqrt(dx * dx + dy * dy);
        }

        internal bool Overlaps(Collider2D other)
        {
            return Math.Abs(Center.x - other.Center.x) < Half.x + other.Half.x && Math.Abs(Center.y - other.Center.y) < Half.y + other.Half.y;
        }

        public bool OverlapPoint(Vector2 point) => Distance(point) == 0;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        static IEnumerable<Collider2D> Colliders() => Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider2D>();

        /// <summary>
        /// Sorted by increasing z, as the engine sorts them.
        /// </summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            return Colliders().Where(c => c.Distance(point) <= radius).OrderBy(c => c.transform.position.z).ToArray();
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius) => OverlapCircleAll(point, radius).FirstOrDefault();

        /// <summary>
        /// Colliders of two objects that start to overlap send OnTriggerEnter2D, if either is a
        /// trigger, or else OnCollisionEnter2D to both objects.
        /// </summary>
        internal static void Step()
        {
            var now = new HashSet<(Collider2D, Collider2D)>();
            List<Collider2D> colliders = Colliders().ToList();
            foreach (Collider2D a in colliders)
                foreach (Collider2D b in colliders)
                    if (a.gameObject != b.gameObject && a.Overlaps(b))
                        now.Add((a, b));
            foreach (var (a, b) in now.Where(pair => !contacts.Contains(pair)).ToList())
                if (a.isTrigger || b.isTrigger)
                    Host.SendAll(a.gameObject, "OnTriggerEnter2D", b);
                else
                    Host.SendAll(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
            contacts = now;
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public struct AnimatorStateInfo
    {
        public float length;
    }

    /// <summary>
    /// Plays states by name; the scene gives each state its length.
    /// </summary>
    public class Animator : Component
    {
        public Dictionary<string, float> lengths = new Dictionary<string, float>();
        public List<string> played = new List<string>();

        /// <summary>
        /// Nothing animates: Play and SetTrigger only record the name. The state length comes from
        /// lengths and is 0 for a name that is not listed.
        /// </summary>
        public void Play(string stateName) => played.Add(stateName);

        public void SetTrigger(string name) => played.Add(name);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { length = lengths.GetValueOrDefault(played.LastOrDefault() ?? "") };
        }
    }

    /// <summary>
    /// Prefabs the host registered by path; art that nobody registered is a blank placeholder
    /// named after its path.
    /// </summary>
    public static class Resources
    {
        internal static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            if (!loaded.ContainsKey(path) && typeof(T) != typeof(GameObject))
            {
                Object art = (Object)Activator.CreateInstance(typeof(T));
                art.name = path;
                loaded[path] = art;
            }
            return loaded.GetValueOrDefault(path) as T;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Settings are kept only in memory, unlike Unity, which saves them on the device.
        /// </summary>
        static Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key) => prefs.GetValueOrDefault(key) is int value ? value : 0;

        public static float GetFloat(string key) => prefs.GetValueOrDefault(key) is float value ? value : 0;

        public static void SetInt(string key, int value) => prefs[key] = value;

        public static void SetFloat(string key, float value) => prefs[key] = value;

        public static bool HasKey(string key) => prefs.ContainsKey(key);

        public static void DeleteAll() => prefs.Clear();
    }

    /// <summary>
    /// Device stand-in: remembers the clips played.
    /// </summary>
    public class AudioSource : Component
    {
        public static List<string> played = new List<string>();

        /// <summary>
        /// The clip's name is only recorded, whereas Unity plays it through a temporary object.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            played.Add(clip.name);
            Debug.Log("sound: " + clip.name);
        }
    }

    /// <summary>
    /// Device stand-in: counts the vibrations.
    /// </summary>
    public static class Handheld
    {
        public static int vibrations;

        public static void Vibrate()
        {
            vibrations++;
            Debug.Log("vibrate");
        }
    }

    /// <summary>
    /// The console: keeps what was logged.
    /// </summary>
    public static class Debug
    {
        public static List<string> logs = new List<string>();

        public static void Log(object message) => logs.Add(message?.ToString());
    }

    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines)
        {
        }
    }

    public class HideInInspectorAttribute : Attribute
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;

        public GameObject[] GetRootGameObjects() => Host.objects.Where(g => g.transform.parent == null).ToArray();
    }

    public static class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene() => active;

        /// <summary>
        /// Clears the scene's objects, makes the name active and lets the host build the scene.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            // The scene changes at once, with no OnDestroy. Unity finishes LoadScene in the next
            // frame.
            Host.Clear();
            active.name = sceneName;
            Host.BuildScene?.Invoke(sceneName);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        internal UnityAction calls;

        public void AddListener(UnityAction call) => calls += call;

        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();

        internal override Component CopyTo(GameObject owner)
        {
            Button copy = (Button)base.CopyTo(owner);
            // The clone shares the prefab's runtime listeners. Unity copies only the persistent
            // listeners set in the editor, not those added with AddListener.
            copy.onClick = new UnityEvent { calls = onClick.calls };
            return copy;
        }
    }
}
