using UnityEngine;

public class PathIndicatorManager : MonoBehaviour
{

    public PathIndicator3[] indicators;

    public static PathIndicatorManager instance;

    bool isInvoke = false;

    protected void Awake()
    {
        instance = this;
    }
  
    // Use this for initialization
    void Start()
    {
        // Only markers that exist at Start are included; markers created later are never
        // synchronised.
        indicators = FindObjectsOfType<PathIndicator3>();

        StartInvoke();
    }

    public void StartInvoke()
    {
        for (int i = 0; i < indicators.Length; i++)
        {
            // Returns while any marker is still moving, so only the last one to finish schedules
            // the next round.
            if (indicators[i].isCompletePath == false) return;
        }

        //Calculate the time delay so all indicators end together with the slowest one.
        Invoke("CalculateDelayTime", 1);
    }

    void CalculateDelayTime()
    {
        //Get the biggest time
        float maxTime = 0;
        for (int i = 0; i < indicators.Length; i++)
        {
            if (indicators[i].GetTime() > maxTime) maxTime = indicators[i].GetTime();
        }
        for (int i = 0; i < indicators.Length; i++)
        {
            // Delays start so all markers end with the slowest. Times of 5 and 8 seconds give
            // delays of 3 and 0, and both finish at 8 seconds.
            indicators[i].SetMove(maxTime - indicators[i].GetTime());
        }
    }
}
