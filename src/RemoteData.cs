/*
 * Holds tunable game values in a ScriptableObject asset, created from the RemoteData asset menu.
 * These are power-up, skill and hero prices and values, villain and loot multipliers, timer
 * minutes, diamond-earning targets, in-app pack sizes and spin-wheel rewards. Incoming values are
 * written through the setter methods. Most of these cast an enum to an array index, so each array
 * must be ordered to match its enum's numeric values. Values arrive as floats, and every int field
 * receives them truncated toward zero.
 */
using Stores;
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "RemoteData", menuName = "RemoteData")]
public class RemoteData : ScriptableObject {

  public PowerUpsData[] powerUpsData;
  public SkillsData[] skillsData;
  public HeroData[] HeroData;

  public float VillainDefualtHp;
  public int VillainBaseGold;
  public int FairyCoinMultiplier;

  /// <summary>
  /// The range in this header is only a hint in the Inspector. SetVariablesMultiplierValues stores
  /// whatever value it receives.
  /// </summary>
  [Header("Enter Powerup cost multiplier.(val between 1.0 to 10.0)")]
  public float PowerUpCostMul;

  [Header("Enter Minute For Doom is Activate.")]
  public int DoomActivatedTime;

  public DiamondEarningRemoteInfo DER_Info;
  public InAppPurchase inAppPurchase;

  [Header("Enter Minutes For Get Push Notification.")]
  public int PushNotificationTime;

  [Header("Spin WheelData.")]
  public int Enter_SpinWheel_Open_Time_Minutes;
  public SpinInfo spinInfo;

  [Header("GiftBox Time")]
  public float Enter_GiftBox_Open_Time_Minutes;
  public float GiftBox_SpeedUp_In_Minutes;

  /// <summary>
  /// The bool picks the field: true stores the value as an integer price, false stores the raw
  /// float. For example, the power-up whose enum value is 2 with 12.7 and true sets
  /// powerUpsData[2].activePrice to 12. SetSkillsData and SetHerosData work the same way on their
  /// arrays.
  /// </summary>
  public void SetPowerUpsData(LS.LSPowerUp powerups, float remoteValue, bool isActivePrice) {
    if (isActivePrice) {
      powerUpsData[(int)powerups].activePrice = (int)remoteValue;
    } else
      powerUpsData[(int)powerups].value = remoteValue;
  }

  public void SetSkillsData(LS.LSSkills skills, float remoteValue, bool isActivePrice) {
    if (isActivePrice) {
      skillsData[(int)skills].activePrice = (int)remoteValue;
    } else
      skillsData[(int)skills].value = remoteValue;
  }

  public void SetHerosData(LS.LSHeros heros, float remoteValue, bool isActivePrice) {
    if (isActivePrice) {
      HeroData[(int)heros].activePrice = (int)remoteValue;
    } else
      HeroData[(int)heros].value = remoteValue;
  }

  /// <summary>
  /// Names not listed here fall to the default case and change nothing. For int targets, 4.9
  /// becomes 4.
  /// </summary>
  public void SetVariablesMultiplierValues(RG_Remote_String_Name nm, float val) {
    switch (nm) {
      case RG_Remote_String_Name.Villain_Defualt_Hp_Multiplier:
        VillainDefualtHp = val;
        break;
      case RG_Remote_String_Name.Villain_Base_Gold_Multiplier:
        VillainBaseGold = (int)val;
        break;
      case RG_Remote_String_Name.Fairy_Coin_LootBag_Multiplier:
        FairyCoinMultiplier = (int)val;
        break;
      case RG_Remote_String_Name.PowerUps_Usage_Cost_Multiplier:
        PowerUpCostMul = val;
        break;
      case RG_Remote_String_Name.How_Many_Minutes_Doom_Is_Active:
        DoomActivatedTime = (int)val;
        break;
      case RG_Remote_String_Name.How_Many_Minutes_Send_Push_Notification:
        PushNotificationTime = (int)val;
        break;
      case RG_Remote_String_Name.Spin_Wheel_Time_Duration_Minutes:
        Enter_SpinWheel_Open_Time_Minutes = (int)val;
        break;
      case RG_Remote_String_Name.GiftBag_Time_Duration_Minutes:
        Enter_GiftBox_Open_Time_Minutes = (int)val;
        break;
      case RG_Remote_String_Name.GiftBag_Time_SpeedUp_In_Minutes:
        GiftBox_SpeedUp_In_Minutes = (int)val;
        break;
      default:
        break;
    }
  }

  /// <summary>
  /// When isMultiplier is true, the value becomes the entry's reward multiplier. Otherwise it
  /// becomes the entry's target, truncated to an int.
  /// </summary>
  public void SetDED_DE_Info(DE_Name dE_Name, float val, bool isMultiplier) {
    if (isMultiplier) {
      DER_Info.DE_Info[(int)dE_Name].rewardMul = val;
    } else
      DER_Info.DE_Info[(int)dE_Name].targetVal = (int)val;
  }

  /// <summary>
  /// Unlike the other setters, this one takes a plain index, not an enum.
  /// </summary>
  public void SetDED_HeroLvlReached(int id, int val) {
    DER_Info.HeroLvlReached[id].lvl = val;
  }

  public void SetDED_SkillsLvlReached(LS.LSSkills skills, int val) {
    DER_Info.SkillsLevelReached[(int)skills].lvl = val;
  }

  /// <summary>
  /// The diamond pack enum selects the entry whose pack size is replaced.
  /// </summary>
  public void SetInAppData(DiamondsPackName dPackNm, int val) {
    inAppPurchase.diamondsPackInfo[(int)dPackNm].DiamondsPack = val;
  }
}

[Serializable]
public class PowerUpsData {
  public LS.LSPowerUp powerupName;
  public int activePrice;
  public String info;
  public float value;
}

[Serializable]
public class SkillsData {
  public LS.LSSkills skillName;
  public int activePrice;
  public String info;
  public float value;
}

[Serializable]
public class HeroData {
  public LS.LSHeros heroName;
  public int activePrice;
  public String info;
  public float value;
}


[Serializable]
public class DiamondEarningRemoteInfo {
  public DE_Info[] DE_Info;

  public HeroLevelReached[] HeroLvlReached;
  public float HeroDiamondMul;
  public SkillsLevelReached[] SkillsLevelReached;
  public float SkillDiamondMul;

}

[Serializable]
public class InAppPurchase {

  [SerializeField]
  public DiamondsPackInfo[] diamondsPackInfo;
}

[Serializable]
public class SpinInfo {
  public List<SpinWheelData> SpinWheelData;
}

[Serializable]
public class SpinWheelData {
  public SpinPackName RewardType;
  public string ItemName;
  public int Quantity;
  public int Probablity;
}
