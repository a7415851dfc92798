// Stand-in for Unity's built-in components (Camera, Animator, AudioSource, ParticleSystem, renderers,
// Light, RectTransform) and UnityEngine.AI's NavMeshAgent: they hold the state the game's scripts set
// and read. Nothing is drawn or heard; an agent walks straight to its destination (no nav mesh).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;

        public static Camera main
        {
            get
            {
                foreach (var go in Engine.objects)
                    if (go.tag == "MainCamera" && go.inScene && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }

        /// <summary>The ray from the camera through a screen point (pixels, origin bottom left).</summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float aspect = (float)Screen.width / Screen.height;
            float nx = pos.x / Screen.width * 2f - 1f, ny = pos.y / Screen.height * 2f - 1f;
            Transform t = transform;
            if (orthographic)
                return new Ray(t.position + t.right * (nx * orthographicSize * aspect) + t.up * (ny * orthographicSize), t.forward);
            float h = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            // The ray here starts at the camera's position; Unity's starts on the near clip plane.
            return new Ray(t.position, t.forward + t.right * (nx * h * aspect) + t.up * (ny * h));
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetBool(string name, bool value) => values[name] = value;
        public void SetFloat(string name, float value) => values[name] = value;
        public void SetInteger(string name, int value) => values[name] = value;
        public void SetTrigger(string name) => values[name] = true;
        public bool GetBool(string name) => values.TryGetValue(name, out var v) && v is bool b && b;
        public float GetFloat(string name) => values.TryGetValue(name, out var v) && v is float f ? f : 0f;
        internal override void CopyFrom(Component src) { base.CopyFrom(src); values = new Dictionary<string, object>(((Animator)src).values); }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>Stand-in: how many times Play was called.</summary>
        public int playCount { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop and needs no clip; in Unity it turns false once the clip
        /// finishes.
        /// </summary>
        public void Play() { isPlaying = true; playCount++; }
        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>Stand-in: how many times Play was called.</summary>
        public int playCount { get; private set; }
        public void Play() { isPlaying = true; playCount++; }
        public void Stop() => isPlaying = false;
    }

    public struct ParticleCollisionEvent { }

    public class Material { public Color color = Color.white; }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        internal override void CopyFrom(Component src) => material = new Material { color = ((Renderer)src).material.color };
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position)
        {
            // An index past the end grows the array; Unity needs positionCount raised first and
            // rejects the index otherwise.
            if (index >= positions.Length) Array.Resize(ref positions, index + 1);
            positions[index] = position;
        }
    }

    public class Light : Behaviour { }

    public class RectTransform : Component { public Vector2 sizeDelta; }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool autoBraking = true;
        public int avoidancePriority = 50;
        bool isStopped;
        public Vector3 velocity { get; private set; }
        bool hasPath;
        Vector3 dest;

        public Vector3 destination { get => Active("GetDestination") && hasPath ? dest : transform.position; set => SetDestination(value); }
        public float remainingDistance => Active("GetRemainingDistance") && hasPath ? Vector3.Distance(transform.position, dest) : 0f;

        public bool SetDestination(Vector3 target)
        {
            if (!Active("SetDestination")) return false;
            dest = target; hasPath = true;
            return true;
        }
        public void Stop() { if (Active("Stop")) isStopped = true; }
        public void Resume() { if (Active("Resume")) isStopped = false; }

        // As in Unity, a disabled agent refuses path calls with an error.
        bool Active(string call)
        {
            if (!Engine.IsLive(this)) Debug.LogError("\"" + call + "\" can only be called on an active agent");
            return Engine.IsLive(this);
        }

        internal static void MoveAll(float dt)
        {
            foreach (var go in Engine.objects.ToArray())
                foreach (var c in go.components.ToArray())
                    if (c is NavMeshAgent a) a.Move(dt);
        }

        // Straight toward the destination at speed, facing the way it walks.
        void Move(float dt)
        {
            velocity = Vector3.zero;
            // The agent moves at full speed from the first frame and passes straight through any
            // geometry. Acceleration, autoBraking and avoidancePriority play no part here, unlike
            // in Unity.
            if (!Engine.IsLive(this) || !hasPath || isStopped || speed <= 0 || dt <= 0) return;
            Vector3 to = dest - transform.position;
            to.y = 0;
            float step = Math.Min(speed * dt, to.magnitude);
            if (step <= 1e-5f) return;
            velocity = to.normalized * speed;
            transform.position += to.normalized * step;
            transform.rotation = Quaternion.LookRotation(to);
        }

        internal override void CopyFrom(Component src)
        {
            base.CopyFrom(src);
            var a = (NavMeshAgent)src;
            hasPath = a.hasPath; dest = a.dest;
        }
    }

    public class NavMeshObstacle : Behaviour { }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour { public Color color = Color.white; }
    public class Text : Graphic { public string text = ""; }
    public class Image : Graphic { }
    /// <summary>
    /// value is never clamped here; Unity's Slider keeps it between minValue and maxValue.
    /// </summary>
    public class Slider : Behaviour { public float value; }
}
