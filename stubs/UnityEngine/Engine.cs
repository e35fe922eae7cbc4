// Stand-in for the Unity player loop (not the engine): lifecycle calls, Invoke and coroutines on scaled time,
// destroys, scene loads, and the host's entry (Host) that registers scenes, steps frames and feeds input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    static class Engine
    {
        internal class Invocation { public MonoBehaviour target; public string method; public float due, repeat; }
        internal class SceneEntry { public int index; public string name; public Action build; public int handle; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static List<(Object obj, float due)> destroys = new List<(Object, float)>();
        static List<GameObject> pending = new List<GameObject>();
        static int deferring;
        internal static List<SceneEntry> registered = new List<SceneEntry>();
        internal static List<SceneEntry> loaded = new List<SceneEntry>();
        static List<(SceneEntry scene, LoadSceneMode mode)> loads = new List<(SceneEntry, LoadSceneMode)>();
        internal const int DontDestroyScene = -1;
        static int nextHandle = 1;
        internal static int ActiveSceneHandle, CurrentSceneHandle;
        static Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

        internal static void Reset()
        {
            objects.Clear(); components.Clear(); invokes.Clear(); coroutines.Clear(); destroys.Clear(); pending.Clear();
            deferring = 0; registered.Clear(); loaded.Clear(); loads.Clear(); ActiveSceneHandle = CurrentSceneHandle = 0;
            Time.Reset(); Input.Reset(); PlayerPrefs.Reset(); Physics.gravity = new Vector3(0, -9.81f, 0); Physics.touching.Clear();
            Application.Reset(); RemoteSettings.values.Clear(); Purchasing.StandardPurchasingModule.Reset();
        }

        // ---- lifecycle ----
        static MethodInfo[] Find(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out var m)) return m;
            var list = new List<MethodInfo>();
            for (Type x = t; x != null && x != typeof(MonoBehaviour) && x != typeof(object); x = x.BaseType)
                list.AddRange(x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(i => i.Name == name));
            return methods[(t, name)] = list.ToArray();
        }
        internal static bool Call(Behaviour b, string name, params object[] args) => CallArgs(b, name, args);
        internal static bool CallWith(Behaviour b, string name, object value) => CallArgs(b, name, value == null ? new object[0] : new[] { value });
        static bool CallArgs(Behaviour b, string name, object[] args)
        {
            if (b.destroyed) return false;
            var all = Find(b.GetType(), name);
            var m = all.FirstOrDefault(i => i.GetParameters().Length == args.Length) ?? all.FirstOrDefault(i => i.GetParameters().Length == 1 && args.Length == 0);
            if (m == null) return false;
            var ps = m.GetParameters();
            object[] call = ps.Length == args.Length ? args : new[] { ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null };
            for (int i = 0; i < call.Length; i++)
                if (call[i] != null && !ps[i].ParameterType.IsInstanceOfType(call[i])) call[i] = Convert.ChangeType(call[i], ps[i].ParameterType);
            try
            {
                var r = m.Invoke(b, call);
                if (r is IEnumerator e && b is MonoBehaviour mb) StartCoroutine(mb, e);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
            return true;
        }

        internal static bool IsPending(GameObject go) => deferring > 0 && pending.Contains(go);
        internal static void BeginDefer() => deferring++;
        internal static void EndDefer()
        {
            if (--deferring > 0) return;
            var list = pending.ToArray(); pending.Clear();
            foreach (var go in list) ActivateNow(go, false);
        }
        internal static void Activate(GameObject go) { if (deferring > 0) pending.Add(go); else ActivateNow(go, true); }
        static void ActivateNow(GameObject go, bool recurse)
        {
            if (!go.activeInHierarchy) return;
            foreach (var b in go.components.OfType<Behaviour>().ToArray()) { if (!go.activeInHierarchy) return; Wake(b); }
            if (recurse) foreach (Transform c in go.transform.children.ToArray()) if (c.gameObject.activeSelf) ActivateNow(c.gameObject, true);
        }
        internal static void Wake(Behaviour b)
        {
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled && !b.enableCalled && b.go.activeInHierarchy && !b.destroyed) { b.enableCalled = true; Call(b, "OnEnable"); }
        }
        internal static void Deactivate(GameObject go)
        {
            foreach (var b in go.components.OfType<Behaviour>().ToArray())
            {
                coroutines.RemoveAll(c => c.owner == b);
                if (b.enableCalled) { b.enableCalled = false; Call(b, "OnDisable"); }
            }
            foreach (Transform c in go.transform.children.ToArray()) if (c.gameObject.activeSelf) Deactivate(c.gameObject);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }
        static void Advance(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                var top = co.stack.Peek();
                if (!top.MoveNext()) { co.stack.Pop(); continue; }
                switch (top.Current)
                {
                    case WaitForSeconds w: co.resumeAt = Time.time + w.seconds; co.resumeFrame = Time.frameCount + 1; return;
                    case IEnumerator inner: co.stack.Push(inner); continue;
                    default: co.resumeAt = Time.time; co.resumeFrame = Time.frameCount + 1; return;
                }
            }
            coroutines.Remove(co);
        }

        internal static void QueueDestroy(Object obj, float t) => destroys.Add((obj, Time.time + t));
        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                foreach (Transform c in go.transform.children.ToArray()) DestroyNow(c.gameObject);
                foreach (var c in go.components.ToArray()) DestroyNow(c);
                go.transform.parent?.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b)
                {
                    coroutines.RemoveAll(x => x.owner == b);
                    if (b.enableCalled) { b.enableCalled = false; Call(b, "OnDisable"); }
                    if (b.awoken) Call(b, "OnDestroy");
                }
                invokes.RemoveAll(i => i.target == (object)c);
                if (!(c is Transform)) c.go.components.Remove(c);
                c.destroyed = true;
                components.Remove(c);
            }
            else obj.destroyed = true;
        }

        // ---- scenes ----
        internal static void QueueLoad(SceneEntry s, LoadSceneMode mode) { if (s == null) Debug.LogError("Scene not registered"); else loads.Add((s, mode)); }
        internal static void LoadNow(SceneEntry s, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (var go in objects.Where(o => o.transform.parent == null && o.sceneHandle != DontDestroyScene).ToArray()) DestroyNow(go);
                loaded.Clear();
            }
            s.handle = nextHandle++;
            loaded.Add(s);
            if (mode == LoadSceneMode.Single) ActiveSceneHandle = s.handle;
            CurrentSceneHandle = s.handle;
            BeginDefer();
            try { s.build(); }
            finally { CurrentSceneHandle = ActiveSceneHandle; EndDefer(); }
        }
        internal static void Unload(SceneEntry s)
        {
            foreach (var go in objects.Where(o => o.transform.parent == null && o.sceneHandle == s.handle).ToArray()) DestroyNow(go);
            loaded.Remove(s);
        }

        // ---- the frame ----
        static IEnumerable<Behaviour> Live() => components.OfType<Behaviour>().Where(b => b.isActiveAndEnabled && b.awoken).ToArray();
        static void StartIfNeeded(Behaviour b)
        {
            if (b.started || !b.isActiveAndEnabled) return;
            b.started = true;
            Call(b, "Start");
        }
        internal static void Step(float dt)
        {
            Time.BeginFrame(dt);
            foreach (var b in Live()) StartIfNeeded(b);
            float fixedTime = Time.deltaTime; int steps = 0;
            Time.fixedAccumulator += Time.deltaTime;
            while (Time.fixedAccumulator >= Time.fixedDeltaTime && steps++ < 20)
            {
                float fdt = Time.fixedDeltaTime;
                Time.fixedAccumulator -= fdt;
                Time.deltaTime = fdt;
                foreach (var b in Live()) if (b.started && b.isActiveAndEnabled) Call(b, "FixedUpdate");
                foreach (var c in components.ToArray()) if (!c.destroyed && c.go.activeInHierarchy) c.OnEngineFixedStep(fdt);
                Physics.Contacts();
            }
            if (steps > 20) Time.fixedAccumulator = 0;
            Time.deltaTime = fixedTime;
            foreach (var b in Live()) if (b.isActiveAndEnabled) { StartIfNeeded(b); Call(b, "Update"); }
            foreach (var c in components.ToArray()) if (!c.destroyed && c.go.activeInHierarchy) c.OnEngineUpdate(Time.deltaTime);
            foreach (var i in invokes.ToArray())
            {
                if (i.due > Time.time || !invokes.Contains(i)) continue;
                if (i.repeat > 0) i.due += i.repeat; else invokes.Remove(i);
                if (!i.target.destroyed && !CallWith(i.target, i.method, null)) Debug.LogError("Invoke: no method " + i.method);
            }
            foreach (var co in coroutines.ToArray())
                if (coroutines.Contains(co) && co.resumeFrame <= Time.frameCount && co.resumeAt <= Time.time && co.owner.isActiveAndEnabled) Advance(co);
            foreach (var b in Live()) if (b.started && b.isActiveAndEnabled) Call(b, "LateUpdate");
            Renderer.UpdateVisibility();
            Input.EndFrame();
            foreach (var d in destroys.Where(d => d.due <= Time.time).ToArray()) { destroys.Remove(d); DestroyNow(d.obj); }
            var todo = loads.ToArray(); loads.Clear();
            foreach (var l in todo) LoadNow(l.scene, l.mode);
        }
    }

    /// <summary>The host's part, stand-in only: what Unity's player does around the scripts.</summary>
    public static class Host
    {
        /// <summary>Clears every object, scene, time, input and PlayerPrefs: a fresh process.</summary>
        public static void Reset() => Engine.Reset();
        public static void RegisterScene(int buildIndex, string name, Action build) =>
            Engine.registered.Add(new Engine.SceneEntry { index = buildIndex, name = name, build = build });
        public static void LoadFirstScene() => Engine.LoadNow(Engine.registered.First(s => s.index == 0), LoadSceneMode.Single);
        public static void Step(float deltaTime) => Engine.Step(deltaTime);
        public static void Run(float seconds, float frame = 1f / 30)
        {
            for (float t = 0; t < seconds - 1e-4f; t += frame) Step(frame);
        }
        public static void PressKey(KeyCode key) => Input.keysDown.Add(key);
        public static void SetAxis(string name, float value) => Input.axes[name] = value;
        /// <summary>Mouse button 0 (also touch 0): phase "down", "drag" or "up" at screen position x, y.</summary>
        public static void Mouse(string phase, float x, float y) => Input.Mouse(phase, new Vector3(x, y, 0));
        public static void SetRemoteSetting(string key, string value) => RemoteSettings.values[key] = value;
        public static IEnumerable<GameObject> Objects => Engine.objects.ToArray();
        /// <summary>Delivers a message to a GameObject's scripts as Unity's physics, UI or animation events would.</summary>
        public static void Send(GameObject go, string method, object arg = null) => go.SendMessage(method, arg);
    }
}
