/*
 * Boots the plugin stack during the splash screen and fills RemoteData with tuning numbers.
 * SetupRG starts the splash animation and initializes the manager and the game-balancing plugin.
 * Inside the plugin's completion callback it either keeps the local data or runs
 * FetchValueFromRGServer, then initializes ad mediation. Both branches end the same way:
 * hasFetched is set, PlayerProgress.Inst.Init runs, and then splash.OnLoadGame. The object
 * survives scene loads.
 */
using System;
using System.Globalization;
using UnityEngine;
using ZalreLia;
using ZalreLia.GameBalancing;
using ZalreLia.Utilities;
using ZalreLia.AdMediation.Runtime;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class FirebaseRemoteConfigHandler : MonoBehaviour
{
    public static FirebaseRemoteConfigHandler Inst;
    public RemoteData remoteData;

    [SerializeField]
    public Splash splash;
    public bool hasFetched = false;

    private void Awake()
    {
        // Kept across scene loads so Inst stays valid after the splash scene is replaced.
        DontDestroyOnLoad(gameObject);
        Inst = this;
    }
    public void SetupRG()
    {
        splash.StartLoadingAnimation();
        ZalreLiaManager.Initialize();
        GameBalancingPlugin.Initialize(Application.systemLanguage.ToString(), false, () =>
         {
             ZalreLiaLogs.Log("====>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>Game Balancing Plugin Initialized ");
             // With local remote data the server values are skipped entirely, and RemoteData keeps
             // whatever it already holds.
             if (PlayerProgress.Inst.isUseLocalRemoteData)
             {
                 hasFetched = true;
                 print("RG Data Feched Success.");                 
                 PlayerProgress.Inst.Init();
                 splash.OnLoadGame();
             }
             else
             {
                 FetchValueFromRGServer();
            }
            // Runs after either branch inside the same callback, so ad mediation starts only after
            // the fetch and PlayerProgress.Init have returned.
            RGAdMediationManager.Initialize();
         }, false);

    }
    public void FetchValueFromRGServer()
    {
        print("----->>> Fetchvalue start.....");

        // Each enum member names its own key and yields one float. InvariantCulture makes "1.5"
        // parse with a dot on any device locale. A non-numeric value throws, which stops the fetch
        // before hasFetched, Init and OnLoadGame.
        foreach (RG_Remote_String_Name ch in Enum.GetValues(typeof(RG_Remote_String_Name)))
        {
            remoteData.SetVariablesMultiplierValues(ch, float.Parse( PluginsManager.GetVariableValue(ch.ToString()), CultureInfo.InvariantCulture));
        }

        for (int i = 0; i < remoteData.powerUpsData.Length; i++)
        {
            print("--->" + remoteData.powerUpsData[i].powerupName + " = " + remoteData.powerUpsData[i].powerupName.ToString() + "_ActivePrice");
            Debug.Log("Value Of Remote value : " + PluginsManager.GetVariableValue(remoteData.powerUpsData[i].powerupName.ToString() + "_ActivePrice"));

            // The keys are built from the name. A power-up named X reads "X_ActivePrice" with the
            // flag true and "X_Upgrade_Multiplier" with the flag false.
            remoteData.SetPowerUpsData(remoteData.powerUpsData[i].powerupName, float.Parse( PluginsManager.GetVariableValue(remoteData.powerUpsData[i].powerupName.ToString() + "_ActivePrice"), CultureInfo.InvariantCulture), true);
            remoteData.SetPowerUpsData(remoteData.powerUpsData[i].powerupName, float.Parse( PluginsManager.GetVariableValue(remoteData.powerUpsData[i].powerupName.ToString() + "_Upgrade_Multiplier"), CultureInfo.InvariantCulture), false);//price
        }
         //for Skill Data Fetch
        for (int i = 0; i < remoteData.skillsData.Length; i++)
        {
            remoteData.SetSkillsData(remoteData.skillsData[i].skillName, float.Parse( PluginsManager.GetVariableValue(remoteData.skillsData[i].skillName.ToString() + "_ActivePrice"), CultureInfo.InvariantCulture), true);
            remoteData.SetSkillsData(remoteData.skillsData[i].skillName, float.Parse( PluginsManager.GetVariableValue(remoteData.skillsData[i].skillName.ToString() + "_DPS_Multiplier"), CultureInfo.InvariantCulture), false);//Multiplier
        }

        //for Friend
        for (int i = 0; i < remoteData.HeroData.Length; i++)
        {
            // Index 0 gets no server values and keeps its serialized price and multiplier.
            if (i != 0)//Ignore as of first was there by default
            {
                remoteData.SetHerosData(remoteData.HeroData[i].heroName, float.Parse( PluginsManager.GetVariableValue(remoteData.HeroData[i].heroName.ToString() + "_ActivePrice"), CultureInfo.InvariantCulture), true);
                remoteData.SetHerosData(remoteData.HeroData[i].heroName, float.Parse( PluginsManager.GetVariableValue(remoteData.HeroData[i].heroName.ToString() + "_DPS_Multiplier"), CultureInfo.InvariantCulture), false);
            }
        }
        //for DiamondsEarningReward 
        for (int i = 0; i < remoteData.DER_Info.DE_Info.Length; i++)
        {
            // These two reward kinds read only a reward multiplier; every other kind also reads
            // "Diamond_Earning_<name>_TargetValue".
            if (remoteData.DER_Info.DE_Info[i].name != DE_Name.AllFriendsActivatedReward && remoteData.DER_Info.DE_Info[i].name != DE_Name.AllSkillActivatedReward)
                remoteData.SetDED_DE_Info(remoteData.DER_Info.DE_Info[i].name, float.Parse( PluginsManager.GetVariableValue("Diamond_Earning_" + remoteData.DER_Info.DE_Info[i].name + "_TargetValue"), CultureInfo.InvariantCulture), false);
            remoteData.SetDED_DE_Info(remoteData.DER_Info.DE_Info[i].name, float.Parse( PluginsManager.GetVariableValue("Diamond_Earning_" + remoteData.DER_Info.DE_Info[i].name + "_Reward_Multiplier"), CultureInfo.InvariantCulture), true);
        }
        //For Hero lvl Reached
        for (int i = 0; i < remoteData.DER_Info.HeroLvlReached.Length; i++)
        {
            // This loop passes the array index, while the skills loop below passes the typ value.
            // int.Parse here uses the current culture.
            remoteData.SetDED_HeroLvlReached(i, int.Parse( PluginsManager.GetVariableValue("Diamond_Earning_" + remoteData.DER_Info.HeroLvlReached[i].typ + "_Level_Reached")));
        }
        remoteData.DER_Info.HeroDiamondMul = float.Parse( PluginsManager.GetVariableValue("Diamond_Earning_Heros_Reward_Mutiplier"), CultureInfo.InvariantCulture);
        //for Skills Lvl Reached
        for (int i = 0; i < remoteData.DER_Info.SkillsLevelReached.Length; i++)
        {
            remoteData.SetDED_SkillsLvlReached(remoteData.DER_Info.SkillsLevelReached[i].typ, int.Parse( PluginsManager.GetVariableValue("Diamond_Earning_" + remoteData.DER_Info.SkillsLevelReached[i].typ + "_Level_Reached")));
        }
        remoteData.DER_Info.SkillDiamondMul = float.Parse( PluginsManager.GetVariableValue("Diamond_Earning_Skills_Reward_Mutiplier"), CultureInfo.InvariantCulture);

        //IAP        
        foreach (DiamondsPackName packName in Enum.GetValues(typeof(DiamondsPackName)))
        {
            // RemoveAds has no numeric remote key, so it is excluded from the pack amounts.
            if (packName != DiamondsPackName.RemoveAds)
            {
                remoteData.SetInAppData(packName, int.Parse( PluginsManager.GetVariableValue(packName.ToString())));
            }
        }
        // Spin data comes from a bundled Resources file, not from the server, and is loaded just
        // before the fetch is marked complete.
        FetchSpinWheelDataFromJson();
        hasFetched = true;
        print("RG Data Feched Success.");


        PlayerProgress.Inst.Init();
        splash.OnLoadGame();

    }
    private void FetchSpinWheelDataFromJson()//For Now Local file is in use
    {
        // Resources.Load returns null when no asset exists at this path. The method then logs and
        // returns, leaving spinInfo as it was.
        TextAsset jsonTextFile = Resources.Load("SeldeTroData/game_variable_api_files/cdn_files/SpinData") as TextAsset;
        if (jsonTextFile == null)
        {
            Debug.LogError("NULL");
            return;
        }
        Debug.Log(jsonTextFile.text);
        // JsonUtility fills a new SpinInfo from the file's text, replacing any previous value.
        remoteData.spinInfo = JsonUtility.FromJson<SpinInfo>(jsonTextFile.text);
    }

}
