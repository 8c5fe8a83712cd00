// Stand-in for the Unity engine player: the one class a host program (the example, the tests)
// drives. It is not Unity API. It registers scenes, makes prefabs, runs frames, feeds input, sets
// the screen, the prefs file and the random seed, and resets between tests. It also runs the life
// cycle that the engine types in this folder rely on: messages found by name, Start, deferred
// destroys, coroutines, scene loads and the physics step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameSeconds = 0.02f;

        /// <summary>Where printed lines go (the device's console and speaker); every line is also
        /// kept in Log, and exceptions thrown by scripts in Errors.</summary>
        public static Action<string> Output = Console.WriteLine;
        public static readonly List<string> Log = new List<string>();
        public static readonly List<string> Errors = new List<string>();

        public static int ScreenWidth = 960, ScreenHeight = 640;
        public static RuntimePlatform Platform = RuntimePlatform.Android;
        public static bool QuitRequested;

        /// <summary>What the last OnGUI pass drew, one line each.</summary>
        public static readonly List<string> Drawn = new List<string>();

        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static Dictionary<long, Collider[]> contacts = new Dictionary<long, Collider[]>();
        static readonly Queue<Vector2> taps = new Queue<Vector2>();
        static readonly HashSet<KeyCode> keysNextFrame = new HashSet<KeyCode>();
        static bool building, tapDown, holding, appPaused;
        internal static string pendingLevel;
        internal static int loadedLevel, frame;
        internal static double time, levelLoadTime;
        public static string SceneName { get; private set; }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string name;
            public int lastFrame;
            public double resumeAt;
            public bool done;
        }

        // ---- set-up ----

        /// <summary>Destroys every object, forgets the scenes, and puts time, input, screen,
        /// prefs (in memory, no file) and the random seed back to their start.</summary>
        public static void Reset(int seed = 0)
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) DestroyTree(go);
            objects.Clear();
            pendingDestroys.Clear();
            routines.Clear();
            contacts.Clear();
            scenes.Clear();
            taps.Clear();
            keysNextFrame.Clear();
            Log.Clear();
            Errors.Clear();
            Drawn.Clear();
            building = tapDown = holding = appPaused = QuitRequested = false;
            pendingLevel = SceneName = null;
            loadedLevel = frame = 0;
            time = levelLoadTime = 0;
            Time.timeScale = 1;
            Time.deltaTime = 0;
            ScreenWidth = 960;
            ScreenHeight = 640;
            Platform = RuntimePlatform.Android;
            GUI.skin = null;
            Input.Clear();
            Input.axes.Clear();
            Input.acceleration = new Vector3(0, 0, -1);
            PlayerPrefs.Open(null);
            Seed(seed);
        }

        public static void Seed(int seed) { Random.rng = new System.Random(seed); }

        /// <summary>Keeps PlayerPrefs in this text file (read now, written at every change).</summary>
        public static void SetPrefsFile(string path) { PlayerPrefs.Open(path); }

        /// <summary>Scenes take their indices in the order they are registered.</summary>
        public static void RegisterScene(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        /// <summary>Keeps this object and its children outside the scene: never updated, never
        /// found, kept across loads; Instantiate makes live copies of it.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            go.prefab = true;
            return go;
        }

        /// <summary>Builds the named scene as the first one, with no OnLevelWasLoaded.</summary>
        public static void Start(string sceneName) { Load(sceneName, false); }

        // ---- input ----

        /// <summary>A tap at pixel (x, y), y from the bottom: the next frame has button 0 down
        /// and one Began touch there, the frame after has button 0 up.</summary>
        public static void Tap(float x, float y) { taps.Enqueue(new Vector2(x, y)); }

        /// <summary>A tap whose button 0 stays held, with one Stationary touch there, every frame
        /// after its first until Release; the frame after Release has button 0 up.</summary>
        public static void Press(float x, float y)
        {
            Tap(x, y);
            holding = true;
        }

        public static void Release() { holding = false; }

        public static void PressKey(KeyCode key) { keysNextFrame.Add(key); }

        public static void Tilt(float x, float y) { Input.acceleration = new Vector3(x, y, -1); }

        public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }

        /// <summary>The OS pauses or resumes the app: every live script hears
        /// OnApplicationPause, and no frames run while it is paused.</summary>
        public static void ApplicationPause(bool paused)
        {
            appPaused = paused;
            Broadcast("OnApplicationPause", paused, false);
        }

        // ---- frames ----

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameSeconds);
            for (int i = 0; i < frames && !QuitRequested; i++) RunFrame();
        }

        public static void RunFrame()
        {
            if (appPaused) return;
            frame++;
            Time.deltaTime = FrameSeconds * Time.timeScale;
            time += Time.deltaTime;
            NextInput();

            StartNew();
            if (Time.timeScale > 0) PhysicsStep(Time.deltaTime);
            Broadcast("Update", null);
            StepRoutines();
            Drawn.Clear();
            StartNew();
            Broadcast("OnGUI", null);
            ProcessDestroys();
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                Load(level, true);
            }
        }

        /// <summary>Start for each live, active, enabled script that has not started, before its
        /// first FixedUpdate, Update or OnGUI; scripts made or enabled meanwhile start too.</summary>
        static void StartNew()
        {
            bool started;
            do
            {
                started = false;
                foreach (MonoBehaviour mb in Scripts())
                    if (mb.enableSent && !mb.started)
                    {
                        mb.started = started = true;
                        Send(mb, "Start", null);
                    }
            } while (started);
        }

        static void NextInput()
        {
            Input.Clear();
            foreach (KeyCode key in keysNextFrame) Input.keys.Add(key);
            keysNextFrame.Clear();
            if (tapDown && holding)
            {
                Input.held = true;
                Input.touches = new[] { new Touch { position = Input.mousePosition, phase = TouchPhase.Stationary } };
            }
            else if (tapDown)
            {
                tapDown = false;
                Input.up = true;
            }
            else if (taps.Count > 0)
            {
                Vector2 p = taps.Dequeue();
                tapDown = Input.down = Input.held = true;
                Input.mousePosition = p;
                Input.touches = new[] { new Touch { position = p, phase = TouchPhase.Began } };
            }
        }

        // ---- objects and messages ----

        internal static void Register(GameObject go) { objects.Add(go); }

        static bool InScene(GameObject go)
        {
            return !go.destroyed && !go.transform.root.gameObject.prefab;
        }

        static bool IsLive(GameObject go) { return InScene(go) && objects.Contains(go); }

        /// <summary>Live (not prefab, not destroyed) objects, in the order they were made.</summary>
        public static IEnumerable<GameObject> Objects
        {
            get { return objects.Where(InScene).ToArray(); }
        }

        static IEnumerable<MonoBehaviour> Scripts()
        {
            return Objects.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
        }

        /// <summary>Brings the scripts under this object in line with whether they are live,
        /// active and enabled: Awake once, OnEnable and OnDisable on each change; an object that
        /// is not active loses its coroutines. Nothing runs while a scene is being built.</summary>
        internal static void Refresh(GameObject go)
        {
            if (building) return;
            foreach (Transform t in go.transform.Subtree())
            {
                bool active = IsLive(t.gameObject) && t.gameObject.active;
                foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (mb.destroyed) continue;
                    if (active && !mb.awoken)
                    {
                        mb.awoken = true;
                        Send(mb, "Awake", null);
                    }
                    bool enabled = active && mb.awoken && mb.enabled;
                    if (enabled != mb.enableSent)
                    {
                        mb.enableSent = enabled;
                        Send(mb, enabled ? "OnEnable" : "OnDisable", null);
                    }
                    if (!active) StopCoroutines(mb, null);
                }
            }
        }

        /// <summary>Sends a message to every live, active, enabled script; frame messages only to
        /// those that have started.</summary>
        static void Broadcast(string message, object arg, bool frame = true)
        {
            foreach (MonoBehaviour mb in Scripts())
                if (mb.enableSent && (mb.started || !frame) && !mb.destroyed) Send(mb, message, arg);
        }

        static void Send(MonoBehaviour mb, string message, object arg) { Invoke(mb, message, arg, false); }

        /// <summary>Calls the script's method of that name at any access level, with the argument
        /// if it takes one. An exception is reported and the game goes on, as in the engine.</summary>
        internal static object Invoke(MonoBehaviour mb, string message, object arg, bool required)
        {
            MethodInfo method = FindMethod(mb.GetType(), message);
            if (method == null)
            {
                if (required) ReportError(mb, "no method " + message);
                return null;
            }
            try
            {
                return method.Invoke(mb, method.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                ReportError(mb, e.InnerException.GetType().Name + ": " + e.InnerException.Message);
                return null;
            }
        }

        static MethodInfo FindMethod(Type type, string message)
        {
            string key = type.FullName + "." + message;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(flags).FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
            methods[key] = found;
            return found;
        }

        static void ReportError(MonoBehaviour mb, string error)
        {
            string line = "error in " + mb.GetType().Name + " on " + mb.gameObject.name + ": " + error;
            Errors.Add(line);
            Print(line);
        }

        internal static void Print(string line)
        {
            Log.Add(line);
            if (Output != null) Output(line);
        }

        // ---- instantiate and destroy ----

        /// <summary>Copies the object with its children and components; fields that point inside
        /// the copied hierarchy point to the copies. The copy is live at once.</summary>
        internal static GameObject Instantiate(GameObject original, Vector3? position, Quaternion? rotation)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original.transform, null, copies).gameObject;
            copy.name = original.name + "(Clone)";
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            foreach (Object o in copies.Values)
                if (o is MonoBehaviour) PointInside(o, copies);
            Refresh(copy);
            return copy;
        }

        static Transform CopyTree(Transform source, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject from = source.gameObject;
            GameObject go = new GameObject(from.name) { tag = from.tag, activeSelf = from.activeSelf };
            Transform t = go.transform;
            t.localPosition = source.localPosition;
            t.localScale = source.localScale;
            t.eulerAngles = source.eulerAngles;
            if (parent != null) t.Attach(parent);
            copies[from] = go;
            copies[source] = t;
            foreach (Component c in from.components)
            {
                if (c is Transform) continue;
                Component cc = (Component)c.Copy();
                cc.gameObject = go;
                MonoBehaviour mb = cc as MonoBehaviour;
                if (mb != null) mb.awoken = mb.started = mb.enableSent = false;
                cc.AfterCopy();
                go.components.Add(cc);
                copies[c] = cc;
            }
            foreach (Transform child in source.children) CopyTree(child, t, copies);
            return t;
        }

        static void PointInside(Object copy, Dictionary<Object, Object> copies)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = copy.GetType(); t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(flags))
                {
                    object value = f.GetValue(copy);
                    Object target;
                    if (value is Object && copies.TryGetValue((Object)value, out target))
                        f.SetValue(copy, target);
                    Object[] array = value as Object[];
                    if (array != null && array.Any(e => e != null && copies.ContainsKey(e)))
                    {
                        Object[] inside = (Object[])array.Clone();
                        for (int i = 0; i < inside.Length; i++)
                            if (inside[i] != null && copies.TryGetValue(inside[i], out target)) inside[i] = target;
                        f.SetValue(copy, inside);
                    }
                }
        }

        static void ProcessDestroys()
        {
            while (pendingDestroys.Count > 0)
            {
                Object[] batch = pendingDestroys.ToArray();
                pendingDestroys.Clear();
                foreach (Object o in batch)
                {
                    if (o.destroyed) continue;
                    if (o is GameObject) DestroyTree((GameObject)o);
                    else DestroyComponent((Component)o);
                }
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform t in go.transform.Subtree().Reverse())
            {
                foreach (Component c in t.gameObject.components.ToArray()) DestroyComponent(c);
                t.gameObject.destroyed = true;
                objects.Remove(t.gameObject);
            }
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
        }

        static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && mb.awoken)
            {
                if (mb.enableSent)
                {
                    mb.enableSent = false;
                    Send(mb, "OnDisable", null);
                }
                Send(mb, "OnDestroy", null);
                StopCoroutines(mb, null);
            }
            c.destroyed = true;
            if (!(c is Transform)) c.gameObject.components.Remove(c);
        }

        // ---- scenes ----

        static void Load(string name, bool announce)
        {
            int index = scenes.FindIndex(s => s.Key == name);
            if (index < 0)
            {
                Print("error: level '" + name + "' is not registered");
                return;
            }
            foreach (GameObject go in Objects)
                if (go.transform.parent == null && !go.kept) DestroyTree(go);
            // The old scene's prefabs still make copies, but nothing looks through them any more.
            objects.RemoveAll(go => go.transform.root.gameObject.prefab);
            loadedLevel = index;
            SceneName = name;
            levelLoadTime = time;
            Print("scene: " + name);
            building = true;
            try { scenes[index].Value(); }
            finally { building = false; }
            foreach (GameObject go in Objects)
                if (go.transform.parent == null) Refresh(go);
            if (announce) Broadcast("OnLevelWasLoaded", index, false);
        }

        // ---- coroutines ----

        /// <summary>Runs the routine to its first yield; after that it resumes once a frame
        /// (yield null or 0) or once WaitForSeconds has passed in scaled time.</summary>
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body, string name)
        {
            if (!owner.gameObject.active)
            {
                Print("error: coroutine " + (name ?? "") + " not started, " + owner.gameObject.name + " is inactive");
                return;
            }
            Routine r = new Routine { owner = owner, body = body, name = name };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            r.lastFrame = frame;
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e)
            {
                ReportError(r.owner, e.GetType().Name + ": " + e.Message);
                more = false;
            }
            WaitForSeconds wait = more ? r.body.Current as WaitForSeconds : null;
            r.done = r.done || !more;
            r.resumeAt = wait != null ? time + wait.seconds : -1;
        }

        static void StepRoutines()
        {
            foreach (Routine r in routines.ToArray())
                if (!r.done && r.lastFrame != frame && (r.resumeAt < 0 || time >= r.resumeAt - 1e-5))
                    Step(r);
            routines.RemoveAll(r => r.done);
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Routine r in routines)
                if (ReferenceEquals(r.owner, owner) && (name == null || r.name == name)) r.done = true;
        }

        // ---- physics ----

        /// <summary>FixedUpdate, then each non-kinematic rigidbody takes its forces and gravity
        /// and moves by its velocity, then overlapping box colliders send Enter, Stay and Exit,
        /// as triggers when either is a trigger, else as collisions; a pair whose collider was
        /// destroyed, deactivated or disabled is dropped with no Exit. Nothing is pushed apart.</summary>
        static void PhysicsStep(float dt)
        {
            Broadcast("FixedUpdate", null);
            foreach (GameObject go in Objects)
            {
                Rigidbody body = go.GetComponent<Rigidbody>();
                if (body != null && go.active) body.Step(dt);
            }

            Collider[] colliders = Objects.Where(go => go.active)
                .Select(go => go.GetComponent<Collider>()).Where(c => c != null && c.enabled).ToArray();
            Dictionary<long, Collider[]> now = new Dictionary<long, Collider[]>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (ra == null && rb == null || ra == rb || !a.Overlaps(b)) continue;
                    if (!Touchable(a) || !Touchable(b)) continue;
                    long key = (long)Math.Min(a.id, b.id) << 32 | (long)Math.Max(a.id, b.id);
                    now[key] = new[] { a, b };
                    string phase = contacts.ContainsKey(key) ? "Stay" : "Enter";
                    Contact(a, b, phase);
                    Contact(b, a, phase);
                }
            foreach (KeyValuePair<long, Collider[]> old in contacts)
                if (!now.ContainsKey(old.Key) && Touchable(old.Value[0]) && Touchable(old.Value[1]))
                {
                    Contact(old.Value[0], old.Value[1], "Exit");
                    Contact(old.Value[1], old.Value[0], "Exit");
                }
            contacts = now;
        }

        static bool Touchable(Collider c) { return c && c.enabled && c.gameObject.active; }

        static void Contact(Collider self, Collider other, string phase)
        {
            bool trigger = self.isTrigger || other.isTrigger;
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
            object arg = trigger ? (object)other : new Collision(other);
            Rigidbody body = self.attachedRigidbody;
            foreach (GameObject go in new[] { self.gameObject, body != null ? body.gameObject : null }.Distinct())
                if (go && go.active)
                    foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                        if (mb.awoken && !mb.destroyed) Send(mb, message, arg);
        }
    }
}
