/*
 * Loops the alpha of this object's MeshRenderer material up to one and back with a yoyo DOTween
 * eased by animCurve. The tween is stored so that OnDisable can kill it. Alpha is not reset first.
 */
using UnityEngine;
using DG.Tweening;

public class AlphaMaterialLoopChange : MonoBehaviour
{
    public AnimationCurve animCurve;

    public float duration = 1f;
    private Material material;
    private Tween curTween;

    private Material GetMaterial()
    {
        // Renderer.material gives this renderer its own material instance, which is cached after
        // the first call.
        if (material == null) material = GetComponent<MeshRenderer>().material;
        return material;
    }

    private void OnEnable()
    {
        Material targetMaterial = GetMaterial();
        if (targetMaterial != null)
        {
            curTween = targetMaterial.DOFade(1f, duration).SetEase(animCurve).SetLoops(-1, LoopType.Yoyo);
        }
    }

    private void OnDisable()
    {
        if (curTween != null) curTween.Kill();
    }
}
