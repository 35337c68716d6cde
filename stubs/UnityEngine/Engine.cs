// A stand-in for the Unity engine: the host's handle. It keeps the world, loads the scenes,
// runs the frames and sends the scripts their messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> world = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static readonly Dictionary<string, int> layers = new Dictionary<string, int>
            { ["Default"] = 0, ["TransparentFX"] = 1, ["Ignore Raycast"] = 2, ["Water"] = 4, ["UI"] = 5 };
        internal static Resolution[] displayModes = { new Resolution { width = 1920, height = 1080 } };
        internal static bool building;
        internal static int sceneIndex = -1, pendingLoad = -1, frame;
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
        internal static HashSet<int> buttons = new HashSet<int>(), lastButtons = new HashSet<int>();
        internal static float scroll;
        public static Vector3 mousePosition;
        public static bool quit;

        public static void RegisterScene(string name, Action build) => scenes.Add((name, build));
        public static void SetLayer(int index, string name) => layers[name] = index;
        // lowest first, as Unity lists them; the screen starts at the highest
        public static void SetDisplayModes(params Resolution[] modes)
        {
            displayModes = modes;
            var highest = modes[modes.Length - 1];
            Screen.SetResolution(highest.width, highest.height, true);
        }

        public static void LoadFirstScene() => Load(0);

        public static void SetInput(IEnumerable<KeyCode> pressedKeys, IEnumerable<int> pressedButtons, float wheel = 0)
        {
            keys = new HashSet<KeyCode>(pressedKeys);
            buttons = new HashSet<int>(pressedButtons);
            scroll = wheel;
        }

        public static bool Click(string name)
        {
            var button = Active().Where(g => g.name == name).Select(g => g.GetComponent<UI.Button>())
                .FirstOrDefault(b => b && b.interactable && !Covered(b.transform));
            if (!button) return false;
            StartDue();
            button.onClick.Invoke();
            RunFrame();
            return true;
        }

        // an image drawn after a button under the same parent, over its middle, takes the pointer
        static bool Covered(Transform button)
        {
            var siblings = button.parent?.children ?? new List<Transform>();
            var middle = ((RectTransform)button).anchoredPosition;
            return siblings.Skip(siblings.IndexOf(button) + 1).Any(t => t is RectTransform r && t.gameObject.activeInHierarchy
                && t.GetComponent<UI.Image>() && !t.GetComponent<UI.Button>() && r.Covers(middle));
        }

        public static bool SetScrollbar(string name, float value)
        {
            var bar = GameObject.Find(name)?.GetComponent<UI.Scrollbar>();
            if (!bar) return false;
            StartDue();
            bar.value = value;
            return true;
        }

        /// <summary>
        /// Assumes an orthographic main camera and always returns z as 0, unlike Unity's
        /// Camera.WorldToScreenPoint, which also projects through a perspective camera and gives
        /// the depth from the camera in z.
        /// </summary>
        public static Vector3 WorldToScreenPoint(Vector3 p)
        {
            var cam = Camera.main;
            float u = 2 * cam.orthographicSize / Screen.height;
            Vector3 d = p - cam.transform.position;
            return new Vector3(Screen.width / 2f + Vector3.Dot(d, cam.transform.right) / u,
                Screen.height / 2f + Vector3.Dot(d, cam.transform.up) / u, 0);
        }

        public static void RunFrame()
        {
            frame++;
            StartDue();
            Broadcast("FixedUpdate");
            Physics.Step();
            Broadcast("Update");
            foreach (var co in coroutines.ToList())
                if (!co.owner || !co.owner.gameObject.activeInHierarchy || (Time.time >= co.resumeAt && !Step(co)))
                    coroutines.Remove(co);
            Broadcast("LateUpdate");
            Broadcast("OnGUI");
            foreach (var obj in destroyQueue.ToList()) Remove(obj);
            destroyQueue.Clear();
            lastKeys = keys; lastButtons = buttons;
            keys = new HashSet<KeyCode>(); buttons = new HashSet<int>(); scroll = 0;
            if (pendingLoad >= 0) Load(pendingLoad);
        }

        // Unity starts a script before any input reaches it
        static void StartDue()
        {
            foreach (var b in Behaviours())
                if (b.awoken && !b.started && b.enabled) { b.started = true; Send(b, "Start"); }
        }

        internal static void RequestLoad(int index)
        {
            if (index >= 0 && index < scenes.Count) pendingLoad = index;
            else Debug.LogError("Scene couldn't be loaded because it has not been added to the build settings.");
        }

        static void Load(int index)
        {
            pendingLoad = -1;
            foreach (var go in world.Where(g => !g.transform.root.gameObject.kept).ToList()) Remove(go);
            coroutines.RemoveAll(c => !c.owner);
            var kept = world.ToList();
            sceneIndex = index;
            Console.WriteLine("scene: " + scenes[index].name);
            building = true;
            int first = world.Count;
            try { scenes[index].build(); } finally { building = false; }
            foreach (var go in world.Skip(first).ToList()) AwakeObject(go);
            foreach (var go in kept)
                foreach (var b in go.components.OfType<MonoBehaviour>().ToList()) Send(b, "OnLevelWasLoaded", index);
        }

        internal static IEnumerable<GameObject> Tree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.SelectMany(c => Tree(c.gameObject)));

        internal static IEnumerable<GameObject> Active() => world.Where(g => g.activeInHierarchy).ToList();

        static IEnumerable<MonoBehaviour> Behaviours() =>
            Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static void Broadcast(string message)
        {
            foreach (var b in Behaviours())
                if (b && b.enabled && b.started && b.gameObject.activeInHierarchy) Send(b, message);
        }

        internal static void AwakeAll(GameObject go)
        {
            if (!go.inWorld || building) return;
            foreach (var g in Tree(go).Where(g => g.activeInHierarchy)) AwakeObject(g);
        }

        static void AwakeObject(GameObject go)
        {
            if (go.activeInHierarchy) foreach (var c in go.components.ToList()) Awaken(c);
        }

        internal static void Awaken(Component c)
        {
            if (c is MonoBehaviour b && !b.awoken) { b.awoken = true; Send(b, "Awake"); }
        }

        internal static bool Step(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) return false;
            }
            catch (Exception e) { Report(e); return false; }
            // A yield of anything but WaitForSeconds resumes 0.01 seconds of game time later,
            // unlike Unity, where yielding null resumes on the next frame however little time has
            // passed.
            co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds - 0.0001f : Time.time + 0.01f;
            return true;
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Send(Component target, string message, params object[] args)
        {
            var type = target.GetType();
            if (!methods.TryGetValue((type, message), out var method))
            {
                var types = args.Select(a => a is Collider ? typeof(Collider) : a.GetType()).ToArray();
                for (var t = type; method == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                        null, types, null);
                methods[(type, message)] = method;
            }
            if (method == null) return;
            try { method.Invoke(target, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        static void Report(Exception e)
        {
            var at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Console.WriteLine(e.GetType().Name + ": " + e.Message + (at == null ? "" : "\n  " + at));
        }

        static void Remove(Object obj)
        {
            if (obj is GameObject go)
            {
                go.transform.parent?.children.Remove(go.transform);
                foreach (var g in Tree(go).ToList())
                {
                    g.destroyed = true;
                    world.Remove(g);
                    foreach (var c in g.components) c.destroyed = true;
                }
            }
            else if (obj is Component c && c.gameObject)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        internal static Object Copy(Object original)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copies = Tree(source).ToList();
            foreach (var g in copies)
            {
                var clone = (GameObject)g.MemberwiseCopy();
                map[g] = clone;
                clone.components = new List<Component>();
                foreach (var c in g.components)
                {
                    var cc = (Component)c.MemberwiseCopy();
                    map[c] = cc;
                    clone.components.Add(cc);
                }
            }
            foreach (var g in copies)
            {
                var clone = (GameObject)map[g];
                clone.inWorld = true;
                clone.kept = false;
                clone.transform.children = new List<Transform>();
                foreach (var child in g.transform.children) clone.transform.children.Add((Transform)map[child]);
                foreach (var c in clone.components) Remap(c, map, clone);
                world.Add(clone);
            }
            var top = (GameObject)map[source];
            top.name = source.name + "(Clone)";
            top.transform.Detach(source.transform.position);
            AwakeAll(top);
            return map[original];
        }

        static void Remap(Component c, Dictionary<Object, Object> map, GameObject owner)
        {
            c.gameObject = owner;
            if (c is MonoBehaviour b) { b.awoken = false; b.started = false; }
            c.Cloned();
            for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.GetValue(c) is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
        }
    }
}
