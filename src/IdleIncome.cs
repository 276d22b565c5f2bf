/*
 * Estimates progress made while the app was away. Pause and quit events save the wall-clock time;
 * on resume the elapsed seconds, capped, become damage from the summed DPS of the active character
 * cells. That damage is spent killing villains in order, adding gold and advancing the villain
 * counter and level. OnEnable subscribes to the PlayerProgress events.
 * GetTotalGoldForLocalNotification runs the same simulation for a given time and restores the
 * level afterwards. GetLastPlayedTime turns the saved time into text.
 */
using System.Collections;
using UnityEngine;
using TMPro;
using System;
using LS;
using System.Collections.Generic;

public class IdleIncome : MonoBehaviour
{
    public static IdleIncome inst;
    /// <summary>
    /// Holds DateTime.Now.ToBinary() written as a decimal string by SaveData.
    /// </summary>
    string timePrefName = "IDLE_INCOME_QUIT_TIME_TEST";
    bool isPaused = false;
    public double gold;
    [SerializeField]
    private float timeDur;
    /// <summary>
    /// False until the first resume event. That event only sets it, so offline income is computed
    /// from the second resume onward.
    /// </summary>
    bool isAfterOpen;
    LS.Titan titan;
    LS.Titan mummy;
    LS.Boss stoneAliens;
    private double tot_DPS;

    private void OnEnable()
    {
        Debug.Log("IdleIncome Enable call");
        PlayerProgress.OnApplicationPauseEvent += OnAppPause;
        PlayerProgress.OnApplicationQuitEvent += SaveData;
        Debug.Log("IdleIncome Enable Over call");

    }
    void OnDisable()
    {
        PlayerProgress.OnApplicationPauseEvent -= OnAppPause;
        PlayerProgress.OnApplicationQuitEvent -= SaveData;
    }
    private void Awake()
    {
        Debug.Log("IdleIncome Awake call");

        inst = this;
        isAfterOpen = false;
    }
    private void Start()
    {
    }

    public void GetDamage()
    {
        // Gold is reset on every call. Absences under 120 seconds, including the 0 returned when
        // no time was saved, award nothing.
        gold = 0;
        if (timeDur < 120)
        {
            return;
        }
        print("last Time : " + timeDur + " Coin:" + PlayerProgress.Inst.Info.TotalCoins + " lvl:" + PlayerProgress.Inst.Info.Level + " LSConfig:" + LSConfig.LEVEL);
        print("----->" + LSConfig.VILLAIN_COUNTER + " player Progress Villcin counte : " + PlayerProgress.Inst.Info.villainCounter);
        SetTotalDPS();
        // For example, 50 DPS over 600 seconds gives 30000 damage to spend on villains.
        double damage = tot_DPS * timeDur;

        print("Idle Income Make Damage : " + damage + " totalDPS " + tot_DPS);
        mummy = new Mummy(PlayerProgress.Inst.remoteData.VillainDefualtHp, PlayerProgress.Inst.remoteData.VillainBaseGold);
        stoneAliens = new StoneAliens(PlayerProgress.Inst.remoteData.VillainDefualtHp, PlayerProgress.Inst.remoteData.VillainBaseGold);
        
        int levelIncrease = 0;
        while (true)
        {
            print("==>" + LSConfig.VILLAIN_COUNTER);
            // Counters 0 to 7 select the mummy; 8, or a negative value, selects the stone alien.
            if (LSConfig.VILLAIN_COUNTER < 8 && LSConfig.VILLAIN_COUNTER >= 0)
            {
                titan = mummy;
            }
            else
            {
                titan = stoneAliens;
            }

            if (damage >= titan.GetHP())
            {
                damage = damage - titan.GetHP();
                gold += titan.Gold;
                // For example, at counter 7 with damage for two kills: the mummy dies and the
                // counter becomes 8; the stone alien then dies, the counter resets to -1, the
                // level rises, and the increment brings the counter to 0.
                if (LSConfig.VILLAIN_COUNTER == 8 || LSConfig.VILLAIN_COUNTER < 0)
                {
                    print("counter reset:");
                    LSConfig.VILLAIN_COUNTER = -1;
                    levelIncrease++;
                    LSConfig.LEVEL++;
                    PlayerProgress.Inst.Info.Level++;
                }
                LSConfig.VILLAIN_COUNTER++;
                PlayerProgress.Inst.Info.TotalVillainKill++;
            }
            else
            {
                break;
            }
        }
        // The simulated counter is persisted so the next save or session continues from it.
        PlayerProgress.Inst.Info.villainCounter = LSConfig.VILLAIN_COUNTER;
        // The banner shows only when gold rounds to at least 1; 0.4 gold shows nothing.
        if (Math.Round(gold) >= 1)
        {
            LSUIManager.inst.txtIdleIncome.text = GameManager.Inst.Formate(Math.Round(gold));
            LSUIManager.inst.txtIdleIncome.transform.parent.gameObject.SetActive(true);
            StartCoroutine(HideBannerAnimation());
        }
        // Runs even when no villain died, letting the diamond earnings re-check their kill totals.
        DiamondsEarningHandler.inst.VillainKill();
        print("Idle Income Gold Is : " + Mathf.RoundToInt((float)this.gold) + " lvl:" + PlayerProgress.Inst.Info.Level + " LSConfig:" + LSConfig.LEVEL + " LSCONFIG VILLAIN Counter:" + LSConfig.VILLAIN_COUNTER);
        print("Total Coin:" + PlayerProgress.Inst.Info.TotalCoins);
    }

    IEnumerator HideBannerAnimation()
    {
        yield return new WaitForSeconds(1);
        SoundManager.inst.PlayIdleIncomeEnable();
        // Polls every 0.02 seconds until the label reads exactly "0", then waits 3 seconds, plays
        // the hide animation, and deactivates the banner one second later.
        while (LSUIManager.inst.txtIdleIncome.text!="0")
        {
            yield return new WaitForSeconds(0.02f);
        }
        yield return new WaitForSeconds(3);
        LSUIManager.inst.txtIdleIncome.transform.parent.GetComponent<Animatable>().HideAnimation();
        yield return new WaitForSeconds(1);
        LSUIManager.inst.txtIdleIncome.transform.parent.gameObject.SetActive(false);
    }
    void SetTotalDPS()
    {
        // Only cells whose isActive flag is set contribute, and each contributes its currentDPS.
        tot_DPS = 0;
        double kavaDPS = 0, havldarKaratDPS = 0, babliDPS = 0, professorAvishkarDPS = 0, lattuDPS = 0, mayorDPS = 0, montuDPS = 0;

        kavaDPS += (KavyaCell.isActive) ? KavyaCell.currentDPS : 0;
        havldarKaratDPS += (HavldarKarateCell.isActive) ? HavldarKarateCell.currentDPS : 0;
        babliDPS += (BabliCell.isActive) ? BabliCell.currentDPS : 0;
        professorAvishkarDPS += (ProfessorAvishkarCell.isActive) ? ProfessorAvishkarCell.currentDPS : 0;
        lattuDPS += (LattuCell.isActive) ? LattuCell.currentDPS : 0;
        mayorDPS += (MayorCell.isActive) ? MayorCell.currentDPS : 0;
        montuDPS += (MontuCell.isActive) ? MontuCell.currentDPS : 0;
        tot_DPS = kavaDPS + havldarKaratDPS + babliDPS + professorAvishkarDPS + lattuDPS + mayorDPS + montuDPS;

    }
    public float GetLastOpenTime()
    {
        if (PlayerPrefs.HasKey(timePrefName))
        {
            DateTime endTime = DateTime.Now;
            DateTime startTime = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString(timePrefName)));
            TimeSpan difference = endTime.Subtract(startTime);
            float time = (float)difference.TotalSeconds;
            // The elapsed time is capped at PushNotificationTime minutes; for example, a value of
            // 120 caps it at 7200 seconds.
            if (time >= PlayerProgress.Inst.remoteData.PushNotificationTime * 60)
            {
                time = PlayerProgress.Inst.remoteData.PushNotificationTime * 60;
            }
            return time;
        }
        return 0;
    }

    int DoomTimeCal()
    {
        return 0;

    }

    private void OnAppPause(bool _value)
    {
        isPaused = _value;
        print("OnAppPause: " + _value);
        // Pausing saves the timestamp. Resuming recomputes timeDur before deciding whether to
        // award income.
        if (isPaused is true)
        {
            SaveData();
        }
        else
        {
            timeDur = GetLastOpenTime();
            if (isAfterOpen)
            {
                print("Idle Villain counter : " + LSConfig.VILLAIN_COUNTER + "  Player Progress : " + PlayerProgress.Inst.Info.villainCounter);

                GetDamage();
                // When gold was earned, the on-screen villain is killed and the level image
                // refreshed, so the scene matches the advanced counter.
                if (gold > 0)
                {
                    VillainsCharacter.inst.KillVillainQuick();
                    LSUIManager.inst.lSLevelScreenViewController.SetStartLevelImage();
                }
            }
            else
            {
                isAfterOpen = true;
            }
        }
    }
    void SaveData()
    {
        PlayerProgress.Inst.Info.villainCounter = LSConfig.VILLAIN_COUNTER;
        print("LSconfig villain counter : " + LSConfig.VILLAIN_COUNTER);
        // PlayerPrefs.Save writes to disk immediately, so a later quit or kill still sees this
        // timestamp.
        PlayerPrefs.SetString(timePrefName, DateTime.Now.ToBinary().ToString());
        PlayerPrefs.Save();
    }

    public double GetTotalGoldForLocalNotification(int _time)
    {
        print("Ls lvl:" + LSConfig.LEVEL);
        // Saved so the level raised during the simulation can be put back at the end.
        int saveLevel = (int)LSConfig.LEVEL;
        SetTotalDPS();
        // DPS below 1 returns 0 before any simulation.
        if (tot_DPS < 1)
        {
            return 0;
        }
        double damage = tot_DPS * _time;


        mummy = new Mummy(PlayerProgress.Inst.remoteData.VillainDefualtHp, PlayerProgress.Inst.remoteData.VillainBaseGold);
        stoneAliens = new StoneAliens(PlayerProgress.Inst.remoteData.VillainDefualtHp, PlayerProgress.Inst.remoteData.VillainBaseGold);
        // A local copy, so the real villain counter is untouched. Unlike GetDamage, only values of
        // 8 and above select the stone alien.
        int villainCounter = LSConfig.VILLAIN_COUNTER;
        int levelIncres = 0;

        double gold = 0;

        while (true)
        {

            if (villainCounter < 8)
            {
                titan = mummy;
            }
            else
            {
                titan = stoneAliens;
            }
            if (damage >= titan.GetHP())
            {
                damage = damage - titan.GetHP();
                gold += titan.Gold;
                if (villainCounter == 8)
                {
                    villainCounter = -1;
                    levelIncres++;
                    LSConfig.LEVEL++;
                }

                villainCounter++;
            }
            else
            {
                break;
            }
        }
        print("<color=green>Push Notification</color> \nGold Is : " + Mathf.RoundToInt((float)gold)
            + "incres lvl: " + levelIncres + "Ls lvl after calculation:" + LSConfig.LEVEL + " LSCONFIG VILLAIN Counter:" + villainCounter);

        print("Ls lvl after calculation:" + LSConfig.LEVEL + " LSCONFIG VILLAIN Counter:" + villainCounter);
        // When levels were gained, LSConfig.LEVEL returns to its saved value and Info.Level is
        // overwritten with it.
        if (levelIncres != 0)
        {
            LSConfig.LEVEL = saveLevel;
            
            PlayerProgress.Inst.Info.Level =(int)LSConfig.LEVEL;
        }
        print("Save Level : " + LSConfig.LEVEL);
        return gold;
    }
    public string GetLastPlayedTime()
    {
        if (PlayerPrefs.HasKey(timePrefName))
        {
            DateTime endTime = DateTime.Now;
            DateTime startTime = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString(timePrefName)));
            TimeSpan difference = endTime.Subtract(startTime);

            // The largest nonzero unit wins: 1 day 5 hours gives "1 Day ago.", and 0 hours 45
            // minutes gives "45 Minutes ago.".
            if (difference.Days != 0)
            {
                return difference.Days + " Day ago.";
            }
            else if (difference.Hours != 0)
            {
                return difference.Hours + " Hours ago.";
            }
            else
            {
                return difference.Minutes + " Minutes ago.";
            }
        }
        return "First time open.";
    }
}
