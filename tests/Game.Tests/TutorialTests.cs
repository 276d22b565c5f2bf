/*
 * Drives the game's first-run lessons through the Play harness with scripted taps, clicks, waits,
 * quits and restarts, checking TutorialManager's current lesson and shown message after each step.
 * TapUntil taps villains in timed rounds until a lesson arrives, and Lesson asserts both the
 * lesson value and its text. One test walks the lessons from the first tap to a friend's
 * activation and checks that the finished state survives a restart. The other quits midway, checks
 * where the lessons resume, then skips them in a new game.
 */
using System;
using LS;
using UnityEngine;
using Xunit;

public class TutorialTests
{
    /// <summary>
    /// Read afresh on each call, so the conditions passed to TapUntil see lesson changes made by
    /// the previous round.
    /// </summary>
    static TutorialState State { get { return TutorialManager.inst.CurrState; } }

    /// <summary>Kills villains by tapping (12 taps, then 3 s for the coins) until the condition holds.</summary>
    static void TapUntil(Func<bool> done)
    {
        // The condition is checked before each round, so one already met costs no taps; the
        // 40-round cap ends the loop when a lesson never arrives instead of hanging.
        for (int n = 0; n < 40 && !done(); n++)
        {
            for (int i = 0; i < 12; i++) Play.Do("tap");
            Play.Do("wait 3");
        }
        // Fails the test when all 40 rounds ran out without the condition holding.
        Assert.True(done());
    }

    static void Lesson(TutorialState s)
    {
        Assert.Equal(s, State);
        // The shown message must equal the enum member's name, e.g. TapTap shows "TapTap".
        Assert.Equal(s.ToString(), Play.Text("TutorialManager/MsgObj"));
    }

    [Fact]
    public void TheLessonsRunFromTheFirstTapToTheFirstFriend()
    {
        Play.Fresh();
        Assert.True(TutorialManager.inst.StartObjs.activeSelf);
        Play.Do("click TutorialManager.StartTutorial_OnClicked");
        Lesson(TutorialState.TapTap);
        // Back during the first lesson must not leave it: only a toast is logged.
        Play.Do("back");
        Assert.Contains("[toast] You can not go back at this stage.", Play.Log.ToString());
        Play.Do("tap", "tap", "tap", "tap");
        Assert.True(TutorialManager.inst.IsTapTapClicked());
        TapUntil(() => State == TutorialState.Coin_Collect);
        Lesson(TutorialState.Coin_Collect);
        Play.Do("tap coin", "wait 1");
        Assert.True(TutorialManager.inst.IsCoinCollected());
        TapUntil(() => State == TutorialState.TapSkillButton);
        Play.Do("click FooterHandler.OnButtonClick Skills");
        Lesson(TutorialState.TapUpgrade);
        Play.Do("back");
        Lesson(TutorialState.TapUpgrade);
        Play.Do("click LittleShinghamCell.Upgrade");
        Lesson(TutorialState.BuyClick);
        Play.Do("click BuyHandller.OnBuyClick true");
        Lesson(TutorialState.Buy10Click);
        Play.Do("click BuyHandller.OnClick MAX");
        Assert.Equal("BUY x MAX", Play.Text("SkillsContent/SkillBuytxt"));
        TapUntil(() => State == TutorialState.Fairy_Tap);
        Lesson(TutorialState.Fairy_Tap);
        // The kill's other coins, collected before the fairy tap, leave the lesson shown once: one hand.
        Assert.Equal(1, TutorialManager.inst.TutorialParentTrans.childCount);
        Play.Do("tap CoinBox", "wait 3");
        Assert.True(TutorialManager.inst.IsFairyTap());
        TapUntil(() => State == TutorialState.TapOnSkillBtn);
        Play.Do("click FooterHandler.OnButtonClick Skills");
        Lesson(TutorialState.Skill_Activate);
        Play.Do("click PunjaAttackCell.SkillActive");
        Lesson(TutorialState.Skill_Play);
        Play.Do("click SkillActionController.Attack PunjaAttack");
        Assert.True(TutorialManager.inst.IsSkillPlay());
        TapUntil(() => State == TutorialState.Hero_BtnClick);
        Play.Do("click FooterHandler.OnButtonClick Friends");
        Lesson(TutorialState.Hero_Activate);
        Play.Do("click KavyaCell.OnActivate", "wait 1");
        Assert.True(PlayerProgress.Inst.Info.heros[1].isActive);
        Assert.False(TutorialManager.inst.IsTutorial);
        // Completion is stored in PlayerPrefs as 1; the restart below then finds the lessons over,
        // with neither the message nor the start screen shown.
        Assert.Equal(1, PlayerPrefs.GetInt(Const.PREF_IS_TUTORIAL));
        Assert.False(TutorialManager.inst.MsgObj.gameObject.activeSelf);

        Play.Do("quit");
        Play.Restart();
        Assert.False(TutorialManager.inst.IsTutorial);
        Assert.False(TutorialManager.inst.MsgObj.gameObject.activeSelf);
        Assert.False(TutorialManager.inst.StartObjs.activeSelf);
    }

    [Fact]
    public void ARestartMidWayResumesAtTheSavedLesson()
    {
        Play.Fresh();
        Play.Do("click TutorialManager.StartTutorial_OnClicked", "tap", "tap", "tap", "tap");
        TapUntil(() => State == TutorialState.Coin_Collect);
        Play.Do("tap coin", "wait 1");
        TapUntil(() => State == TutorialState.TapSkillButton);
        // Tapping on past the lesson's button, to the later lessons' prices, keeps the lessons in order.
        TapUntil(() => LSConfig.TOTAL_COINS >= 100);
        Lesson(TutorialState.TapSkillButton);
        // The upgrade click ends the TapUpgrade lesson just before the quit, so the lesson found
        // after the restart is the next one, BuyClick.
        Play.Do("click FooterHandler.OnButtonClick Skills", "click LittleShinghamCell.Upgrade", "quit");

        Play.Restart();
        Assert.True(TutorialManager.inst.IsTutorial);
        Assert.False(TutorialManager.inst.StartObjs.activeSelf);
        Lesson(TutorialState.BuyClick);
        Play.Do("click BuyHandller.OnBuyClick true");
        Lesson(TutorialState.Buy10Click);

        // A new game skipped at its start screen is playable at once: taps hit, and back offers the exit.
        Play.Fresh();
        // EndTutorial_OnClick skips from the start screen; the half-second wait lets the three
        // taps' damage reach the shown villain HP.
        Play.Do("click TutorialManager.EndTutorial_OnClick", "tap", "tap", "tap", "wait 0.5");
        Assert.Equal("HP 8", Play.Text("LSUIManager/villainHpText"));
        Play.Do("back", "wait 1");
        Assert.Equal("EXIT", Play.Text("GameExitScreen/txtGameExitTitle"));
    }
}
