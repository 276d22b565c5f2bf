/*
 * Runs a friend character's repeating attack: after two seconds it loops every interval seconds,
 * firing the Animator's Attack trigger or, without an Animator, calling OnAttackStart directly.
 */
using LS;
using System;
using System.Collections;
using UnityEngine;

public class FriendsAnimationController : MonoBehaviour
{
    public Animator animator;
    [SerializeField]
    public float interval = 0;
    [SerializeField]
    LSHeros hero;
    [SerializeField]
    public Transform wapon;
    [SerializeField] GameObject powerUpEffect;
    private void Awake()
    {
        // Replaces any Inspector-assigned animator; if this object has no Animator, the value is
        // null and Start takes the direct OnAttackStart path.
        animator = GetComponent<Animator>();
    }
    IEnumerator Start()
    {
        yield return new WaitForSeconds(2.0f);
        while (true)
        {
            yield return new WaitForSeconds(interval);

            if (animator != null)
            {
                animator.SetTrigger("Attack");
            }
            else
            {
                OnAttackStart();
            }
        }
    }
    public void OnAttack(string frnd)
    {
        // Matches by enum name text, so only calls naming this component's hero proceed.
        if (hero.ToString()!=frnd)
        {
            return;
        }

        OnAttackStart();
    }

    public virtual void OnAttackStart()
    {

    }

    public static event Action<int, float> OnDamage;

    public void OnDamageApply(LS.LSHeros name)
    {
        // Listeners receive the hero's integer enum value plus this component's attack interval.
        OnDamage((int)name, interval);
    }

    public void SuperFriendsPowerUpActivated(bool isActive)
    {
        powerUpEffect.SetActive(isActive);
    }
}
