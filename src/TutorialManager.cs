/*
 * Runs a first-run tutorial as a step machine whose progress lives in PlayerPrefs, so it carries
 * on after a restart. Awake reads the finished flag and the saved states, and 0.2 s later
 * CheckForTutorialStart replays a step that was left open. Coin collection events feed
 * CoinsUpgrade, which opens lessons once the coin total passes limits taken from remote hero and
 * skill prices. SetState closes open screens and shows the lesson that TutorialList pairs with the
 * current PrevState and CurrState. HideLesson removes it and stores the finished step as
 * PrevState, which picks the next lesson.
 */
using DG.Tweening;
using LS;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour
{
    /// <summary>
    /// Singleton reference assigned in Awake; if several instances wake, the last one is kept.
    /// </summary>
    public static TutorialManager inst;

    [SerializeField] public LSUIController lSUIController;
    [SerializeField] private SettingScreen settingScreen;
    [SerializeField] private DailyRewardScreen dailyRewardScreen;
    [SerializeField] private ProfileScreen profileScreen;

    /// <summary>
    /// Lesson on screen, or null between lessons; HideLesson reads its fields, so it is meant to
    /// run only while a lesson is shown.
    /// </summary>
    public TutorialClass currLesson = null;
    public int stateId;
    public Transform TutorialParentTrans;
    [SerializeField] Canvas _canvas;
    public GameObject OpacSprite;
    public GameObject StartObjs;
    public GameObject EndObjs;
    public GameObject HandObj;
    public TextMeshProUGUI MsgObj;

    /// <summary>
    /// CurrState is the step being shown and PrevState the last step whose lesson was hidden; both
    /// are saved, and together they choose the lesson.
    /// </summary>
    public TutorialState CurrState = TutorialState.Start;
    public TutorialState PrevState = TutorialState.Start;
    /// <summary>
    /// True while the start screen or a lesson is up.
    /// </summary>
    public bool IsTutorialExist = false;
    /// <summary>
    /// False once PREF_IS_TUTORIAL holds 1.
    /// </summary>
    public bool IsTutorial = true;

    /// <summary>
    /// Searched in order by GetTutorialClass, so only the first entry for a given PrevState and
    /// CurrState pair can ever show.
    /// </summary>
    public List<TutorialClass> TutorialList;

    private void OnEnable()
    {
        GameManager.OnCoinCollected += CoinsUpgrade;
    }

    private void OnDisable()
    {
        GameManager.OnCoinCollected -= CoinsUpgrade;
    }

    #region Tutorial
    private void Awake()
    {
        inst = this;

        // A missing key reads as 0, so a fresh install runs the tutorial; EndTutorial_OnClick
        // writes the 1 that turns it off.
        if (PlayerPrefs.GetInt(Const.PREF_IS_TUTORIAL, 0) == 1)
            IsTutorial = false;
        else
            IsTutorial = true;

        // Must come before the check below, since it either zeroes every key, which brings back
        // the start screen, or loads the saved states.
        ResetData();
        // The start screen appears only while the saved PrevState is still 0, the value ResetData
        // writes.
        if (IsTutorial && PlayerPrefs.GetInt(Const.PREF_PREV_STATE) == 0)
        {
            IsTutorialExist = true;
            OpacSprite.SetActive(true);
            StartObjs.SetActive(true);
        }
        else
        {
            if (!IsTutorial)
            {
                GameManager.OnCoinCollected -= CoinsUpgrade;
            }
        }
        print("Is tutorial : " + IsTutorial);



        print("Is T Start : " + IsTapTapClicked());

        // Delayed by 0.2 s, so it runs after the Awake and Start calls of the scene's other
        // objects.
        Invoke(nameof(CheckForTutorialStart), 0.2f);
    }

    /// <summary>
    /// Replays the step that was open when the game closed. For a step whose completion flag is
    /// still 0, it opens the panel that step uses and calls SetState with that step, so the lesson
    /// is found again from the saved PrevState. Coin-triggered steps instead clear their trigger
    /// flag and rerun CoinsUpgrade, which sets it again if the coin total still qualifies. Example:
    /// quitting during Hero_Activate with IsHeroActivate at 0 opens the Friends panel and shows
    /// Hero_Activate again.
    /// </summary>
    private void CheckForTutorialStart()
    {
        print("Current State : " + CurrState);
        switch (CurrState)
        {
            case TutorialState.Start:
                break;
            case TutorialState.TapSkillButton:
                if (IsSkillBtnClicked())
                {
                    SetSkillBtnClicked(0);
                    CoinsUpgrade();
                }
                break;
            case TutorialState.TapUpgrade:
                if (!IsTapUpgradeBtnClicked())
                {
                    CurrState = TutorialState.TapSkillButton;
                    lSUIController.OpenSkillPanle();
                    SetState(TutorialState.TapUpgrade);
                }
                break;
            case TutorialState.BuyClick:
            case TutorialState.Buy10Click:
                // Runs unless both buy flags are set. With only the single buy done, that flag is
                // cleared and PrevState becomes TapUpgrade, so BuyClick is shown as if TapUpgrade
                // had just ended and both buys repeat; with neither done, the saved PrevState is
                // kept.
                if (!IsBuyBtnClicked() || !IsBuy10BtnClicked())
                {
                    CurrState = TutorialState.TapUpgrade;
                    if (IsBuyBtnClicked())
                    {
                        SetBuyBtnClicked(0);
                        PrevState = TutorialState.TapUpgrade;
                    }
                    lSUIController.OpenSkillPanle();
                    SetState(TutorialState.BuyClick);
                }
                break;
            case TutorialState.Fairy_Tap:
                if (!IsFairyTap())
                {
                    CurrState = TutorialState.Buy10Click;
                    SetState(TutorialState.Fairy_Tap);
                    currLesson.OtherObj.transform.GetChild(2).transform.gameObject.SetActive(true);
                }
                break;
            case TutorialState.TapOnSkillBtn:
                if (IsSkillBtnClick2())
                {
                    SetSkillBtnClick2(0);
                    CoinsUpgrade();
                }
                break;
            case TutorialState.Skill_Activate:
                if (!IsSkillActivate())
                {
                    CurrState = TutorialState.TapOnSkillBtn;
                    lSUIController.OpenSkillPanle();
                    SetState(TutorialState.Skill_Activate);
                }
                break;
            case TutorialState.Skill_Play:
                if (!IsSkillPlay())
                {
                    CurrState = TutorialState.Skill_Activate;
                    lSUIController.CloseContent();
                    SetState(TutorialState.Skill_Play);
                }
                break;
            case TutorialState.Hero_BtnClick:
                if (IsHeroBtnClicked())
                {
                    SetHeroBtnClicked(0);
                    CoinsUpgrade();
                }
                break;
            case TutorialState.Hero_Activate:
                if (!IsHeroActivate())
                {
                    CurrState = TutorialState.Hero_BtnClick;
                    lSUIController.OpenFriendsPanle();
                    SetState(TutorialState.Hero_Activate);
                }
                break;
        }
    }

    /// <summary>
    /// When PlayerProgress asks for a reset, all fifteen tutorial keys are written back to 0 and
    /// the tutorial is switched on again, with CurrState left at its field value; otherwise both
    /// saved states are loaded as ints cast to the enum.
    /// </summary>
    private void ResetData()
    {
        if (PlayerProgress.Inst.isReset)
        {
            PlayerPrefs.SetInt(Const.PREF_IS_TUTORIAL, 0);
            PlayerPrefs.SetInt(Const.PREF_IS_SKILL_CLICK, 0);
            PlayerPrefs.SetInt(Const.PREF_IS_TapTap, 0);
            PlayerPrefs.SetInt(Const.PREF_IS_CoinCollect, 0);
            PlayerPrefs.SetInt(Const.PREF_IS_TAPUPGRADE_CLICK, 0);
            PlayerPrefs.SetInt(Const.PREF_IS_BUY_CLICK, 0);
            PlayerPrefs.SetInt(Const.PREF_IS_BUY10_CLICK, 0);
            PlayerPrefs.SetInt(Const.PREF_IS_Fairy_Tap, 0);
            PlayerPrefs.SetInt(Const.PREF_IS_SKILL_CLICK2, 0);
            PlayerPrefs.SetInt(Const.PREF_IS_SKILL_ACTIVATE, 0);
            PlayerPrefs.SetInt(Const.PREF_IS_SKILL_PLAY, 0);
            PlayerPrefs.SetInt(Const.PREF_IS_HEROBTN_CLICK, 0);
            PlayerPrefs.SetInt(Const.PREF_IS_HERO_ACTIVATE, 0);
            PlayerPrefs.SetInt(Const.PREF_CURRENT_STATE, 0);
            PlayerPrefs.SetInt(Const.PREF_PREV_STATE, 0);

            PrevState = TutorialState.Start;
            IsTutorial = true;
        }
        else
        {
            CurrState = (TutorialState)PlayerPrefs.GetInt(Const.PREF_CURRENT_STATE, 0);
            PrevState = (TutorialState)PlayerPrefs.GetInt(Const.PREF_PREV_STATE, 0);
        }
    }
    #endregion Tutorial

    #region Button Click
    /// <summary>
    /// Start button of the intro screen: hides it and opens the TapTap lesson.
    /// </summary>
    public void StartTutorial_OnClicked()
    {
        SoundManager.inst.Play_ButtonPress();
        OpacSprite.SetActive(false);
        StartObjs.SetActive(false);
        SetState(TutorialState.TapTap);
    }

    /// <summary>
    /// Marks the tutorial finished for good; HideLesson also calls it once the Hero_Activate lesson
    /// closes.
    /// </summary>
    public void EndTutorial_OnClick()
    {
        IsTutorial = false;
        PlayerPrefs.SetInt(Const.PREF_IS_TUTORIAL, 1);
        // The skip leaves the start screen: the game is playable at once.
        IsTutorialExist = false;
        OpacSprite.SetActive(false);
        StartObjs.SetActive(false);
    }
    #endregion Button Click

    /// <summary>
    /// The loop runs once for each screen counted at the start, and each pass backs out of the
    /// topmost screen. It does nothing when exactly one screen remains and that screen is Skills,
    /// PowerUps, Friends or Shop, so that panel stays open under the lesson.
    /// </summary>
    public void SetState(TutorialState _currState)
    {
        CurrState = _currState;
        print("CurrState: " + _currState);
        if (BackController.CurrentScreen.Count != 0)
        {
            int len = BackController.CurrentScreen.Count;
            for (int i = 0; i < len; i++)
            {
                if (!(BackController.CurrentScreen.Count == 1 && (BackController.CurrentScreen[0] == UIScreens.Skills || BackController.CurrentScreen[0] == UIScreens.PowerUps || BackController.CurrentScreen[0] == UIScreens.Friends || BackController.CurrentScreen[0] == UIScreens.Shop)))
                {
                    LSEventManager.BackButtonClicked(BackController.CurrentScreen[BackController.CurrentScreen.Count - 1]);
                }
            }
        }
        IsTutorialExist = true;
        ShowLesson();
    }

    private void ShowLesson()
    {
        // The canvas stays off while the lesson is built and is turned back on at both exits,
        // including the one where no lesson is found.
        _canvas.enabled = false;
        currLesson = GetTutorialClass();
        // Saved even when no lesson matches, so a restart resumes at this step.
        PlayerPrefs.SetInt(Const.PREF_CURRENT_STATE, (int)CurrState);
        if (currLesson == null)
        {
            Debug.LogError("Lesson not set!");
            _canvas.enabled = true;
            return;
        }

        print("Lesson Name : " + currLesson.Name);
        GameObject obj = null;

        // Copies the highlighted element into OtherObj with the same offsets and unit scale; as
        // first sibling it is drawn beneath OtherObj's other children.
        if (currLesson.CloneObj != null)
        {
            currLesson.OtherObj.SetActive(true);
            obj = Instantiate(currLesson.CloneObj.gameObject);
            obj.transform.SetParent(currLesson.OtherObj.transform);
            obj.GetComponent<RectTransform>().offsetMin = currLesson.CloneObj.offsetMin;
            obj.GetComponent<RectTransform>().offsetMax = currLesson.CloneObj.offsetMax;
            obj.transform.localScale = Vector3.one;

            obj.transform.SetAsFirstSibling();
        }

        if (currLesson.OtherObj != null)
        {
            currLesson.OtherObj.SetActive(true);
        }

        if (currLesson.IsHand)
        {
            // Parented under TutorialParentTrans, whose children HideLesson destroys.
            GameObject handObj = Instantiate(HandObj);
            handObj.transform.SetParent(TutorialParentTrans);
            handObj.transform.localScale = Vector3.one;
            handObj.SetActive(true);
        }

        if (currLesson.IsAnyMsg)
        {
            MsgObj.text = currLesson.msg;
            MsgObj.gameObject.SetActive(true);
        }

        if (currLesson.IsOpacSprite)
        {
            OpacSprite.SetActive(true);
        }

        // obj is set only when the lesson has a CloneObj, so the Hero_BtnClick lesson relies on
        // having one; the copy's third child is switched on.
        if (CurrState == TutorialState.Hero_BtnClick)
        {
            obj.transform.GetChild(2).transform.gameObject.SetActive(true);
        }

        _canvas.enabled = true;
    }

    /// <summary>
    /// Returns null when no entry pairs the current PrevState with CurrState, which ShowLesson logs
    /// as an error.
    /// </summary>
    private TutorialClass GetTutorialClass()
    {
        foreach (TutorialClass tutorial in TutorialList)
        {
            if (tutorial.PrevState == PrevState && tutorial.CurrState == CurrState)
                return tutorial;
        }

        return null;
    }

    /// <summary>
    /// Records the step just shown as PrevState, in memory and in PlayerPrefs, so the next SetState
    /// looks up the following lesson. It then destroys spawned hands and copies and hides the
    /// overlay. Closing Hero_Activate ends the tutorial.
    /// </summary>
    public void HideLesson()
    {
        IsTutorialExist = false;
        PrevState = CurrState;
        PlayerPrefs.SetInt(Const.PREF_PREV_STATE, (int)PrevState);

        // Destroy takes effect at the end of the frame, so destroying children while iterating the
        // transform leaves the loop intact.
        foreach (Transform item in TutorialParentTrans)
        {
            Destroy(item.gameObject);
        }

        if (currLesson.OtherObj != null)
        {
            foreach (Transform item in currLesson.OtherObj.transform)
            {
                if (item.name != "Hand")      //! So this part will always run on back to the game if hand active on screen we need to check that particular game object first.
                    Destroy(item.gameObject);
            }

            currLesson.OtherObj.SetActive(false);
        }

        if (currLesson.IsAnyMsg)
        {
            MsgObj.gameObject.SetActive(false);
        }

        OpacSprite.SetActive(false);

        currLesson = null;

        if (PrevState == TutorialState.Hero_Activate)
        {
            EndTutorial_OnClick();
        }
    }

    #region Obj Click
    /// <summary>
    /// Each Is/Set pair below mirrors one PlayerPrefs key: any nonzero value reads as true and a
    /// missing key as false. Setters with no parameter store 1; those taking val can store 0 to
    /// clear a flag, as CheckForTutorialStart does.
    /// </summary>
    public bool IsTapTapClicked()
    {
        if (PlayerPrefs.GetInt(Const.PREF_IS_TapTap, 0) != 0)
            return true;

        return false;
    }

    public void SetTapTapClicked()
    {
        PlayerPrefs.SetInt(Const.PREF_IS_TapTap, 1);
    }

    public bool IsCoinCollected()
    {
        if (PlayerPrefs.GetInt(Const.PREF_IS_CoinCollect, 0) != 0)
            return true;

        return false;
    }

    public void SetCoinCollected()
    {
        PlayerPrefs.SetInt(Const.PREF_IS_CoinCollect, 1);
    }

    public bool IsSkillBtnClicked()
    {
        if (PlayerPrefs.GetInt(Const.PREF_IS_SKILL_CLICK, 0) != 0)
            return true;

        return false;
    }

    public void SetSkillBtnClicked(int val)
    {
        PlayerPrefs.SetInt(Const.PREF_IS_SKILL_CLICK, val);
    }

    public bool IsTapUpgradeBtnClicked()
    {
        if (PlayerPrefs.GetInt(Const.PREF_IS_TAPUPGRADE_CLICK, 0) != 0)
            return true;

        return false;
    }

    public void SetTapUpgradeBtnClicked()
    {
        PlayerPrefs.SetInt(Const.PREF_IS_TAPUPGRADE_CLICK, 1);
    }

    public bool IsBuyBtnClicked()
    {
        if (PlayerPrefs.GetInt(Const.PREF_IS_BUY_CLICK, 0) != 0)
            return true;

        return false;
    }

    public void SetBuyBtnClicked(int val)
    {
        PlayerPrefs.SetInt(Const.PREF_IS_BUY_CLICK, val);
    }

    public bool IsBuy10BtnClicked()
    {
        if (PlayerPrefs.GetInt(Const.PREF_IS_BUY10_CLICK, 0) != 0)
            return true;

        return false;
    }

    public void SetBuy10BtnClicked()
    {
        PlayerPrefs.SetInt(Const.PREF_IS_BUY10_CLICK, 1);
    }

    public bool IsFairyTap()
    {
        if (PlayerPrefs.GetInt(Const.PREF_IS_Fairy_Tap, 0) != 0)
            return true;

        return false;
    }

    public void SetFairyTap()
    {
        PlayerPrefs.SetInt(Const.PREF_IS_Fairy_Tap, 1);
    }

    public bool IsSkillBtnClick2()
    {
        if (PlayerPrefs.GetInt(Const.PREF_IS_SKILL_CLICK2, 0) != 0)
            return true;

        return false;
    }

    public void SetSkillBtnClick2(int val)
    {
        PlayerPrefs.SetInt(Const.PREF_IS_SKILL_CLICK2, val);
    }

    public bool IsSkillActivate()
    {
        if (PlayerPrefs.GetInt(Const.PREF_IS_SKILL_ACTIVATE, 0) != 0)
            return true;

        return false;
    }

    public void SetSkillActivate()
    {
        PlayerPrefs.SetInt(Const.PREF_IS_SKILL_ACTIVATE, 1);
    }

    public bool IsSkillPlay()
    {
        if (PlayerPrefs.GetInt(Const.PREF_IS_SKILL_PLAY, 0) != 0)
            return true;

        return false;
    }

    public void SetSkillPlay()
    {
        PlayerPrefs.SetInt(Const.PREF_IS_SKILL_PLAY, 1);
    }

    public bool IsHeroBtnClicked()
    {
        if (PlayerPrefs.GetInt(Const.PREF_IS_HEROBTN_CLICK, 0) != 0)
            return true;

        return false;
    }

    public void SetHeroBtnClicked(int val)
    {
        PlayerPrefs.SetInt(Const.PREF_IS_HEROBTN_CLICK, val);
    }

    public bool IsHeroActivate()
    {
        if (PlayerPrefs.GetInt(Const.PREF_IS_HERO_ACTIVATE, 0) != 0)
            return true;

        return false;
    }

    public void SetHeroActivate()
    {
        PlayerPrefs.SetInt(Const.PREF_IS_HERO_ACTIVATE, 1);
    }
    #endregion Obj Click

    /// <summary>
    /// Runs on each coin event and when a step is resumed. The first three checks form an else-if
    /// chain, so one call opens at most one of them, earliest step first. Each sets its trigger
    /// flag so it fires only once. Example: with HeroData[0].activePrice at 10, the skill lesson
    /// opens once TOTAL_COINS reaches 30 while the skill flag is 0.
    /// </summary>
    private void CoinsUpgrade()
    {
        if (LSConfig.TOTAL_COINS >= (PlayerProgress.Inst.remoteData.HeroData[0].activePrice) * 3 && !IsSkillBtnClicked() && IsTutorial)
        {
            print("Tutorial Skill");
            LSUIManager.inst.damageUpgradeController.DataResetForTutorial();
            print("Tutorial Close Panle");
            lSUIController.CloseContent();
            SetState(TutorialState.TapSkillButton);
            // Set after SetState; CheckForTutorialStart clears it to let this lesson open again on
            // resume.
            SetSkillBtnClicked(1);

        }
        else if (LSConfig.TOTAL_COINS >= 35 && !IsFairyTap() && IsBuy10BtnClicked())
        {
            // Shown once: later coins before the fairy tap leave the open lesson as it is.
            if (CurrState != TutorialState.Fairy_Tap)
            {
                SetState(TutorialState.Fairy_Tap);
                currLesson.OtherObj.transform.GetChild(2).transform.gameObject.SetActive(true);
            }
        }
        else if (LSConfig.TOTAL_COINS >= PlayerProgress.Inst.remoteData.skillsData[0].activePrice && !IsSkillBtnClick2() && IsTutorial && IsFairyTap())
        {
            lSUIController.CloseContent();
            SetState(TutorialState.TapOnSkillBtn);

            SetSkillBtnClick2(1);
        }

        // Not part of the else chain; it waits for the skill play lesson to end, as the Friends
        // panel's Hero_Activate step does.
        if (LSConfig.TOTAL_COINS >= PlayerProgress.Inst.remoteData.HeroData[1].activePrice && !IsHeroBtnClicked() && IsTutorial && IsSkillPlay())
        {
            lSUIController.CloseContent();
            SetState(TutorialState.Hero_BtnClick);
            SetHeroBtnClicked(1);
        }

        // Once the tutorial is finished, the handler removes itself, so later coin events no
        // longer reach it.
        if (!IsTutorial)
        {
            GameManager.OnCoinCollected -= CoinsUpgrade;
        }
    }
}

/// <summary>
/// One lesson entry set in the inspector; ShowLesson picks it when its PrevState and CurrState
/// match the manager's.
/// </summary>
[Serializable]
public class TutorialClass
{
    public string Name;
    public int StateId;
    public bool IsOpacSprite;
    public bool IsHand;
    /// <summary>
    /// Element copied into OtherObj when the lesson shows; its offsetMin and offsetMax are reused
    /// for the copy.
    /// </summary>
    public RectTransform CloneObj;
    /// <summary>
    /// Container switched on for the lesson; on hide, every child not named "Hand" is destroyed and
    /// it is switched off.
    /// </summary>
    public GameObject OtherObj;
    public bool IsAnyMsg;
    public string msg;
    public Vector2 handPos;
    public Quaternion handRotation;

    public TutorialState PrevState;
    public TutorialState CurrState;
    public TutorialState NextState;
}

/// <summary>
/// PlayerPrefs key names, all fifteen of which ResetData zeroes; renaming one leaves saved progress
/// under the old key.
/// </summary>
[Serializable]
public class Const
{
    public const string PREF_IS_TUTORIAL = "IsTutorial";
    public const string PREF_IS_TapTap = "IsTapTap";
    public const string PREF_IS_CoinCollect = "IsCoinCollect";
    public const string PREF_IS_SKILL_CLICK = "IsSkillBtnClicked";
    public const string PREF_IS_TAPUPGRADE_CLICK = "IsTapUpgradeBtnClicked";
    public const string PREF_IS_BUY_CLICK = "IsBuyBtnClicked";
    public const string PREF_IS_BUY10_CLICK = "IsBuy10BtnClicked";
    public const string PREF_IS_Fairy_Tap = "IsFairyTap";
    public const string PREF_IS_SKILL_CLICK2 = "IsSkillClick2";
    public const string PREF_IS_SKILL_ACTIVATE = "IsSkillActivate";
    public const string PREF_IS_SKILL_PLAY = "IsSkillPlay";
    public const string PREF_IS_HEROBTN_CLICK = "IsHeroBtnClick";
    public const string PREF_IS_HERO_ACTIVATE = "IsHeroActivate";
    public const string PREF_CURRENT_STATE = "CurrentState";
    public const string PREF_PREV_STATE = "PrevState";
}
