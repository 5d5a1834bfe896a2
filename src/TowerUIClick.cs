using UnityEngine;
using AlienDemons.Data;
using DG.Tweening;
using HighlightingSystem;

public class TowerUIClick : MonoBehaviour
{
		public int PrefabID;

	
		public Animator ani;
		public Color thisColor;
		
		/// <summary>
		/// Added at runtime when the prefab lacks one, so highlighter is never null after Awake.
		/// </summary>
		protected Highlighter highlighter;


		protected void Awake(){
			ani = GetComponent<Animator>();


			highlighter = GetComponent<Highlighter>();
			if (highlighter == null) {
				highlighter = this.gameObject.AddComponent<Highlighter>();
			}

		}

    // Use this for initialization
    public void Construct()
	    {
		    HideHightLight();
				// The Animator is enabled only for the animation, and that is what the
				// controller's animation check reads.
				ani.enabled = true;
		    ani.SetTrigger("Construct");
			
			// After one second the highlight comes back and the Animator is switched off again.
			Invoke("DeactiveAnimation", 1f);
	    }

    public void DeConstruct()
    {
	    HideHightLight();
		// The Animator is never switched off after tear-down; the object is destroyed instead, so
		// a pending switch-off from Construct is cancelled.
		CancelInvoke("DeactiveAnimation");
		ani.enabled = true;
	    ani.SetTrigger("Deconstruct");
    }

	private void DeactiveAnimation(){
		ShowHighlight();
		ani.enabled = false;
	}

    
    public void ShowHighlight() {
		

		highlighter.ConstantOn(thisColor, 0.25f);
	}

	public void HideHightLight() {
		highlighter.Off();
	}

}
