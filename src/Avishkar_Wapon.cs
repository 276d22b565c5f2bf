/*
 * Plays one hero's thrown attack. On attack start it sometimes plays a voice sound, then a
 * coroutine slides the weapon from the local origin to the blast object's position over one
 * second. It then applies damage, hides the weapon and shows the blast for 1.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Avishkar_Wapon : FriendsAnimationController
{
    [SerializeField]
    private GameObject blast;

    public override void OnAttackStart()
    {
        // Integer Random.Range excludes the upper bound, so it returns 0 to 9 and only 9 passes,
        // giving a one-in-ten chance.
        if (Random.Range(0, 10) > 8)
        {
            SoundManager.inst.PlayAvishkarAttackSound();
        }
        StartCoroutine(AvishkarWaponMove());
    }
    IEnumerator AvishkarWaponMove()
    {
        float animationTime = 1f;
        float elapsed = 0;
        wapon.localPosition = Vector2.zero;
        wapon.gameObject.SetActive(true);
        while (elapsed < animationTime)
        {
            float perc = elapsed / animationTime;
            wapon.transform.localPosition= Vector2.Lerp(Vector2.zero, blast.transform.localPosition, perc);
            elapsed += Time.deltaTime;
            yield return null;
        }
        OnDamageApply(LS.LSHeros.Avishkar);
        wapon.gameObject.SetActive(false);
        blast.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        blast.SetActive(false);
    }
}
