/*
 * Swaps two menu panels with half-second DOTween animations. MapButtonClick grows the second panel
 * from zero scale while the first grows to double size and fades out. BackButton runs the same
 * animation in reverse and shrinks the second panel away. Each panel is activated before its
 * tweens start.
 */
using UnityEngine;
using DG.Tweening;

public class Menu2Controller : MonoBehaviour
{
    private void Start()
    {

    }

    public ScrollSnap ScrollSnapControl;
    public GameObject PanelMenu1, PanelMenu2;

    public void MapButtonClick()
    {
        Debug.Log("Map Button Click");
        PanelMenu2.SetActive(true);
        PanelMenu2.transform.localScale = Vector3.zero;
        PanelMenu2.transform.DOScale(Vector3.one, 0.5f);      

        PanelMenu1.SetActive(true);
        PanelMenu1.transform.localScale = Vector3.one;
        PanelMenu1.transform.DOScale(2 * Vector3.one, 0.5f);
        // PanelMenu1 needs a CanvasGroup, and it is deactivated only after the fade completes.
        PanelMenu1.GetComponent<CanvasGroup>().DOFade(0, 0.5f).OnComplete(() => {
            PanelMenu1.SetActive(false);
        });
    }

    public void BackButton()
    {
        PanelMenu1.SetActive(true);
        PanelMenu1.transform.localScale = 2 * Vector3.one;
        PanelMenu1.transform.DOScale(Vector3.one, 0.5f);
        PanelMenu1.GetComponent<CanvasGroup>().DOFade(1, 0.5f).OnComplete(() => {
            
        });

        PanelMenu2.SetActive(true);
        PanelMenu2.transform.localScale = Vector3.one;
        // PanelMenu2 is deactivated once its shrink finishes.
        PanelMenu2.transform.DOScale(Vector3.zero, 0.5f).OnComplete(()=> {
            PanelMenu2.SetActive(false);
        });

    }
}
