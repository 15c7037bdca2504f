// Stand-in for the Unity engine (a host program, not rebuilt): the player loop that the host drives, scene loading,
// messages, Invoke, coroutines and destroys. PlayerLoop is the host's side; it is not Unity API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        static List<GameObject> objects = new List<GameObject>();
        static List<Behaviour> behaviours = new List<Behaviour>();
        static List<Behaviour> startQueue = new List<Behaviour>();
        static List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<(Object target, float due)> destroys = new List<(Object, float)>();
        static List<Action> later = new List<Action>();
        static bool loaded;
        internal static bool suspended;

        /// <summary>Raised once a frame after Update, Invokes and coroutines: stand-ins do their per-frame work here.</summary>
        public static event Action Tick;
        /// <summary>Raised by Reset: stand-ins clear their static state.</summary>
        public static event Action Cleared;
        /// <summary>The device's network: Application.internetReachability is NotReachable while false.</summary>
        public static bool Online = true;
        /// <summary>The file PlayerPrefs loads at Reset and writes on Save; none keeps them in memory only.</summary>
        public static string PlayerPrefsFile;
        /// <summary>The key=value file that RemoteSettings reads; none gives every Get its default.</summary>
        public static string RemoteSettingsFile;

        /// <summary>Drops every object and all engine state: a fresh, unloaded scene.</summary>
        public static void Reset()
        {
            foreach (var go in objects) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
            objects.Clear(); later.Clear(); behaviours.Clear(); startQueue.Clear(); invokes.Clear(); coroutines.Clear(); destroys.Clear();
            Physics.Clear();
            loaded = false;
            Online = true;
            Time.Reset();
            Input.Clear();
            // Every Reset seeds Random with 1, so each run draws the same numbers; Unity seeds it
            // differently on each launch.
            Random.InitState(1);
            PlayerPrefs.Load(PlayerPrefsFile);
            Cleared?.Invoke();
        }

        /// <summary>Marks a hierarchy as a prefab: an inert template that gets no message and is never found.</summary>
        public static T MakePrefab<T>(T root) where T : Object
        {
            (root is GameObject g ? g : ((Component)(Object)root).gameObject).prefab = true;
            return root;
        }

        /// <summary>Loads the scene built so far: every scene object gets Awake and OnEnable; Starts come before the first Update.</summary>
        public static void LoadScene()
        {
            loaded = true;
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.prefab && go.isActive) Activate(go.transform);
        }

        /// <summary>One frame of the given length.</summary>
        public static void Step(float frameSeconds)
        {
            Time.Advance(frameSeconds);
            RunLater();
            foreach (var b in startQueue.ToArray())
            {
                if (b.destroyed) { startQueue.Remove(b); continue; }
                if (!b.isActiveAndEnabled || b.started) continue;
                b.started = true;
                startQueue.Remove(b);
                Messages.Send(b, "Start");
            }
            // FixedUpdate runs exactly once per frame and is followed by one physics step of the
            // frame's scaled length. Unity instead runs it zero or more times per frame at its
            // fixed timestep.
            Broadcast("FixedUpdate");
            Physics.Step(Time.deltaTime);
            Broadcast("Update");
            RunInvokes();
            RunCoroutines();
            Tick?.Invoke();
            Broadcast("LateUpdate");
            RunDestroys();
            Input.Clear();
        }

        public static void Run(float seconds, float frameSeconds)
        {
            for (float t = 0; t < seconds - 1e-4f; t += frameSeconds) Step(frameSeconds);
        }

        /// <summary>For stand-ins of network services: runs the action at the start of the next frame, as their answers come.</summary>
        public static void Later(Action action) { later.Add(action); }

        static void RunLater()
        {
            var due = later;
            later = new List<Action>();
            foreach (var action in due)
            {
                try { action(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        internal static bool Live(GameObject go) { return loaded && !suspended && !go.destroyed && !go.IsPrefab; }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static IEnumerable<Object> FindAll(Type type)
        {
            foreach (var go in objects.ToArray())
            {
                if (go.destroyed || go.IsPrefab || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (var c in go.components.ToArray())
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        /// <summary>Host: every object of the loaded scene, active or not, prefabs left out.</summary>
        public static IEnumerable<GameObject> SceneObjects()
        {
            return objects.Where(go => !go.destroyed && !go.IsPrefab).ToArray();
        }

        static void Broadcast(string message)
        {
            foreach (var b in behaviours.ToArray())
                if (b.started && b.isActiveAndEnabled && !b.owner.IsPrefab) Messages.Send(b, message);
        }

        internal static void Added(Component c)
        {
            if (c is Behaviour b) behaviours.Add(b);
            if (c is Collider col) Physics.colliders.Add(col);
            if (c is Rigidbody rb) Physics.bodies.Add(rb);
            if (c is Behaviour nb && Live(c.owner) && c.owner.activeInHierarchy) Wake(nb);
        }

        static void Wake(Behaviour b)
        {
            if (!b.awoken) { b.awoken = true; Messages.Send(b, "Awake"); }
            if (b.enabled && !b.enableCalled && !b.destroyed && b.owner.activeInHierarchy)
            {
                b.enableCalled = true;
                Messages.Send(b, "OnEnable");
                if (!b.started && !startQueue.Contains(b)) startQueue.Add(b);
            }
        }

        static void Sleep(Behaviour b)
        {
            if (!b.enableCalled) return;
            b.enableCalled = false;
            Messages.Send(b, "OnDisable");
        }

        static void Activate(Transform t)
        {
            if (!t.gameObject.isActive) return;
            t.gameObject.changing = true;
            foreach (var b in t.gameObject.components.OfType<Behaviour>().ToArray()) if (!b.destroyed) Wake(b);
            t.gameObject.changing = false;
            foreach (var child in t.children.ToArray()) Activate(child);
        }

        static void Deactivate(Transform t)
        {
            if (!t.gameObject.isActive) return;
            t.gameObject.changing = true;
            foreach (var b in t.gameObject.components.OfType<Behaviour>().ToArray()) Sleep(b);
            t.gameObject.changing = false;
            coroutines.RemoveAll(c => c.owner.owner == t.gameObject);
            foreach (var child in t.children.ToArray()) Deactivate(child);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (!Live(go)) return;
            if (nowActive) Activate(go.transform);
            else
            {
                go.isActive = true; Deactivate(go.transform); go.isActive = false;
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!Live(b.owner) || !b.owner.activeInHierarchy) return;
            if (b.enabled) Wake(b); else Sleep(b);
        }

        internal static void Wake(GameObject root)
        {
            if (Live(root) && root.activeInHierarchy) Activate(root.transform);
        }

        // Invoke

        internal static void AddInvoke(MonoBehaviour target, string method, float delay) { invokes.Add((target, method, Time.time + delay)); }
        internal static void CancelInvoke(MonoBehaviour target, string method) { invokes.RemoveAll(i => i.target == target && i.method == method); }

        static void RunInvokes()
        {
            while (true)
            {
                var due = invokes.Where(i => i.due <= Time.time + 1e-5f).OrderBy(i => i.due).FirstOrDefault();
                if ((object)due.target == null) return;
                invokes.Remove(due);
                if (due.target.destroyed) continue;
                var method = Messages.Find(due.target.GetType(), due.method);
                if (method == null) Debug.LogError("Trying to Invoke method: " + due.target.GetType().Name + "." + due.method + " couldn't be called.");
                else Messages.Call(due.target, method, null);
            }
        }

        // Coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            StepCoroutine(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner) { coroutines.RemoveAll(c => c.owner == (object)owner); }

        static void RunCoroutines()
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.owner.destroyed || !coroutines.Contains(c)) { coroutines.Remove(c); continue; }
                if (c.resumeAt <= Time.time + 1e-5f) StepCoroutine(c);
            }
        }

        static void StepCoroutine(Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                bool more;
                try { more = c.stack.Peek().MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; c.stack.Clear(); }
                if (!more) { if (c.stack.Count > 0) c.stack.Pop(); continue; }
                object current = c.stack.Peek().Current;
                if (current is IEnumerator nested) { c.stack.Push(nested); continue; }
                // Any yielded value other than a WaitForSeconds or an IEnumerator is treated like
                // null and resumes on the next Step. Unity gives other yield instructions their
                // own timing.
                c.resumeAt = current is WaitForSeconds w ? Time.time + w.seconds : Time.time + 1e-4f;
                return;
            }
            coroutines.Remove(c);
        }

        // Destroy

        internal static void ScheduleDestroy(Object target, float delay) { destroys.Add((target, Time.time + delay)); }

        static void RunDestroys()
        {
            foreach (var d in destroys.Where(d => d.due <= Time.time + 1e-5f).ToArray())
            {
                destroys.Remove(d);
                if (d.target.destroyed) continue;
                if (d.target is GameObject go) DestroyObject(go);
                else if (d.target is Component c) DestroyComponent(c);
                else d.target.destroyed = true;
            }
        }

        static void DestroyObject(GameObject go)
        {
            if (go.activeInHierarchy) Deactivate(go.transform);
            foreach (var t in go.transform.SelfAndDescendants().ToArray())
            {
                foreach (var c in t.gameObject.components.ToArray()) DestroyComponent(c);
                t.gameObject.destroyed = true;
            }
            go.transform.SetParent(null, false);
            objects.RemoveAll(o => o.destroyed);
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is Behaviour b)
            {
                Sleep(b);
                if (b.awoken) Messages.Send(b, "OnDestroy");
                behaviours.Remove(b);
                startQueue.Remove(b);
            }
            c.destroyed = true;
            if (!(c is Transform)) c.owner.components.Remove(c);
            if (c is Collider col) Physics.colliders.Remove(col);
            if (c is Rigidbody rb) Physics.bodies.Remove(rb);
            coroutines.RemoveAll(co => co.owner == (object)c);
        }
    }

    /// <summary>Finds and calls a script's messages by name, public or private, as Unity does.</summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            cache[(type, name)] = found;
            return found;
        }

        internal static void Send(Component target, string name, object argument = null)
        {
            var method = Find(target.GetType(), name);
            if (method != null) Call(target, method, argument);
        }

        internal static void Call(Component target, MethodInfo method, object argument)
        {
            try { method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { argument }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        /// <summary>Sends a message to every script on the object, as GameObject.SendMessage does.</summary>
        internal static void SendToObject(GameObject go, string name, object argument = null)
        {
            foreach (var b in go.components.OfType<Behaviour>().ToArray())
                if (!b.destroyed) Send(b, name, argument);
        }
    }
}
