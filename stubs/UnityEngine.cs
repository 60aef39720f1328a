/*
 * Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only the
 * members that the game's scripts call, behaving as they rely on Unity's, plus Player, the loop that
 * the start runs (messages by name, a minimal physics step, scenes built in code). Nothing is drawn
 * and no sound is played: AudioSource writes a line for each one-shot sound that would be heard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x; this.y = y; this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Application
    {
        public static string persistentDataPath;

        public static void Quit() => Player.Quitting = true;
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// Always activates the copy, unlike Unity, which gives the clone the original's active
        /// state.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var copy = Player.Copy(original, null);
            copy.SetActive(true);
            return copy;
        }

        /// <summary>
        /// Takes effect at once and accepts only a GameObject, unlike Unity, which destroys at the
        /// end of the frame and can also destroy a single component.
        /// </summary>
        public static void Destroy(Object obj) => Player.Drop((GameObject)obj);

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class GameObject : Object
    {
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; internal set; } = true;
        internal bool kept, destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Player.Objects.Add(this);
        }

        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            // Sends no OnEnable or OnDisable, unlike Unity; it only sends Awake to components that
            // have just become live.
            Player.Wake(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken, started;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.awoken = copy.started = false;
            return copy;
        }

        internal void Send(string message, params object[] args)
        {
            if (gameObject.activeInHierarchy)
                GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
        }
    }

    // A child's position follows its parent's: position is the parent's plus localPosition.
    public class Transform : Component
    {
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation;

        public Vector3 position
        {
            // Ignores rotation and scale, unlike Unity, where a parent's rotation and scale also
            // move its children.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        // Keeps localPosition, so a child placed before or after parenting sits relative to its parent.
        public void SetParent(Transform newParent)
        {
            // Unlike Unity's SetParent, which keeps the world position by default, this one keeps
            // localPosition, and it does not remove the child from a former parent's list.
            parent = newParent;
            newParent.children.Add(this);
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour { }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        internal List<Collider> touching = new List<Collider>();

        public Vector3 position => transform.position;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute, isPlaying;
        public float volume = 1f;

        public void Play() => isPlaying = true;

        public void PlayOneShot(AudioClip sound, float volumeScale)
        {
            if (!mute && volume * volumeScale > 0)
                Console.WriteLine("sound: " + sound.name);
        }
    }

    // The Unity player's part: scenes built in code, the objects of the loaded scenes, and a frame.
    public static class Player
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static bool Quitting;
        internal static bool Loading;

        public static IEnumerable<T> Live<T>() => Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>());

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            foreach (var c in Live<Component>().Where(c => !c.started).ToList())
            {
                c.started = true;
                c.Send("Start");
            }
            Physics(Time.deltaTime);
            foreach (var c in Live<Component>().ToList())
                c.Send("Update");
        }

        // Sends Awake to the live components of a loaded scene that have not had it, parents first.
        internal static void Wake(GameObject obj)
        {
            if (Loading || !obj.activeInHierarchy)
                return;
            foreach (var c in obj.components.Where(c => !c.awoken).ToList())
            {
                c.awoken = true;
                c.Send("Awake");
            }
            foreach (var child in obj.transform.children.ToList())
                Wake(child.gameObject);
        }

        internal static void Drop(GameObject obj)
        {
            obj.destroyed = true;
            Objects.Remove(obj);
            foreach (var child in obj.transform.children)
                Drop(child.gameObject);
        }

        internal static GameObject Copy(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name) { activeSelf = original.activeSelf };
            if (parent != null)
                copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.rotation = original.transform.rotation;
            copy.components.AddRange(original.components.Select(c => c.CopyTo(copy)));
            foreach (var child in original.transform.children)
                Copy(child.gameObject, copy.transform);
            return copy;
        }

        // Gravity, resting on top of a solid box that the body's box comes down onto, and
        // OnTriggerEnter when the body's box first overlaps a trigger box.
        static void Physics(float seconds)
        {
            var boxes = Live<BoxCollider>().ToList();
            foreach (var body in Live<Rigidbody>().ToList())
            {
                var box = body.GetComponent<BoxCollider>();
                var p = body.position;
                float under = box.size.y / 2 - box.center.y;
                body.velocity.y -= 9.81f * seconds;
                float y = p.y + body.velocity.y * seconds;
                foreach (var solid in boxes.Where(b => !b.isTrigger && b != box && Overlap(box, b, false)))
                {
                    float top = solid.transform.position.y + solid.center.y + solid.size.y / 2;
                    if (p.y - under >= top - 0.0001f && y - under <= top)
                    {
                        y = top + under;
                        body.velocity.y = 0;
                    }
                }
                body.transform.position = new Vector3(p.x, y, p.z);

                var touching = boxes.Where(b => b.isTrigger && Overlap(box, b, true)).ToList<Collider>();
                foreach (var trigger in touching.Except(body.touching))
                    foreach (var c in body.gameObject.components.ToList())
                        c.Send("OnTriggerEnter", trigger);
                body.touching = touching;
            }
        }

        static bool Overlap(BoxCollider a, BoxCollider b, bool inHeight)
        {
            Vector3 p = a.transform.position + a.center, q = b.transform.position + b.center;
            return Math.Abs(p.x - q.x) < (a.size.x + b.size.x) / 2 && Math.Abs(p.z - q.z) < (a.size.z + b.size.z) / 2
                && (!inHeight || Math.Abs(p.y - q.y) < (a.size.y + b.size.y) / 2);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Everything not kept by DontDestroyOnLoad goes; the scene is built, then woken.
        public static void LoadScene(string sceneName)
        {
            // Loads within the call, unlike Unity, where a scene loaded with LoadScene is in place
            // only in the next frame.
            foreach (var obj in Player.Objects.Where(o => o.transform.parent == null && !o.kept).ToList())
                Player.Drop(obj);
            Player.Loading = true;
            Player.Scenes[sceneName]();
            Player.Loading = false;
            foreach (var obj in Player.Objects.ToList())
                Player.Wake(obj);
        }
    }
}
