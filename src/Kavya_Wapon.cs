/*
 * Throws this hero's weapon with a physics impulse up and to the left. A coroutine waits each
 * frame until the weapon drops to local y -3, then hides it, applies damage and freezes its
 * physics.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Kavya_Wapon : FriendsAnimationController
{
    [SerializeField]
    private Rigidbody2D rb;

    public override void OnAttackStart()
    {

        // Only a roll of 9 passes, so the sound plays on about one attack in ten.
        if (Random.Range(0, 10) > 8)
        {
            SoundManager.inst.PlayKavyaAttackSound();
        }

        StartCoroutine(KavyaWaponMove());
    }
    IEnumerator KavyaWaponMove()
    {
        wapon.localPosition = Vector2.zero;
        wapon.gameObject.SetActive(true);
        // Clearing the velocity first keeps motion left over from an earlier throw from adding to
        // this impulse.
        rb.velocity = Vector2.zero;
        rb.isKinematic = false;
        rb.AddForce(new Vector2(-3f, 1.5f), ForceMode2D.Impulse);

        while (true)
        {
            // The loop ends only when the weapon falls below local y -3, so damage depends on that
            // height being reached.
            if (wapon.localPosition.y <= -3)
            {
                wapon.gameObject.SetActive(false);
                OnDamageApply(LS.LSHeros.Kavya);
                // Making the body kinematic again stops gravity until the next throw.
                rb.isKinematic = true;
                yield break;
            }
            else
            {
                yield return null;
            }

        }
}


}
