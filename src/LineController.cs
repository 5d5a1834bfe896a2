/*
 * Draws a LineRenderer through the StarPoints and repeatedly sends a TrailRenderer along that
 * line. DrawLine writes the line's vertices, and _SetMoveRoutine later reads those same vertices
 * back as the tween path. Each run waits, resets the trail onto the first vertex, then moves it
 * over timeRun seconds. While the trail is moving, isCompletePath is false.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.UI;

public class LineController : MonoBehaviour
{
    private LineRenderer lineRen;
    public Transform[] StarPoints;
    public TrailRenderer trail;
    private Coroutine routine;
    private float timeRun = 3.0f;
    public bool isCompletePath = true;

    void Start()
    {
        lineRen = GetComponent<LineRenderer>();
    }

    protected void OnEnable()
    {
    }

    void DrawLine()
    {
        Vector3[] positions = new Vector3[StarPoints.Length];
        for (int i = 0; i < StarPoints.Length; i++)
        {
            Debug.Log(i);
            // Converts each star's local origin to world space, then forces z to 1 so every vertex
            // lies in the same plane.
            positions[i] = StarPoints[i].GetComponent<RectTransform>().TransformPoint(Vector3.zero);
            positions[i].z = 1f;
        }
        lineRen.numPositions = positions.Length;
        lineRen.SetPositions(positions);
    }

    private void SetMoveEffect()
    {
        if (routine != null)
        {
            StopCoroutine(routine);
            routine = null;
        }

        // Any running cycle is stopped first, so only one wait-and-move routine exists at a time.
        routine = StartCoroutine(_SetMoveRoutine(2.0f));
    }

    IEnumerator _SetMoveRoutine(float timeDelay)
    {
        yield return MathUtils.GetWaitForSeconds(timeDelay);
        Reset(true);

        List<Vector3> list = new List<Vector3>();
        for (int i = 0; i < this.lineRen.numPositions; i++)
        {
            list.Add(lineRen.GetPosition(i));
        }
        Vector3[] pathlist = list.ToArray();
        isCompletePath = false;
        // On completion the flag is restored and SetMoveEffect starts a new cycle, with its 2
        // second pause, but only while the object is active.
        var tween = trail.transform.DOPath(pathlist, timeRun, PathType.Linear, PathMode.Full3D, 10).OnComplete(() => {
            isCompletePath = true;
            if (this.gameObject.activeSelf)
            {
                this.SetMoveEffect();
            }
        });
        tween.SetEase(Ease.Linear);
    }

    void Reset(bool initial = false)
    {
        // The trail is cleared before it is moved, so no streak is drawn from where the last run
        // ended.
        trail.Clear();
        trail.transform.position = lineRen.GetPosition(0);
    }
}
