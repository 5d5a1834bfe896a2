/*
 * Lets this object's Image take UI raycasts only while its renderer is visible to a camera; Start
 * looks up the Image once.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoTurnOffRaycast : MonoBehaviour
{

	private Image img;

    // Use this for initialization
    void Start()
    {
        img = GetComponent<Image>();
    }

	void OnBecameVisible(){
		if (img != null) {
            img.raycastTarget = true;
		}
	}

    void OnBecameInvisible(){
		if (img != null)
		{
            img.raycastTarget = false;
		}
	}
    

}
