// Stand-in for the Unity engine (UnityEngine): only the members the game's scripts, the example and the
// tests call. Host plays the engine's part: the scenes in build order and one frame a call.
// Rotation is not modelled: every object faces +z.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static Action[] Scenes;
        public static bool Quitted;
        internal static int scene, load;
        internal static float time;
        internal static bool building;
        internal static List<GameObject> all = new();
        internal static HashSet<KeyCode> held = new(), down = new();
        internal static List<(GameObject g, float at)> doomed = new();
        internal static List<Coroutine> running = new();
        static HashSet<(Collider, Collider)> touching = new();
        static Dictionary<(Type, string), MethodInfo> methods = new();

        /// <summary>A fresh run from the given scene: every object of an earlier run is dropped.</summary>
        public static void Open(int index)
        {
            all.Clear(); doomed.Clear(); running.Clear(); touching.Clear(); held.Clear();
            time = 0; Quitted = false; load = -1; Cursor.lockState = CursorLockMode.None;
            Build(index);
        }

        static void Build(int index)
        {
            int from = all.Count;
            scene = index;
            building = true;
            Scenes[index]();
            building = false;
            Say("Scene " + index + " loaded");
            foreach (var g in all.Skip(from).Where(g => g.transform.parent is null).ToList()) Wake(g);
        }

        /// <summary>One frame of 1/60 s with these keys held.</summary>
        public static void Frame(params KeyCode[] keys)
        {
            Time.deltaTime = 1 / 60f;
            time += Time.deltaTime;
            down = new(keys.Except(held));
            held = new(keys);
            foreach (var b in Live<Behaviour>())
                if (b.isActiveAndEnabled && !b.started) { b.started = true; Send(b, "Start"); }
            foreach (var r in Live<Rigidbody>())
            {
                r.velocity.y -= 9.81f * Time.deltaTime;
                r.transform.position += r.velocity * Time.deltaTime;
            }
            var cs = Live<Collider>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cs.Count; i++)
                for (int j = i + 1; j < cs.Count; j++)
                    if (cs[i].Touches(cs[j])) now.Add((cs[i], cs[j]));
            foreach (var p in now) Trigger(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var p in touching.Except(now)) Trigger(p, "OnTriggerExit");
            touching = now;
            foreach (var b in Live<Behaviour>())
                if (b.isActiveAndEnabled && b.started) Send(b, "Update");
            foreach (var c in running.ToList())
                if (c.owner.Gone || !c.owner.gameObject.active) running.Remove(c);
                else if ((c.wait -= Time.deltaTime) <= 1e-4f) c.Step();
            var due = doomed.Where(d => d.at <= time + 1e-4f).ToList();
            doomed.RemoveAll(due.Contains);
            Kill(due.Select(d => d.g), true);
            if (load >= 0)
            {
                Kill(all.Where(g => g.transform.parent is null && !g.kept), false);
                Build(load);
                load = -1;
            }
        }

        static List<T> Live<T>() => all.Where(g => !g.Gone && g.active).SelectMany(g => g.comps.OfType<T>()).ToList();

        static void Trigger((Collider a, Collider b) p, string message)
        {
            Tell(p.a.gameObject, message, p.b);
            Tell(p.b.gameObject, message, p.a);
        }

        static void Tell(GameObject g, string message, Collider other)
        {
            foreach (var b in g.comps.OfType<Behaviour>().ToList())
                if (b.isActiveAndEnabled) Send(b, message, other);
        }

        /// <summary>Calls a message by name, private or public; an exception in it is printed and play goes on.</summary>
        internal static void Send(Behaviour b, string message, params object[] args)
        {
            var t = b.GetType();
            if (!methods.TryGetValue((t, message), out var m))
                methods[(t, message)] = m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { m?.Invoke(b, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Say($"{e.InnerException.GetType().Name} in {t.Name}.{message}: {e.InnerException.Message}"); }
        }

        /// <summary>The object and its children that are shown under it.</summary>
        internal static List<GameObject> Shown(GameObject g) =>
            g.activeSelf ? g.transform.kids.SelectMany(k => Shown(k.gameObject)).Prepend(g).ToList() : new();

        internal static void Wake(GameObject g)
        {
            foreach (var b in Shown(g).SelectMany(o => o.comps.OfType<Behaviour>()).ToList())
            {
                if (!b.awoke) { b.awoke = true; Send(b, "Awake"); }
                if (b.enabled && b.gameObject.active) Send(b, "OnEnable");
            }
        }

        internal static void Sleep(List<GameObject> shown)
        {
            foreach (var b in shown.SelectMany(o => o.comps.OfType<Behaviour>()).Where(b => b.enabled && b.awoke).ToList())
                Send(b, "OnDisable");
        }

        /// <summary>Destroys the objects with their children: from now on they equal null.</summary>
        static void Kill(IEnumerable<GameObject> roots, bool say)
        {
            var gs = roots.Where(g => !g.Gone).Distinct().ToList();
            var shown = gs.Where(g => g.active).SelectMany(Shown).ToList();
            foreach (var g in gs) { g.gone = true; g.transform.parent = null; }
            all.RemoveAll(g => g.Gone);
            Sleep(shown);
            if (say) foreach (var g in gs) Say(g.name + " destroyed");
        }

        internal static GameObject Copy(GameObject original, Transform parent, Vector3 position)
        {
            var map = new Dictionary<Object, Object>();
            var g = Clone(original, map);
            foreach (var c in map.Values.OfType<Behaviour>())
                foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (f.GetValue(c) is Object v && map.TryGetValue(v, out var copy)) f.SetValue(c, copy);
            g.name += "(Clone)";
            g.transform.parent = parent;
            g.transform.position = position;
            g.activeSelf = true;
            Say(g.name + " created");
            if (g.active) Wake(g);
            return g;
        }

        static GameObject Clone(GameObject o, Dictionary<Object, Object> map)
        {
            var g = new GameObject(o.name) { tag = o.tag, activeSelf = o.activeSelf };
            map[o] = g;
            map[o.transform] = g.transform;
            g.transform.position = o.transform.position;
            foreach (var c in o.comps.Skip(1)) g.comps.Add((Component)(map[c] = c.Clone(g)));
            foreach (var k in o.transform.kids) Clone(k.gameObject, map).transform.parent = g.transform;
            return g;
        }

        internal static void Say(string line)
        {
            if (!building) Console.WriteLine(line);
        }
    }

    public class Object
    {
        public string name;
        internal virtual bool Gone => false;
        public override string ToString() => name;
        public static bool operator ==(Object a, Object b) => a is null || a.Gone ? b is null || b.Gone : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public static void Destroy(GameObject obj, float seconds = 0) => Host.doomed.Add((obj, Host.time + seconds));
        /// <summary>
        /// The rotation argument is ignored, unlike Unity, which gives the copy that rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Host.Copy(original, null, position);
        /// <summary>
        /// The copy is placed at the parent's position; Unity instead keeps the original's local
        /// position under the new parent.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent) => Host.Copy(original, parent, parent.position);
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        /// <summary>
        /// Only components are searched, so FindObjectsOfType&lt;GameObject&gt;() finds nothing
        /// here, while Unity returns the game objects.
        /// </summary>
        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object =>
            Host.all.Where(g => !g.Gone && (includeInactive || g.active)).SelectMany(g => g.comps).OfType<T>().ToArray();
        public static void DontDestroyOnLoad(GameObject target) => target.kept = true;
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any string is accepted as a tag; Unity throws when a tag is set that is not defined in
        /// the project.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform;
        internal bool gone, kept;
        internal List<Component> comps = new();
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.all.Add(this);
        }
        public bool activeSelf { get; internal set; } = true;
        public bool active => activeSelf && (transform.parent is null || transform.parent.gameObject.active);
        public GameObject gameObject => this;
        internal override bool Gone => gone || transform.parent is not null && transform.parent.gameObject.Gone;
        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
        /// <summary>
        /// No Awake or OnEnable is sent here, unlike Unity, which sends both at once when the
        /// object is active; here the host sends them when it wakes the object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            comps.Add(c);
            return c;
        }
        public bool CompareTag(string t) => tag == t;
        public void SetActive(bool value)
        {
            if (value == activeSelf || Gone) return;
            bool was = active;
            var shown = Host.Shown(this);
            activeSelf = value;
            // Showing or hiding prints a line, which Unity's SetActive does not.
            Host.Say(name + (value ? " shown" : " hidden"));
            if (active) Host.Wake(this);
            else if (was) Host.Sleep(shown);
        }
        public static GameObject FindGameObjectWithTag(string t) => Host.all.FirstOrDefault(g => !g.Gone && g.active && g.tag == t);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool Gone => gameObject.Gone;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        internal Component Clone(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            if (c is Behaviour b) b.awoke = b.started = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        bool on = true;
        internal bool awoke, started;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (awoke && gameObject.active) Host.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled => on && !Gone && gameObject.active;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Host.running.Add(c);
            c.Step();
            return c;
        }
        public void StopAllCoroutines() => Host.running.RemoveAll(c => c.owner == this);
        public static void print(object message) => Debug.Log(message);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wait;
        internal void Step()
        {
            // A yielded value other than WaitForSeconds resumes the next frame, so yielding a
            // started coroutine does not wait for it to finish as it does in Unity.
            if (routine.MoveNext()) wait = (routine.Current as WaitForSeconds)?.seconds ?? 0;
            else Host.running.Remove(this);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Transform : Component
    {
        /// <summary>
        /// Positions are world positions only: moving a parent leaves its children where they are,
        /// unlike Unity, where children move with their parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal List<Transform> kids = new();
        Transform above;
        public Transform parent
        {
            get => above;
            set { above?.kids.Remove(this); above = value; above?.kids.Add(this); }
        }
        public Vector3 forward => new(0, 0, 1);
        public Vector3 up => new(0, 1, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new();
    }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        /// <summary>The mass is 1: an impulse adds the force to the velocity.</summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
            velocity += mode == ForceMode.Impulse ? force : force * Time.deltaTime;
    }

    /// <summary>Every enabled collider is a trigger box of its size around its object's position.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public Vector3 size = new(1, 1, 1);
        internal bool Touches(Collider o)
        {
            var d = transform.position - o.transform.position;
            var s = (size + o.size) * 0.5f;
            return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
        }
    }

    public class BoxCollider : Collider { }

    public class Camera : Behaviour
    {
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        float until;
        public bool isPlaying => Host.time < until;
        public void Play()
        {
            until = Host.time + clip.length;
            Host.Say(gameObject.name + " plays " + clip.name);
        }
    }

    public enum KeyCode { E, Q, T, Mouse0 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Host.down.Contains(key);
        public static bool GetMouseButtonDown(int button) => Host.down.Contains(KeyCode.Mouse0 + button);
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Random
    {
        static System.Random random = new();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
        public static int FloorToInt(float f) => (int)Math.Floor(f);
    }

    public static class Debug
    {
        /// <summary>
        /// Messages logged while a scene is being built are dropped, unlike Unity's log.
        /// </summary>
        public static void Log(object message) => Host.Say(message + "");
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public static class Application
    {
        public static void Quit()
        {
            PlayerPrefs.Save();
            Host.Quitted = true;
            Host.Say("Quit");
        }
    }

    public static class QualitySettings
    {
        internal static int level;
        /// <summary>
        /// Only the index is stored; Unity also applies that quality level's settings.
        /// </summary>
        public static void SetQualityLevel(int index) => level = index;
    }

    public static class Screen
    {
        /// <summary>
        /// A plain field: setting it changes no window, unlike Unity.
        /// </summary>
        public static bool fullScreen;
    }

    /// <summary>Kept in memory, read from the user's application-data folder on first use, written by Save.</summary>
    public static class PlayerPrefs
    {
        static readonly string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) is { Length: > 0 } f ? f : Path.GetTempPath(), "unity-stand-in");
        static readonly string file = Path.Combine(folder, "PlayerPrefs.txt");
        static Dictionary<string, string> prefs;
        static Dictionary<string, string> Prefs => prefs ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new();
        /// <summary>
        /// Values are stored as text without their type, so a key set by SetInt reads back through
        /// GetFloat; Unity keeps each key's type and gives the default on a mismatch.
        /// </summary>
        public static float GetFloat(string key) =>
            Prefs.TryGetValue(key, out var v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : 0;
        public static int GetInt(string key) => Prefs.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : 0;
        public static void SetFloat(string key, float value) => Prefs[key] = value.ToString(CultureInfo.InvariantCulture);
        public static void SetInt(string key, int value) => Prefs[key] = value.ToString();
        public static void DeleteAll() => Prefs.Clear();
        public static void Save()
        {
            Directory.CreateDirectory(folder);
            File.WriteAllLines(file, Prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}
