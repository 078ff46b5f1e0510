using UnityEngine;

/// <summary>
/// Destroys objects from code that is not a MonoBehaviour.
/// </summary>
public static class Destroyer
{
    public static void Destroy(GameObject gameObject)
    {
        if (gameObject != null)
            Object.Destroy(gameObject);
    }
}
