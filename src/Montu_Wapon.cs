/*
 * Throws a water ball with a physics impulse of twice velo, then checks every frame until the
 * ball's local x falls below -1. At that point it stops the ball, hides the weapon and applies
 * damage. The blast then appears where the weapon stopped and shows for one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Montu_Wapon : FriendsAnimationController
{
    [SerializeField]
    private GameObject blast;
    [SerializeField]
    private Rigidbody2D rbBall;
    float animationTime = 2f;
    float elapsed;
    float perc;

    [SerializeField]
    Vector2 velo;
    public override void OnAttackStart()
    {
        // Only a roll of 9 out of 0 to 9 plays the sound, a one-in-ten chance.
        if (Random.Range(0, 10) > 8)
        {
            SoundManager.inst.PlayMontuAttackSound();
        }
        BallMove();
    }
    void BallMove()
    {
        wapon.localPosition = Vector2.zero;
        wapon.gameObject.SetActive(true);
        rbBall.isKinematic = false;
        rbBall.velocity = Vector2.zero;
        // For example, velo (-2, 1) gives an impulse of (-4, 2).
        rbBall.AddForce(new Vector2(velo.x * 2, velo.y * 2), ForceMode2D.Impulse);


        // The coroutine is started by its string name.
        StartCoroutine("ThrowWaterBall");
    }
    IEnumerator ThrowWaterBall()
    {

        while (true)
        {
            // This is the loop's only exit, so the ball must pass local x -1 for damage and the
            // blast.
            if (rbBall.gameObject.transform.localPosition.x < -1)
            {
                rbBall.velocity = Vector2.zero;
                // Making the body kinematic stops physics until the next throw resets it.
                rbBall.isKinematic = true;
                wapon.gameObject.SetActive(false);
                OnDamageApply(LS.LSHeros.Montu);

                break;
            }
            yield return null;
        }
        // The blast is moved to the weapon's stopping point before it is shown.
        blast.transform.localPosition = wapon.transform.localPosition;
        blast.SetActive(true);
        yield return new WaitForSeconds(1f);
        blast.SetActive(false);

    }
}
