// Stand-in for the Unity engine (namespace UnityEngine): not Unity, a plain object world with Unity's
// messages in Unity's order, coroutines on a game clock, and the members the game's scripts call. Beside
// Unity's names, Engine is the host's handle: a fresh world, the clock, and the scene builder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags
    {
        None = 0,
        HideAndDontSave = 61
    }

    /// <summary>
    /// This stub has only six languages, with its own numbering. Unity's SystemLanguage has many
    /// more, with other values, so any other name fails to parse.
    /// </summary>
    public enum SystemLanguage
    {
        Chinese,
        English,
        Japanese,
        Korean,
        ChineseSimplified,
        ChineseTraditional
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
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

    /// <summary>
    /// A destroyed object equals null, as in Unity.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }
        public HideFlags hideFlags { get; set; }

        /// <summary>
        /// Destroys at once, sending OnDisable and OnDestroy during the call; Unity destroys at the
        /// end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                Engine.DestroyObject(gameObject);
            }
            else
            {
                Engine.DestroyComponent((Component)obj);
            }
        }

        /// <summary>
        /// Keeps the object's root, with everything under it, across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var transform = (target as GameObject ?? ((Component)target).gameObject).transform;
            while (transform.parent != null)
            {
                transform = transform.parent;
            }
            transform.gameObject.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }

        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a is null || a.destroyed ? null : a, b is null || b.destroyed ? null : b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return obj != null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        /// <summary>
        /// Any string is accepted as a tag in this stub; Unity throws when a tag is not defined in
        /// the project.
        /// </summary>
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Objects that become active get Awake (the first time) and OnEnable; those that stop being
        /// active get OnDisable.
        /// </summary>
        public void SetActive(bool value)
        {
            var subtree = Subtree();
            var before = subtree.Select(o => o.activeInHierarchy).ToList();
            activeSelf = value;
            for (int i = 0; i < subtree.Count; i++)
            {
                if (subtree[i].activeInHierarchy != before[i])
                {
                    subtree[i].components.OfType<MonoBehaviour>().ToList().ForEach(b => Engine.Activate(b, value));
                }
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (activeInHierarchy && component is MonoBehaviour behaviour)
            {
                Engine.Activate(behaviour, true);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T GetComponentInChildren<T>()
        {
            return Subtree().Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Matches exact names only, and the first object made wins. Unity's Find also reads a
        /// slash as a path and leaves the order among equal names unspecified.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }

        internal List<GameObject> Subtree()
        {
            return new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Subtree())).ToList();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        /// <summary>
        /// A plain field in this stub, so moving a parent does not move its children; Unity's
        /// position is the world position, derived through the parents.
        /// </summary>
        public Vector3 position;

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

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field in this stub: setting it sends no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>
        /// Runs the routine to its first yield now, then on the frames: `yield return null` waits a
        /// frame, WaitForSeconds waits game time. It stops when the object is destroyed or inactive.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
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

    public class Sprite : Object
    {
    }

    public class Font : Object
    {
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    /// <summary>
    /// Prints one line when a clip starts; it plays until the clip's length has passed, or for good when
    /// it loops, until Stop.
    /// </summary>
    public class AudioSource : Behaviour
    {
        private bool playing;
        private double endsAt;

        public AudioClip clip;
        public bool loop;

        public bool isPlaying
        {
            get { return playing && (loop || Engine.now < endsAt); }
        }

        public void Play()
        {
            if (clip == null)
            {
                return;
            }
            playing = true;
            endsAt = Engine.now + clip.length;
            Console.WriteLine("[sound] " + clip.name + (loop ? " (loop)" : ""));
        }

        public void Stop()
        {
            playing = false;
        }
    }

    /// <summary>
    /// Draws nothing: the stand-in has no renderer.
    /// </summary>
    public class Animator : Behaviour
    {
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Application
    {
        /// <summary>
        /// The device's language; the host sets it.
        /// </summary>
        public static SystemLanguage systemLanguage = SystemLanguage.Japanese;

        public static void OpenURL(string url)
        {
            Console.WriteLine("[url] " + url);
        }
    }

    /// <summary>
    /// Kept in memory for one run.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out var value) ? value : defaultValue;
        }
    }

    /// <summary>
    /// The host's handle on the stand-in engine. A frame runs Start, Update, then the coroutines; a scene
    /// asked for in one frame loads at the start of the next.
    /// </summary>
    public static class Engine
    {
        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double resumeAt;
            public int frame = -1;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static string pendingScene;
        private static int frame;
        internal static double now;

        /// <summary>
        /// Called with the scene's name once the old scene's objects are gone; the host builds it.
        /// </summary>
        public static Action<string> OnLoadScene;

        /// <summary>
        /// A fresh world: no objects, no saved values, the clock at zero.
        /// </summary>
        public static void Reset()
        {
            objects.Where(o => o.transform.parent == null).ToList().ForEach(DestroyObject);
            routines.Clear();
            PlayerPrefs.values.Clear();
            I2.Loc.LocalizationManager.CurrentLanguage = null;
            pendingScene = null;
            now = 0;
        }

        /// <summary>
        /// Runs frames of at most 1/30 s until that much game time has passed; with 0, one frame.
        /// </summary>
        public static void Run(float seconds)
        {
            double end = now + seconds;
            do
            {
                double step = Math.Min(1.0 / 30, end - now);
                now += step;
                Time.deltaTime = (float)step;
                Frame();
            }
            while (now < end - 1e-9);
        }

        private static void Frame()
        {
            frame++;
            if (pendingScene != null)
            {
                var scene = pendingScene;
                pendingScene = null;
                objects.Where(o => o.transform.parent == null && !o.kept).ToList().ForEach(DestroyObject);
                Console.WriteLine("[scene] " + scene);
                OnLoadScene?.Invoke(scene);
            }
            var live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var behaviour in live.Where(b => !b.started))
            {
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (var behaviour in live)
            {
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    Send(behaviour, "Update");
                }
            }
            routines.ToList().ForEach(Resume);
        }

        internal static void LoadScene(string name)
        {
            pendingScene = name;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Resume(routine);
        }

        private static void Resume(Routine routine)
        {
            if (routine.owner == null || !routine.owner.gameObject.activeInHierarchy)
            {
                routines.Remove(routine);
                return;
            }
            if (routine.frame == frame || now < routine.resumeAt - 1e-6)
            {
                return;
            }
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.frame = frame;
            // Any yielded value other than WaitForSeconds waits one frame here; Unity runs a
            // yielded IEnumerator as a nested coroutine and waits for it to end.
            routine.resumeAt = now + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        internal static void Activate(MonoBehaviour behaviour, bool active)
        {
            if (!active)
            {
                if (behaviour.enabled)
                {
                    Send(behaviour, "OnDisable");
                }
                return;
            }
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            if (!behaviour.destroyed && behaviour.enabled)
            {
                Send(behaviour, "OnEnable");
            }
        }

        internal static void DestroyObject(GameObject gameObject)
        {
            if (gameObject.destroyed)
            {
                return;
            }
            foreach (var o in gameObject.Subtree())
            {
                o.components.ToList().ForEach(DestroyComponent);
                o.destroyed = true;
                objects.Remove(o);
            }
            gameObject.transform.parent = null;
        }

        internal static void DestroyComponent(Component component)
        {
            if (component.destroyed)
            {
                return;
            }
            if (component is MonoBehaviour behaviour && behaviour.awoken)
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    Activate(behaviour, false);
                }
                Send(behaviour, "OnDestroy");
            }
            component.destroyed = true;
            component.gameObject.components.Remove(component);
        }

        private static void Send(MonoBehaviour behaviour, string message)
        {
            for (var type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction calls;

        public void AddListener(UnityAction call)
        {
            calls += call;
        }

        public void Invoke()
        {
            calls?.Invoke();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Drops every object not kept by DontDestroyOnLoad, then lets the host build the scene.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            // Any name is accepted in this stub, and the old objects are dropped even when the
            // host builds nothing; Unity refuses a scene that is not in the build.
            Engine.LoadScene(sceneName);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);

        /// <summary>
        /// Taps reach only images whose raycastTarget is true.
        /// </summary>
        public bool raycastTarget = true;

        /// <summary>
        /// Draws nothing: the stand-in has no sizes.
        /// </summary>
        public void SetNativeSize()
        {
        }
    }

    public class Text : Component
    {
        public string text;
        public Font font;
    }

    public class Button : Component
    {
        public UnityEngine.Events.UnityEvent onClick = new UnityEngine.Events.UnityEvent();
    }
}
