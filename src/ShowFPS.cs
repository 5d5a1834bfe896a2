/*
 * Shows frames per second in a UI Text, recomputed once more than f_UpdateInterval seconds of real
 * time pass, as frames counted divided by elapsed time. Start keeps the object across scene loads
 * and uses a static flag to destroy later copies. Cached integer strings avoid building a new
 * string whenever a value repeats.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShowFPS : MonoBehaviour
{

    private float f_LastInterval;

    private int i_Frames;

    public float f_UpdateInterval = 0.5f;

    private float f_Fps;

    private static bool isInstance = false;

    private int halfScrH;

    private int size;

    private int size2;


    private string format = "00";

    public Text text;

    //For no allocation string
    private static Dictionary<int, string> _intStrings = new Dictionary<int, string>();

    // Use this for initialization
    void Start()
    {
        if (isInstance)
        {
            Destroy(gameObject);
        }
        isInstance = true;

        DontDestroyOnLoad(gameObject);

        f_LastInterval = Time.realtimeSinceStartup;
        i_Frames = 0;
        halfScrH = Screen.height / 2;
        size = Screen.height / 10;
        size2 = size * 2;
    }

    void Update()
    {
        ++i_Frames;

        if (Time.realtimeSinceStartup > f_LastInterval + f_UpdateInterval)
        {
            // Example: 30 frames over 0.52 seconds gives about 57.7, shown as "58".
            f_Fps = i_Frames / (Time.realtimeSinceStartup - f_LastInterval);
            i_Frames = 0;
            f_LastInterval = Time.realtimeSinceStartup;
            text.text = GetIntString(Mathf.RoundToInt(f_Fps));
        }
    }

    /// <summary>
    /// Each distinct integer is converted once and kept in the static dictionary for every later
    /// call.
    /// </summary>
    public static string GetIntString(int number)
    {
        if (!_intStrings.ContainsKey(number))
        {
            _intStrings[number] = number.ToString();
        }
        return _intStrings[number];
    }
}
