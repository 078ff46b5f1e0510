using System.Collections.Generic;

/// <summary>
/// Shuffles a list in place (Fisher-Yates), so a seeded rng gives a repeatable order.
/// </summary>
public static class ListShuffler
{
    public static void Shuffle<T>(List<T> list, System.Random rng)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = rng.Next(i + 1);
            T tmp = list[i];
            list[i] = list[j];
            list[j] = tmp;
        }
    }
}
