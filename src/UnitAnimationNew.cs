/*
 * Plays a unit's legacy Animation clips. Start registers this with the Unit on the same object and
 * starts the move clip if one is set, and OnEnable restarts it. PlayDestroyed and PlayDestination
 * play once and return the clip length, or 0 when unset.
 */
using UnityEngine;
using TDTK;

public class UnitAnimationNew : MonoBehaviour {

	[HeaderAttribute("Commons")]
	public AnimationClip				clipIdle;
	public AnimationClip				clipHit;
	public AnimationClip				clipDestroyed;
	public AnimationClip				clipAttack;
	public float						attackDelay = 0;

	[HeaderAttribute("For Creeps")]
	public AnimationClip				clipMove;
	public AnimationClip				clipSpawn;
	public AnimationClip				clipDestination;

	[HeaderAttribute("For Towers")]
	public AnimationClip				clipConstruct;
	public AnimationClip				clipDeconstruct;

	private Animation thisAni;

	void Start(){
		thisAni = this.GetComponent<Animation>();

		this.gameObject.GetComponent<Unit>().SetUnitAnimation2(this);

		// Towers have no move clip.
		if(clipMove!=null) thisAni.Play(clipMove.name);
	}

	public void PlayMove(float speed){
		// Needs Start to have run and clipMove to be set.
		thisAni[clipMove.name].speed = speed;
	}

	public float PlayDestroyed(){
		if(clipDestroyed!=null){
			clipDestroyed.wrapMode = WrapMode.Once;
			thisAni.Play(clipDestroyed.name);
		}
		return (clipDestroyed!=null) ? clipDestroyed.length : 0;
	}

	public float PlayDestination(){
		if(clipDestination!=null){
			clipDestination.wrapMode = WrapMode.Once;
			thisAni.Play(clipDestination.name);
		}
		return (clipDestination!=null) ? clipDestination.length : 0;
	}

	void OnEnable(){
		// On the first enable, OnEnable runs before Start, so thisAni is still null and Start
		// plays the clip instead.
		if(thisAni==null || clipMove==null) return;
		thisAni.Play(clipMove.name);
	}
}
