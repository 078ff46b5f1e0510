using UnityEngine;

/// <summary>
/// A connectable terrain sprite and the z rotation that lines its joins up with the neighbours.
/// </summary>
public class EdgeSprite
{
    public Sprite sprite;
    public float zRot;

    public EdgeSprite(Sprite sprite, float zRot)
    {
        this.sprite = sprite;
        this.zRot = zRot;
    }
}
