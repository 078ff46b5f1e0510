/// <summary>
/// Terrain kinds a map field can take, from Grass (0) to Snow (6).
/// </summary>
public enum FieldType : int 
{
    Grass, Water, Mountain, Town, Capital, Forest, Snow
}
