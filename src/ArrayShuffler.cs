/// <summary>
/// Shuffles an array in place (Fisher-Yates) with the engine's random numbers.
/// </summary>
public static class ArrayShuffler
{
    public static void Shuffle<T>(T[] array)
    {
        for (int i = array.Length - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            T tmp = array[i];
            array[i] = array[j];
            array[j] = tmp;
        }
    }
}
