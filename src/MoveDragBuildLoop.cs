/*
 * Moves this object diagonally back and forth forever in local space, with each leg taking time
 * seconds. The path runs from the position Awake recorded to 260 units left and 200 up, so a start
 * at (0,0) swings between there and (-260,200).
 */
using UnityEngine;
using DG.Tweening;

public class MoveDragBuildLoop : MonoBehaviour
{
    private float distanceX = -260f;
    private float distanceY = 200f;
    public float time = 1f;
    private float currentY;
    private float currentX;
    private Tweener tweenX;
    private Tweener tweenY;
    private bool isTweening;

    protected void Awake()
    {
        currentX = transform.localPosition.x;
        currentY = transform.localPosition.y;
    }

    private void Start()
    {

    }

    protected void OnEnable()
    {
        // Nothing clears this flag and OnDisable does not kill the tweens, so re-enabling never
        // stacks a second pair.
        if (isTweening) return;
        transform.DOLocalMoveX(currentX + distanceX, time).SetLoops(-1, LoopType.Yoyo);
        transform.DOLocalMoveY(currentY + distanceY, time).SetLoops(-1, LoopType.Yoyo);
        isTweening = true;
    }

    protected void OnDisable()
    {
    }
}
