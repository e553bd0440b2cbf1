// Stand-in for Unity's renderers and math types: state only, nothing is drawn.
using System;

namespace UnityEngine;

public struct Color {
    public float r, g, b, a;
}

public class Material : Object {
    public Color color = new Color { r = 1f, g = 1f, b = 1f, a = 1f };
}

public class Renderer : Component {
    public bool enabled = true;
    public Material material = new Material();

    // Each copy gets a Material of its own, as renderer.material gives.
    internal override Component CopyTo (GameObject owner) {
        Renderer copy = (Renderer)base.CopyTo(owner);
        copy.material = new Material { color = material.color };
        return copy;
    }
}

public class MeshRenderer : Renderer {
}

public class SpriteRenderer : Renderer {
}

public class TextMesh : Component {
    public string text = "";
}

public struct Quaternion {
    public static Quaternion identity => new Quaternion();
}

public struct Vector3 {
    public float x, y, z;

    public Vector3 (float x, float y, float z) {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator * (Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
    public static Vector3 operator * (float d, Vector3 v) => v * d;
}

public static class Mathf {
    public static float Clamp01 (float value) => Math.Clamp(value, 0f, 1f);
    // t is clamped to 0..1.
    public static float Lerp (float a, float b, float t) => a + (b - a) * Clamp01(t);
}

public static class Random {
    private static readonly System.Random generator = new System.Random();

    // The upper bound is excluded.
    public static int Range (int min, int max) => max <= min ? min : generator.Next(min, max);
    /// <summary>
    /// This stub draws floats from min up to but not including max, because NextDouble is below 1;
    /// Unity's float Random.Range can also return max itself.
    /// </summary>
    public static float Range (float min, float max) => min + (float)generator.NextDouble() * (max - min);

    public static Vector3 insideUnitSphere {
        get {
            Vector3 point;
            do {
                point = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
            } while (point.x * point.x + point.y * point.y + point.z * point.z > 1f);
            return point;
        }
    }
}
