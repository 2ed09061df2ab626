// Stand-in for the engine's built-in components and services (UnityEngine): physics bodies and box
// triggers, audio, animator, particles, renderers, camera, input, screen, immediate-mode GUI and the
// log. Sound, art and animation clips are not played: each keeps only the state the scripts read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        /// <summary>A kinematic body doesn't move.</summary>
        public bool isKinematic;
        Vector3 force;

        /// <summary>Adds up until the next physics step.</summary>
        public void AddForce(Vector3 force_) { force = force + force_; }

        internal void Step(float step)
        {
            Vector3 applied = force;
            force = Vector3.zero;
            if (isKinematic) return;
            velocity = velocity + applied / mass * step;
            transform.position = transform.position + velocity * step;
        }
    }

    public class Collider : Behaviour
    {
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
                    if (body != null) return body;
                }
                return null;
            }
        }
        internal virtual bool Overlaps(Collider other) { return false; }
    }

    /// <summary>Axis-aligned at its object's world position.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal override bool Overlaps(Collider other)
        {
            BoxCollider box = other as BoxCollider;
            if (box == null) return false;
            Vector3 a = transform.position + center, b = box.transform.position + box.center;
            return Math.Abs(a.x - b.x) * 2 < size.x + box.size.x
                && Math.Abs(a.y - b.y) * 2 < size.y + box.size.y
                && Math.Abs(a.z - b.z) * 2 < size.z + box.size.z;
        }
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1f;
        public bool mute;
        bool playing;
        public bool isPlaying { get { return playing; } }
        public void Play() { playing = enabled; }
        public void Stop() { playing = false; }
    }

    public class AudioListener : Behaviour { }

    /// <summary>Records the parameters it is given; no clip is played.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name_, bool value) { bools[name_] = value; }
        public bool GetBool(string name_) { bool value; return bools.TryGetValue(name_, out value) && value; }
    }

    public class ParticleSystem : Component
    {
        bool playing;
        public bool isPlaying { get { return playing; } }
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        internal Material Copy() { return (Material)MemberwiseClone(); }
    }

    public class Renderer : Component
    {
        public Material[] sharedMaterials = { new Material() };
        Material[] own;

        /// <summary>The renderer's own copies of its materials, made on first use, so others sharing them keep their colour.</summary>
        public Material[] materials
        {
            get
            {
                if (own == null) own = Array.ConvertAll(sharedMaterials, m => m.Copy());
                return own;
            }
        }
        public Material material { get { return materials[0]; } }
    }

    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float focal = Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            return new Vector3(Screen.width / 2f + local.x / local.z * focal, Screen.height / 2f + local.y / local.z * focal, local.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Device input, set by the host from the player's typed lines.</summary>
    public static class Input
    {
        static readonly List<Touch> touches = new List<Touch>();
        public static Vector3 acceleration { get; set; }

        /// <summary>The host plays on a phone: no keyboard or joystick axis moves.</summary>
        public static float GetAxis(string axisName) { return 0f; }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static void SetTouch(Touch touch)
        {
            touches.Clear();
            touches.Add(touch);
        }
        public static void ClearTouches() { touches.Clear(); }

        internal static void Reset()
        {
            touches.Clear();
            acceleration = Vector3.zero;
        }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>Records the label for the host's screen print.</summary>
        public static void Label(Rect position, string text, GUIStyle style) { Engine.Labels.Add(text); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }
}
