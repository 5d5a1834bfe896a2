/*
 * After a random delay of zero to three seconds, sets the Animator's parameters so the creep
 * starts running.
 */
using UnityEngine;
using DG.Tweening;

public class CreepRun : MonoBehaviour
{

	private Animator ani;
    // Use this for initialization
    void Start()
    {
        ani = GetComponent<Animator>();

		Invoke("Run", Random.value*3);
    }

	void Run(){
		ani.SetBool("Destination", false);
		ani.SetFloat("Speed", 1);
	}

}
