// Stand-in for the engine's player loop (UnityEngine): scene loading, the lifecycle messages, the
// frame and fixed-step loop, coroutines, a simple rigid-body step with box triggers, Time and
// Application. The host registers the scenes and drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        /// <summary>The running scene's root objects.</summary>
        public static readonly List<GameObject> Roots = new List<GameObject>();
        /// <summary>The labels drawn by OnGUI in the last frame.</summary>
        public static readonly List<string> Labels = new List<string>();
        /// <summary>Exceptions thrown by the scripts; the loop logs them and goes on, as the engine does.</summary>
        public static readonly List<string> Errors = new List<string>();
        public static int LoadedScene { get; private set; }
        public static int FrameCount { get; private set; }
        /// <summary>Scene loads so far.</summary>
        public static int LoadCount { get; private set; }

        static readonly Dictionary<int, Action> sceneBuilders = new Dictionary<int, Action>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Rigidbody> bodies = new List<Rigidbody>();
        static readonly List<Collider> colliders = new List<Collider>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Action> nextFrame = new List<Action>();
        static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static int pendingScene = -1;
        static double fixedTime;
        internal static double now;
        internal static float frameDelta;
        internal static bool inFixedStep;
        static bool building;

        public static void RegisterScene(int buildIndex, Action build) { sceneBuilders[buildIndex] = build; }

        /// <summary>Takes an object the host built out of the scene: it never wakes, and serves as an original for Instantiate.</summary>
        public static GameObject Template(GameObject go)
        {
            Roots.Remove(go);
            return go;
        }

        /// <summary>Destroys every root not kept on load, builds the scene and wakes it.</summary>
        public static void LoadScene(int buildIndex)
        {
            if (!sceneBuilders.ContainsKey(buildIndex))
                throw new InvalidOperationException("scene " + buildIndex + " is not registered with the engine");
            foreach (GameObject root in Roots.ToArray()) if (!root.keepOnLoad) root.Destroy();
            LoadedScene = buildIndex;
            LoadCount++;
            building = true;
            try { sceneBuilders[buildIndex](); }
            finally { building = false; }
            foreach (GameObject root in Roots.ToArray()) Wake(root);
        }

        internal static void RequestLoad(int buildIndex) { pendingScene = buildIndex; }

        /// <summary>Runs at the start of the next frame (the ad stand-ins' callbacks).</summary>
        public static void Later(Action action) { nextFrame.Add(action); }

        /// <summary>Forgets everything, as a new launch of the program would.</summary>
        public static void Reset()
        {
            foreach (GameObject root in Roots.ToArray()) root.Destroy();
            Roots.Clear(); behaviours.Clear(); bodies.Clear(); colliders.Clear(); coroutines.Clear();
            nextFrame.Clear(); contacts.Clear(); Labels.Clear(); Errors.Clear();
            pendingScene = -1; LoadedScene = -1; FrameCount = 0; now = 0; fixedTime = 0;
            Time.timeScale = 1f;
            Input.Reset();
            GoogleMobileAds.Api.MobileAds.Reset();
            Advertisements.Advertisement.Reset();
        }

        /// <summary>Wakes the objects under go that are active in the hierarchy and not yet awake.</summary>
        internal static void Wake(GameObject go)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (c.registered || !c.Alive) continue;
                c.registered = true;
                // Only Awake is sent when an object wakes. Unity also sends OnEnable after Awake,
                // and later OnDisable and OnDestroy, which this stub never sends.
                if (c is MonoBehaviour) { behaviours.Add((MonoBehaviour)c); Send((MonoBehaviour)c, "Awake"); }
                else if (c is Rigidbody) bodies.Add((Rigidbody)c);
                else if (c is Collider) colliders.Add((Collider)c);
            }
            foreach (Transform child in go.transform.children.ToArray()) Wake(child.gameObject);
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Frame()
        {
            FrameCount++;
            frameDelta = FrameTime * Time.timeScale;
            now += frameDelta;
            Action[] due = nextFrame.ToArray();
            nextFrame.Clear();
            foreach (Action action in due) action();

            behaviours.RemoveAll(b => !b.Alive);
            bodies.RemoveAll(b => !b.Alive);
            colliders.RemoveAll(c => !c.Alive);
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started || !Runs(b)) continue;
                b.started = true;
                IEnumerator routine = Send(b, "Start") as IEnumerator;
                if (routine != null) StartCoroutine(b, routine);
            }

            fixedTime += frameDelta;
            while (fixedTime >= Time.fixedDeltaTime - 1e-6)
            {
                fixedTime -= Time.fixedDeltaTime;
                inFixedStep = true;
                Broadcast("FixedUpdate");
                inFixedStep = false;
                PhysicsStep();
            }
            Broadcast("Update");
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.done && co.Ready) Advance(co);
            }
            coroutines.RemoveAll(co => co.done);
            Broadcast("LateUpdate");
            Labels.Clear();
            Broadcast("OnGUI");

            if (pendingScene >= 0)
            {
                int scene = pendingScene;
                pendingScene = -1;
                LoadScene(scene);
            }
        }

        static bool Runs(MonoBehaviour b) { return b.Alive && b.enabled && b.gameObject.activeInHierarchy; }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray()) if (b.started && Runs(b)) Send(b, message);
        }

        static object Send(MonoBehaviour b, string message, params object[] args)
        {
            Type type = b.GetType();
            string key = type.FullName + "." + message;
            MethodInfo method;
            if (!messages.TryGetValue(key, out method))
            {
                method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[key] = method;
            }
            if (method == null) return null;
            try { return method.Invoke(b, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }

        static void Report(Exception e)
        {
            Errors.Add(e.ToString());
            Console.Error.WriteLine(e);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine(owner, routine);
            Advance(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) { co.done = true; return; }
            }
            catch (Exception e) { Report(e); co.done = true; return; }
            co.readyFrame = FrameCount + 1;
            WaitForSeconds wait = co.routine.Current as WaitForSeconds;
            co.resumeAt = wait != null ? now + wait.seconds : 0;
            co.waitingOn = co.routine.Current as Coroutine;
        }

        /// <summary>Coroutines stop when their object is deactivated or destroyed.</summary>
        internal static void StopInactiveCoroutines()
        {
            foreach (Coroutine co in coroutines)
            {
                if (!co.owner.Alive || !co.owner.gameObject.activeInHierarchy) co.done = true;
            }
        }

        static void PhysicsStep()
        {
            float step = Time.fixedDeltaTime;
            foreach (Rigidbody body in bodies.ToArray())
            {
                if (body.Alive && body.gameObject.activeInHierarchy) body.Step(step);
            }

            List<Collider> active = colliders.FindAll(c => c.Alive && c.enabled && c.gameObject.activeInHierarchy);
            HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
            for (int i = 0; i < active.Count; i++)
            {
                Rigidbody bodyA = active[i].attachedRigidbody;
                for (int j = i + 1; j < active.Count; j++)
                {
                    Rigidbody bodyB = active[j].attachedRigidbody;
                    if (ReferenceEquals(bodyA, bodyB)) continue;
                    if (!active[i].Overlaps(active[j])) continue;
                    touching.Add((active[i], active[j]));
                    if (!contacts.Contains((active[i], active[j]))) entered.Add((active[i], active[j]));
                }
            }
            contacts = touching;
            foreach ((Collider a, Collider b) in entered)
            {
                TriggerEnter(a, b);
                TriggerEnter(b, a);
            }
        }

        /// <summary>
        /// Only OnTriggerEnter is raised, once when a pair starts touching. Unity also sends
        /// OnTriggerStay and OnTriggerExit.
        /// </summary>
        static void TriggerEnter(Collider self, Collider other)
        {
            if (!self.Alive || !other.Alive) return;
            foreach (MonoBehaviour b in self.gameObject.GetComponents<MonoBehaviour>())
            {
                if (b.registered) Send(b, "OnTriggerEnter", other);
            }
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        internal int readyFrame;
        internal double resumeAt;
        internal Coroutine waitingOn;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

        internal bool Ready
        {
            get { return Engine.FrameCount >= readyFrame && Engine.now >= resumeAt - 1e-6 && (waitingOn == null || waitingOn.done); }
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>The fixed step inside FixedUpdate, the scaled frame time elsewhere.</summary>
        public static float deltaTime { get { return Engine.inFixedStep ? fixedDeltaTime : Engine.frameDelta; } }
        /// <summary>
        /// This is fixed at 0.02 and read-only here. In Unity it defaults to 0.02 but can be set.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float time { get { return (float)Engine.now; } }
    }

    public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, Android, IPhonePlayer }

    public static class Application
    {
        /// <summary>
        /// This is stored but never read, because frames always advance by FrameTime. Unity paces
        /// its frames by this value.
        /// </summary>
        public static int targetFrameRate = -1;
        /// <summary>Set by the host.</summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        /// <summary>The scene loads at the end of the frame.</summary>
        public static void LoadLevel(int index) { Engine.RequestLoad(index); }
        /// <summary>
        /// This only prints the URL. Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("open URL: " + url); }
    }
}
