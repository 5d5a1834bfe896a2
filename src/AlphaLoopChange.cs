/*
 * Pulses the alpha of the UI Graphic on this object. On enable it makes the Graphic transparent
 * and starts a looping yoyo fade to full alpha, eased by animCurve. On disable it kills every
 * tween on that Graphic.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AlphaLoopChange : MonoBehaviour
{
    public AnimationCurve animCurve;

    public float duration = 1f;
    private Graphic graphic;

    private Graphic GetGraphic()
    {
        if (graphic == null) graphic = GetComponent<Graphic>();
        return graphic;
    }

    private void OnEnable()
    {
        Graphic targetGraphic = GetGraphic();
        if (targetGraphic != null)
        {
            // Starting from zero means each enable restarts the pulse from transparent, not from
            // wherever the last fade stopped.
            targetGraphic.color = new Color(targetGraphic.color.r, targetGraphic.color.g, targetGraphic.color.b, 0);

            targetGraphic.DOFade(1f, duration).SetEase(animCurve).SetLoops(-1, LoopType.Yoyo);
        }
    }

    private void OnDisable()
    {
        Graphic targetGraphic = GetGraphic();
        if (targetGraphic != null)
        {
            targetGraphic.DOKill();
        }
    }
}
