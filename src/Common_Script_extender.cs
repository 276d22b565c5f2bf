/*
 * Shared enums and serializable structs used across the game: ad placement IDs, purchase and spin
 * packs, UI screen names, tutorial steps, remote setting names and diamond-earning goals. They
 * hold only data and no behaviour.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// An unset field of BannerID, RewardedVideoID or IntertestialAdID defaults to None, since None is
/// the first member and so has the value 0.
/// </summary>
public enum BannerID { None, Ingame };
public enum RewardedVideoID { None, Daily_Reward_Double, Monkey_Loot_Double, Game_Income_Double, Game_Level_Diamond_Double, Villain_Kill_Diamond_Double, Fairy_Loot_Diamond_Double, Watch_Ad_Diamond_Double, Singham_Level_Diamond_Double, Skill_Used_Reward_Double, All_Friends_Activated_double, All_Skills_Activated_Double, Friends_Level_Reached_Double, Skill_Level_Reached_Double, Free_Spin, Free_Spin_Reward_Double, Free_Gift, Free_Gift_Reward_Double };
public enum IntertestialAdID { None, Diamond_Reward_Collect };
/// <summary>
/// None is the last member here, so a default Language value is Eng, not None.
/// </summary>
public enum Language { Eng, Hindi, None };
public enum DiamondsPackName { DiamondPack_1, DiamondPack_2, DiamondPack_3, DiamondPack_4, DiamondPack_5, RemoveAds };
public enum SpinPackName { SPIN_COIN_PACK_SMALL, SPIN_COIN_SHOWER, SPIN_DIAMOND_PACK_BIG, SPIN_MAGIC_FINGER, SPIN_COIN_PACK_BIG, SPIN_SUPER_LOOT, SPIN_DIAMOND_PACK_SMALL, SPIN_SUPER_SINGHAM };
public enum MOREGAMES_THUMBNAIL_LOGIC { RANDOM, STATIC };
public enum MOREGAMES_ORIENTATION { HORIZONTAL, VERTICAL };
/// <summary>
/// Values start at 1, so default(IronSourceBannerPosition), which is 0, matches neither member.
/// </summary>
public enum IronSourceBannerPosition { TOP = 1, BOTTOM = 2 };
public enum LineOverflowMode { Round, Shrink, Extend };
public enum SegmentSelectionMode { RoundRobin, Random };
/// <summary>
/// Unity stores serialized enum fields as integers, so inserting or reordering members here shifts
/// the value of every later one in saved scenes and prefabs.
/// </summary>
public enum UIScreens {
    None,
    Skills,
    Artifacts,
    Friends,
    Shop,
    DailyReward,
    Settings,
    Profile,
    PowerOptions,
    UpdateHistory,
    RewardAds,
    PowerUps,
    AboutUs,
    TC,
    EULA,
    Disclaimer,
    PrivacyPolicy,
    HowToPlay,
    DiamondEarning,
    FBLeaderBoard,
    FBLogin,
    PlayGameLogin,
    AboutUsDetails,
    Info,
    GameExit,
    SpinWheel,
    GiftBag,
    FreeRewards
};
/// <summary>
/// Members are numbered from 0 in listed order, so Start is 0, Skill_Play is 10 and End is 14.
/// </summary>
public enum TutorialState { Start, TapTap, Coin_Collect, TapSkillButton, TapUpgrade, BuyClick, Buy10Click, Fairy_Tap, TapOnSkillBtn, Skill_Activate, Skill_Play, Hero_BtnClick, Hero_Activate, Hero_Upgrade, End };
public enum TutorialState_Demo { Start, PlayerView, TapUpgrade, AutoCollectLitecoin, TapTap, PlayerViewScroll, Skills, AllSkills, Unlockables, ExchangeView, Exchange, LitecoinExchange, DashSelect, MinerView, LitecoinBuy, DashBuy, End };
public enum RG_Remote_String_Name {
    Villain_Defualt_Hp_Multiplier,
    Villain_Base_Gold_Multiplier,
    Fairy_Coin_LootBag_Multiplier,
    PowerUps_Usage_Cost_Multiplier,
    How_Many_Minutes_Doom_Is_Active,
    How_Many_Minutes_Send_Push_Notification,
    Spin_Wheel_Time_Duration_Minutes,
    GiftBag_Time_Duration_Minutes,
    GiftBag_Time_SpeedUp_In_Minutes
}
/// <summary>
/// Serializable so Unity can show and save a pack's name, diamond count and price in the inspector.
/// </summary>
[Serializable]
public struct DiamondsPackInfo {
    public DiamondsPackName PackName;
    public int DiamondsPack;
    public float price;
}
/// <summary>
/// Links one diamond-earning goal to a target value and a reward multiplier, and is serializable so
/// the inspector can edit it.
/// </summary>
[Serializable]
public struct DE_Info {
    public DE_Name name;
    public int targetVal;
    public float rewardMul;
}
/// <summary>
/// The goals that DE_Info.name can refer to.
/// </summary>
public enum DE_Name {
    NumberOfGameLevelReached,
    NumberOfVillainKill,
    NumberOfFairyLoot,
    NumberOfWatchedAds,
    SinghamLevelReached,
    NumberOfSkillUsed,
    AllFriendsActivatedReward,
    AllSkillActivatedReward
}
