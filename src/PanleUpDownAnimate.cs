/*
 * Toggles a panel with iTween each time Up is called. The up move enables the canvas and tweens
 * obj to the target y. The down move tweens this component's own GameObject to the start y, and
 * its completion handler applies the rest. isTap records which way the next call goes.
 */
using UnityEngine;

public class PanleUpDownAnimate : MonoBehaviour
{
    [SerializeField]
    private float start, target;

    [SerializeField]
    private Canvas _canvas;

    [SerializeField]
    private GameObject canvasGroup;


    [SerializeField]
    private GameObject obj;

    private bool isTap;

    private void Start() 
    {	
    }

	public void Up() 
    {
        // isTap starts false, so the first call moves up, the second moves down, and so on.
        isTap = !isTap;
        if (isTap)
        {
            _canvas.enabled = true;
            // isTap is true here and is passed through to OnMovedUp.
            iTween.MoveTo(obj, iTween.Hash(
                "y", target, "time", 0.5f,"easetype",iTween.EaseType.easeInOutExpo,"oncomplete", "OnMovedUp",
                "oncompleteparams",isTap, "onCompleteTarget", gameObject
                )
            );
        }
        else
        {
            // isTap is false here, so OnMovedDown disables the canvas and fades canvasGroup to
            // alpha 1.
            iTween.MoveTo(gameObject, iTween.Hash(
            "y", start, "time", 0.5f,"easetype",iTween.EaseType.easeInOutExpo, "oncomplete", "OnMovedDown",
            "oncompleteparams", isTap)
            );
        }
	}

    void OnMovedUp(bool val)
    {
        print("Scale callback");
    }
    
    void OnMovedDown(bool val)
    {
        print("jkhkdsfhkadsh");
        _canvas.enabled = val;
        // The ternary turns val into the alpha: true would give 0 and false gives 1.
        iTween.FadeTo(canvasGroup,iTween.Hash("alpha",(val == true) ? 0 : 1,"time",1));
    }
}
