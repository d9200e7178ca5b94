// Stand-in for the Unity engine (not the engine): the host's side, which is not engine API. It builds
// scenes by name, runs the frame loop (messages, physics, coroutines, invokes, scene loads) and
// presses buttons.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>The scene builders by name; the example host fills it.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static string pendingScene;
        static long frame;
        static double scaledClock, realClock;
        internal static string activeScene = "";

        public static IEnumerable<GameObject> ActiveObjects => objects.Where(o => o.activeInHierarchy).ToList();

        public static GameObject Find(string name)
        {
            return objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        internal static void Print(string line)
        {
            Console.WriteLine(line);
        }

        /// <summary>The old scene's objects go, the named scene is built, then every active script
        /// gets Awake and OnEnable, all before any Start.</summary>
        public static bool Load(string name)
        {
            if (!Scenes.TryGetValue(name, out Action build))
            {
                Print("Scene '" + name + "' couldn't be loaded: the game has no scene of that name");
                return false;
            }
            // The old scene's objects are dropped without OnDisable or OnDestroy, which Unity
            // sends to a scene's scripts when it unloads them.
            objects.Clear();
            routines.Clear();
            invokes.Clear();
            Physics.touching.Clear();
            activeScene = name;
            building = true;
            build();
            building = false;
            foreach (GameObject o in objects.ToList())
            {
                if (o.activeInHierarchy)
                {
                    Enable(o);
                }
            }
            RunStarts();
            return true;
        }

        internal static void RequestLoad(string name)
        {
            pendingScene = name;
        }

        /// <summary>Runs one frame: Start, physics (while time runs), Update, invokes, coroutines,
        /// then a requested scene load.</summary>
        public static void Step(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            scaledClock += Time.deltaTime;
            realClock += seconds;
            RunStarts();
            if (Time.timeScale > 0)
            {
                // Physics runs once per step, however long the step is, and no FixedUpdate or
                // LateUpdate message is sent here; Unity steps physics at a fixed interval,
                // possibly several times a frame.
                Physics.Step();
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started && b.isActiveAndEnabled)
                {
                    Send(b, "Update");
                }
            }
            foreach (Invocation i in invokes.ToList())
            {
                while (invokes.Contains(i) && i.owner.gameObject.activeInHierarchy && scaledClock >= i.next)
                {
                    i.next += i.rate;
                    Call(i.owner, i.method, null);
                }
            }
            foreach (Routine r in routines.ToList())
            {
                if (!r.done && frame > r.frame && (r.realtime ? realClock : scaledClock) >= r.until - 1e-4)
                {
                    Advance(r);
                }
            }
            routines.RemoveAll(r => r.done);
            Input.mouseDown[0] = false;
            EndOfFrame();
        }

        /// <summary>The left mouse button goes down at a screen point for one frame.</summary>
        public static void Click(float x, float y, float seconds)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.mouseDown[0] = true;
            Step(seconds);
        }

        /// <summary>Calls a public method, with an int if given, on the scripts of the named
        /// active object, as a button does; a scene it loads takes effect at once.</summary>
        public static bool Press(string objectName, string method, int? argument = null)
        {
            GameObject target = Find(objectName);
            if (target == null)
            {
                Print("No active object is named " + objectName);
                return false;
            }
            Type[] types = argument == null ? Type.EmptyTypes : new[] { typeof(int) };
            object[] args = argument == null ? null : new object[] { argument.Value };
            bool found = false;
            foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, null, types, null);
                if (m != null)
                {
                    found = true;
                    Call(b, m, args);
                }
            }
            if (!found)
            {
                Print(objectName + " has no button method " + method + (argument == null ? "()" : "(int)"));
            }
            EndOfFrame();
            return found;
        }

        static void EndOfFrame()
        {
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                Load(name);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        }

        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour b in Behaviours())
                {
                    if (b.awoken && !b.started && b.isActiveAndEnabled)
                    {
                        b.started = true;
                        any = true;
                        Send(b, "Start");
                    }
                }
            }
        }

        /// <summary>An object and its active children became active or inactive.</summary>
        internal static void Activate(GameObject o, bool active)
        {
            if (building)
            {
                return;
            }
            if (active)
            {
                Enable(o);
                return;
            }
            foreach (Behaviour b in o.components.OfType<Behaviour>().ToList())
            {
                if (b.awoken && b.enabled)
                {
                    Send(b, "OnDisable");
                }
                foreach (Routine r in routines)
                {
                    r.done |= r.owner == b;
                }
            }
            foreach (GameObject child in Children(o))
            {
                Activate(child, false);
            }
        }

        static void Enable(GameObject o)
        {
            foreach (Behaviour b in o.components.OfType<Behaviour>().ToList())
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
                if (b.enabled)
                {
                    Send(b, "OnEnable");
                }
            }
            foreach (GameObject child in Children(o))
            {
                Enable(child);
            }
        }

        static List<GameObject> Children(GameObject o)
        {
            return objects.Where(c => c.transform.parent == o.transform && c.activeSelf).ToList();
        }

        /// <summary>Calls a message by name on a script, private ones too, if it has it.</summary>
        internal static void Send(Behaviour b, string message, params object[] args)
        {
            (Type, string) key = (b.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo m))
            {
                m = key.Item1.GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                messages[key] = m;
            }
            if (m != null)
            {
                Call(b, m, args.Length == 0 ? null : args);
            }
        }

        static void Call(Behaviour b, MethodInfo m, object[] args)
        {
            try
            {
                m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Report(b, m.Name, e.InnerException);
            }
        }

        static void Report(Behaviour b, string method, Exception e)
        {
            string at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Print("Exception in " + b.GetType().Name + "." + method + " on " + b.gameObject.name + ": "
                  + e.GetType().Name + ": " + e.Message + " " + at);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Routine r = new Routine { owner = owner, routine = routine };
            routines.Add(r);
            Advance(r);
        }

        /// <summary>Runs a coroutine to its next yield and notes what it waits for.</summary>
        static void Advance(Routine r)
        {
            try
            {
                if (!r.routine.MoveNext())
                {
                    r.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                r.done = true;
                Report(r.owner, "coroutine", e);
                return;
            }
            r.frame = frame;
            r.realtime = r.routine.Current is WaitForSecondsRealtime;
            if (r.routine.Current is WaitForSeconds wait)
            {
                r.until = scaledClock + wait.seconds;
            }
            else if (r.routine.Current is WaitForSecondsRealtime realWait)
            {
                r.until = realClock + realWait.seconds;
            }
            else
            {
                // Any other yielded value, a nested coroutine included, resumes on the next frame
                // here, while Unity waits for a nested coroutine to finish.
                r.until = double.MinValue;
            }
        }

        internal static void InvokeRepeating(MonoBehaviour owner, string name, float time, float rate)
        {
            MethodInfo m = owner.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (m == null)
            {
                Print("InvokeRepeating: " + owner.GetType().Name + " has no method " + name + "; nothing is called");
                return;
            }
            invokes.Add(new Invocation { owner = owner, method = m, next = scaledClock + time, rate = rate });
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public long frame;
            public double until;
            public bool realtime, done;
        }

        internal class Invocation
        {
            public MonoBehaviour owner;
            public MethodInfo method;
            public double next;
            public float rate;
        }
    }
}
