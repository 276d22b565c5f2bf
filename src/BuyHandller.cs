/*
 * Turns button clicks into static events. OnClick parses its string as an UpgradeType and raises
 * ChangeValue. OnBuyClick records whether DamageUpgradeController should work on skill
 * multipliers, then raises OpenContainer. Both then advance the tutorial when its expected step is
 * reached.
 */
using LS;
using System;
using UnityEngine;

public class BuyHandller : MonoBehaviour
{
    public static event Action<UpgradeType> ChangeValue;
    public static event Action OpenContainer;


    public void OnClick(string val)
    {
        SoundManager.inst.Play_ButtonPress();

        if (ChangeValue != null)
            ChangeValue((UpgradeType)Enum.Parse(typeof(UpgradeType), val));
        TutorialBuy10BtnClick((int)(UpgradeType)Enum.Parse(typeof(UpgradeType), val));
    }
    public void OnBuyClick(bool isSkill)
    {
        SoundManager.inst.Play_ButtonPress();
        if (isSkill)
            DamageUpgradeController.OnSetSkillMultiplier = true;
        else
            DamageUpgradeController.OnSetSkillMultiplier = false;

        OpenContainer();
        TutorialBuyBtnClick(isSkill);
    }

    private void TutorialBuyBtnClick(bool is_skill)
    {
        if (!is_skill)
            return;

        // The buy step counts only during the tutorial, after the tap-upgrade step and before the
        // buy step is recorded, so repeated clicks don't replay it. It then moves the tutorial to
        // Buy10Click.
        if (TutorialManager.inst.IsTapUpgradeBtnClicked() && !TutorialManager.inst.IsBuyBtnClicked() && TutorialManager.inst.IsTutorial)
        {
            TutorialManager.inst.SetBuyBtnClicked(1);
            TutorialManager.inst.HideLesson();
            TutorialManager.inst.SetState(TutorialState.Buy10Click);
        }
    }
    private void TutorialBuy10BtnClick(int _val)
    {
        // Only the MAX option completes the buy-10 step, and only after the buy step.
        if (_val == (int)UpgradeType.MAX)
        {
            if (TutorialManager.inst.IsTutorial && !TutorialManager.inst.IsBuy10BtnClicked() && TutorialManager.inst.IsBuyBtnClicked())
            {
                TutorialManager.inst.SetBuy10BtnClicked();
                TutorialManager.inst.HideLesson();
            }
        }
    }
}
