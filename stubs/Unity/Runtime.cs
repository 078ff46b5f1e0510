// Stands in for the engine's static services (Time, Application, Input, Screen, Resources, RectTransformUtility) and its script attributes.
using System;

namespace UnityEngine
{
    /// <summary>Simulated time advanced by Engine.Step.</summary>
    public static class Time
    {
        public static float time => (float)Engine.time;
        public static float deltaTime => Engine.FrameTime * timeScale;
        public static float unscaledTime => (float)Engine.unscaledTime;
        public static float timeScale { get; set; } = 1;
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static bool isEditor => false;
    }

    /// <summary>No mouse and no touches: taps reach the scripts through the event-system handlers.</summary>
    public static class Input
    {
        public static Vector3 mousePosition => Vector3.zero;
        public static int touchCount => 0;

        public static Touch GetTouch(int index) => throw new ArgumentException("Index out of bounds.");
    }

    public struct Touch
    {
        public Vector2 position { get; }
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Resources
    {
        /// <summary>A registered asset (or that component of a registered GameObject), else a ScriptableObject/TextAsset file under Engine.ResourcesFolder.</summary>
        public static T Load<T>(string path) where T : Object => (T)Engine.LoadResource(path, typeof(T));

        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };
    }

    public static class RectTransformUtility
    {
        /// <summary>The screen point itself, at the rectangle's depth (no projection).</summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            return true;
        }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class SpaceAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class SelectionBaseAttribute : Attribute { }

    /// <summary>Stand-in only: the JSON member name of a serialized field (Vector2Int writes "x", not "m_X").</summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal sealed class SerializedNameAttribute : Attribute
    {
        public readonly string Name;

        public SerializedNameAttribute(string name) => Name = name;
    }
}
