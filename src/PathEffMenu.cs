/*
 * Loops an indicator with a trail along a fixed path built from the local positions of
 * listPointsTrans. Each round waits one second, puts the indicator on the first point and clears
 * the trail. It then tweens through the points linearly over timeCompletePath seconds, and the
 * completion callback starts the next round, so with the default of 10 a cycle takes about 11
 * seconds.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PathEffMenu : MonoBehaviour
{
    public List<Transform> listPointsTrans;
    public Transform indicatorT;
    TrailRenderer trail;
    private Vector3[] pathlist;
    bool isCompletePath = true;

    public float timeCompletePath = 10f;


    protected void Awake()
    {
        trail = indicatorT.GetComponent<TrailRenderer>();
    }
    // Start is called before the first frame update
    void Start()
    {
        List<Vector3> listVer3 = new List<Vector3>();
        for (int i = 0; i < listPointsTrans.Count; i++)
        {
            listVer3.Add(listPointsTrans[i].localPosition);
        }

        pathlist = listVer3.ToArray();

        StartMove();
    }

    void StartMove()
    {
        StartCoroutine(SetMoveRoutine());
    }

    IEnumerator SetMoveRoutine(float timeDelay = 1)
    {
        yield return MathUtils.GetWaitForSeconds(timeDelay);
        isCompletePath = false;
        indicatorT.transform.localPosition = pathlist[0];
        // Clearing after the jump keeps the trail from drawing a streak from the last point back
        // to the first.
        trail.Clear();
        indicatorT.DOLocalPath(pathlist, timeCompletePath, PathType.Linear, PathMode.Full3D, 10).SetEase(Ease.Linear).OnComplete(delegate
        {
            isCompletePath = true;
            StartMove();
        });
    }

}
