/*
 * Tints a material toward TargetColor each frame using a shared normalized time, and fades the
 * material's strength value between 0 and maxColorStrength when the hologram is shown or hidden.
 * ShowHolo and HideHolo both cancel any running fade and start a new one. That coroutine waits,
 * ramps the strength linearly over the given time, then snaps it to the end value and leaves the
 * object active or inactive. Awake caches the shader property IDs that Update and the coroutine
 * write to.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class HoloController : MonoBehaviour {
    int colorID;
    int strengthID;

    public Material Material;
    public Color TargetColor;
    Coroutine _coroutine;

    public float maxColorStrength = 2;
	// Use this for initialization
    protected void Awake()
    {
        // Looking up the IDs once lets the per-frame SetColor and SetFloat calls skip string
        // lookups.
        colorID = Shader.PropertyToID(@"_Color");
        strengthID = Shader.PropertyToID(@"_Strength");
    }

	// Update is called once per frame
	void Update () {
        var blend = nightowl.HoloShaderPack.CodeExampleHelper.NormalizedTime;
        // Linear mix from white to TargetColor: a blend of 0 gives white, 1 gives TargetColor, and
        // 0.5 gives the halfway colour.
        Material.SetColor(colorID, blend * TargetColor + (1 - blend) * Color.white);
    }

    public void ShowHolo(float delay, float time)
    {
        gameObject.SetActive(true);
        // Stopping the previous fade keeps two coroutines from writing _Strength at the same time.
        if(_coroutine != null)
        {
            StopCoroutine(_coroutine);
            _coroutine = null;
        }
        _coroutine = StartCoroutine(StrengthColorCoroutine(delay, time, 0, maxColorStrength, true));
    }
    public void HideHolo(float delay, float time)
    {
        // The object is activated even when hiding, because Unity cannot start a coroutine on an
        // inactive GameObject; the coroutine deactivates it at the end.
        gameObject.SetActive(true);

        if (_coroutine != null)
        {
            StopCoroutine(_coroutine);
            _coroutine = null;
        }
        _coroutine = StartCoroutine(StrengthColorCoroutine(delay, time, maxColorStrength, 0, false));
    }

    IEnumerator StrengthColorCoroutine(float delay, float time, float start, float end,bool isActive)
    {
        yield return new WaitForSeconds(delay);
        float timeLeft = time;
        float changingAmount = end - start;

        var newStrength = start;
        Material.SetFloat(strengthID, start);
        // If time is 0 or less, the loop is skipped, so the strength jumps to the end value one
        // frame after the delay and the division below never runs.
        while (timeLeft > 0)
        {
            timeLeft -= Time.deltaTime;
            // Each frame adds its share of the total change; for example, with time 2, start 0 and
            // end 2, a 0.1 s frame adds 0.1.
            newStrength += Time.deltaTime * changingAmount / time;
            Material.SetFloat(strengthID, newStrength);
            yield return null;
        }
        yield return null;
        // Summed frame steps can overshoot or fall short of the target, so the exact end value is
        // written last.
        Material.SetFloat(strengthID, end);
        if(!isActive)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }
    }
}
