// Stand-in for the Unity 4 engine (UnityEngine): the player loop that runs the scripts. Plain C#
// written from what the game's scripts expect of the engine; no engine code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class World
    {
        internal static List<GameObject> s_objects = new List<GameObject>();
        internal static List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> s_coroutines = new List<Coroutine>();
        internal static List<Coroutine> s_invokes = new List<Coroutine>();
        internal static List<KeyValuePair<Object, float>> s_destroyQueue = new List<KeyValuePair<Object, float>>();
        internal static Dictionary<int, Action> s_scenes = new Dictionary<int, Action>();
        internal static Dictionary<string, Object> s_resources = new Dictionary<string, Object>();
        internal static int s_pendingLevel = -1;
        internal static int s_frame;
        internal static float s_fixedTime;
        internal static bool s_inFixedStep;

        static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();
        static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();

        internal const float FrameTime = 1f / 60f;
        internal const float FixedTime = 0.02f;

        internal static void Reset()
        {
            foreach (GameObject go in s_objects.ToArray()) DestroyNow(go);
            s_objects.Clear();
            s_behaviours.Clear();
            s_coroutines.Clear();
            s_invokes.Clear();
            s_destroyQueue.Clear();
            s_scenes.Clear();
            s_resources.Clear();
            s_pendingLevel = -1;
            s_frame = 0;
            s_fixedTime = 0f;
            Time.s_time = 0f;
            Time.timeScale = 1f;
            Time.s_deltaTime = 0f;
            Input.Reset();
            Physics2D.s_contacts.Clear();
            Application.Reset();
            GUI.s_click = null;
            GUI.s_labels.Clear();
            // The fixed seed makes every run draw the same numbers, unlike Unity, which seeds its
            // generator differently at each start.
            Random.s_random = new System.Random(1);
        }

        // ---- scripts: lookup and calls ----

        internal static Type FindType(string name)
        {
            lock (s_types)
            {
                Type t;
                if (s_types.TryGetValue(name, out t)) return t;
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    t = a.GetType(name, false) ?? a.GetType("UnityEngine." + name, false);
                    if (t != null && typeof(Component).IsAssignableFrom(t)) break;
                    t = null;
                }
                return s_types[name] = t;
            }
        }

        // Message methods are found by name, private ones and those of base classes included.
        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            lock (s_methods)
            {
                MethodInfo m;
                if (s_methods.TryGetValue(key, out m)) return m;
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                         .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                return s_methods[key] = m;
            }
        }

        // Calls a message method; an exception is logged and the frame goes on, as in Unity.
        internal static void Call(MonoBehaviour b, string name, object arg = null)
        {
            MethodInfo m = FindMethod(b.GetType(), name);
            if (m == null) return;
            try
            {
                object[] args = m.GetParameters().Length == 0 ? null : new object[] { arg };
                object r = m.Invoke(b, args);
                if (r is IEnumerator) StartCoroutine(b, (IEnumerator)r, null);
            }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
        }

        internal static void LogException(Exception e)
        {
            Debug.Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static bool Runs(MonoBehaviour b)
        {
            return !b.IsDestroyed && b.m_enabled && b.m_awoken && b.gameObject.activeInHierarchy;
        }

        // Awake for every script of an active hierarchy that has not woken yet.
        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.m_components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null || b.m_awoken || b.m_destroyed) continue;
                b.m_awoken = true;
                // Wake sends no OnEnable after Awake, unlike Unity, which sends it right after
                // Awake to an enabled script.
                Call(b, "Awake");
            }
            foreach (Transform child in go.m_transform.m_children.ToArray()) Wake(child.gameObject);
        }

        // ---- what Unity's serializer gives a new component ----

        static bool IsSerialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        static bool IsUserSerializable(Type t)
        {
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsPrimitive && !t.IsEnum && t != typeof(string)
                && !typeof(Object).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;
        }

        internal static void FillSerializedDefaults(object o, int depth = 0)
        {
            if (depth > 7) return;
            foreach (FieldInfo f in Fields(o.GetType()))
            {
                if (!IsSerialized(f) || f.GetValue(o) != null) continue;
                Type t = f.FieldType;
                if (t.IsArray && t.GetArrayRank() == 1) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(t));
                else if (IsUserSerializable(t) && !t.IsValueType && t.GetConstructor(Type.EmptyTypes) != null)
                {
                    object v = Activator.CreateInstance(t);
                    FillSerializedDefaults(v, depth + 1);
                    f.SetValue(o, v);
                }
            }
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original)
        {
            GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
            Dictionary<object, object> map = new Dictionary<object, object>();
            List<GameObject> made = new List<GameObject>();
            GameObject root = CloneHierarchy(source, map, made);
            foreach (KeyValuePair<object, object> pair in map.ToArray())
            {
                Component from = pair.Key as Component, to = pair.Value as Component;
                if (from == null || from is Transform) continue;
                foreach (FieldInfo f in Fields(from.GetType()))
                {
                    if (f.IsStatic || f.IsNotSerialized) continue;
                    bool engine = f.DeclaringType.Assembly == typeof(Object).Assembly;
                    if (engine) f.SetValue(to, CopyEngineValue(f.GetValue(from)));
                    else if (IsSerialized(f)) f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
                }
            }
            root.name = source.name + "(Clone)";
            foreach (GameObject go in made)
            {
                s_objects.Add(go);
                foreach (Component c in go.m_components)
                    if (c is MonoBehaviour) s_behaviours.Add((MonoBehaviour)c);
            }
            Wake(root);
            return (Object)map[original];
        }

        static GameObject CloneHierarchy(GameObject source, Dictionary<object, object> map, List<GameObject> made)
        {
            GameObject go = new GameObject(false);
            made.Add(go);
            go.name = source.name;
            go.layer = source.layer;
            go.tag = source.tag;
            go.m_activeSelf = source.m_activeSelf;
            map[source] = go;
            map[source.transform] = go.transform;
            Transform st = source.transform, t = go.transform;
            // The clone's root has no parent, so the source's local position and rotation become
            // its world values, and a clone of a child object lands elsewhere than in Unity, which
            // keeps the original's world placement.
            t.m_localPosition = st.m_localPosition;
            t.m_localRotation = st.m_localRotation;
            t.m_localScale = st.m_localScale;
            foreach (Component c in source.m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType());
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in st.m_children)
            {
                if (child.IsDestroyed) continue;
                GameObject cc = CloneHierarchy(child.gameObject, map, made);
                cc.transform.m_parent = t;
                t.m_children.Add(cc.transform);
            }
            return go;
        }

        static object CopyEngineValue(object v)
        {
            if (v == null) return null;
            Type t = v.GetType();
            if (t.IsGenericType && v is IEnumerable && !(v is string)) return Activator.CreateInstance(t, v);
            return v;
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null || depth > 7) return v;
            object mapped;
            if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
            Type t = v.GetType();
            if (t.IsArray && t.GetArrayRank() == 1)
            {
                Array a = (Array)v, copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v) list.Add(CopyValue(item, map, depth + 1));
                return list;
            }
            if (IsUserSerializable(t) && (t.IsValueType || t.GetConstructor(Type.EmptyTypes) != null))
            {
                object copy = Activator.CreateInstance(t);
                foreach (FieldInfo f in Fields(t))
                    if (IsSerialized(f)) f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
                return copy;
            }
            return v;
        }

        // ---- destroying and loading ----

        internal static void DestroyNow(Object o)
        {
            // Destroying sends no OnDisable or OnDestroy message here, unlike Unity.
            if (o.m_destroyed) return;
            GameObject go = o as GameObject;
            if (go == null)
            {
                Component c = o as Component;
                o.m_destroyed = true;
                if (c != null && !(c is Transform)) c.gameObject.m_components.Remove(c);
                return;
            }
            foreach (Transform child in go.m_transform.m_children.ToArray()) DestroyNow(child.gameObject);
            go.m_destroyed = true;
            foreach (Component c in go.m_components) c.m_destroyed = true;
            if (go.m_transform.m_parent != null) go.m_transform.m_parent.m_children.Remove(go.m_transform);
            s_objects.Remove(go);
        }

        internal static void LoadPendingLevel()
        {
            int level = s_pendingLevel;
            s_pendingLevel = -1;
            foreach (GameObject go in s_objects.ToArray())
                if (go.m_transform.m_parent == null && !go.m_keepOnLoad) DestroyNow(go);
            Action build;
            if (s_scenes.TryGetValue(level, out build)) build();
        }

        internal static void MakeAsset(GameObject go)
        {
            go.m_isAsset = true;
            s_objects.Remove(go);
            foreach (Component c in go.m_components)
                if (c is MonoBehaviour) s_behaviours.Remove((MonoBehaviour)c);
            foreach (Transform child in go.m_transform.m_children) MakeAsset(child.gameObject);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine c = new Coroutine { m_owner = owner, m_routine = routine, m_name = name };
            s_coroutines.Add(c);
            Advance(c);
            return c;
        }

        // Runs the coroutine to its next yield and notes what it waits for.
        static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.m_routine.MoveNext(); }
            catch (Exception e) { LogException(e); more = false; }
            if (!more) { c.m_done = true; return; }
            object y = c.m_routine.Current;
            c.m_waitFor = y;
            c.m_wakeFrame = s_frame + 1;
            if (y is WaitForSeconds) c.m_wakeTime = Time.time + ((WaitForSeconds)y).m_seconds;
        }

        static bool Ready(Coroutine c)
        {
            if (s_frame < c.m_wakeFrame) return false;
            if (c.m_waitFor is WaitForSeconds) return Time.time >= c.m_wakeTime;
            if (c.m_waitFor is WWW) return ((WWW)c.m_waitFor).isDone;
            if (c.m_waitFor is Coroutine) return ((Coroutine)c.m_waitFor).m_done;
            // Any other yielded value, such as WaitForFixedUpdate or WaitForEndOfFrame, resumes at
            // the next frame's coroutine step, unlike Unity, which resumes those after the fixed
            // step or at the end of the frame.
            return true;
        }

        static void StepCoroutines()
        {
            foreach (Coroutine c in s_coroutines.ToArray())
            {
                if (c.m_owner.IsDestroyed || !c.m_owner.gameObject.activeInHierarchy) c.m_done = true;
                if (!c.m_done && Ready(c)) Advance(c);
            }
            s_coroutines.RemoveAll(c => c.m_done);
            foreach (Coroutine i in s_invokes.ToArray())
            {
                if (i.m_owner.IsDestroyed) { i.m_done = true; continue; }
                if (Time.time < i.m_wakeTime) continue;
                i.m_done = true;
                Call(i.m_owner, i.m_name);
            }
            s_invokes.RemoveAll(c => c.m_done);
        }

        // ---- one frame ----

        static void ForEach(Func<MonoBehaviour, bool> when, Action<MonoBehaviour> act)
        {
            foreach (MonoBehaviour b in s_behaviours.ToArray())
                if (Runs(b) && when(b)) act(b);
        }

        static void StartNew()
        {
            bool any = true;
            while (any)
            {
                any = false;
                ForEach(b => !b.m_started, b => { b.m_started = true; any = true; Call(b, "Start"); });
            }
        }

        internal static void Step()
        {
            s_frame++;
            Input.NextFrame();
            // Every frame lasts a fixed 1/60 s scaled by timeScale, unlike Unity, which measures
            // real elapsed time; at scale 1 three frames reach 0.05 s and so run two 0.02 s fixed
            // steps, at 0.0333 s and at 0.05 s.
            Time.s_deltaTime = FrameTime * Time.timeScale;
            Time.s_time += Time.s_deltaTime;
            StartNew();
            s_inFixedStep = true;
            while (s_fixedTime + FixedTime <= Time.s_time)
            {
                s_fixedTime += FixedTime;
                ForEach(b => b.m_started, b => Call(b, "FixedUpdate"));
                Physics2D.Simulate(FixedTime);
            }
            s_inFixedStep = false;
            StartNew();
            ForEach(b => b.m_started, b => Call(b, "Update"));
            // Coroutines resume after Update as in Unity, but no LateUpdate pass runs here.
            StepCoroutines();
            GUI.s_labels.Clear();
            // OnGUI runs once per frame here, unlike Unity, which calls it for layout, repaint and
            // each input event.
            ForEach(b => b.m_started, b => Call(b, "OnGUI"));
            GUI.s_click = null;
            foreach (KeyValuePair<Object, float> d in s_destroyQueue.ToArray())
                if (d.Value <= Time.time)
                {
                    s_destroyQueue.Remove(d);
                    DestroyNow(d.Key);
                }
            s_behaviours.RemoveAll(b => b.IsDestroyed);
            if (s_pendingLevel >= 0) LoadPendingLevel();
        }
    }
}
