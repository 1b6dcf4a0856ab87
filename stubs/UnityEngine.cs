// Stand-in for the Unity engine, which is not rebuilt: a process-wide scene of GameObjects, a ray test
// against sphere colliders, per-renderer material copies and the engine's frame (Engine.Frame), with
// only the members that the scripts and the example use. Positions are world positions.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Only a null reference is false here; Unity also treats a destroyed object as false.
        /// </summary>
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this, name = name };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;

        /// <summary>This object's components and those of every object under it.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            // Includes components on inactive objects, which Unity's GetComponentsInChildren<T>()
            // leaves out unless includeInactive is true.
            bool Under(Transform t) => t == transform || t.parent != null && Under(t.parent);
            return Engine.objects.Where(o => Under(o.transform)).SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component
    {
        public Transform parent;
        /// <summary>
        /// Set and read as a stored world position: moving a parent does not move its children, as
        /// it does in Unity.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        /// <summary>
        /// Uses only this transform's own rotation, while Unity turns by the world rotation,
        /// parents' rotations included.
        /// </summary>
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 zero => new Vector3(0, 0, 0);
        /// <summary>
        /// A zero vector gives NaN components here; Unity returns the zero vector for one too small
        /// to normalize.
        /// </summary>
        public Vector3 normalized => this * (1 / (float)Math.Sqrt(Dot(this, this)));

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        // Equal when closer than 1e-5, as the engine compares positions.
        public static bool operator ==(Vector3 a, Vector3 b) => Dot(a - b, a - b) < 1e-10f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        /// <summary>Turns by z, then x, then y degrees, as the engine does.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            Quaternion Axis(float degrees, float ax, float ay, float az)
            {
                double half = degrees * Math.PI / 360;
                float s = (float)Math.Sin(half);
                return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
            }
            return Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion turned = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(turned.x, turned.y, turned.z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color red => new Color { r = 1, a = 1 };
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
        // Drawn in the editor only; there is no editor here.
        public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class Texture : Object { }

    public class AudioClip : Object { }

    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material(string name)
        {
            this.name = name;
        }

        public Material(Material source) : this(source.name + " (Instance)")
        {
            floats = new Dictionary<string, float>(source.floats);
            textures = new Dictionary<string, Texture>(source.textures);
        }

        public void SetFloat(string property, float value) => floats[property] = value;
        public float GetFloat(string property) => floats.TryGetValue(property, out float value) ? value : 0;
        public void SetTexture(string property, Texture value) => textures[property] = value;
        public Texture GetTexture(string property) => textures.TryGetValue(property, out Texture value) ? value : null;
    }

    public class Renderer : Component
    {
        private Material[] shared = new Material[0];
        private bool copied;

        public Material sharedMaterial
        {
            get { return shared.FirstOrDefault(); }
            set { shared = new[] { value }; copied = false; }
        }

        /// <summary>This renderer's own copies of its shared materials, made on first use.</summary>
        public Material[] materials
        {
            get
            {
                if (!copied)
                {
                    shared = shared.Select(m => new Material(m)).ToArray();
                    copied = true;
                }
                return shared;
            }
        }

        public Material material => materials.FirstOrDefault();
    }

    public static class LayerMask
    {
        // The engine's built-in layers, then the project's own.
        private static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Interactable" };

        public static int NameToLayer(string layerName) => Array.IndexOf(layers, layerName);

        public static int GetMask(params string[] layerNames) => layerNames.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (mask, l) => mask | 1 << l);
    }

    public abstract class Collider : Component
    {
        // Where a ray along a unit direction enters this collider, if it does.
        internal abstract bool Cast(Vector3 origin, Vector3 direction, out float distance);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override bool Cast(Vector3 origin, Vector3 direction, out float distance)
        {
            Vector3 toOrigin = origin - (transform.position + center);
            float along = Vector3.Dot(toOrigin, direction);
            float outside = Vector3.Dot(toOrigin, toOrigin) - radius * radius;
            float discriminant = along * along - outside;
            distance = -along - (float)Math.Sqrt(Math.Max(discriminant, 0));
            // A ray that starts inside a collider does not hit it.
            return outside > 0 && along < 0 && discriminant >= 0;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>The nearest collider of an active object on a layer in layerMask.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            Vector3 unit = direction.normalized;
            foreach (Collider c in Engine.objects.Where(o => o.activeInHierarchy && (layerMask & 1 << o.layer) != 0).SelectMany(o => o.components.OfType<Collider>()))
            {
                if (c.Cast(origin, unit, out float distance) && distance <= maxDistance && distance < hitInfo.distance)
                {
                    hitInfo = new RaycastHit { collider = c, point = origin + unit * distance, distance = distance };
                }
            }
            return hitInfo.collider != null;
        }
    }

    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        /// <summary>Calls Start once on each new script, then Update, then LateUpdate, on active objects.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            var scripts = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            // Only Start, Update and LateUpdate are called; Unity also calls Awake, OnEnable and
            // FixedUpdate, among others.
            foreach (MonoBehaviour script in scripts.Where(started.Add).ToList())
            {
                Call(script, "Start");
            }
            foreach (string message in new[] { "Update", "LateUpdate" })
            {
                scripts.ForEach(script => Call(script, message));
            }
        }

        public static void Clear()
        {
            objects.Clear();
            started.Clear();
        }

        private static void Call(MonoBehaviour script, string message)
        {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            // DoNotWrapExceptions lets a script's exception leave Frame and skip the scripts after
            // it; Unity logs it and goes on with the other scripts.
            method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private UnityAction calls;

        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }

    public class UnityEvent<T0>
    {
        private UnityAction<T0> calls;

        public void AddListener(UnityAction<T0> call) => calls += call;
        public void Invoke(T0 arg0) => calls?.Invoke(arg0);
    }
}
