using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Looks a component up once, on this object or below it, and keeps it for later calls.
/// </summary>
public class ComponentCache : MonoBehaviour
{
    private readonly Dictionary<Type, Component> cache = new Dictionary<Type, Component>();

    public T Get<T>() where T : Component
    {
        // A cached component that was destroyed compares equal to null and is looked up again.
        if (cache.TryGetValue(typeof(T), out Component cached) && cached != null)
            return (T)cached;

        T found = GetComponent<T>();
        if (found == null)
            found = GetComponentInChildren<T>();

        cache[typeof(T)] = found;
        return found;
    }
}
