// Stand-in for 2DxFX's _2dxFX_BurningFX sprite effect: holds its Colors strength.
using UnityEngine;

public class _2dxFX_BurningFX : MonoBehaviour
{
	public float Colors;
}
