// Engine stand-in, host side: the engine's own part that the example and the tests drive. It makes
// objects, runs frames (Awake, Start, Update, coroutines, LateUpdate, OnGUI, Invokes, destroys,
// level loads), delivers input and events for a frame, and builds a scene by name when a level
// loads. It also records what a player would see or hear: sounds played, addresses opened,
// windows shown, vibrations and the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityEngine.AI;
using Object = UnityEngine.Object;

namespace EngineHost
{
    public static class Host
    {
        class Routine
        {
            public MonoBehaviour owner;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public double resumeAt;
            public int steppedFrame;
        }

        class Pending
        {
            public MonoBehaviour owner;
            public Object target;
            public string method;
            public double due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<string> clicks = new List<string>();
        internal static string pendingLevel;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Pending> invokes = new List<Pending>(), destroys = new List<Pending>();
        static double clock, unscaledClock;
        static int frame;

        /// <summary>Builds a scene when a level of that name loads.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        /// <summary>Scene names by build index; a level loaded by a new name is appended.</summary>
        public static readonly List<string> BuildOrder = new List<string>();
        public static readonly List<string> LevelsLoaded = new List<string>();
        /// <summary>The name of each clip that an AudioSource started.</summary>
        public static readonly List<string> Played = new List<string>();
        public static readonly List<string> OpenedUrls = new List<string>();
        /// <summary>The titles of the IMGUI windows drawn in the last frame.</summary>
        public static readonly List<string> Windows = new List<string>();
        public static readonly List<string> Logs = new List<string>();
        public static int Vibrations;

        /// <summary>Empties the scene and puts time, input, settings and records back to a fresh start.</summary>
        public static void Reset()
        {
            ClearScene();
            clicks.Clear();
            Scenes.Clear(); BuildOrder.Clear(); LevelsLoaded.Clear(); Played.Clear();
            OpenedUrls.Clear(); Windows.Clear(); Logs.Clear();
            Vibrations = 0; clock = unscaledClock = 0; frame = 0;
            PlayerPrefs.DeleteAll();
            Time.timeScale = 1f; Time.deltaTime = 0; Time.time = Time.unscaledTime = Time.timeSinceLevelLoad = 0;
            AudioListener.pause = false;
            Application.loadedLevelName = ""; Application.loadedLevel = 0;
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.internetReachability = NetworkReachability.NotReachable;
            SetScreen(960, 540);
            ClearInput();
            Input.mousePosition = Vector3.zero;
        }

        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
        public static RuntimePlatform Platform { set => Application.platform = value; }
        public static NetworkReachability Reachability { set => Application.internetReachability = value; }
        public static void Seed(int seed) => UnityEngine.Random.generator = new System.Random(seed);

        /// <summary>A new active object in the scene, under parent when one is given.</summary>
        public static GameObject Make(string name, Transform parent = null)
        {
            var o = new GameObject(name);
            o.transform.parent = parent;
            return o;
        }

        /// <summary>Adds a component whose fields setup fills before Awake, as the editor's saved values would.</summary>
        public static T Add<T>(GameObject target, Action<T> setup = null) where T : Component, new() =>
            (T)Attach(target, new T(), c => setup?.Invoke((T)c));

        /// <summary>Loads a level now, as a level load does at the end of a frame.</summary>
        public static void LoadLevel(string name)
        {
            ClearScene();
            if (!BuildOrder.Contains(name)) BuildOrder.Add(name);
            Application.loadedLevelName = name;
            Application.loadedLevel = BuildOrder.IndexOf(name);
            Time.timeSinceLevelLoad = 0;
            LevelsLoaded.Add(name);
            if (Scenes.TryGetValue(name, out Action build)) build();
        }

        /// <summary>Destroys every object and drops what was pending for them.</summary>
        static void ClearScene()
        {
            foreach (GameObject o in objects.ToList()) Kill(o);
            routines.Clear(); invokes.Clear(); destroys.Clear();
            pendingLevel = null;
        }

        // Input for the next frame.
        public static void KeyDown(string key) => Input.keysDown.Add(key);
        public static void KeyUp(string key) => Input.keysUp.Add(key);
        /// <summary>Touches for the next frame; as on a device, the mouse position follows the first.</summary>
        public static void Touches(params Touch[] touches)
        {
            Input.touches.AddRange(touches);
            if (touches.Length > 0) Input.mousePosition = touches[0].position;
        }
        public static void MouseDown(Vector3 position) { Input.mousePosition = position; Input.mouseDown = true; }
        public static void MouseUp(Vector3 position) { Input.mousePosition = position; Input.mouseUp = true; }
        /// <summary>Clicks the IMGUI button with that label in the next GUI pass.</summary>
        public static void Click(string label) => clicks.Add(label);

        // Events the engine sends to an object.
        public static void Press(GameObject target) => Send(target, "OnMouseDown", null);
        public static void Release(GameObject target) => Send(target, "OnMouseUp", null);
        /// <summary>Sends OnTriggerEnter, OnTriggerStay or OnTriggerExit for phase "Enter", "Stay" or "Exit".</summary>
        public static void Trigger(GameObject target, Collider other, string phase = "Enter")
        {
            if (Touching(target, other)) Send(target, "OnTrigger" + phase, other);
        }
        public static void Collide(GameObject target, Collider other)
        {
            if (Touching(target, other)) Send(target, "OnCollisionEnter", new Collision(other));
        }
        /// <summary>As in the engine, no contact reaches or comes from a collider that is turned off.</summary>
        static bool Touching(GameObject target, Collider other) => target.GetComponent<Collider>()?.enabled != false && other.enabled;

        /// <summary>Runs one frame of the given unscaled length.</summary>
        public static void Frame(float seconds = 1f / 60)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            clock += Time.deltaTime;
            unscaledClock += seconds;
            Time.time = (float)clock;
            Time.unscaledTime = (float)unscaledClock;
            Time.timeSinceLevelLoad += Time.deltaTime;
            foreach (Animation a in Live<Animation>().Where(a => a.enabled)) a.Advance(Time.deltaTime);
            foreach (NavMeshAgent a in Live<NavMeshAgent>().Where(a => a.enabled)) a.Advance(Time.deltaTime);

            foreach (MonoBehaviour b in Live<MonoBehaviour>())
                if (!b.started && Runs(b)) { b.started = true; Call(b, "Start"); }
            Each("Update");
            foreach (Routine r in routines.ToList())
            {
                if (!routines.Contains(r)) continue;
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.steppedFrame != frame && clock >= r.resumeAt) Step(r);
            }
            Each("LateUpdate");
            Windows.Clear();
            Each("OnGUI");
            clicks.Clear();
            foreach (Pending p in Due(invokes))
                if (!p.owner.destroyed) Call(p.owner, p.method);
            foreach (Pending p in Due(destroys)) Kill(p.target);
            if (pendingLevel != null) LoadLevel(pendingLevel);
            ClearInput();
        }

        public static void Run(int frames, float seconds = 1f / 60)
        {
            for (int i = 0; i < frames; i++) Frame(seconds);
        }

        /// <summary>Runs frames until that much unscaled time has passed.</summary>
        public static void RunFor(float seconds, float step = 1f / 60)
        {
            for (float t = 0; t < seconds - 1e-4f; t += step) Frame(step);
        }

        static void ClearInput()
        {
            Input.keysDown.Clear(); Input.keysUp.Clear(); Input.touches.Clear();
            Input.mouseDown = Input.mouseUp = false;
        }

        static List<T> Live<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        static void Each(string method)
        {
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
                if (b.started && Runs(b)) Call(b, method);
        }

        static List<Pending> Due(List<Pending> list)
        {
            List<Pending> due = list.Where(p => clock >= p.due).OrderBy(p => p.due).ToList();
            list.RemoveAll(due.Contains);
            return due;
        }

        internal static Component Attach(GameObject target, Component component, Action<Component> setup)
        {
            component.gameObject = target;
            target.components.Add(component);
            setup?.Invoke(component);
            if (target.activeInHierarchy) Awaken(target);
            return component;
        }

        /// <summary>Runs Awake on the object's and its children's behaviours that have not had it.</summary>
        internal static void Awaken(GameObject target)
        {
            if (!target.activeInHierarchy) return;
            foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            for (int i = 0; i < target.transform.childCount; i++) Awaken(target.transform.GetChild(i).gameObject);
        }

        static MethodInfo Find(Type type, string name, bool withArgument)
        {
            for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var found = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length == (withArgument ? 1 : 0) ? 0 : 1);
                if (found.Any()) return found.First();
            }
            return null;
        }

        static void Call(MonoBehaviour target, string name, object argument = null, bool withArgument = false)
        {
            MethodInfo method = Find(target.GetType(), name, withArgument);
            if (method == null) return;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 1 ? new[] { argument } : null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        /// <summary>Calls the method on each MonoBehaviour of an active object; false where none has it.</summary>
        internal static bool Send(GameObject target, string method, object argument)
        {
            if (!target.activeInHierarchy) return true;
            var receivers = target.components.OfType<MonoBehaviour>().Where(b => Find(b.GetType(), method, argument != null) != null).ToList();
            foreach (MonoBehaviour b in receivers) Call(b, method, argument, argument != null);
            return receivers.Count > 0;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float seconds) =>
            invokes.Add(new Pending { owner = owner, method = method, due = clock + seconds });

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Routine { owner = owner };
            r.stack.Push(routine);
            routines.Add(r);
            Step(r);
            return new Coroutine();
        }

        /// <summary>Runs the coroutine to its next yield and notes when it may go on.</summary>
        static void Step(Routine r)
        {
            r.steppedFrame = frame;
            while (true)
            {
                IEnumerator top = r.stack.Peek();
                if (!top.MoveNext())
                {
                    r.stack.Pop();
                    if (r.stack.Count == 0) { routines.Remove(r); return; }
                    continue;
                }
                if (top.Current is IEnumerator nested) { r.stack.Push(nested); continue; }
                r.resumeAt = clock + (top.Current is WaitForSeconds wait ? wait.seconds : 0);
                return;
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner) => routines.RemoveAll(r => r.owner == owner);

        internal static void StopCoroutines(GameObject target)
        {
            routines.RemoveAll(r => r.owner.gameObject == target);
            for (int i = 0; i < target.transform.childCount; i++) StopCoroutines(target.transform.GetChild(i).gameObject);
        }

        internal static void ScheduleDestroy(Object target, float seconds)
        {
            if (target) destroys.Add(new Pending { target = target, due = clock + seconds });
        }

        static void Kill(Object target)
        {
            if (target is GameObject o)
            {
                for (int i = 0; i < o.transform.childCount; i++) Kill(o.transform.GetChild(i).gameObject);
                o.components.ForEach(c => c.destroyed = true);
                objects.Remove(o);
                routines.RemoveAll(r => r.owner.gameObject == o);
            }
            else if (target is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            target.destroyed = true;
        }
    }
}
