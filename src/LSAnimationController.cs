/*
 * Drives the main character's animator for plain and skill attacks. A plain attack fires the
 * trigger "Attack" followed by attackNumber. A skill attack shows that skill's intro, waits its
 * introTime, starts the skill, then fires the matching trigger. AttackOver tells
 * SkillActionController and the current skill that the attack is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LSAnimationController : MonoBehaviour
{
    public Animator animator;

    int prev;

    public int attackNumber;

    public Animator skillAnimator;

    [SerializeField]
    private SkillsAnimatable[] skillsAnimatables;

    private SkillsAnimatable _skillsAnimatable;

    internal void OnAttack()
    {
        // For example, attackNumber 2 fires the trigger "Attack2".
        animator.SetTrigger("Attack" + attackNumber.ToString());
    }
    internal void OnSkillAttack(LS.LSSkills skillName)
    {
        
        // The skill enum's integer value is used as an index, so skillsAnimatables must be ordered
        // to match the enum.
        skillsAnimatables[(int)skillName].ShowIntroScreen();
        StartCoroutine(PlayAnimation(skillName));
    }
    IEnumerator PlayAnimation(LS.LSSkills skillName)
    {
        // The intro screen and the wait both use the same introTime, so the attack begins as the
        // intro ends.
        yield return new WaitForSeconds(skillsAnimatables[(int)skillName].introTime);
        // The current skill is stored here and read later by AttackOver.
        _skillsAnimatable = skillsAnimatables[(int)skillName];
        _skillsAnimatable.AttackStart();
        // A skill value with no case still starts its animatable but fires no animator trigger.
        switch (skillName)
        {
            case LS.LSSkills.PunjaAttack:
                print("PunjaAttack Start");
                animator.SetTrigger("PunjaAttack");
                break;
            case LS.LSSkills.SuperStrength:
                print("SuperStrength Start");
                animator.SetTrigger("SuperStrength");
                break;
            case LS.LSSkills.RoarAttack:
                print("RoarWithJump Start");
                animator.SetTrigger("RoarWithJump");
                break;
            case LS.LSSkills.SuperTackle:
                print("SuperTackle Start");
                animator.SetTrigger("SuperTracle");
                break;
            case LS.LSSkills.ScarfStrike:
                print("ScarfStrike Start");
                animator.SetTrigger("ScarfStrike");
                break;
        }
    }
    /// <summary>
    /// _skillsAnimatable is set only in PlayAnimation, so this needs a skill to have started after
    /// its intro wait.
    /// </summary>
    public void AttackOver()
    {
        SkillActionController.inst.SkillAttackOver();
        _skillsAnimatable.AttackOver();
    }

}
