// Stand-in for the Unity engine, not Unity itself: time, touch input, the camera's screen mapping,
// plain 2D physics of circles, blank art and sound that write log lines, Resources, PlayerPrefs
// and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public TouchPhase phase;
        public Vector2 position, rawPosition, deltaPosition;
    }

    public static class Input
    {
        /// <summary>
        /// This frame's touches, set by the host.
        /// </summary>
        public static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];
    }

    /// <summary>
    /// An orthographic camera over a fixed portrait screen of 1080 x 1920 pixels.
    /// </summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// A fixed 1080 × 1920 screen; in Unity the mapping uses the actual screen size.
        /// </summary>
        public const float screenWidth = 1080, screenHeight = 1920;
        public float orthographicSize = 5;

        /// <summary>
        /// Takes the first MainCamera-tagged object with a Camera component, whether enabled or
        /// not; Unity's Camera.main returns only an enabled camera.
        /// </summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / screenHeight;
            return transform.position + new Vector3((p.x - screenWidth / 2) * unit, (p.y - screenHeight / 2) * unit, p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float pixels = screenHeight / (2 * orthographicSize);
            Vector3 d = p - transform.position;
            return new Vector3(d.x * pixels + screenWidth / 2, d.y * pixels + screenHeight / 2, d.z);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public bool isKinematic;
        public float gravityScale = 1;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }
    }

    /// <summary>
    /// A circle of radius times the object's scale.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public float radius = 0.5f;

        internal Vector2 center => transform.position;
        internal float size => radius * Math.Max(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y));
    }

    public class Collision2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        internal static HashSet<(int, int)> touching = new HashSet<(int, int)>();

        public static Collider2D OverlapPoint(Vector2 point) =>
            Colliders().OrderBy(c => c.id).FirstOrDefault(c => (c.center - point).magnitude <= c.size);

        static List<Collider2D> Colliders() => Engine.Scene().Select(g => g.GetComponent<Collider2D>()).Where(c => c != null && c.enabled).ToList();

        /// <summary>
        /// Moves the bodies, then sends the enter messages of the pairs that began to overlap.
        /// </summary>
        internal static void Step()
        {
            foreach (Rigidbody2D rb in Engine.Scene().Select(g => g.GetComponent<Rigidbody2D>()).Where(r => r != null))
            {
                if (!rb.isKinematic) rb.velocity += gravity * rb.gravityScale * Time.deltaTime;
                // A body at rest is not written back, so its place under a parent of scale 0 stays.
                if (rb.velocity.magnitude > 0) rb.position += rb.velocity * Time.deltaTime;
                if (rb.angularVelocity != 0) rb.transform.rotation = Quaternion.Euler(0, 0, rb.transform.rotation.z + rb.angularVelocity * Time.deltaTime);
            }
            List<Collider2D> all = Colliders();
            var now = new HashSet<(int, int)>();
            var begun = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if ((a.center - b.center).magnitude >= a.size + b.size) continue;
                    var pair = (Math.Min(a.id, b.id), Math.Max(a.id, b.id));
                    now.Add(pair);
                    if (!touching.Contains(pair) && (a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null))
                        begun.Add((a, b));
                }
            touching = now;
            foreach ((Collider2D a, Collider2D b) in begun)
            {
                Enter(a, b);
                Enter(b, a);
            }
        }

        static void Enter(Collider2D self, Collider2D other)
        {
            foreach (MonoBehaviour m in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                if (self.isTrigger || other.isTrigger) Engine.Send(m, "OnTriggerEnter2D", other);
                else Engine.Send(m, "OnCollisionEnter2D", new Collision2D { collider = other });
            }
        }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            // Only writes a log line when enabled; Unity plays the clip.
            if (enabled) Engine.Log("sound: " + clip.name);
        }
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Only logs the object's name; Unity's Play emits particles.
        /// </summary>
        public void Play() => Engine.Log("particles: " + name);
    }

    public static class Resources
    {
        static Dictionary<string, Object[]> folders = new Dictionary<string, Object[]>();

        /// <summary>
        /// Sets what the Resources folder at path holds.
        /// </summary>
        public static void Register(string path, params Object[] items) => folders[path] = items;

        /// <summary>
        /// Returns only what Register stored, or an empty array for any other path; Unity loads the
        /// assets found in Resources folders.
        /// </summary>
        public static Object[] LoadAll(string path) => folders.TryGetValue(path, out Object[] items) ? items : new Object[0];
    }

    public static class Application
    {
        /// <summary>
        /// A "save" folder under the working directory; Unity picks a per-platform user data
        /// folder.
        /// </summary>
        public static string persistentDataPath = Path.GetFullPath("save");
    }

    /// <summary>
    /// Kept as key=value lines in PlayerPrefs.txt under Application.persistentDataPath.
    /// </summary>
    public static class PlayerPrefs
    {
        static string file => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, string> Read() =>
            File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) => Read().TryGetValue(key, out string v) ? int.Parse(v) : defaultValue;

        public static void SetInt(string key, int value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = "" + value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
