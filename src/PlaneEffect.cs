/*
 * Pulses the emission alpha of this object's shared material on TDTK's tower constructing and
 * upgrading events; each event calls StartLight, which runs the fade-in, fade-out LightRoutine
 * unless one is already running.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

using TDTK;

public class PlaneEffect : MonoBehaviour 
{
	private Material mat;

	string propertyName = "_EmissionColor";
	Color[] colorValues = new Color[] {new Color(1,1,1,0f), new Color(1,1,1,0.5f)};
	float time = 1f;
	Coroutine _corotine;
	bool doneCoroutine;

	void Start()
	{
		// A shared material, so the glow shows on every renderer using it.
		mat = GetComponent<Renderer>().sharedMaterial;
		mat.SetColor(propertyName,colorValues[0]);
	}

	void OnEnable()
	{
		TDTK.TDTK.onTowerConstructingE += TDTK_onTowerConstructedE;
		TDTK.TDTK.onTowerUpgradingE += TDTK_onTowerConstructedE;
	}

	void OnDisable()
	{
		TDTK.TDTK.onTowerConstructingE -= TDTK_onTowerConstructedE;
		TDTK.TDTK.onTowerUpgradingE -= TDTK_onTowerConstructedE;
		// Disabling stops a running glow before it is done, so the next event may start a new one.
		_corotine = null;
	}

	void TDTK_onTowerConstructedE (UnitTower tower)
	{
		StartLight();
	}

	void StartLight()
	{
		// Events arriving mid-glow are ignored; a new glow starts only when none ran yet or the
		// last finished.
		if(_corotine == null || doneCoroutine)
		{
			_corotine = StartCoroutine(LightRoutine());
		}
	}
	
	IEnumerator LightRoutine()
	{
		doneCoroutine = false;
		float currentTime = time/2f;
		while(currentTime > 0)
		{
			// With time 1 each half lasts 0.5 s; at currentTime 0.25 the blend is 1 - 0.25/0.5 =
			// 0.5, giving alpha 0.25.
			mat.SetColor(propertyName,Color.Lerp(colorValues[0],colorValues[1],1 - (currentTime/(time/2f))));
			currentTime -= Time.deltaTime;
			yield return null;
		}
		yield return null;
		
		currentTime = time/2f;
		while(currentTime > 0)
		{
			mat.SetColor(propertyName,Color.Lerp(colorValues[1],colorValues[0],1 - (currentTime/(time/2f))));
			currentTime -= Time.deltaTime;
			yield return null;
		}
		doneCoroutine = true;
	}
}
