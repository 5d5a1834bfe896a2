/*
 * Bobs this object on local Y between the height captured in Awake and distance above it, half a
 * second per leg, looping forever.
 */
using UnityEngine;
using DG.Tweening;

public class MoveLoop : MonoBehaviour
{
    public float distance = 30f;
    public float current;
    private Tweener tween;
    private bool isTweening;

    protected void Awake()
    {
        current = transform.localPosition.y;
    }

    private void Start()
    {

    }

    protected void OnEnable()
    {
        // This guard stops a re-enable from starting a second tween, and the flag is never reset.
        if (isTweening) return;
        tween = transform.DOLocalMoveY(current + distance, 0.5f).SetLoops(-1, LoopType.Yoyo);
        isTweening = true;
    }

    protected void OnDisable()
    {
    }
}
