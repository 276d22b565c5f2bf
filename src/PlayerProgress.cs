/*
 * Keeps one player save record in memory and moves it between that object and a file, as binary or
 * as XML depending on isXml. Awake fixes the binary file path. Init then uses a PlayerPrefs flag
 * and whether the file exists to either build fresh defaults with SetData or read the stored
 * record with LoadProgress. Pause and quit callbacks raise static events and then call SaveData,
 * which writes only while the active scene is named Game. The object survives scene loads, and
 * other code reaches it through the static Inst and reads or changes the shared Info.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.SceneManagement;

public class PlayerProgress : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the latest instance; each Awake overwrites it, so with two such objects the
    /// last one to wake wins.
    /// </summary>
    public static PlayerProgress Inst;
    /// <summary>
    /// Read only by SetData, which takes the diamond earning targets from its DER_Info.DE_Info
    /// entries, so it must be assigned before a first-run Init.
    /// </summary>
    public RemoteData remoteData;

    /// <summary>
    /// When true, Init clears the LOAD2 flag so defaults are rebuilt; Init also sets it to true
    /// when the save file is missing.
    /// </summary>
    public bool isReset;
    public bool isUseLocalRemoteData;

    /// <summary>
    /// The whole saved state: SetData replaces it with defaults, and the load methods replace it
    /// with what the file holds.
    /// </summary>
    [SerializeField]
    internal Progress Info;

    /// <summary>
    /// Raised before the save in each callback, so subscribers can update Info before it is
    /// written; the pause event passes on Unity's paused flag.
    /// </summary>
    public static event Action<bool> OnApplicationPauseEvent;
    public static event Action OnApplicationQuitEvent;
    /// <summary>
    /// Chooses the XML or binary format in SaveData and LoadProgress; Init resets it to false, so
    /// after Init the binary file is used.
    /// </summary>
    public bool isXml = false;

    private bool isEditor = false;
    /// <summary>
    /// Location of the binary save file, chosen in Awake; the XML methods do not use it and read
    /// and write Data.xml under the persistent data path instead.
    /// </summary>
    private string path;
    private void Awake()
    {
        Inst = this;
        if (isEditor)
        {
            path = Application.dataPath + "/Resources/Data/BinaryData.txt";
        }
        else
        {
            path = Application.persistentDataPath + "/BinaryData.txt";
        }

    }

    private void Start()
    {
        // Keeps the object, and with it Inst and Info, alive when scenes change.
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Must run after Awake because it relies on path. Example: on a first launch with no file,
    /// isReset becomes true, LOAD2 is set to 0, and the check below sends control to SetData.
    /// </summary>
    internal void Init()
    {
        //checking save file is exist or not
        if (!System.IO.File.Exists(path))
        {
            isReset = true;
            Debug.Log("<color=red>File Not Found.</color>");
        }

        isXml = false;
        print("Init->"+isReset);
        if (isReset)
        {
            PlayerPrefs.SetInt("LOAD2", 0);
        }

        // LOAD2 is 1 only after SetData has run; any value below 1 means defaults are still
        // needed.
        if (PlayerPrefs.GetInt("LOAD2", 0) < 1)
        {
            print("call setdata.");
            SetData();//Set all Value
        }
        else
        {
            print("call Load Progres.");
            LoadProgress(); //Load Player Progress;
        }
    }
    /// <summary>
    /// Lets the first pause callback pass without saving; every later pause or resume calls
    /// SaveData.
    /// </summary>
    private bool  isFirstTime = true;
    void OnApplicationPause(bool _value)
    {
        if (OnApplicationPauseEvent != null)
        {
            OnApplicationPauseEvent(_value);
        }

        if(!isFirstTime)
            SaveData();
        else
        {
            isFirstTime = false;
        }
    }

    private void OnApplicationQuit()
    {
        if (OnApplicationQuitEvent != null)
        {
            OnApplicationQuitEvent();
        }
        SaveData();

    }

    //Store the Value In file 
    internal void SaveData()
    {
        // Outside the scene named Game nothing is written, so changes made elsewhere are kept only
        // once a save happens in that scene.
        if (SceneManager.GetActiveScene().name != "Game")
        {
            return;
        }

        print("DataSave");
        if (isXml)
        {
            Serialize(Info);

        }
        else
        {
            SerializeBinary(Info);
        }
    }
    internal void SaveProgress()
    {

    }

    //Get All Value from file . 
    internal void LoadProgress()
    {
        if (isXml)
        {
            Deserialize();
        }
        else
        {
            DeSerializeBinary();
        }
    }

    //Deserialize XML
    private void Deserialize()
    {
        // Reads Data.xml from the persistent data path and replaces Info with its contents.
        System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(Progress));
        System.IO.TextReader reader = new System.IO.StreamReader(Application.persistentDataPath + "/Data.xml");
        Info = (Progress)serializer.Deserialize(reader);
        reader.Close();
    }

    #region XML
    //Serialize XML
    private void Serialize(Progress p)
    {
        System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(Progress));
        using (System.IO.TextWriter writer = new System.IO.StreamWriter(Application.persistentDataPath + "/Data.xml"))
        {
            serializer.Serialize(writer, p);
        }
    }

    private void SerializeBinary(Progress p)
    {

        // FileMode.Create empties an existing file, so every save rewrites the whole record.
        System.IO.FileStream stream = new System.IO.FileStream(path, System.IO.FileMode.Create);
        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        bf.Serialize(stream, p);
        stream.Close();
    }

    //Deserialize Binary
    private void DeSerializeBinary()
    {
        // A missing file leads to fresh defaults from SetData instead of a read.
        if (System.IO.File.Exists(path))
        {
            System.IO.FileStream stream = new System.IO.FileStream(path, System.IO.FileMode.Open);
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            // The as cast leaves Info null if the stored object is not a Progress.
            Info = bf.Deserialize(stream) as Progress;
            stream.Close();
            print("Load Succes.");
        }
        else
        {
            SetData();
        }
    }

    #endregion

    //Set Default Value in file 
    private void SetData()
    {
        print("datta set");
        // Setting LOAD2 here makes the next Init load from the file instead of building defaults
        // again.
        PlayerPrefs.SetInt("LOAD2", 1);
        // Creates or empties the save file so that it exists even when the SaveData call at the
        // end writes nothing.
        System.IO.FileStream stream = new System.IO.FileStream(path, System.IO.FileMode.Create);
        stream.Dispose();

        //Set default value in file
        Info = new Progress();
        Info.TotalCoins = 0;

        Info.UpgradeType = 1;
        Info.SubHeroUpgradetype = 1;
        Info.Level = 1;
        Info.DamageTextAnimation = true;
        Info.Artifacts = true;
        Info.SinghamName = "Little Singham";
        Info.ScientificNotation = false;
        Info.SoundVolume = 3;
        Info.MusicVolume = 1;
        Info.NotificationOnOff = true;
        Info.bgLevelNo = 0;
        Info.NumberOfPrestige = 0;
        Info.PrestigeMul = 1;
        Info.villainCounter = 0;
        Info.TotalVillainKill = 0;
        Info.TotalCollectedCoins = 0;
        Info.IsAdsRemove = false;
        Info.LSDPS = 0;
        Info.FriendsDPS = 0;

        Info.SpinTime = "";
        Info.GiftTime = "";

        DailyRewardInfo d = new DailyRewardInfo();
        d.Coin = 0;
        d.collectCount = 0;
        d.nextRewardDate = DateTime.Now;
        d.rewardBonus = 1;
        d.rewards = new List<double>();
        // Fourteen rewards growing by 50 each: i = 1 gives 50, and i = 14 gives 700.
        for (int i = 1; i <= 14; i++)
        {
            d.rewards.Add(50 * i);
        }
        Info.rewardInfo = d;

        Info.heros = new List<Heros>();
        Info.skills = new List<Skill>();
        Info.artefects = new List<ArtafectInfo>();
        Info.powerups = new List<Power>();
        Info.diamondEarningData = new DiamondEarningData();

        // Only the first hero starts with both flags true; the other seven start with both false,
        // and every hero starts with value 1.
        Info.heros.Add(new Heros(LS.LSHeros.Shingham, true, true, 1));
        Info.heros.Add(new Heros(LS.LSHeros.Kavya, false, false, 1));
        Info.heros.Add(new Heros(LS.LSHeros.Karate, false, false, 1));
        Info.heros.Add(new Heros(LS.LSHeros.Babli, false, false, 1));
        Info.heros.Add(new Heros(LS.LSHeros.Avishkar, false, false, 1));
        Info.heros.Add(new Heros(LS.LSHeros.Mayor, false, false, 1));
        Info.heros.Add(new Heros(LS.LSHeros.Montu, false, false, 1));
        Info.heros.Add(new Heros(LS.LSHeros.Lattu, false, false, 1));

        Info.skills.Add(new Skill(LS.LSSkills.PunjaAttack, false, false, 0));
        Info.skills.Add(new Skill(LS.LSSkills.SuperStrength, false, false, 0));
        Info.skills.Add(new Skill(LS.LSSkills.RoarAttack, false, false, 0));
        Info.skills.Add(new Skill(LS.LSSkills.SuperTackle, false, false, 0));
        Info.skills.Add(new Skill(LS.LSSkills.ScarfStrike, false, false, 0));

        Info.artefects.Add(new ArtafectInfo(LS.LSArtefects.AE_1, true, false, 0));
        Info.artefects.Add(new ArtafectInfo(LS.LSArtefects.AE_2, true, false, 0));
        Info.artefects.Add(new ArtafectInfo(LS.LSArtefects.AE_3, true, false, 0));
        Info.artefects.Add(new ArtafectInfo(LS.LSArtefects.AE_4, true, false, 0));
        Info.artefects.Add(new ArtafectInfo(LS.LSArtefects.AE_5, true, false, 0));
        Info.artefects.Add(new ArtafectInfo(LS.LSArtefects.AE_6, true, false, 0));
        Info.artefects.Add(new ArtafectInfo(LS.LSArtefects.AE_7, true, false, 0));
        Info.artefects.Add(new ArtafectInfo(LS.LSArtefects.AE_8, true, false, 0));
        Info.artefects.Add(new ArtafectInfo(LS.LSArtefects.AE_9, true, false, 0));
        Info.artefects.Add(new ArtafectInfo(LS.LSArtefects.AE_10, true, false, 0));
        Info.artefects.Add(new ArtafectInfo(LS.LSArtefects.AE_11, true, false, 0));
        Info.artefects.Add(new ArtafectInfo(LS.LSArtefects.AE_12, true, false, 0));
        Info.artefects.Add(new ArtafectInfo(LS.LSArtefects.AE_13, true, false, 0));
        Info.artefects.Add(new ArtafectInfo(LS.LSArtefects.AE_14, true, false, 0));
        Info.artefects.Add(new ArtafectInfo(LS.LSArtefects.AE_15, true, false, 0));
        Info.artefects.Add(new ArtafectInfo(LS.LSArtefects.AE_16, true, false, 0));
        Info.artefects.Add(new ArtafectInfo(LS.LSArtefects.AE_17, true, false, 0));
        Info.artefects.Add(new ArtafectInfo(LS.LSArtefects.AE_18, true, false, 0));
        Info.artefects.Add(new ArtafectInfo(LS.LSArtefects.AE_19, true, false, 0));
        Info.artefects.Add(new ArtafectInfo(LS.LSArtefects.AE_20, true, false, 0));

        Info.powerups.Add(new Power(LS.LSPowerUp.CoinShower, false, false, 1));
        Info.powerups.Add(new Power(LS.LSPowerUp.MagicFingers, false, false, 1));
        Info.powerups.Add(new Power(LS.LSPowerUp.SuperFriends, false, false, 1));
        Info.powerups.Add(new Power(LS.LSPowerUp.SuperLoot, false, false, 1));
        Info.powerups.Add(new Power(LS.LSPowerUp.SuperSingham, false, false, 1));

        // Entry 1 of the remote list sets the villain kill target and entry 0 sets the level
        // target, so the list needs at least two entries.
        Info.diamondEarningData.VillainKillReached = remoteData.DER_Info.DE_Info[1].targetVal;
        Info.diamondEarningData.LevelReached = remoteData.DER_Info.DE_Info[0].targetVal;
        Info.diamondEarningData.TotalMonkeyLoot = 0;
        Info.diamondEarningData.TotalWatchedAds = 0;
        Info.diamondEarningData.TotalSkillUsed = 0;

        // Writes slots 0 to 4, so freeUsePowerUps must already hold at least five elements after
        // new Progress().
        for (int i = 0; i < 5; i++)
        {
            Info.freeUsePowerUps[i] = true;
        }

        print("Save Success");
        // The defaults reach the file only if the active scene is Game; otherwise the file stays
        // empty.
        SaveData();
    }






}
