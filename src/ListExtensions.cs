using System.Collections.Generic;

public static class ListExtensions
{
    /// <summary>
    /// Puts the list in a random order in place (Fisher-Yates): every order is equally likely.
    /// </summary>
    public static void Shuffle<T>(this List<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = MathUtils.Range(0, i + 1);
            T temp = list[i];
            list[i] = list[j];
            list[j] = temp;
        }
    }
}
