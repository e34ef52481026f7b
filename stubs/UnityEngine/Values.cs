// Stand-in for Unity's value types and helpers (vectors, colours, curves, random numbers), not Unity: only what the
// game, src/Scenes.cs and the player call.
using N = System.Numerics;

namespace UnityEngine {

public struct Vector2 {
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 zero => new Vector2(0, 0);
    public float magnitude => MathF.Sqrt(x * x + y * y);
    public static float Distance(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y).magnitude;
    public static Vector2 operator /(Vector2 v, float d) => new Vector2(v.x / d, v.y / d);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 one => new Vector3(1, 1, 1);
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
        t = Mathf.Clamp01(t);
        return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
    }
}

// A translation and scale (no rotation is applied).
public struct Matrix4x4 {
    readonly Vector3 translation, scale;
    internal Matrix4x4(Vector3 translation, Vector3 scale) { this.translation = translation; this.scale = scale; }
    public Vector3 MultiplyPoint(Vector3 v) =>
        new Vector3(scale.x * v.x + translation.x, scale.y * v.y + translation.y, scale.z * v.z + translation.z);
}

public struct Quaternion {
    public float x, y, z, w;
    public static Quaternion identity => new Quaternion { w = 1 };

    public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) {
        // A zero forward, or one along upwards, leaves NaN in the result here, while Unity returns
        // identity for a zero forward.
        N.Vector3 z = N.Vector3.Normalize(new N.Vector3(forward.x, forward.y, forward.z));
        N.Vector3 x = N.Vector3.Normalize(N.Vector3.Cross(new N.Vector3(upwards.x, upwards.y, upwards.z), z));
        N.Vector3 y = N.Vector3.Cross(z, x);
        N.Quaternion q = N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1));
        return new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
    }
}

public struct Color {
    public float r, g, b, a;
    public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public static Color white => new Color(1, 1, 1);

    public static Color Lerp(Color from, Color to, float t) {
        t = Mathf.Clamp01(t);
        return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
    }

    // Equal within a tiny difference, as Unity's.
    public static bool operator ==(Color p, Color q) {
        float dr = p.r - q.r, dg = p.g - q.g, db = p.b - q.b, da = p.a - q.a;
        return dr * dr + dg * dg + db * db + da * da < 9.99999944E-11f;
    }
    public static bool operator !=(Color p, Color q) => !(p == q);
    /// <summary>
    /// Unity writes three decimals, as RGBA(1.000, 0.500, 0.000, 1.000), but this writes at most
    /// two and drops trailing zeros, as RGBA(1, 0.5, 0, 1).
    /// </summary>
    public override string ToString() => $"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})";
}

public static class Mathf {
    public static float Max(float a, float b) => MathF.Max(a, b);
    public static float Sqrt(float f) => MathF.Sqrt(f);
    public static float Floor(float f) => MathF.Floor(f);
    public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    public static float Clamp01(float f) => MathF.Min(MathF.Max(f, 0), 1);
}

public static class Random {
    static System.Random generator = new System.Random();
    /// <summary>
    /// The same seed gives a different sequence than Unity's.
    /// </summary>
    public static void InitState(int seed) => generator = new System.Random(seed);
    /// <summary>
    /// This is always below 1 here, while Unity's value can be exactly 1 and Unity's Range(float)
    /// can return max.
    /// </summary>
    public static float value => (float)generator.NextDouble();
    public static int Range(int min, int max) => min < max ? generator.Next(min, max) : min;
    public static float Range(float min, float max) => min + value * (max - min);
}

public struct Keyframe {
    public float time, value;
    public Keyframe(float time, float value) { this.time = time; this.value = value; }
}

// Linear between its keys, held at the ends.
public class AnimationCurve {
    readonly Keyframe[] keys;
    public AnimationCurve(params Keyframe[] keys) => this.keys = keys;

    public float Evaluate(float time) {
        if (time <= keys[0].time) return keys[0].value;
        for (int i = 1; i < keys.Length; i++)
            if (time <= keys[i].time)
                return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time);
        return keys[^1].value;
    }
}
}
