using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Random numbers, plus cached waits and number strings so coroutines and counters that run often
/// do not allocate each time.
/// </summary>
public static class MathUtils
{
    private static System.Random random = new System.Random();
    private static Dictionary<float, WaitForSeconds> waitForSeconds = new Dictionary<float, WaitForSeconds>();
    private static Dictionary<int, string> intStrings = new Dictionary<int, string>();

    /// <summary>
    /// A value from min up to max.
    /// </summary>
    public static float Range(float min, float max)
    {
        return min + (float)random.NextDouble() * (max - min);
    }

    /// <summary>
    /// A value from min up to max, max excluded: Range(0, 3) gives 0, 1 or 2.
    /// </summary>
    public static int Range(int min, int max)
    {
        return random.Next(min, max);
    }

    /// <summary>
    /// One WaitForSeconds per duration, made the first time it is asked for.
    /// </summary>
    public static WaitForSeconds GetWaitForSeconds(float seconds)
    {
        WaitForSeconds wait;
        if (!waitForSeconds.TryGetValue(seconds, out wait))
        {
            wait = new WaitForSeconds(seconds);
            waitForSeconds[seconds] = wait;
        }
        return wait;
    }

    public static string GetIntString(int number)
    {
        string text;
        if (!intStrings.TryGetValue(number, out text))
        {
            text = number.ToString();
            intStrings[number] = text;
        }
        return text;
    }
}
