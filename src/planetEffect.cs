/*
 * Tweens planetFX.Colors toward 1.5 over two seconds, then back, repeating forever.
 */
using UnityEngine;
using DG.Tweening;

public class planetEffect : MonoBehaviour {

	public _2dxFX_BurningFX planetFX;

	// Use this for initialization
	void Start () {
		DOTween.To(()=> planetFX.Colors, x=> planetFX.Colors = x, 1.5f, 2).SetLoops(-1, LoopType.Yoyo);

	}
	
}
