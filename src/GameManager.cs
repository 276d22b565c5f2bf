using LS;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Scene singleton that loads the runtime values from the save, builds the tap hero and the
/// artefacts, and tells the shop cells when to build and refresh themselves.
/// Kept in the global namespace: inside LS, Skill would bind to LS.Skill, not the save record.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Inst;

    /// <summary>
    /// Coins changed: every coin-priced cell refreshes. Raised only by ReloadData.
    /// </summary>
    public static event Action OnCoinCollected;
    /// <summary>
    /// Diamonds changed: every power-up cell refreshes. Raised only by ReloadDiamondData.
    /// </summary>
    public static event Action OnReloadDiamondData;
    public static event Action<Heros> OnSetHero;
    public static event Action<Skill> OnSetSkill;
    public static event Action<Power> OnSetPowerUp;
    public static event Action<ArtafectInfo> OnSetArtefect;
    public static event Action<int, double> OnPowerUpUpgrad;
    public static event Action<int, double> OnPlayPowerUp;

    /// <summary>
    /// Activation prices of AE_1..AE_20.
    /// </summary>
    public ArtefectsDefaultValues artefectsDefaultValus = new ArtefectsDefaultValues();
    /// <summary>
    /// The AE cells in order: AE_1 at index 0.
    /// </summary>
    public GameObject[] artefectsCell;
    public DpsHandller dpsHandller;
    /// <summary>
    /// Seconds each power-up lasts, in LSPowerUp order.
    /// </summary>
    public float[] powerupTime = new float[5];
    /// <summary>
    /// Parent of the coins and texts spawned at run time.
    /// </summary>
    public GameObject runtimeEnvironment;

    internal LittleShingham ls;
    internal ArtefectContainer artefectContainer;
    internal IUpdatedResponder updatedResponder;

    private static readonly string[] suffixes = { "", "K", "M", "B", "T" };

    void Awake()
    {
        Inst = this;

        // The save was loaded in the splash scene; the spend paths work on LSConfig from here on.
        Progress info = PlayerProgress.Inst.Info;
        LSConfig.TOTAL_COINS = info.TotalCoins;
        LSConfig.TOTAL_DIAMONDS = info.TotalDiamonds;
        LSConfig.LEVEL = info.Level;
        LSConfig.VILLAIN_COUNTER = info.villainCounter;
        LSConfig.PRESTIGE_MUL = info.PrestigeMul;
        LSConfig.UPGRADE_TYPE = (UpgradeType)info.UpgradeType;
        LSConfig.SUBHERO_UPGRADE_TYPE = (UpgradeType)info.SubHeroUpgradetype;
        LSConfig.cRType = info.ScientificNotation ? CRType.Scientific : CRType.Number;

        artefectContainer = new ArtefectContainer();

        // Built here, not in Start, because the cells and controllers read ls in their Start.
        RemoteData remote = PlayerProgress.Inst.remoteData;
        HeroData hd = remote.HeroData[(int)LSHeros.LittleSingham];
        ls = new LittleShingham(hd.activePrice, hd.value);
        // Upgrade adds levels to the new hero's level 0.
        ls.Upgrade(info.heros[(int)LSHeros.LittleSingham].Level);

        // Saved and remote skill lists are both in LSSkills order.
        List<Skill> sk = info.skills;
        SkillsData[] sd = remote.skillsData;
        ls.punjaAttack = new PunjaAttack(sd[0].activePrice, sk[0].Level, 0, sk[0].isUnlocked, sk[0].isActive, sd[0].value);
        ls.superStrength = new SuperStrength(sd[1].activePrice, sk[1].Level, 1, sk[1].isUnlocked, sk[1].isActive, sd[1].value);
        ls.roarWithJump = new RoarWithJump(sd[2].activePrice, sk[2].Level, 2, sk[2].isUnlocked, sk[2].isActive, sd[2].value);
        ls.superTackle = new SuperTackle(sd[3].activePrice, sk[3].Level, 3, sk[3].isUnlocked, sk[3].isActive, sd[3].value);
        ls.scarfStrike = new ScarfStrike(sd[4].activePrice, sk[4].Level, 4, sk[4].isUnlocked, sk[4].isActive, sd[4].value);
    }

    /// <summary>
    /// One frame late: the cells subscribe in OnEnable, read LocalizationManager.info (filled in
    /// its Start) and, for LittleShinghamCell, take ls in Start.
    /// </summary>
    IEnumerator Start()
    {
        yield return null;

        Progress info = PlayerProgress.Inst.Info;
        foreach (Heros h in info.heros)
        {
            if (OnSetHero != null) OnSetHero(h);
        }
        foreach (Skill s in info.skills)
        {
            if (OnSetSkill != null) OnSetSkill(s);
        }
        foreach (Power p in info.powerups)
        {
            if (OnSetPowerUp != null) OnSetPowerUp(p);
        }
        foreach (ArtafectInfo a in info.artefects)
        {
            if (a.isUnlocked) UnlockArtefect(a);
        }

        ReloadData();
        ReloadDiamondData();
        // DpsHandller.Start ran before the friends' cells were built; it shows their DPS now.
        dpsHandller.DisplayHerosDPS();
    }

    /// <summary>
    /// Spend paths change LSConfig.TOTAL_COINS alone, so the save copy is taken from it here.
    /// </summary>
    public static void ReloadData()
    {
        PlayerProgress.Inst.Info.TotalCoins = LSConfig.TOTAL_COINS;
        if (OnCoinCollected != null) OnCoinCollected();
    }

    public static void ReloadDiamondData()
    {
        PlayerProgress.Inst.Info.TotalDiamonds = LSConfig.TOTAL_DIAMONDS;
        if (OnReloadDiamondData != null) OnReloadDiamondData();
    }

    public static void OnPowerUpCostUpgrad(int id, double cost)
    {
        if (OnPowerUpUpgrad != null) OnPowerUpUpgrad(id, cost);
    }

    public static void PlayPowerUpAction(int id, double val)
    {
        if (OnPlayPowerUp != null) OnPlayPowerUp(id, val);
    }

    /// <summary>
    /// Linear remap of value from inMin..inMax to outMin..outMax; not clamped.
    /// </summary>
    public static float Map(float inMin, float inMax, float outMin, float outMax, float value)
    {
        return (value - inMin) * (outMax - outMin) / (inMax - inMin) + outMin;
    }

    /// <summary>
    /// Switches the artefact's cell on (AE cells hide themselves in Awake and subscribe in
    /// OnEnable), then lets it build itself.
    /// </summary>
    public void UnlockArtefect(ArtafectInfo info)
    {
        artefectsCell[(int)info.type].SetActive(true);
        if (OnSetArtefect != null) OnSetArtefect(info);
    }

    /// <summary>
    /// Short form: 0, 0.3, 999, 1.5K, 2.25M, then B, T, aa, ab ... Scientific notation from 1000
    /// up when it is switched on in the settings.
    /// </summary>
    public string Formate(double v)
    {
        if (v == 0) return "0";

        double abs = Math.Abs(v);
        if (Math.Round(abs, 2) < 1000) return v.ToString("0.##", CultureInfo.InvariantCulture);
        if (LSConfig.cRType == CRType.Scientific) return v.ToString("0.##E+0", CultureInfo.InvariantCulture);

        int tier = (int)(Math.Log10(abs) / 3);
        double mantissa = v / Math.Pow(1000, tier);
        // 999.999K would round to 1000K; show 1M instead.
        if (Math.Round(Math.Abs(mantissa), 2) >= 1000)
        {
            tier++;
            mantissa /= 1000;
        }
        return mantissa.ToString("0.##", CultureInfo.InvariantCulture) + Suffix(tier);
    }

    private static string Suffix(int tier)
    {
        if (tier < suffixes.Length) return suffixes[tier];
        // After T come two letters: aa, ab ... az, ba ...
        int n = tier - suffixes.Length;
        return "" + (char)('a' + n / 26) + (char)('a' + n % 26);
    }
}
