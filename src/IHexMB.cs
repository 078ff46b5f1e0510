/*
 * Mirrors the Unity-style members gameObject, transform and activeInHierarchy, and adds Destroy,
 * SetActive and the owning IController.
 */
using UnityEngine;

public interface IHexMB
{
    IController Controller { get; }
    
    GameObject gameObject { get; }
    
    Transform transform { get; }

    bool activeInHierarchy { get; }

    void Destroy();
    
    void SetActive(bool active);
}    
