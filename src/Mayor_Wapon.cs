/*
 * Attacks with no projectile or animation: it sometimes plays a sound and applies damage at once.
 */
using UnityEngine;

public class Mayor_Wapon : FriendsAnimationController
{
    public override void OnAttackStart()
    {
        if (Random.Range(0, 10) > 8)
        {
            SoundManager.inst.PlayMayorAttackSound();
        }
        OnDamageApply(LS.LSHeros.Mayor);
    }
}
