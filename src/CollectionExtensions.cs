using System;
using System.Collections.Generic;

/// <summary>
/// Small helpers on collections and actions.
/// </summary>
public static class CollectionExtensions
{
    /// <summary>
    /// Picks one element. Without an rng the engine's random numbers are used. An empty source
    /// throws.
    /// </summary>
    public static T RandomElement<T>(this IList<T> source, System.Random rng = null)
    {
        if (source.Count == 0)
            throw new InvalidOperationException("RandomElement of an empty collection");

        int index = rng != null ? rng.Next(source.Count) : UnityEngine.Random.Range(0, source.Count);
        return source[index];
    }

    /// <summary>
    /// A shuffled copy; the source keeps its order.
    /// </summary>
    public static List<T> ShuffleToNew<T>(this List<T> source, System.Random rng)
    {
        var copy = new List<T>(source);
        ListShuffler.Shuffle(copy, rng);
        return copy;
    }

    public static void Call<T>(this Action<T> action, T arg)
    {
        action?.Invoke(arg);
    }

    public static void Call<T1, T2, T3>(this Action<T1, T2, T3> action, T1 arg1, T2 arg2, T3 arg3)
    {
        action?.Invoke(arg1, arg2, arg3);
    }
}
