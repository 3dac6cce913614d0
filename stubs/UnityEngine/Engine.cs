// Stands in for the Unity engine: the frame loop, plain 2D physics, scene loads, time, input,
// player prefs and the application. The host (example/) registers a builder for each build
// index, then calls Begin, Frame and Input.Hold.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        const float fixedStep = 0.02f;
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static int scene { get; private set; }
        public static bool quit { get; internal set; }
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<(Object obj, double due)> doomed = new List<(Object, double)>();
        internal static int? load;
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static float gathered;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // Starts afresh with the scene at index: nothing kept, time running, no key down.
        public static void Begin(int index)
        {
            objects.Clear();
            routines.Clear();
            doomed.Clear();
            touching.Clear();
            Input.Clear();
            Time.timeScale = 1;
            Time.time = gathered = 0;
            load = null;
            quit = Screen.fullScreen = false;
            Load(index);
        }

        // Keeps a prefab out of the scene.
        public static GameObject Prefab(GameObject prefab)
        {
            foreach (var t in prefab.transform.Tree()) objects.Remove(t.gameObject);
            return prefab;
        }

        static void Load(int index)
        {
            objects.RemoveAll(o => !Root(o).kept);
            scene = index;
            scenes[index]();
            foreach (var o in objects.Where(o => o.transform.parent == null).ToList()) o.Wake();
        }

        static GameObject Root(GameObject o) => o.transform.parent == null ? o : Root(o.transform.parent.gameObject);
        internal static IEnumerable<MonoBehaviour> Scripts() => Object.FindObjectsOfType<MonoBehaviour>();
        static bool Live(MonoBehaviour s) => s.gameObject.activeInHierarchy && objects.Contains(s.gameObject) && s.gameObject.components.Contains(s);

        public static void Frame(float seconds)
        {
            Time.frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var s in Scripts().Where(s => !s.started))
                if (Live(s))
                {
                    s.started = true;
                    Send(s, "Start");
                }
            for (gathered += Time.deltaTime; gathered >= fixedStep; gathered -= fixedStep)
            {
                Each("FixedUpdate");
                Physics();
            }
            Each("Update");
            foreach (var r in routines.ToList())
                if (!Live(r.owner)) routines.Remove(r);
                else if (routines.Contains(r) && Time.time >= r.resume) Step(r);
            Each("LateUpdate");
            foreach (var d in doomed.Where(d => d.due <= Time.time).ToList())
            {
                doomed.Remove(d);
                if (d.obj is Component c) c.gameObject.components.Remove(c);
                else foreach (var t in ((GameObject)d.obj).transform.Tree()) objects.Remove(t.gameObject);
            }
            Input.EndFrame();
            if (load is int index)
            {
                load = null;
                Load(index);
            }
        }

        static void Each(string message)
        {
            foreach (var s in Scripts().Where(s => s.started))
                if (Live(s)) Send(s, message);
        }

        internal static void Step(Coroutine r)
        {
            try
            {
                if (r.routine.MoveNext())
                {
                    // Unlike Unity, which waits for a yielded IEnumerator or Coroutine to finish,
                    // this stub treats any yielded value other than WaitForSeconds as a wait of
                    // one frame.
                    r.resume = Time.time + (r.routine.Current is WaitForSeconds w ? w.seconds : 0);
                    return;
                }
            }
            catch (Exception e) { Console.Error.WriteLine(e); }
            routines.Remove(r);
        }

        internal static void Send(MonoBehaviour s, string message, params object[] args)
        {
            var key = (s.GetType(), message);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { m?.Invoke(s, args); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }

        // Bodies move by their velocity; boxes that begin or stop overlapping, one of them on a
        // body, get the collision messages; two bodies that meet swap velocities.
        static void Physics()
        {
            // Unlike Unity, overlapping boxes are never pushed apart. A box without a body, such
            // as a wall, does not stop a body. Bodies keep their velocity except when two bodies
            // meet and swap, or when a script changes it.
            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
                body.transform.position += (Vector3)(body.velocity * fixedStep);
            var boxes = Object.FindObjectsOfType<BoxCollider2D>();
            var bodies = boxes.Select(b => b.GetComponent<Rigidbody2D>()).ToArray();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    Rigidbody2D ra = bodies[i], rb = bodies[j];
                    Vector3 d = a.transform.position - b.transform.position;
                    if ((ra == null && rb == null) || Mathf.Abs(d.x) >= (a.size.x + b.size.x) / 2 || Mathf.Abs(d.y) >= (a.size.y + b.size.y) / 2) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)) || touching.Contains((b, a))) continue;
                    if (ra != null && rb != null) (ra.velocity, rb.velocity) = (rb.velocity, ra.velocity);
                    Collide(a, b, "OnCollisionEnter2D");
                }
            foreach (var (a, b) in touching)
                if (!now.Contains((a, b)) && !now.Contains((b, a))) Collide(a, b, "OnCollisionExit2D");
            touching = now;
        }

        static void Collide(Collider2D a, Collider2D b, string message)
        {
            foreach (var (to, other) in new[] { (a, b), (b, a) })
                foreach (var s in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                    if (Live(s)) Send(s, message, new Collision2D { collider = other });
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; internal set; }
        internal static double time;
    }

    public enum KeyCode { A, D, E, M, S, W, UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift, Escape, F11, Mouse0 }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }

        // The host's side: a key goes down or up.
        public static void Hold(KeyCode key, bool on)
        {
            if (!on) held.Remove(key);
            else if (held.Add(key)) down.Add(key);
        }

        internal static void EndFrame() => down.Clear();
        internal static void Clear() { held.Clear(); down.Clear(); mousePosition = default; }
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);

        /// <summary>
        /// Any axis name other than "Horizontal" reads the vertical keys. Unity throws for an axis
        /// name it does not know.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axisName == "Horizontal"
            ? Axis(KeyCode.D, KeyCode.RightArrow, KeyCode.A, KeyCode.LeftArrow)
            : Axis(KeyCode.W, KeyCode.UpArrow, KeyCode.S, KeyCode.DownArrow);

        static float Axis(KeyCode plus, KeyCode plus2, KeyCode minus, KeyCode minus2) =>
            (GetKey(plus) || GetKey(plus2) ? 1 : 0) - (GetKey(minus) || GetKey(minus2) ? 1 : 0);
    }

    public static class Screen
    {
        public static bool fullScreen { get; set; }
    }

    public static class Application
    {
        public static void Quit()
        {
            foreach (var s in Engine.Scripts()) Engine.Send(s, "OnApplicationQuit");
            Engine.quit = true;
        }
    }

    // A plain key=value file, written at each SetInt. Its path is the environment variable
    // PLAYERPREFS, else playerprefs.txt in the working directory.
    public static class PlayerPrefs
    {
        static string path => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";

        static Dictionary<string, int> Read() => File.Exists(path)
            ? File.ReadAllLines(path).Where(l => l.Contains('=')).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Read().TryGetValue(key, out int v) ? v : defaultValue;
        public static bool HasKey(string key) => Read().ContainsKey(key);

        public static void SetInt(string key, int value)
        {
            var all = Read();
            all[key] = value;
            File.WriteAllLines(path, all.Select(p => p.Key + "=" + p.Value));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.load = sceneBuildIndex;
    }
}
