// A plain stand-in for the Unity engine (UnityEngine) and TextMesh Pro (TMPro), written from what src/ calls.
// It is not Unity: nothing is rendered, and Engine.cs runs the engine's part of each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        // Done at the end of the frame.
        public static void Destroy(GameObject o) => Engine.doomed.Add(o);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity runs Awake and OnEnable on a new component at once; here nothing runs until
            // its first Start in Engine.Step.
            var component = new T { name = name, gameObject = this };
            components.Add(component);
            return component;
        }

        public void SetActive(bool value)
        {
            if (value != activeSelf)
                Engine.Show(this, value ? "shown" : "hidden");
            activeSelf = value;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : Component => gameObject.components.OfType<T>().FirstOrDefault();

        public T GetComponentInParent<T>() where T : Component => GetComponent<T>() ?? transform.parent?.GetComponentInParent<T>();

        public T GetComponentInChildren<T>() where T : Component =>
            GetComponent<T>() ?? transform.children.Select(child => child.GetComponentInChildren<T>()).FirstOrDefault(found => found != null);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs the routine to its first yield at once.
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        // Scale sizes this object's collider box; it does not scale the children.
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        Quaternion parentRotation => parent == null ? Quaternion.identity : parent.rotation;
        Vector3 parentPosition => parent == null ? new Vector3(0, 0, 0) : parent.position;
        internal Quaternion rotation => parentRotation * localRotation;

        public Vector3 position
        {
            get => parentPosition + parentRotation * localPosition;
            set => localPosition = parentRotation.Inverse() * (value - parentPosition);
        }

        public Vector3 eulerAngles { set => localRotation = parentRotation.Inverse() * Quaternion.Euler(value); }
        public Vector3 localEulerAngles { set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        // Turns forward toward the point, keeping the world's up.
        public void LookAt(Vector3 worldPosition)
        {
            var d = worldPosition - position;
            eulerAngles = new Vector3(-Mathf.Degrees(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)), Mathf.Degrees(d.x, d.z), 0);
        }
    }

    public struct Vector2
    {
        public float x, y;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 up => new Vector3(0, 1, 0);
        internal float this[int axis] => axis == 0 ? x : axis == 1 ? y : z;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        internal static Quaternion identity => new Quaternion(0, 0, 0, 1);
        internal Quaternion Inverse() => new Quaternion(-x, -y, -z, w);

        // Turns about z, then x, then y.
        public static Quaternion Euler(Vector3 euler) => Axis(0, 1, 0, euler.y) * Axis(1, 0, 0, euler.x) * Axis(0, 0, 1, euler.z);

        static Quaternion Axis(float x, float y, float z, float degrees)
        {
            float half = degrees * MathF.PI / 360, sin = MathF.Sin(half);
            return new Quaternion(x * sin, y * sin, z * sin, MathF.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var p = q * new Quaternion(v.x, v.y, v.z, 0) * q.Inverse();
            return new Vector3(p.x, p.y, p.z);
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);

        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);

        // A critically damped spring toward target, solved exactly over one frame; it settles in about smoothTime.
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
        {
            // Unity's SmoothDamp approximates the exponential and can cap the speed, so its values
            // differ slightly from this exact form.
            float omega = 2 / smoothTime, t = Time.deltaTime, gap = current - target;
            float rate = currentVelocity + omega * gap, decay = MathF.Exp(-omega * t);
            currentVelocity = (rate - omega * (gap + rate * t)) * decay;
            return target + (gap + rate * t) * decay;
        }

        internal static float Degrees(float y, float x) => MathF.Atan2(y, x) * 180 / MathF.PI;
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 s; in Unity deltaTime is the measured length of each frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public enum KeyCode { C, E, G, Q, Space, LeftShift }

    public static class Input
    {
        internal static ICollection<KeyCode> held = new List<KeyCode>(), before = new List<KeyCode>();
        internal static IDictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
        /// <summary>
        /// Values come back as given; Unity's input manager applies sensitivity and, for keyboard
        /// axes, smoothing.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public struct Color
    {
        public float r, g, b, a;

        public static Color green => new Color { g = 1, a = 1 };
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        // There is no renderer to draw on.
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode) => velocity += force * (1 / mass);
    }

    // A collider is the box of its object's scale around its position.
    public class Collider : Component
    {
        public bool isTrigger;
        internal Vector3 center => transform.position;
        internal Vector3 half => transform.localScale * 0.5f;
    }

    public class SphereCollider : Collider { }

    public class CapsuleCollider : Collider
    {
        /// <summary>
        /// Only a field here: the collision box still comes from the object's scale, while Unity's
        /// capsule collider takes its size from height and radius.
        /// </summary>
        public float height;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit { }

    public static class Physics
    {
        // A ray that starts inside a box does not hit that box.
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            return Engine.Live<Collider>().Any(box => Hits(ray, box, maxDistance));
        }

        static bool Hits(Ray ray, Collider box, float length)
        {
            // Distances here are in lengths of direction; Unity normalizes the direction, so
            // maxDistance there is in world units, and it also fills hit.
            float near = 0, far = length;
            for (int i = 0; i < 3; i++)
            {
                float low = box.center[i] - box.half[i], high = box.center[i] + box.half[i], o = ray.origin[i], d = ray.direction[i];
                if (d == 0)
                {
                    if (o < low || o > high) return false;
                    continue;
                }
                float toLow = (low - o) / d, toHigh = (high - o) / d;
                near = Math.Max(near, Math.Min(toLow, toHigh));
                far = Math.Min(far, Math.Max(toLow, toHigh));
            }
            return near > 0 && near <= far;
        }
    }

    public class Animator : Component
    {
        public void SetBool(string name, bool value) => Engine.Show(this, $"{name} = {value}");
        public void SetTrigger(string name) => Engine.Show(this, $"{name} triggered");
    }

    public class AudioSource : Component
    {
        public void Play() => Engine.Show(this, "played");
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main => Engine.Live<Camera>().FirstOrDefault(camera => camera.enabled && camera.tag == "MainCamera");
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SerializeField : Attribute { }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.MonoBehaviour { }

    public class TextMeshPro : TMP_Text { }
}
