using System;

/// <summary>
/// The Resources path of the prefab that carries the marked component.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = true)]
public class PrefabAttribute : Attribute
{
    public string Path { get; }

    public PrefabAttribute(string path)
    {
        Path = path;
    }

    /// <summary>
    /// Throws when T has no [Prefab], since there is then nothing to load.
    /// </summary>
    public static string PrefabPath<T>()
    {
        var attribute = (PrefabAttribute)GetCustomAttribute(typeof(T), typeof(PrefabAttribute), true);
        if (attribute == null)
            throw new InvalidOperationException(typeof(T).Name + " has no [Prefab] path");

        return attribute.Path;
    }
}
