/*
 * Plays a repeating weapon-then-blast animation. Start waits for the interval, launches one move,
 * and loops without end. Each move slides the weapon from its local origin to the blast's local
 * position over two seconds, hides it, then shows the blast for 1.5 seconds. Start does not wait
 * for a move to finish, so an interval under 3.5 seconds lets runs overlap.
 */
using System.Collections;
using UnityEngine;

public class AvishkarAnimation : MonoBehaviour
{
    [SerializeField]
    private float interval;

    [SerializeField]
    private Transform wapon;

    [SerializeField]
    private GameObject blast;

    IEnumerator Start() 
    {
    	while (true)
        {
            yield return new WaitForSeconds(interval);
            StartCoroutine("AvishkarWaponMove");
        }
    }

    IEnumerator AvishkarWaponMove()
    {
        float animationTime = 2f;
        float elapsed = 0;   

        wapon.localPosition = Vector2.zero;
        wapon.gameObject.SetActive(true);
 
        while (elapsed < animationTime)
        {
            // At elapsed 0.5 this gives 0.25, a quarter of the way to the blast.
            float normalizedValue = elapsed / animationTime; // we normalize our time 
         	
            wapon.transform.localPosition = Vector2.Lerp(Vector2.zero,blast.transform.localPosition,normalizedValue);
            elapsed += Time.deltaTime;

            yield return null; 
        }

        // The loop exits before the fraction reaches 1, so the weapon's last drawn position is
        // just short of the blast.
        blast.SetActive(true);
        wapon.gameObject.SetActive(false);
        yield return new WaitForSeconds(1.5f);
        blast.SetActive(false);
    }
}
