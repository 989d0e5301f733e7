// Stand-in for the Unity engine: values, assets, components and services.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public record struct Vector2(float x, float y)
{
    public static Vector2 zero => default;
    public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);

    public void Normalize()
    {
        var m = MathF.Sqrt(x * x + y * y);
        this = m > 1e-5f ? new(x / m, y / m) : zero;
    }
}

public record struct Vector3(float x, float y, float z = 0)
{
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public record struct Color(float r, float g, float b, float a = 1)
{
    public static Color red => new(1, 0, 0);
    public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
}

public record struct Matrix4x4(Vector3 translation);
public record struct Keyframe(float time, float value);

public class AnimationCurve(params Keyframe[] keys)
{
    public float Evaluate(float time)
    {
        for (var i = 1; i < keys.Length; i++)
            if (time <= keys[i].time) return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
        return keys[^1].value;
    }
}

public static class Mathf
{
    public static float Clamp01(float value) => Math.Clamp(value, 0, 1);
    public static float Lerp(float a, float b, float t) => LerpUnclamped(a, b, Clamp01(t));
    public static float LerpUnclamped(float a, float b, float t) => a + (b - a) * t;
    public static float Round(float f) => MathF.Round(f);
}

public class Gradient { }
public class Texture : Object { }
public class RenderTexture : Texture { }
public class Rigidbody : Component { }
public class Collider : Component { }
public class BoxCollider2D : Behaviour { }
public class Collision { }
public class SpriteRenderer : Component { public Color color; }
public class MeshRenderer : Component { public Material[] materials; }

public class Camera : Behaviour
{
    public Color backgroundColor;
    public Matrix4x4 cameraToWorldMatrix => new(transform.position);
    public static Camera main => FindObjectOfType<Camera>();
    public Vector3 WorldToScreenPoint(Vector3 position) => position;
    public Vector3 ScreenToWorldPoint(Vector3 position) => position;
}

public class ParticleSystem : Component
{
    Gradient m_startColor;
    public MainModule main => new(this);

    public struct MainModule
    {
        readonly ParticleSystem m_system;
        internal MainModule(ParticleSystem system) => m_system = system;
        public Gradient startColor { get => m_system.m_startColor; set => m_system.m_startColor = value; }
    }
}

public class Material : Object
{
    readonly Dictionary<string, object> m_properties = new();
    T Get<T>(string name) => m_properties.TryGetValue(name, out var v) ? (T)v : default;
    public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
    public void SetInt(string name, int value) => m_properties[name] = value;
    public int GetInt(string name) => Get<int>(name);
    public void SetFloat(string name, float value) => m_properties[name] = value;
    public float GetFloat(string name) => Get<float>(name);
    public void SetColor(string name, Color value) => m_properties[name] = value;
    public Color GetColor(string name) => Get<Color>(name);
    public void SetTexture(string name, Texture value) => m_properties[name] = value;
    public void SetMatrix(string name, Matrix4x4 value) => m_properties[name] = value;
    public Matrix4x4 GetMatrix(string name) => Get<Matrix4x4>(name);
}

public static class Graphics
{
    public static void Blit(Texture source, RenderTexture dest, Material mat) { }
}

public class WaitForSeconds
{
    internal readonly float m_seconds;
    public WaitForSeconds(float seconds) => m_seconds = seconds;
}

public static class Time
{
    public static float deltaTime { get; internal set; }
}

public enum KeyCode { None, Escape }

public static class Input
{
    public static bool s_mouseButtonDown;
    public static KeyCode s_keyDown;
    public static Vector3 mousePosition { get; set; }
    public static bool GetMouseButtonDown(int button) => button == 0 && s_mouseButtonDown;
    public static bool GetKeyDown(KeyCode key) => key == s_keyDown;
}

public static class GUILayout
{
    public static string s_click;
    public static readonly List<string> s_drawn = new();

    public static bool Button(string text)
    {
        s_drawn.Add(text);
        return text == s_click;
    }
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class PlayerPrefs
{
    static readonly Dictionary<string, int> s_ints = new();
    public static int GetInt(string key, int defaultValue = 0) => s_ints.GetValueOrDefault(key, defaultValue);
    public static void SetInt(string key, int value) => s_ints[key] = value;
    public static void DeleteAll() => s_ints.Clear();
}

public class SerializeField : Attribute { }
public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

public class CreateAssetMenu : Attribute
{
    public string fileName;
    public string menuName;
    public int order;
}
