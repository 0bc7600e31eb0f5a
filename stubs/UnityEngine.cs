// Stand-in for the Unity engine (UnityEngine): a plain host that runs MonoBehaviours frame by frame as Unity does.
// No rendering, physics simulation or sound; only the members the game's scripts call, plus Engine for the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be copied here, and any other Object makes the cast throw,
            // whereas Unity's Instantiate also clones components and assets.
            GameObject copy = ((GameObject)original).Copy();
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) { activeSelf = value; }

        /// <summary>
        /// Awake waits for the engine's next wake pass here, unlike Unity, which calls Awake inside
        /// AddComponent when the object is active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Inactive children are searched too, unlike Unity, whose GetComponentInChildren without
        /// includeInactive skips inactive objects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found != null) break;
                found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();

        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            foreach (Component c in components.Where(c => !(c is Transform)))
                copy.components.Add(c.CloneFor(copy));
            foreach (Transform child in transform.children.ToList())
                child.gameObject.Copy().transform.SetParent(copy.transform, false);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component CloneFor(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component
    {
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 localPosition;
        /// <summary>
        /// Rotation is a plain world value that no parent affects, and children don't turn with
        /// their parent as they do in Unity.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            // World position ignores the parent's rotation and scale, unlike Unity, where the
            // parent rotates and scales the local offset.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 forward => rotation.Forward();
        public Vector3 right => rotation.Right();

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) position = world;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        /// <summary>
        /// Routines here belong to no script, so they keep running when the script's object is
        /// deactivated, whereas Unity stops a script's coroutines then. StartCoroutine also returns
        /// nothing instead of a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) { Engine.Step(new Engine.Routine { body = routine }); }

        public void Invoke(string methodName, float time)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Engine.routines.Add(new Engine.Routine { wake = Engine.clock + time, call = () => method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null) });
        }

        internal override Component CloneFor(GameObject owner)
        {
            MonoBehaviour copy = (MonoBehaviour)base.CloneFor(owner);
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
    }

    /// <summary>Kept as Euler angles in degrees; enough for the yaw and pitch the game sets.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles { get; private set; }
        public static Quaternion identity => Euler(0, 0, 0);
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(Wrap(x), Wrap(y), Wrap(z)) };
        static float Wrap(float angle) => (angle % 360f + 360f) % 360f;
        static double Rad(float degrees) => degrees * Math.PI / 180.0;

        internal Vector3 Forward()
        {
            double pitch = Rad(eulerAngles.x), yaw = Rad(eulerAngles.y);
            return new Vector3((float)(Math.Sin(yaw) * Math.Cos(pitch)), (float)-Math.Sin(pitch), (float)(Math.Cos(yaw) * Math.Cos(pitch)));
        }

        internal Vector3 Right() => new Vector3((float)Math.Cos(Rad(eulerAngles.y)), 0, (float)-Math.Sin(Rad(eulerAngles.y)));
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 angularVelocity, velocity;
        public float mass = 1;
        /// <summary>
        /// Velocity changes as under Unity's default ForceMode.Force with a 0.02 s step, but
        /// nothing here moves the body or applies gravity to it.
        /// </summary>
        public void AddForce(Vector3 force) { velocity = velocity + force * (Engine.FrameLength / mass); }
    }

    public class Collider : Component { }
    public class Camera : Component { public float orthographicSize = 5; }
    public class TextMesh : Component { public string text = ""; }
    public class CanvasGroup : Component { public float alpha = 1; }

    public class Animator : Component
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class AudioSource : Component
    {
        public float volume = 1;
        public void Play() { }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Font : Object { }
    public class WaitForSeconds { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public static class AudioListener { public static bool pause; }
    public static class Physics { public static Vector3 gravity = new Vector3(0, -9.81f, 0); }
    public static class Debug { public static void Log(object message) { Console.WriteLine(message); } }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => Engine.FrameLength * timeScale;
    }

    public enum KeyCode { Escape }

    public static class Input { public static bool GetKeyDown(KeyCode key) => Engine.keyDown == key; }

    public enum SystemLanguage { ChineseSimplified, ChineseTraditional, English, Unknown }

    public static class Application
    {
        /// <summary>Follows the process's UI culture, as a phone's language.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                if (culture.TwoLetterISOLanguageName == "en") return SystemLanguage.English;
                if (culture.TwoLetterISOLanguageName != "zh") return SystemLanguage.Unknown;
                bool traditional = culture.Name.Contains("Hant") || culture.Name.EndsWith("TW") || culture.Name.EndsWith("HK") || culture.Name.EndsWith("MO");
                return traditional ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
            }
        }

        /// <summary>No browser here: the address goes to the console.</summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }

    public static class Resources
    {
        /// <summary>A Font when a font file of that name ships in the game's Resources folder, else null.</summary>
        public static Object Load(string path) => File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".ttf")) ? new Font { name = path } : null;
        public static void UnloadUnusedAssets() { }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the process, unlike Unity, which saves them between runs.
        /// </summary>
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) ? (string)v : defaultValue;
        public static void SetString(string key, string value) { values[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) ? (int)v : defaultValue;
        public static void SetInt(string key, int value) { values[key] = value; }
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) ? (float)v : defaultValue;
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    /// <summary>
    /// The engine's part, for the host: scenes built by registered builders, frames of a fixed length,
    /// the life cycle of scripts, coroutines and Invoke on a clock scaled by Time.timeScale, and input.
    /// </summary>
    public static class Engine
    {
        public const float FrameLength = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static double clock;
        internal static string activeScene = "", pendingScene;
        internal static KeyCode? keyDown;

        internal class Routine
        {
            public IEnumerator body;
            public Action call;
            public double wake;
        }

        public static IEnumerable<GameObject> Objects => objects;

        /// <summary>The object of that name in the scene, an active one first.</summary>
        public static GameObject Find(string name) => objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();

        public static void Register(string scene, Action build) { builders[scene] = build; }

        /// <summary>Ends the scene now, builds the named one and wakes its scripts.</summary>
        public static void Load(string scene)
        {
            objects.Clear();
            routines.Clear();
            activeScene = scene;
            pendingScene = null;
            if (builders.TryGetValue(scene, out Action build)) build();
            WakeAndStart();
        }

        public static void Run(float seconds)
        {
            for (int frames = (int)Math.Round(seconds / FrameLength); frames > 0; frames--) Frame();
        }

        /// <summary>The key is down during the next frame.</summary>
        public static void PressKey(KeyCode key) { keyDown = key; }

        /// <summary>The physics engine's part: the other collider enters the object's trigger.</summary>
        public static void Touch(GameObject trigger, Collider other)
        {
            foreach (MonoBehaviour script in trigger.components.OfType<MonoBehaviour>().ToList()) Send(script, "OnTriggerEnter", other);
        }

        /// <summary>A touch on a button: its onClick runs only while it is active and interactable.</summary>
        public static bool Click(Button button)
        {
            if (!button.gameObject.activeInHierarchy || !button.interactable) return false;
            button.onClick.Invoke();
            return true;
        }

        static List<MonoBehaviour> Scripts() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>Done first in every frame, and by a newly loaded scene before input comes.</summary>
        static void WakeAndStart()
        {
            for (List<MonoBehaviour> waking; (waking = Scripts().Where(s => !s.awoken).ToList()).Count > 0;)
                foreach (MonoBehaviour script in waking.Where(s => s.gameObject.activeInHierarchy))
                {
                    script.awoken = true;
                    Send(script, "Awake");
                }
            foreach (MonoBehaviour script in Scripts().Where(s => !s.started && s.gameObject.activeInHierarchy))
            {
                script.started = true;
                Send(script, "Start");
            }
        }

        static void Frame()
        {
            WakeAndStart();
            // FixedUpdate runs once in every frame whatever Time.timeScale is, unlike Unity, where
            // its steps follow scaled time and stop when timeScale is 0.
            foreach (string message in new[] { "FixedUpdate", "Update" })
                foreach (MonoBehaviour script in Scripts().Where(s => s.started)) Send(script, message);
            clock += Time.deltaTime;
            foreach (Routine routine in routines.Where(r => r.wake <= clock + 1e-6).ToList())
            {
                routines.Remove(routine);
                if (routine.call != null) routine.call();
                else Step(routine);
            }
            foreach (MonoBehaviour script in Scripts().Where(s => s.started)) Send(script, "LateUpdate");
            keyDown = null;
            if (pendingScene != null) Load(pendingScene);
        }

        internal static void Step(Routine routine)
        {
            if (!routine.body.MoveNext()) return;
            routine.wake = clock + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
            routines.Add(routine);
        }

        static void Send(MonoBehaviour script, string message, params object[] args)
        {
            (Type, string) key = (script.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
                messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && script.gameObject.activeInHierarchy) method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
        }
    }
}
