/*
 * Plays one hero's lobbed attack to the right. The weapon is reset, made non-kinematic and given
 * an impulse while its rotation blends from initRot to targetRot. When it drops to local y -1.5 it
 * hides, damage is applied, physics is frozen again and the blast shows for one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Lattu_Wapon : FriendsAnimationController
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
    [SerializeField]
    Vector2 velo;
    public override void OnAttackStart()
    {
        // Integer Random.Range excludes 10, so only 9 passes, a one-in-ten chance.
        if (Random.Range(0, 10) > 8)
        {
            SoundManager.inst.PlayLattuAttackSound();
        }
        StartCoroutine(LattuWaponMove());
    }

    IEnumerator LattuWaponMove()
    {
        // Resetting elapsed restarts the rotation blend from initRot on every throw.
        elapsed = 0;
        wapon.localPosition = Vector2.zero;
        wapon.gameObject.SetActive(true);



        // Zeroing the velocity first keeps this impulse from adding to any motion left over from
        // the last throw.
        rb.velocity = Vector2.zero;
        rb.isKinematic = false;
        rb.AddForce(new Vector2(3.2f, 2f), ForceMode2D.Impulse);


        while (true)
        {

            elapsed += Time.deltaTime;

            // Lerp clamps its fraction, so with d = 0.2 the weapon holds targetRot after 0.2
            // seconds.
            wapon.transform.eulerAngles = Vector3.Lerp(initRot, targetRot, elapsed / d);

            // This is the loop's only exit, so the throw must fall below local y -1.5 for damage
            // and the blast to happen.
            if (wapon.localPosition.y <= -1.5f)
            {
                wapon.gameObject.SetActive(false);
                OnDamageApply(LS.LSHeros.Lattu);
                // Making the body kinematic stops gravity until the next throw.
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
