// Stand-in for the Unity player loop (UnityEngine). Not Unity API: the host side of the stand-in.
//
// EngineHost drives the game's objects the way Unity's player does. API for the host (player stand-in, tests):
//   string PlayerPrefsPath   PlayerPrefs file; null = $UNITY_PLAYERPREFS, else PlayerPrefs.json in the working
//                            folder. Set it before the first PlayerPrefs call.
//   void RunFrame(float dt, Action touch)  one frame of dt seconds of game time (order below); touch, if
//                            given, is the player's touch, handled after Start and before Update
//   void Tap()               mouse button 0 is down during the next frame and up during the frame after
//   void Drag(Vector3 delta) mouse button 0 goes down at the screen centre, moves by delta over five frames, goes up
//   void Pause(bool paused)  OnApplicationPause(paused) to every behaviour on an active object
//   void Quit()              OnApplicationQuit to every behaviour, then PlayerPrefs.Save()
//   bool HasQuit             true once Quit() ran (the host may stop its loop)
//   IEnumerable<GameObject> SceneRoots()   root objects of the scene, active or not, in creation order
//   List<Exception> Errors   every exception thrown by game code called from the engine (also printed to stderr)
//
// Frame order in RunFrame(dt): Time advances (time, deltaTime = dt * timeScale, unscaledDeltaTime,
// realtimeSinceStartup, frameCount); FixedUpdate and one physics step (skipped while deltaTime is 0);
// Input state; Start for behaviours enabled since the last frame; the touch; Update; coroutines waiting on null /
// WaitForSeconds / a nested coroutine; Invoke/InvokeRepeating; LateUpdate; WaitForEndOfFrame coroutines;
// then pending Destroy calls (OnDisable, OnDestroy, detach).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        private static readonly List<Exception> s_Errors = new List<Exception>();
        private static readonly List<GameObject> s_Roots = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_Live = new List<MonoBehaviour>();
        private static List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        private static readonly List<PendingDestroy> s_PendingDestroy = new List<PendingDestroy>();
        private static readonly Dictionary<MethodKey, MethodInfo> s_MethodCache = new Dictionary<MethodKey, MethodInfo>();
        private static int s_PhaseTick;
        private static bool s_Quit;

        /// <summary>Where Resources.Load looks: &lt;AssetsRoot&gt;/Resources/&lt;path&gt;.prefab|.txt|.json|.bytes.</summary>
        internal static readonly string AssetsRoot = Path.Combine(AppContext.BaseDirectory, "Assets");

        public static string PlayerPrefsPath { get; set; }

        public static List<Exception> Errors { get { return s_Errors; } }

        public static bool HasQuit { get { return s_Quit; } }

        public static IEnumerable<GameObject> SceneRoots()
        {
            return s_Roots.ToArray();
        }

        public static void Tap()
        {
            Input.QueueTap();
        }

        public static void Drag(Vector3 delta)
        {
            Input.QueueDrag(delta, 5);
        }

        public static void RunFrame(float dt, Action touch = null)
        {
            if (dt < 0f)
            {
                dt = 0f;
            }
            Time.Advance(dt);

            // FixedUpdate and the physics step run at most once per frame, whatever dt is. Unity
            // instead runs zero or more fixed steps a frame, as many steps of Time.fixedDeltaTime
            // as the elapsed time covers.
            if (Time.deltaTime > 0f)
            {
                RunMessage("FixedUpdate");
                PhysicsStep.Step();
            }

            Input.NextFrame();
            RunStarts();
            if (touch != null)
            {
                touch();
            }
            RunMessage("Update");
            RunCoroutines(false);
            RunInvokes();
            RunMessage("LateUpdate");
            RunCoroutines(true);
            ProcessDestroys();
        }

        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in AllSceneBehaviours())
            {
                if (mb.m_Awoken && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
                {
                    CallMessage(mb, "OnApplicationPause", paused);
                }
            }
        }

        public static void Quit()
        {
            if (s_Quit)
            {
                return;
            }
            s_Quit = true;
            // Only OnApplicationQuit is sent here, and no behaviour is disabled or destroyed.
            // Unity, after quitting, also unloads the scene, so its behaviours also get OnDisable
            // and OnDestroy.
            foreach (MonoBehaviour mb in AllSceneBehaviours())
            {
                if (mb.m_Awoken && !mb.m_Destroyed)
                {
                    CallMessage(mb, "OnApplicationQuit");
                }
            }
            PlayerPrefs.Save();
        }

        // ---------------------------------------------------------------- errors

        /// <summary>Prints an exception from game code as Unity does and records it in Errors.</summary>
        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + Environment.NewLine + GameStackTrace(e));
            s_Errors.Add(e);
        }

        /// <summary>The exception's stack without the reflection frames the engine's own call adds.</summary>
        private static string GameStackTrace(Exception e)
        {
            if (e.StackTrace == null)
            {
                return "";
            }
            List<string> lines = new List<string>();
            foreach (string line in e.StackTrace.Split('\n'))
            {
                string l = line.TrimEnd('\r');
                if (l.Contains(" System.Reflection.") || l.Contains(" UnityEngine.EngineHost.InvokeMethod("))
                {
                    continue;
                }
                lines.Add(l);
            }
            return string.Join(Environment.NewLine, lines);
        }

        // ---------------------------------------------------------------- scene roots

        internal static void AddRoot(GameObject go)
        {
            if (!s_Roots.Contains(go))
            {
                s_Roots.Add(go);
            }
        }

        internal static void RemoveRoot(GameObject go)
        {
            s_Roots.Remove(go);
        }

        private static List<MonoBehaviour> AllSceneBehaviours()
        {
            List<Component> comps = new List<Component>();
            foreach (GameObject root in s_Roots.ToArray())
            {
                CollectComponents(root.m_Transform, comps);
            }
            List<MonoBehaviour> result = new List<MonoBehaviour>();
            foreach (Component c in comps)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    result.Add(mb);
                }
            }
            return result;
        }

        private static void CollectComponents(Transform t, List<Component> result)
        {
            result.AddRange(t.m_GameObject.m_Components);
            for (int i = 0; i < t.m_Children.Count; i++)
            {
                CollectComponents(t.m_Children[i], result);
            }
        }

        // ---------------------------------------------------------------- components and activation

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (Object.IsNativeNull(go))
            {
                return null;
            }
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface)
            {
                Debug.LogError("AddComponent asking for invalid type " + (type != null ? type.FullName : "null"));
                return null;
            }
            if (type == typeof(Transform))
            {
                return go.transform;
            }
            Component c;
            try
            {
                // Attributes on type such as RequireComponent or DisallowMultipleComponent are not
                // read here. Unity's AddComponent also adds the components a RequireComponent
                // names, and refuses a second component of a DisallowMultipleComponent type.
                c = (Component)Activator.CreateInstance(type, true);
            }
            catch (Exception e)
            {
                Report(e);
                return null;
            }
            Attach(go, c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                RefreshBehaviour(mb);
            }
            return c;
        }

        /// <summary>Attaches a component without sending any message.</summary>
        internal static void Attach(GameObject go, Component c)
        {
            c.m_GameObject = go;
            go.m_Components.Add(c);
            c.OnAttached();
        }

        /// <summary>Brings every behaviour under go to the state its activation asks for (Awake, OnEnable, OnDisable).</summary>
        internal static void RefreshTree(GameObject go)
        {
            if (Object.IsNativeNull(go) || !go.m_InScene)
            {
                return;
            }
            List<Component> comps = new List<Component>();
            CollectComponents(go.m_Transform, comps);
            foreach (Component c in comps)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    RefreshBehaviour(mb);
                }
            }
        }

        internal static void RefreshBehaviour(MonoBehaviour mb)
        {
            if (mb.m_Destroyed)
            {
                return;
            }
            GameObject go = mb.m_GameObject;
            if (go == null || go.m_Destroyed || !go.m_InScene)
            {
                return;
            }
            if (!mb.m_Awoken && go.activeInHierarchy)
            {
                mb.m_Awoken = true;
                CallMessage(mb, "Awake");
                if (mb.m_Destroyed || go.m_Destroyed)
                {
                    return;
                }
            }
            bool active = go.activeInHierarchy;
            bool live = active && mb.m_Enabled && mb.m_Awoken;
            if (live && !mb.m_Live)
            {
                mb.m_Live = true;
                s_Live.Add(mb);
                if (!mb.m_Started)
                {
                    s_PendingStart.Add(mb);
                }
                CallMessage(mb, "OnEnable");
            }
            else if (!live && mb.m_Live)
            {
                mb.m_Live = false;
                s_Live.Remove(mb);
                CallMessage(mb, "OnDisable");
            }
            if (!go.activeInHierarchy)
            {
                StopAllCoroutines(mb);
            }
        }

        // ---------------------------------------------------------------- messages

        private struct MethodKey : IEquatable<MethodKey>
        {
            public Type Type;
            public string Name;
            public bool WithArg;

            public bool Equals(MethodKey other) { return Type == other.Type && Name == other.Name && WithArg == other.WithArg; }
            public override bool Equals(object obj) { return obj is MethodKey && Equals((MethodKey)obj); }
            public override int GetHashCode() { return Type.GetHashCode() ^ Name.GetHashCode() ^ (WithArg ? 1 : 0); }
        }

        /// <summary>
        /// The method a message named name reaches on type (public or not, declared in the type or a base class
        /// below MonoBehaviour): with an argument, a one-parameter method is preferred, else a parameterless one.
        /// </summary>
        internal static MethodInfo FindMethod(Type type, string name, bool withArg)
        {
            MethodKey key = new MethodKey { Type = type, Name = name, WithArg = withArg };
            MethodInfo found;
            if (s_MethodCache.TryGetValue(key, out found))
            {
                return found;
            }
            MethodInfo oneArg = null;
            MethodInfo noArg = null;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                    {
                        continue;
                    }
                    int n = m.GetParameters().Length;
                    if (n == 1 && oneArg == null)
                    {
                        oneArg = m;
                    }
                    else if (n == 0 && noArg == null)
                    {
                        noArg = m;
                    }
                }
                if (oneArg != null || noArg != null)
                {
                    break;
                }
            }
            found = withArg ? (oneArg ?? noArg) : noArg;
            s_MethodCache[key] = found;
            return found;
        }

        internal static bool CallMessage(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, false);
            if (m == null)
            {
                return false;
            }
            InvokeMethod(mb, m, null);
            return true;
        }

        internal static bool CallMessage(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, true);
            if (m == null)
            {
                return false;
            }
            InvokeMethod(mb, m, m.GetParameters().Length == 1 ? new object[] { arg } : null);
            return true;
        }

        private static void InvokeMethod(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            object result;
            try
            {
                result = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Report(e);
                return;
            }
            IEnumerator routine = result as IEnumerator;
            if (routine != null)
            {
                StartCoroutine(mb, routine);
            }
        }

        /// <summary>Sends a message to every MonoBehaviour of go (disabled ones too), wherever it is found.</summary>
        internal static void SendToAll(GameObject go, string name, object arg)
        {
            if (Object.IsNativeNull(go))
            {
                return;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.m_Destroyed)
                {
                    CallMessage(mb, name, arg);
                }
            }
        }

        /// <summary>GameObject.SendMessage: every live MonoBehaviour of an active object (the game never asks for a receiver).</summary>
        internal static void SendMessage(GameObject go, string name, object value, bool hasArg)
        {
            if (Object.IsNativeNull(go) || !go.activeInHierarchy)
            {
                return;
            }
            // When no component has the method, nothing is logged here. Unity's SendMessage
            // without options uses SendMessageOptions.RequireReceiver and logs an error in that
            // case.
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed)
                {
                    continue;
                }
                if (hasArg)
                {
                    CallMessage(mb, name, value);
                }
                else
                {
                    CallMessage(mb, name);
                }
            }
        }

        private static void CollectObjects(Transform t, List<GameObject> result)
        {
            result.Add(t.m_GameObject);
            for (int i = 0; i < t.m_Children.Count; i++)
            {
                CollectObjects(t.m_Children[i], result);
            }
        }

        // ---------------------------------------------------------------- frame phases

        private static void RunStarts()
        {
            List<MonoBehaviour> pending = s_PendingStart;
            s_PendingStart = new List<MonoBehaviour>();
            foreach (MonoBehaviour mb in pending)
            {
                if (mb.m_Live && !mb.m_Started && !mb.m_Destroyed)
                {
                    mb.m_Started = true;
                    CallMessage(mb, "Start");
                }
            }
        }

        private static void RunMessage(string name)
        {
            foreach (MonoBehaviour mb in s_Live.ToArray())
            {
                if (!mb.m_Live || !mb.m_Started || mb.m_Destroyed)
                {
                    continue;
                }
                MethodInfo m = FindMethod(mb.GetType(), name, false);
                if (m != null)
                {
                    InvokeMethod(mb, m, null);
                }
            }
        }

        // ---------------------------------------------------------------- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            GameObject go = owner.m_GameObject;
            if (owner.m_Destroyed || go == null || go.m_Destroyed || !go.m_InScene || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(owner, routine);
            s_Coroutines.Add(c);
            Step(c);
            return c;
        }

        private static void Step(Coroutine c)
        {
            if (c.m_Done)
            {
                return;
            }
            bool moved;
            try
            {
                moved = c.m_Routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                Finish(c);
                return;
            }
            if (c.m_Done)
            {
                return;
            }
            if (!moved)
            {
                Finish(c);
                return;
            }
            c.m_LastFrame = Time.frameCount;
            c.m_Tick = s_PhaseTick;
            // Any yielded value not handled below resumes on the next frame after Update,
            // including null and a WaitForFixedUpdate. Unity resumes a WaitForFixedUpdate after
            // FixedUpdate instead.
            c.m_Wait = Coroutine.WaitKind.NextFrame;
            object current = c.m_Routine.Current;
            if (current is WaitForSeconds)
            {
                c.m_Wait = Coroutine.WaitKind.Seconds;
                c.m_ResumeTime = Time.s_Time + ((WaitForSeconds)current).m_Seconds;
            }
            else if (current is WaitForEndOfFrame)
            {
                c.m_Wait = Coroutine.WaitKind.EndOfFrame;
            }
            else if (current is Coroutine)
            {
                WaitOn(c, (Coroutine)current);
            }
            else if (current is IEnumerator)
            {
                if (OwnerRunning(c.m_Owner))
                {
                    WaitOn(c, StartCoroutine(c.m_Owner, (IEnumerator)current));
                }
            }
        }

        private static void WaitOn(Coroutine c, Coroutine child)
        {
            if (child != null && !child.m_Done)
            {
                c.m_Wait = Coroutine.WaitKind.Child;
                c.m_Child = child;
                child.m_Waiters.Add(c);
            }
        }

        private static void Finish(Coroutine c)
        {
            c.m_Done = true;
            Coroutine[] waiters = c.m_Waiters.ToArray();
            c.m_Waiters.Clear();
            foreach (Coroutine w in waiters)
            {
                if (!w.m_Done && w.m_Child == c)
                {
                    w.m_Child = null;
                    if (OwnerRunning(w.m_Owner))
                    {
                        Step(w);
                    }
                }
            }
        }

        private static bool OwnerRunning(MonoBehaviour mb)
        {
            GameObject go = mb.m_GameObject;
            return !mb.m_Destroyed && go != null && !go.m_Destroyed && go.activeInHierarchy;
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            int tick = ++s_PhaseTick;
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.m_Done)
                {
                    continue;
                }
                if (!OwnerRunning(c.m_Owner))
                {
                    c.m_Done = true;
                    continue;
                }
                if (endOfFrame)
                {
                    if (c.m_Wait == Coroutine.WaitKind.EndOfFrame && c.m_Tick < tick)
                    {
                        Step(c);
                    }
                }
                else if (c.m_LastFrame < Time.frameCount)
                {
                    if (c.m_Wait == Coroutine.WaitKind.NextFrame || (c.m_Wait == Coroutine.WaitKind.Seconds && Time.s_Time >= c.m_ResumeTime))
                    {
                        Step(c);
                    }
                }
            }
            s_Coroutines.RemoveAll(x => x.m_Done);
        }

        internal static void StopCoroutine(MonoBehaviour owner, Coroutine routine)
        {
            if (routine != null && routine.m_Owner == owner)
            {
                routine.m_Done = true;
            }
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in s_Coroutines)
            {
                if (ReferenceEquals(c.m_Owner, owner))
                {
                    c.m_Done = true;
                }
            }
        }

        // ---------------------------------------------------------------- invoke

        private sealed class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Name;
            public double Time;
            public float Rate;
            public bool Repeat;
            public bool Done;
        }

        internal static void AddInvoke(MonoBehaviour owner, string name, float time, float rate, bool repeat)
        {
            s_Invokes.Add(new InvokeEntry { Owner = owner, Name = name, Time = UnityEngine.Time.s_Time + time, Rate = rate, Repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string name)
        {
            foreach (InvokeEntry e in s_Invokes)
            {
                if (ReferenceEquals(e.Owner, owner) && (name == null || e.Name == name))
                {
                    e.Done = true;
                }
            }
        }

        internal static bool IsInvoking(MonoBehaviour owner, string name)
        {
            foreach (InvokeEntry e in s_Invokes)
            {
                if (!e.Done && ReferenceEquals(e.Owner, owner) && e.Name == name)
                {
                    return true;
                }
            }
            return false;
        }

        private static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.Done)
                {
                    continue;
                }
                if (e.Owner.m_Destroyed || e.Owner.m_GameObject == null || e.Owner.m_GameObject.m_Destroyed)
                {
                    e.Done = true;
                    continue;
                }
                if (e.Time > Time.s_Time)
                {
                    continue;
                }
                if (e.Repeat)
                {
                    e.Time += e.Rate;
                    if (e.Time <= Time.s_Time)
                    {
                        e.Time = Time.s_Time + e.Rate;
                    }
                }
                else
                {
                    e.Done = true;
                }
                MethodInfo m = FindMethod(e.Owner.GetType(), e.Name, false);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Name + " couldn't be called.");
                    e.Done = true;
                    continue;
                }
                InvokeMethod(e.Owner, m, null);
            }
            s_Invokes.RemoveAll(x => x.Done);
        }

        // ---------------------------------------------------------------- destroy

        private struct PendingDestroy
        {
            public Object Target;
            public double Time;
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            s_PendingDestroy.Add(new PendingDestroy { Target = obj, Time = UnityEngine.Time.s_Time + t });
        }

        private static void ProcessDestroys()
        {
            for (int guard = 0; guard < 100; guard++)
            {
                List<Object> due = new List<Object>();
                for (int i = s_PendingDestroy.Count - 1; i >= 0; i--)
                {
                    if (s_PendingDestroy[i].Time <= Time.s_Time)
                    {
                        due.Add(s_PendingDestroy[i].Target);
                        s_PendingDestroy.RemoveAt(i);
                    }
                }
                if (due.Count == 0)
                {
                    return;
                }
                due.Reverse();
                foreach (Object o in due)
                {
                    DestroyNow(o);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNativeNull(obj))
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                DestroyGameObject(go);
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                if (c.m_GameObject != null && !c.m_GameObject.m_InScene)
                {
                    Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                    return;
                }
                DestroyComponent(c);
                return;
            }
            obj.m_Destroyed = true;
        }

        private static void DestroyGameObject(GameObject go)
        {
            if (!go.m_InScene)
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                return;
            }
            List<Component> comps = new List<Component>();
            CollectComponents(go.m_Transform, comps);
            foreach (Component c in comps)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.m_Live)
                {
                    mb.m_Live = false;
                    s_Live.Remove(mb);
                    CallMessage(mb, "OnDisable");
                }
            }
            foreach (Component c in comps)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.m_Awoken && !mb.m_Destroyed)
                {
                    CallMessage(mb, "OnDestroy");
                }
            }
            if (go.m_Destroyed)
            {
                return;
            }
            List<GameObject> objects = new List<GameObject>();
            CollectObjects(go.m_Transform, objects);
            foreach (Component c in comps)
            {
                MarkComponentDestroyed(c);
            }
            foreach (GameObject g in objects)
            {
                g.m_Destroyed = true;
            }
            Transform t = go.m_Transform;
            if (t.m_Parent != null)
            {
                t.m_Parent.m_Children.Remove(t);
                t.m_Parent = null;
            }
            else
            {
                RemoveRoot(go);
            }
        }

        private static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (mb.m_Live)
                {
                    mb.m_Live = false;
                    s_Live.Remove(mb);
                    CallMessage(mb, "OnDisable");
                }
                if (mb.m_Awoken && !mb.m_Destroyed)
                {
                    CallMessage(mb, "OnDestroy");
                }
            }
            if (c.m_Destroyed)
            {
                return;
            }
            MarkComponentDestroyed(c);
            if (c.m_GameObject != null)
            {
                c.m_GameObject.m_Components.Remove(c);
            }
        }

        private static void MarkComponentDestroyed(Component c)
        {
            if (c.m_Destroyed)
            {
                return;
            }
            c.m_Destroyed = true;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (mb.m_Live)
                {
                    mb.m_Live = false;
                    s_Live.Remove(mb);
                }
                StopAllCoroutines(mb);
                CancelInvoke(mb, null);
            }
            c.OnDetached();
        }
    }
}
