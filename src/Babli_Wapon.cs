/*
 * Plays one hero's lobbed attack. The weapon is reset to the origin and given a physics impulse up
 * and to the left, while its rotation blends from initRot to targetRot. When it falls to the
 * ground line it hides, damage is applied, physics is frozen again and the blast shows for one
 * second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Babli_Wapon : FriendsAnimationController
{
    [SerializeField]
    private GameObject blast;
    [SerializeField]
    private Rigidbody2D rb;

    float animationTime = 2f;
    float elapsed;
    float perc;

    [SerializeField]
    Vector3 initRot, targetRot;
    [SerializeField]
    float d = 0.2f;

    public override void OnAttackStart()
    {
        // Only a roll of 9 out of 0 to 9 plays the sound, a one-in-ten chance.
        if (Random.Range(0, 10) > 8)
        {
            SoundManager.inst.PlayBabliAttackSound();
        }
        StartCoroutine(BabliWaponMove());
    }
    IEnumerator BabliWaponMove()
    {

        elapsed = 0;
        wapon.localPosition = Vector2.zero;
        wapon.gameObject.SetActive(true);

        // Clearing the velocity first keeps motion left over from an earlier throw from adding to
        // this impulse.
        rb.velocity = Vector2.zero;
        rb.isKinematic = false;
        rb.AddForce(new Vector2(-3.2f, 1.5f), ForceMode2D.Impulse);
        while (true)
        {

            elapsed += Time.deltaTime;

            // Lerp clamps its fraction, so with d = 0.2 the weapon reaches targetRot after 0.2
            // seconds and then stays there.
            wapon.transform.eulerAngles = Vector3.Lerp(initRot, targetRot, elapsed / d);

            // This is the loop's only exit, so the throw must fall below local y -2.1 for damage
            // to happen.
            if (wapon.localPosition.y <= -2.1f)
            {
                wapon.gameObject.SetActive(false);
                OnDamageApply(LS.LSHeros.Babli);

                // Making the body kinematic again stops gravity, so the next throw starts from
                // rest.
                rb.isKinematic = true;
                break;
            }
            else
            {
                yield return null;
            }
        }
        blast.SetActive(true);
        yield return new WaitForSeconds(1f);
        blast.SetActive(false);

    }
}
