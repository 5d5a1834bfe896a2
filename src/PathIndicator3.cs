/*
 * Sends an indicator transform along the full route of a PathTD with a linear DOTween path tween,
 * after a delay supplied by PathIndicatorManager. SetMove starts a coroutine that waits, moves the
 * indicator to the spawn point, gathers every waypoint section's positions raised slightly, and
 * tweens over GetTime seconds. On completion it sets isCompletePath and calls the manager's
 * StartInvoke, which only proceeds once every indicator has finished. Sub-path change events
 * refresh the cached section for the current waypoint.
 */
using UnityEngine;
using DG.Tweening;

using System.Collections;
using System.Collections.Generic;
using TDTK;

public class PathIndicator3 : MonoBehaviour
{
    public PathTD path;
    public Transform indicatorT;

    private TrailRenderer trail;
    private float delayBeforeStart;

    private float speed = 10;

    private int subWaypointID = 0;
    private List<Vector3> subPath = new List<Vector3>();

    private int waypointID = 1; //1st available waypoint 

    public bool isCompletePath = true;

    protected void Awake()
    {
        trail = indicatorT.GetComponent<TrailRenderer>();
    }

    protected void Start ()
    {
    }


    /// <summary>
    /// Duration is distance divided by speed, e.g. 50 units at speed 10 gives 5 seconds; the
    /// manager derives delays from this, so it must match the tween length below.
    /// </summary>
    public float GetTime() { return path.GetPathDistance(1) / speed; }
    //The time required before start
    //Set the delay time.
    public void SetTimeDelay(float time) 
    {
        delayBeforeStart = time; 
        Debug.Log("delayBeforeStart: " + delayBeforeStart);
    }
    public void SetMove(float timeDelay) { StartCoroutine(SetMoveRoutine(timeDelay)); }
    IEnumerator SetMoveRoutine(float timeDelay) 
    {
        // Delay is the slowest indicator's time minus this one's, so all tweens end together.
        yield return MathUtils.GetWaitForSeconds(timeDelay); 

        Reset(true); 

        List<Vector3> pathPosList = new List<Vector3>();
        //Get all path position 
        for (int i = 0; i < path.GetPathWPCount(); i++){ pathPosList.AddRange(path.GetWPSectionPath(i)); }
        //Show path on top of platform
        for(int i = 0; i < pathPosList.Count; i++)
        {
            pathPosList[i] = pathPosList[i] + new Vector3(0, 0.1f, 0);
        }

        Vector3[] pathlist = pathPosList.ToArray();

        // Cleared before tweening so StartInvoke returns early until this run completes.
        isCompletePath = false;


        // Full3D lets the indicator follow height changes in the path.
        Tween tween = indicatorT.DOPath(pathlist, GetTime(), PathType.Linear, PathMode.Full3D, 10)
            .OnComplete(() => {isCompletePath = true; PathIndicatorManager.instance.StartInvoke();});
        tween.SetEase(Ease.Linear);

    }


    private void OnEnable (){ SubPath.onPathChangedE += OnSubPathChanged; }
    private void OnDisable(){ SubPath.onPathChangedE -= OnSubPathChanged; }

    private void OnSubPathChanged(SubPath platformSubPath)
    {
        if (platformSubPath.parentPath == path && platformSubPath.wpIDPlatform == waypointID)
        {
            subPath = path.GetWPSectionPath(waypointID);
            // Keeps the index valid when the refreshed section is shorter, e.g. index 7 with 5
            // points becomes 4.
            subWaypointID = Mathf.Min(subWaypointID, subPath.Count - 1);
        }
    }

    void Reset(bool initial=false)
    {
        trail.Clear();

        // Reset(true) always restarts at waypoint 1; later looped resets resume at the loop point
        // and keep the current position.
        if (path.loop && !initial) waypointID = path.GetLoopPoint();
        else                       waypointID = 1;

        subWaypointID = 0; 

        subPath = path.GetWPSectionPath(waypointID);

        if (!path.loop || initial)
        {
            indicatorT.position = path.GetSpawnPoint();
        }
    }

}
