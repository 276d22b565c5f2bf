/*
 * Loops an idle attention animation on its own object with iTween. Each pass takes 12.5 s of
 * waits: it punches upward, grows to 1.2, shakes about z, then shrinks back. Because Start is a
 * coroutine, the loop runs until the object is deactivated or destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DailyBonusAnimate : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {
        while (true)
        {
            yield return new WaitForSeconds(4f);
            iTween.PunchPosition(this.gameObject,new Vector3(0,.1f,0),2f);
            yield return new WaitForSeconds(3.5f);
            iTween.ScaleTo(this.gameObject, new Vector3(1.2f, 1.2f, 1f), 1.5f);
            yield return new WaitForSeconds(1.5f);
            iTween.ShakeRotation(this.gameObject,new Vector3(0f,0f,5f),1.5f);
            yield return new WaitForSeconds(1.5f);
            iTween.ScaleTo(this.gameObject,new Vector3(1f,1f,1f),1.5f);
            yield return new WaitForSeconds(2f);
        }
        
    }
	
}
