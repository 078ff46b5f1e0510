/// <summary>
/// Races from None (0) through Neutral (5), with the four that have powers sitting in between.
/// </summary>
public enum Race : int
{
    None, Svarog, Devana, Nyja, Veles, Neutral
}
