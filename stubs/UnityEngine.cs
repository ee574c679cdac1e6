// Stand-in for the Unity engine, its UI and TextMesh Pro: a plain working replacement
// of the members that the scripts call, and the few that the scene needs to build and run them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    public class GameObject
    {
        readonly List<Component> components = new();
        /// <summary>
        /// Any string can be assigned here, while Unity throws when the tag is not defined in the
        /// project.
        /// </summary>
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject() => transform = AddComponent<Transform>();

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Calls the named method on each script of the object, as the engine calls Start, Update and OnCollisionEnter.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var component in components)
            {
                var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component { }
    public class Canvas : Component { }
    public class Animator : Component { }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position, Vector3.up);
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 zero => new(0, 0, 0);
        public static Vector3 up => new(0, 1, 0);
        public float magnitude => ToNumerics().Length();

        public static Vector3 ClampMagnitude(Vector3 vector, float maxLength) =>
            vector.magnitude > maxLength ? vector * (maxLength / vector.magnitude) : vector;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";

        internal N.Vector3 ToNumerics() => new(x, y, z);
        internal static Vector3 From(N.Vector3 v) => new(v.X, v.Y, v.Z);
    }

    public struct Quaternion
    {
        N.Quaternion value;
        Quaternion(N.Quaternion value) => this.value = value;

        public static Quaternion identity => new(N.Quaternion.Identity);

        // Turns +z onto forward and +y towards up, as in Unity.
        public static Quaternion LookRotation(Vector3 forward, Vector3 up)
        {
            var f = N.Vector3.Normalize(forward.ToNumerics());
            var r = N.Vector3.Normalize(N.Vector3.Cross(up.ToNumerics(), f));
            var u = N.Vector3.Cross(f, r);
            return new(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
        }

        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            float angle = 2 * MathF.Acos(MathF.Min(1, MathF.Abs(N.Quaternion.Dot(from.value, to.value)))) * 180 / MathF.PI;
            return angle == 0 ? to : new(N.Quaternion.Slerp(from.value, to.value, MathF.Min(1, maxDegreesDelta / angle)));
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point) => Vector3.From(N.Vector3.Transform(point.ToNumerics(), rotation.value));
    }

    /// <summary>
    /// SimpleMove here only shifts the position on x and z by speed times Time.deltaTime, while
    /// Unity's also applies gravity and stops at colliders.
    /// </summary>
    public class CharacterController : Component
    {
        // Moves on the ground plane at the given speed for this frame.
        public void SimpleMove(Vector3 speed) => transform.position += new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float unscaledDeltaTime;
        public static float deltaTime => unscaledDeltaTime * timeScale;
    }

    public static class Input
    {
        // The axes' values, set by the engine's side as held keys would set them.
        public static readonly Dictionary<string, float> axes = new();
        /// <summary>
        /// An axis with no entry gives 0 here, while Unity throws for an axis that is not set up;
        /// the stored value is returned at once, with none of Unity's smoothing of keyboard axes.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    }

    public enum WrapMode { Default, Once }
    public class AnimationClip { }
    public class AnimationState { public WrapMode wrapMode; }

    public class Animation : Component
    {
        readonly Dictionary<string, AnimationState> states = new();
        string playing;
        public AnimationState this[string name] => states[name];
        /// <summary>
        /// The clip is ignored and no clip ever ends here, so IsPlaying stays true until another
        /// known name is played; in Unity a clip with WrapMode.Once stops at its end.
        /// </summary>
        public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState();
        public void Play(string animation) => playing = states.ContainsKey(animation) ? animation : playing;
        public bool IsPlaying(string name) => playing == name;
    }

    public class Collision { public GameObject gameObject; }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public readonly ButtonClickedEvent onClick = new();

        public class ButtonClickedEvent
        {
            Action listeners;
            public void AddListener(Action call) => listeners += call;
            public void Invoke() => listeners?.Invoke();
        }
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component { public string text = ""; }
    public class TMP_InputField : UnityEngine.Component { public string text = ""; }
}
