// Stand-in for the Unity engine, not Unity: objects, components, scenes, frames and coroutines, with only what the
// game, src/Scenes.cs and the player call. The class Engine is the host's part (what the Unity player and its
// serializer do: scenes by name in build order, serialized fields set by name, frames and clicks), not Unity API.
using System.Collections;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {

public class Object {
    public string name;
    internal bool destroyed;
    static int created;
    internal readonly int order = created++;

    static bool alive(Object o) => o is not null && !o.destroyed;
    public static implicit operator bool(Object o) => alive(o);
    public static bool operator ==(Object a, Object b) => alive(a) || alive(b) ? ReferenceEquals(a, b) : true;
    public static bool operator !=(Object a, Object b) => !(a == b);

    public static GameObject Instantiate(GameObject original, Transform parent) => Engine.clone(original, parent, null);
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null) {
        GameObject copy = Engine.clone(original, parent, position);
        copy.transform.rotation = rotation;
        return copy;
    }

    /// <summary>
    /// A GameObject goes at once here, while Unity destroys at the end of the frame; a destroyed
    /// component is only marked and stays on its object, where Unity removes it.
    /// </summary>
    public static void Destroy(Object obj) {
        if (obj is GameObject g) Engine.destroy(g);
        else if (obj is not null) obj.destroyed = true;
    }

    public static void DontDestroyOnLoad(Object target) =>
        ((target as GameObject) ?? ((Component)target).gameObject).transform.root.gameObject.keep = true;

    public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T), false).Cast<T>().ToArray();
    /// <summary>
    /// Only components are searched, so asking for GameObject finds nothing, unlike Unity.
    /// </summary>
    public static Object[] FindObjectsOfType(Type type, bool includeInactive) => Engine.objects
        .Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
}

public class GameObject : Object {
    public int layer;
    internal bool active = true, keep, inScene;
    internal readonly List<Component> components = new();
    public Transform transform { get; }

    public GameObject(string name = "GameObject", params Type[] types) {
        this.name = name;
        transform = (Transform)attach(types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
        foreach (Type type in types.Where(t => t != typeof(RectTransform))) attach((Component)Activator.CreateInstance(type));
    }

    internal Component attach(Component component) {
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public T AddComponent<T>() where T : Component, new() => (T)attach(new T());
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value) {
        active = value;
        foreach (GameObject g in Engine.tree(this).ToList()) Engine.refresh(g);
    }
}

public class Component : Object {
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component {
    internal bool awoken, enabled, started;
    internal readonly List<Coroutine> routines = new();

    /// <summary>
    /// Runs to the first yield at once, as Unity does, but without Unity's refusal and error on an
    /// inactive object.
    /// </summary>
    public Coroutine StartCoroutine(IEnumerator routine) {
        Coroutine coroutine = new Coroutine(this, routine);
        routines.Add(coroutine);
        coroutine.step();
        return coroutine;
    }

    public void StopAllCoroutines() => routines.Clear();
}

public sealed class Coroutine {
    readonly MonoBehaviour owner;
    readonly IEnumerator routine;
    internal bool done;
    int frame;
    double time;
    Coroutine wait;

    internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
        this.owner = owner;
        this.routine = routine;
    }

    internal bool ready => owner.routines.Contains(this) && Engine.frames >= frame && Engine.time >= time && (wait == null || wait.done);

    internal void step() {
        bool more;
        try { more = routine.MoveNext(); }
        catch (Exception e) { Engine.report(e); more = false; }
        if (!more) {
            done = true;
            owner.routines.Remove(this);
            return;
        }
        frame = Engine.frames + 1;
        time = routine.Current is WaitForSeconds w ? Engine.time + w.seconds - 1e-6 : 0;
        wait = routine.Current as Coroutine;
    }
}

public class WaitForSeconds {
    internal readonly float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class Transform : Component, IEnumerable<Transform> {
    public Vector3 localPosition;
    public Vector3 localScale = Vector3.one;
    public Quaternion rotation = Quaternion.identity;
    Transform up;
    internal readonly List<Transform> children = new();

    public Vector3 lossyScale => up is null ? localScale : Vector3.Scale(up.lossyScale, localScale);
    public Transform root => up is null ? this : up.root;
    public Matrix4x4 localToWorldMatrix => new Matrix4x4(position, lossyScale);

    public Vector3 position {
        // Only parent position and scale count; rotation is ignored, unlike Unity.
        get => up is null ? localPosition : up.position + Vector3.Scale(up.lossyScale, localPosition);
        set {
            if (up is null) { localPosition = value; return; }
            Vector3 offset = value - up.position, scale = up.lossyScale;
            localPosition = new Vector3(divide(offset.x, scale.x), divide(offset.y, scale.y), divide(offset.z, scale.z));
        }
    }

    static float divide(float value, float by) => by == 0 ? 0 : value / by;

    // Setting the parent keeps the world position.
    public Transform parent {
        get => up;
        set {
            Vector3 world = position;
            setParent(value);
            position = world;
        }
    }

    internal void setParent(Transform newParent) {
        up?.children.Remove(this);
        up = newParent;
        newParent?.children.Add(this);
    }

    public IEnumerator<Transform> GetEnumerator() => children.ToList().GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}

// A Transform whose position is in screen pixels.
public class RectTransform : Transform {}

public static class Time {
    /// <summary>
    /// Fixed at 1/60 s, where Unity measures each frame, so a given duration always takes the same
    /// number of frames.
    /// </summary>
    public static float deltaTime => 1 / 60f;
    public static float time => (float)Engine.time;
}

public static class Input {
    public static Vector3 mousePosition { get; internal set; }
    public static bool GetMouseButtonUp(int button) => button == 0 && Engine.released;
}

// Host part, not Unity API.
public static class Engine {
    public const int width = 1080, height = 1920;
    internal static readonly List<GameObject> objects = new();
    static readonly List<(string name, Func<GameObject[]> build)> scenes = new();
    static string pending;
    internal static Scene active;
    internal static int frames;
    internal static double time;
    internal static bool released;

    // A scene is a builder that returns its root objects; objects that no scene holds are assets (prefabs).
    public static void addScene(string name, Func<GameObject[]> build) => scenes.Add((name, build));
    internal static Scene scene(string name) => new Scene(name, scenes.FindIndex(s => s.name == name));
    internal static void load(string name) => pending = name;

    public static void frame() {
        if (pending != null) open();
        foreach (MonoBehaviour b in behaviours()) if (!b.started && live(b)) { b.started = true; send(b, "Start"); }
        foreach (MonoBehaviour b in behaviours()) if (b.started && live(b)) send(b, "Update");
        foreach (MonoBehaviour b in behaviours())
            foreach (Coroutine c in b.routines.ToList()) if (live(b) && c.ready) c.step();
        frames++;
        time += Time.deltaTime;
        released = false;
    }

    public static void run(float seconds) {
        for (double end = time + seconds - 1e-6; time < end;) frame();
    }

    public static void click(float x, float y) {
        Input.mousePosition = new Vector3(x, y, 0);
        released = true;
        frame();
    }

    // Ends every object, those kept across scene loads too: a new start of the player.
    public static void reset() {
        foreach (GameObject g in objects.ToList()) if (g.transform.parent is null) destroy(g);
        pending = null;
    }

    // What Unity's serializer does when it loads a scene: fields set by name, in pairs of name and value.
    public static T set<T>(this T target, params object[] namesAndValues) where T : class {
        for (int i = 0; i < namesAndValues.Length; i += 2) {
            FieldInfo f = field(target.GetType(), (string)namesAndValues[i]);
            object value = namesAndValues[i + 1];
            f.SetValue(target, f.FieldType.IsPrimitive ? Convert.ChangeType(value, f.FieldType) : value);
        }
        return target;
    }

    const BindingFlags fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
    static FieldInfo field(Type type, string name) =>
        type == null ? throw new MissingFieldException(name) : type.GetField(name, fields) ?? field(type.BaseType, name);

    static void open() {
        string name = pending;
        pending = null;
        foreach (GameObject g in objects.ToList()) if (g.transform.parent is null && !g.keep) destroy(g);
        active = scene(name);
        enter(scenes[active.buildIndex].build().SelectMany(tree).OrderBy(g => g.order).ToList());
        SceneManager.loaded(active);
    }

    static void enter(List<GameObject> loaded) {
        foreach (GameObject g in loaded) { g.inScene = true; objects.Add(g); }
        foreach (GameObject g in loaded) refresh(g);
    }

    internal static IEnumerable<GameObject> tree(GameObject g) =>
        g.transform.children.ToList().SelectMany(c => tree(c.gameObject)).Prepend(g);

    static List<MonoBehaviour> behaviours() =>
        objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

    static bool live(MonoBehaviour b) => !b.destroyed && b.gameObject.activeInHierarchy;

    static bool on(GameObject g) => g.inScene && !g.destroyed && g.activeInHierarchy;

    // Sends Awake and OnEnable to an object that has become active, OnDisable to one that has stopped being so.
    internal static void refresh(GameObject g) {
        foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) {
            if (!b.awoken && on(g)) { b.awoken = true; send(b, "Awake"); }
            if (!b.enabled && on(g)) { b.enabled = true; send(b, "OnEnable"); }
            else if (b.enabled && !on(g)) { b.enabled = false; b.routines.Clear(); send(b, "OnDisable"); }
        }
    }

    internal static void destroy(GameObject g) {
        foreach (GameObject x in tree(g).ToList()) {
            x.destroyed = true;
            refresh(x);
            objects.Remove(x);
            x.components.ForEach(c => c.destroyed = true);
        }
        g.transform.setParent(null);
    }

    static void send(MonoBehaviour b, string message) {
        for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
            MethodInfo method = t.GetMethod(message, fields, Type.EmptyTypes);
            if (method == null) continue;
            try { method.Invoke(b, null); }
            catch (TargetInvocationException e) { report(e.InnerException); }
            return;
        }
    }

    internal static void report(Exception e) => Console.WriteLine("Exception: " + e);

    // Instantiate: new component instances, serialized fields copied, references into the original's hierarchy
    // pointed at the copy; Awake and OnEnable at once.
    internal static GameObject clone(GameObject original, Transform parent, Vector3? position) {
        Dictionary<Object, Object> copies = new();
        GameObject copy = copyTree(original, copies);
        copy.name = original.name + "(Clone)";
        foreach (var pair in copies)
            for (Type t = pair.Key.GetType(); pair.Key is Component && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(fields))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly) f.SetValue(pair.Value, copied(f.GetValue(pair.Key), copies));
        copy.transform.setParent(parent);
        if (position.HasValue) copy.transform.position = position.Value;
        enter(tree(copy).ToList());
        return copy;
    }

    static GameObject copyTree(GameObject g, Dictionary<Object, Object> copies) {
        GameObject copy = new GameObject(g.name, g.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
        copy.layer = g.layer;
        copy.active = g.active;
        copies[g] = copy;
        copies[g.transform] = copy.transform;
        foreach (Component c in g.components.Skip(1)) copies[c] = copy.attach((Component)Activator.CreateInstance(c.GetType()));
        foreach (Transform child in g.transform) copyTree(child.gameObject, copies).transform.setParent(copy.transform);
        return copy;
    }

    static object copied(object value, Dictionary<Object, Object> copies) {
        if (value is Object o && copies.TryGetValue(o, out Object copy)) return copy;
        if (value is not Object[] array) return value;
        Array result = (Array)array.Clone();
        for (int i = 0; i < array.Length; i++) result.SetValue(copied(array[i], copies), i);
        return result;
    }
}
}
