// Stand-in for Unity's components, scene manager, attributes and services, not Unity: only what the game,
// src/Scenes.cs and the player call. Renderers, sprites, texts and sounds are plain state: nothing is drawn or heard.
using UnityEngine.SceneManagement;

namespace UnityEngine {

// An orthographic camera on the fixed stand-in screen of Engine.width x Engine.height pixels.
public class Camera : Component {
    public float orthographicSize = 5;
    /// <summary>
    /// Gives the first active Camera, with no check of the MainCamera tag that Unity's Camera.main
    /// needs.
    /// </summary>
    public static Camera main => Object.FindObjectOfType<Camera>();
    public float aspect => (float)Engine.width / Engine.height;
    float unit => orthographicSize * 2 / Engine.height;

    public Vector3 ScreenToWorldPoint(Vector3 p) {
        Vector3 c = transform.position;
        return new Vector3(c.x + (p.x - Engine.width / 2f) * unit, c.y + (p.y - Engine.height / 2f) * unit, c.z + p.z);
    }

    public Vector3 WorldToScreenPoint(Vector3 p) {
        Vector3 c = transform.position;
        return new Vector3((p.x - c.x) / unit + Engine.width / 2f, (p.y - c.y) / unit + Engine.height / 2f, p.z - c.z);
    }
}

public class Collider2D : Component {}

public class CircleCollider2D : Collider2D {
    public float radius = 0.5f;
    internal float worldRadius => radius * MathF.Max(MathF.Abs(transform.lossyScale.x), MathF.Abs(transform.lossyScale.y));
}

public struct RaycastHit2D {
    public Collider2D collider;
    public static implicit operator bool(RaycastHit2D hit) => hit.collider is not null;
}

public static class Physics2D {
    static IEnumerable<CircleCollider2D> touching(Vector2 point, float radius) => Object.FindObjectsOfType<CircleCollider2D>()
        .Where(c => Vector2.Distance(c.transform.position, point) <= radius + c.worldRadius);

    // With a zero direction, as the game casts: the collider that holds the point.
    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => new RaycastHit2D { collider = touching(origin, 0).FirstOrDefault() };

    public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
        touching(point, radius).Where(c => (layerMask >> c.gameObject.layer & 1) == 1).ToArray<Collider2D>();
}

public static class LayerMask {
    // Host part: the project's layer names, by layer number.
    public static readonly string[] names = new string[32];
    public static int GetMask(params string[] layerNames) => layerNames.Sum(n => 1 << Array.IndexOf(names, n));
}

public class Sprite : Object {}
public class AudioClip : Object {}

public class SpriteRenderer : Component {
    public Sprite sprite;
    public Color color = Color.white;
}

public class ParticleSystem : Component {
    Vector3 shapeScale = Vector3.one;
    public ShapeModule shape => new ShapeModule(this);

    public struct ShapeModule {
        readonly ParticleSystem system;
        internal ShapeModule(ParticleSystem system) => this.system = system;
        public Vector3 scale { get => system.shapeScale; set => system.shapeScale = value; }
    }
}

public class AudioSource : Component {
    public AudioClip clip;
    public float volume = 1, pitch = 1;
    public bool isPlaying { get; private set; }
    /// <summary>
    /// isPlaying stays true for good here, where Unity clears it when a non-looping clip ends.
    /// </summary>
    public void Play() => isPlaying = true;
    /// <summary>
    /// Does nothing here, while Unity plays the clip once; isPlaying and the printed sound are
    /// unchanged.
    /// </summary>
    public void PlayOneShot(AudioClip oneShot) {}
}

public class ScriptableObject : Object {
    public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
}

[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute {}
public class HeaderAttribute : Attribute { public HeaderAttribute(string header) {} }
public class RequireComponent : Attribute { public RequireComponent(Type type) {} }
public class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; }

public static class Debug {
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogError(object message) => Console.WriteLine("Error: " + message);
}

// Kept in memory only.
public static class PlayerPrefs {
    static readonly Dictionary<string, int> ints = new();
    public static void SetInt(string key, int value) => ints[key] = value;
    public static int GetInt(string key) => ints.GetValueOrDefault(key);
}

public enum RuntimePlatform { OSXPlayer, IPhonePlayer, LinuxPlayer }

public static class Application {
    /// <summary>
    /// Always LinuxPlayer here, whatever the machine; Unity reports the platform it runs on.
    /// </summary>
    public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
    public static int targetFrameRate;
    // A folder on this machine; tests point it at a temporary folder.
    public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "HexMerge");
    /// <summary>
    /// Only prints the link, where Unity opens it.
    /// </summary>
    public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
}
}

namespace UnityEngine.SceneManagement {
public enum LoadSceneMode { Single, Additive }

public readonly record struct Scene(string name, int buildIndex);

// Scenes load in single mode, at the start of the next frame.
public static class SceneManager {
    public static event Action<Scene, LoadSceneMode> sceneLoaded;
    internal static void loaded(Scene scene) => sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
    public static void LoadScene(string name) => Engine.load(name);
    public static Scene GetSceneByName(string name) => Engine.scene(name);
    public static Scene GetActiveScene() => Engine.active;
}
}

namespace UnityEngine.UI {
public class Image : Component {
    public Sprite sprite;
}
}

namespace TMPro {
public class TextMeshProUGUI : UnityEngine.Component {
    public string text = "";
    public UnityEngine.Color color = UnityEngine.Color.white;
}
}
