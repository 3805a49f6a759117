// Stand-in for the Unity engine's player loop (UnityEngine): scenes, the frame, messages, Invoke,
// coroutines, Instantiate and Destroy. Beyond Unity's API it has only what the host needs: a
// registry of scene builders (Register), a frame of a given length (Frame), assets (Asset) and the
// IMGUI button the host taps (TapGui, GuiLabels).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal float resumeTime;
        internal int resumeFrame;
        internal Coroutine waitFor;
    }

    public static class Engine
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Tuple<MonoBehaviour, string, float, float>> invokes = new List<Tuple<MonoBehaviour, string, float, float>>();
        static readonly List<Tuple<Object, float>> destroys = new List<Tuple<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static bool building;
        static string pendingScene, pendingTap;
        internal static string activeScene = string.Empty;
        internal static int frameCount;
        /// <summary>Exceptions thrown by scripts: logged, as Unity does, and kept here.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        /// <summary>The IMGUI button labels drawn in the last frame.</summary>
        public static readonly List<string> GuiLabels = new List<string>();

        public static void Register(string sceneName, Action builder) { scenes[sceneName] = builder; }

        /// <summary>Ends every object, tween, invoke and coroutine, and sets the clock to zero.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) Kill(go);
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); Errors.Clear();
            pendingScene = pendingTap = null;
            activeScene = string.Empty;
            Time.time = Time.deltaTime = 0;
            frameCount = 0;
            PlayerPrefs.Reload();
        }

        public static T Asset<T>(string name) where T : Object
        {
            T asset = (T)Activator.CreateInstance(typeof(T), true);
            asset.name = name;
            return asset;
        }
        /// <summary>Makes a prefab of the object: outside the scene, never updated or found.</summary>
        public static GameObject Asset(GameObject prefab)
        {
            foreach (Transform t in prefab.GetComponentsInChildren<Transform>(true)) t.gameObject.isAsset = true;
            objects.RemoveAll(g => g.isAsset);
            return prefab;
        }

        internal static void Add(GameObject go) { if (!go.isAsset) objects.Add(go); }
        internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed && !g.isAsset).ToList(); }
        internal static IEnumerable<GameObject> Roots() { return SceneObjects().Where(g => g.transform.parent == null); }

        public static void LoadScene(string sceneName)
        {
            if (!scenes.ContainsKey(sceneName)) { Debug.LogError("Scene '" + sceneName + "' couldn't be loaded"); return; }
            pendingScene = sceneName;
        }

        static void LoadNow(string sceneName)
        {
            pendingScene = null;
            foreach (GameObject go in objects.Where(g => !g.transform.root.gameObject.kept).ToList()) Kill(go);
            objects.RemoveAll(g => g.destroyed);
            activeScene = sceneName;
            building = true;
            try { scenes[sceneName](); }
            finally { building = false; }
            foreach (GameObject root in Roots()) Awaken(root);
            // The level argument is always 0 here, while Unity passes the build index of the scene
            // that was loaded.
            foreach (MonoBehaviour m in Behaviours()) Call(m, "OnLevelWasLoaded", 0);
        }

        /// <summary>Runs one frame of the given length in seconds.</summary>
        public static void Frame(float seconds)
        {
            if (pendingScene != null) LoadNow(pendingScene);
            frameCount++;
            Time.deltaTime = seconds;
            Time.time += seconds;
            foreach (MonoBehaviour m in Behaviours().Where(b => !b.started))
                if (m.isActiveAndEnabled && !m.started) { m.started = true; Call(m, "Start"); }
            // Each frame, this stub runs Start, Update, invokes, coroutines and OnGUI only. Unity
            // also sends FixedUpdate and LateUpdate, which are never called here.
            foreach (MonoBehaviour m in Behaviours().Where(b => b.started))
                if (m.isActiveAndEnabled) Call(m, "Update");
            foreach (var inv in invokes.Where(i => i.Item3 <= Time.time).ToList())
            {
                invokes.Remove(inv);
                if (inv.Item1.destroyed || !inv.Item1.gameObject.activeInHierarchy) continue;
                if (inv.Item4 >= 0) invokes.Add(Tuple.Create(inv.Item1, inv.Item2, inv.Item3 + Math.Max(inv.Item4, 0.0001f), inv.Item4));
                Call(inv.Item1, inv.Item2);
            }
            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && (c.waitFor == null || c.waitFor.done) && c.resumeTime <= Time.time && c.resumeFrame <= frameCount) Step(c);
            coroutines.RemoveAll(c => c.done);
            GuiLabels.Clear();
            foreach (MonoBehaviour m in Behaviours())
                if (m.isActiveAndEnabled) Call(m, "OnGUI");
            pendingTap = null;
            foreach (var d in destroys.Where(d => d.Item2 <= Time.time).ToList()) { destroys.Remove(d); Kill(d.Item1); }
            objects.RemoveAll(g => g.destroyed);
        }

        static List<MonoBehaviour> Behaviours()
        {
            return SceneObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        /// <summary>Taps the on-screen GUI button with this label in the next frame.</summary>
        public static void TapGui(string label) { pendingTap = label; }
        internal static bool GuiButton(string label)
        {
            GuiLabels.Add(label);
            if (pendingTap != label) return false;
            pendingTap = null;
            return true;
        }

        // Awake (once) and OnEnable for the active behaviours of an object and its children.
        internal static void Awaken(GameObject go)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToList()) Awaken(c);
            foreach (Transform child in go.transform) Awaken(child.gameObject);
        }
        internal static void Awaken(Component c)
        {
            if (building || !(c is Behaviour b) || !c.gameObject.activeInHierarchy || c.destroyed) return;
            if (!b.awoken) { b.awoken = true; if (b is MonoBehaviour m) Call(m, "Awake"); }
            if (b.enabled && b is MonoBehaviour e) Call(e, "OnEnable");
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (!methods.TryGetValue(key, out MethodInfo found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                methods[key] = found;
            }
            return found;
        }

        internal static void Call(MonoBehaviour m, string name, object arg = null)
        {
            MethodInfo method = FindMethod(m.GetType(), name);
            if (method == null || m.destroyed) return;
            try
            {
                object result = method.Invoke(m, method.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine) StartCoroutine(m, routine);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        /// <summary>Logs an exception thrown by a script, as Unity does, and keeps it in Errors.</summary>
        public static void Report(Exception e)
        {
            Errors.Add(e);
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static void AddInvoke(MonoBehaviour m, string name, float time, float repeat)
        {
            invokes.Add(Tuple.Create(m, name, Time.time + time, repeat));
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            if (owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                c.done = true;
                return c;
            }
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner) { foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner)) c.done = true; }

        static void Step(Coroutine c)
        {
            if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; return; }
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e) { c.done = true; Report(e); return; }
            object current = c.routine.Current;
            c.waitFor = null;
            c.resumeFrame = frameCount + 1;
            c.resumeTime = 0;
            if (current is WaitForSeconds w) c.resumeTime = Time.time + w.seconds;
            else if (current is Coroutine other) c.waitFor = other;
            else if (current is IEnumerator nested) c.waitFor = StartCoroutine(c.owner, nested);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (!ReferenceEquals(obj, null)) destroys.Add(Tuple.Create(obj, Time.time + t));
        }

        /// <summary>
        /// No OnDisable or OnDestroy is sent to a destroyed object or component. Unity sends both
        /// to the behaviours it destroys, so cleanup code in those messages never runs under this
        /// stub.
        /// </summary>
        static void Kill(Object obj)
        {
            if (obj is Component c && !(obj is Transform))
            {
                c.destroyed = true;
                if (c.gameObject != null) c.gameObject.components.Remove(c);
                return;
            }
            GameObject go = obj as GameObject ?? (obj as Transform)?.gameObject;
            if (go == null) { if (obj != null) obj.destroyed = true; return; }
            foreach (Transform child in go.transform.children.ToList()) Kill(child.gameObject);
            foreach (Component comp in go.components) comp.destroyed = true;
            go.destroyed = true;
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
        }

        // Instantiate: copies the hierarchy and the serialized fields of every component, pointing
        // references inside the copy at the copy.
        internal static Object Copy(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            Awaken(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.active = source.active;
            map[source] = copy;
            map[source.transform] = copy.transform;
            Transform from = source.transform, to = copy.transform;
            to.localPosition = from.localPosition; to.localScale = from.localScale; to.localEulerAngles = from.localEulerAngles;
            ((RectTransform)to).sizeDelta = ((RectTransform)from).sizeDelta;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var d = (Component)Activator.CreateInstance(c.GetType(), true);
                d.Attach(copy);
                copy.components.Add(d);
                map[c] = d;
                if (c is Behaviour b) ((Behaviour)d).enabled = b.enabled;
            }
            foreach (Transform child in source.transform)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engineType = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // UnityEvent fields are skipped, so the copy keeps whatever its own
                    // constructor made. Unity's Instantiate also copies a UnityEvent's persistent
                    // listeners, the ones set in the Inspector.
                    if (f.GetCustomAttribute<NonSerializedAttribute>() != null || typeof(Delegate).IsAssignableFrom(f.FieldType) || typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType)) continue;
                    if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.FieldType.IsArray && f.FieldType.GetArrayRank() > 1) continue;
                    if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() != typeof(List<>)) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Any other value is returned as is, so a field holding an instance of a
            // [Serializable] class ends up shared by the original and the copy. Unity serializes
            // such fields by value, which gives each clone its own instance.
            return value;
        }
    }
}
