// A plain stand-in for the Unity engine: only what src/ calls, and Engine.Frame, which the host
// calls once a frame, one fixed step each.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine;

public class Object {
  /// <summary>
  /// Only null counts as false here, while Unity's conversion also gives false for an object that
  /// has been destroyed.
  /// </summary>
  public static implicit operator bool (Object o) => o is not null;

  public static T Instantiate<T> (T original) where T : Component {
    var source = original.gameObject;
    return (T)Copy(source).components[source.components.IndexOf(original)];
  }

  static GameObject Copy (GameObject source) {
    var copy = new GameObject();
    source.components.ForEach(c => copy.Add((Component)c.MemberwiseClone()));
    copy.transform.children = new List<Transform>();
    foreach (var child in source.transform.children) {
      Copy(child.gameObject).transform.SetParent(copy.transform);
    }
    return copy;
  }
}

public class GameObject : Object {
  internal List<Component> components = new List<Component>();
  public Transform transform => GetComponent<Transform>() ?? AddComponent<Transform>();

  public T AddComponent<T> () where T : Component, new() => (T)Add(new T());

  internal Component Add (Component component) {
    components.Add(component);
    component.gameObject = this;
    Engine.all.Add(component);
    Engine.Call(component, "Awake");
    return component;
  }

  public T GetComponent<T> () where T : Component => components.OfType<T>().FirstOrDefault();
}

public class Component : Object {
  public GameObject gameObject;
  public Transform transform => gameObject.transform;

  public T GetComponent<T> () where T : Component => gameObject.GetComponent<T>();

  public T GetComponentInChildren<T> () where T : Component =>
    GetComponent<T>() ?? transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c);
}

public class MonoBehaviour : Component {}

// Local and world space are one: a parent does not move its children.
public class Transform : Component {
  public Vector3 position;
  public Quaternion rotation = Quaternion.identity;
  public List<Transform> children = new List<Transform>();
  Transform parentTransform;

  public Vector3 localPosition { get => position; set => position = value; }
  public Quaternion localRotation { get => rotation; set => rotation = value; }
  public Vector3 localEulerAngles => rotation.eulerAngles;
  public Transform parent { set => SetParent(value); }

  public void SetParent (Transform newParent) {
    parentTransform?.children.Remove(this);
    (parentTransform = newParent).children.Add(this);
  }
}

public class RectTransform : Transform {
  /// <summary>
  /// This is a plain settable field here, while in Unity rect is read-only and derived from the
  /// anchors and offsets.
  /// </summary>
  public Rect rect;
}

public struct Rect {
  public float width, height;
}

public class Rigidbody : Component {
  public Vector3 velocity;
  public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
}

public class Camera : Component {
  /// <summary>
  /// This gives the first Camera added, whatever its tag, while Unity returns the first enabled
  /// camera tagged MainCamera.
  /// </summary>
  public static Camera main => Engine.all.OfType<Camera>().FirstOrDefault();

  // A pinhole onto an 800 x 600 screen, 60 degrees high.
  public Vector3 WorldToScreenPoint (Vector3 point) {
    Vector3 v = N.Vector3.Transform(point - transform.position, N.Quaternion.Inverse(transform.rotation.q));
    float scale = 300 / MathF.Tan(MathF.PI / 6) / v.z;
    return new Vector3(400 + v.x * scale, 300 + v.y * scale, v.z);
  }
}

public struct Vector3 {
  public float x, y, z;

  public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

  public static Vector3 zero => default;
  public static Vector3 forward => new Vector3(0, 0, 1);
  public float magnitude => ((N.Vector3)this).Length();

  public static float Dot (Vector3 a, Vector3 b) => N.Vector3.Dot(a, b);
  public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => N.Vector3.Lerp(a, b, Math.Clamp(t, 0, 1));
  public static Vector3 operator + (Vector3 a, Vector3 b) => N.Vector3.Add(a, b);
  public static Vector3 operator - (Vector3 a, Vector3 b) => N.Vector3.Subtract(a, b);
  public static Vector3 operator * (Vector3 a, float d) => (N.Vector3)a * d;
  public static implicit operator N.Vector3 (Vector3 v) => new N.Vector3(v.x, v.y, v.z);
  public static implicit operator Vector3 (N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
}

public struct Quaternion {
  const float radians = MathF.PI / 180;
  internal N.Quaternion q;

  Quaternion (N.Quaternion q) { this.q = q; }

  public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

  // Turns about z, then x, then y.
  public static Quaternion Euler (float x, float y, float z) =>
    new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * radians, x * radians, z * radians));

  public Vector3 eulerAngles {
    get {
      float x = q.X, y = q.Y, z = q.Z, w = q.W;
      return new Vector3(Degrees(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
        Degrees(MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
        Degrees(MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
    }
    set { q = Euler(value.x, value.y, value.z).q; }
  }

  static float Degrees (float angle) => (angle / radians + 360) % 360;

  public static Quaternion Lerp (Quaternion a, Quaternion b, float t) =>
    new Quaternion(N.Quaternion.Lerp(a.q, b.q, Math.Clamp(t, 0, 1)));
  public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
  public static Vector3 operator * (Quaternion a, Vector3 v) => N.Vector3.Transform(v, a.q);
}

public static class Mathf {
  public static float Abs (float f) => Math.Abs(f);
  public static float Ceil (float f) => MathF.Ceiling(f);
  public static float Sqrt (float f) => MathF.Sqrt(f);
}

public static class Time {
  /// <summary>
  /// deltaTime stays fixed at the physics step here, while Unity sets it anew each frame.
  /// </summary>
  public static float fixedDeltaTime = 0.02f, deltaTime = fixedDeltaTime;
}

public enum KeyCode { Q, E }

public static class Input {
  // Set by the host.
  public static Dictionary<string, float> state = new Dictionary<string, float>();

  public static bool GetMouseButton (int button) => GetAxis("mouse" + button) != 0;
  public static bool GetKey (KeyCode key) => GetAxis(key.ToString()) != 0;
  public static float GetAxis (string name) => state.GetValueOrDefault(name);
}

public static class Engine {
  internal static List<Component> all = new List<Component>();
  static HashSet<Component> started = new HashSet<Component>();

  public static void Clear () {
    all.Clear();
    started.Clear();
    Input.state.Clear();
  }

  /// <summary>
  /// Only non-public instance methods are found, so a public Awake, Start or Update is never
  /// called, while Unity calls such messages whatever their access.
  /// </summary>
  internal static void Call (Component component, string method) =>
    component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(component, null);

  public static void Frame () {
    all.Where(started.Add).ToList().ForEach(c => Call(c, "Start"));
    all.ToList().ForEach(c => Call(c, "FixedUpdate"));
    all.OfType<Rigidbody>().ToList().ForEach(body => body.transform.position += body.velocity * Time.fixedDeltaTime);
    all.ToList().ForEach(c => Call(c, "Update"));
  }
}
