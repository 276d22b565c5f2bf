/*
 * Plain serializable data classes for the player's progress: currency totals, settings, prestige
 * and villain counters, and timer strings. They also hold lists of heroes, skills, artefacts and
 * power-ups, a daily reward record and diamond-earning counters. Heros, Skill and ArtafectInfo
 * share the unlocked, active and level fields of BaseInfo. Each entry class has a parameterless
 * constructor next to its filling constructor, so it can be built empty and set field by field.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Progress {

  public int UpgradeType;
  public int SubHeroUpgradetype;

  public double TotalCoins, TotalDiamonds;
  public int Level;
  public bool DamageTextAnimation, Artifacts;
  public string SinghamName;
  public bool ScientificNotation;

  public int SoundVolume, MusicVolume;
  public bool NotificationOnOff;

  /// <summary>
  /// BG_ParticleHandler uses this value directly as an index into its particle array at start, so
  /// it must stay between 0 and that array's length minus one.
  /// </summary>
  public int bgLevelNo;
  public int NumberOfPrestige;
  public float PrestigeMul;
  public int villainCounter;
  public double TotalVillainKill = 0;

  public double TotalCollectedCoins = 0.0;

  public bool IsAdsRemove;

  //Dps Calculator
  public double LSDPS;
  public double FriendsDPS;

  //SpinData
  public string SpinTime;
  public string GiftTime;

  public List<Heros> heros;

  public List<Skill> skills;

  public List<ArtafectInfo> artefects;

  public List<Power> powerups;

  public DailyRewardInfo rewardInfo;

  /// <summary>
  /// A new instance starts with exactly five entries, all false.
  /// </summary>
  public bool[] freeUsePowerUps = new bool[5];

  public DiamondEarningData diamondEarningData;
}

[Serializable]
public class ArtafectInfo : BaseInfo {
  public LS.LSArtefects type;

  public ArtafectInfo() { }

  public ArtafectInfo(LS.LSArtefects typ, bool isunlk, bool isActive, int lvl) {
    type = typ;
    isUnlocked = isunlk;
    this.isActive = isActive;
    Level = lvl;
  }

}

[Serializable]
public class Heros : BaseInfo {
  public LS.LSHeros type;
  public Heros() { }

  public Heros(LS.LSHeros typ, bool isunlk, bool isActive, int lvl) {
    type = typ;
    isUnlocked = isunlk;
    this.isActive = isActive;
    Level = lvl;
  }
}

[Serializable]
public class BaseInfo {
  /// <summary>
  /// Entries built with the parameterless constructor start locked, inactive and at level 0.
  /// </summary>
  public bool isUnlocked = false, isActive = false;
  public int Level = 0;
}

[Serializable]
public class Skill : BaseInfo {
  public LS.LSSkills type;
  public Skill() { }

  public Skill(LS.LSSkills typ, bool isunlk, bool isActive, int lvl) {
    type = typ;
    isUnlocked = isunlk;
    this.isActive = isActive;
    Level = lvl;
  }

}

[Serializable]
public class DailyRewardInfo {
  public double Coin;
  public int collectCount;
  public DateTime nextRewardDate;
  public double rewardBonus;
  public List<double> rewards;
}

[Serializable]
public class Power {
  /// <summary>
  /// Power does not derive from BaseInfo. It declares its own flags and a lowercase level field, so
  /// code that handles BaseInfo does not cover power-ups.
  /// </summary>
  public bool isUnlocked, isActive;
  public LS.LSPowerUp type;
  public int level;

  public Power() { }

  public Power(LS.LSPowerUp typ, bool isunl, bool isact, int lvl) {
    type = typ;
    isUnlocked = isunl;
    isActive = isact;
    level = lvl;
  }
}

[Serializable]
public class DiamondEarningData {

  public int VillainKillReached;
  public int LevelReached;
  public int TotalMonkeyLoot;
  public int TotalWatchedAds;
  public int TotalSkillUsed;
}
