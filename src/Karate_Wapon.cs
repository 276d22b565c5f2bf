/*
 * Plays a melee-style attack. It sometimes plays a voice sound, then the weapon slides from the
 * origin 2.5 units along local x over half a second. After that the weapon hides and damage is
 * applied.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Karate_Wapon : FriendsAnimationController
{
    public override void OnAttackStart()
    {
        // A roll of 9 out of 0 to 9 is needed, a one-in-ten chance.
        if (Random.Range(0, 10) > 8)
        {
            SoundManager.inst.PlayHavldarAttackSound();
        }
        StartCoroutine(KarateStickMove());
    }
    IEnumerator KarateStickMove()
    {
        float animationTime = 0.5f;
        float elapsed = 0;
        wapon.localPosition = Vector2.zero;

        wapon.gameObject.SetActive(true);
        while (elapsed < animationTime)
        {
            // perc is taken before elapsed grows, so the last frame sets the weapon slightly short
            // of 2.5 before it hides.
            float perc = elapsed / animationTime;
            wapon.transform.localPosition = Vector2.Lerp(Vector2.zero, new Vector2(2.5f, 0), perc);
            elapsed += Time.deltaTime;
            yield return null;
        }
        wapon.gameObject.SetActive(false);
        OnDamageApply(LS.LSHeros.Karate);
    }
}
