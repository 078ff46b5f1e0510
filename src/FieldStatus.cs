/// <summary>
/// Three field states, Empty, Friendly and Enemy, backed by int values 0 to 2.
/// </summary>
public enum FieldStatus : int
{
    Empty,
    Friendly,
    Enemy
}
