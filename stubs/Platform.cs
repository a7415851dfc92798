// Stand-in for Unity's platform services (UnityEngine.Input, Touch, Screen, SystemInfo, PlayerPrefs,
// Gizmos, attributes, UnityEngine.SceneManagement, UnityEngine.EventSystems): the host sets what the
// device would report before a frame, and reads back what the game asked for.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static Touch[] touches = new Touch[0];
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;

        /// <summary>Stand-in: the touches the device reports from now on.</summary>
        public static void SetTouches(params Touch[] t) => touches = t;
        /// <summary>Stand-in: an axis value the device reports from now on.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        internal static void Clear() { touches = new Touch[0]; axes.Clear(); mousePosition = Vector3.zero; }
    }

    public static class Screen { public static int width = 1280, height = 720; }

    public static class SystemInfo { public static string deviceModel = "PC"; }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        internal static void Clear() => ints.Clear();
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Stand-in: the build index last asked for, or -1.</summary>
        public static int lastLoaded = -1;
        public static void LoadScene(int sceneBuildIndex) => lastLoaded = sceneBuildIndex;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();
        /// <summary>Stand-in: whether the host has the pointer over UI.</summary>
        public bool pointerOverUI;
        public bool IsPointerOverGameObject() => pointerOverUI;
    }
}
