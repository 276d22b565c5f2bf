/*
 * Loads the UI text for one language from a JSON TextAsset into a LocalizationInfo object that
 * other scripts read through the static Inst. Awake publishes the instance, and Start picks the
 * language and parses the matching asset. Code that reads Inst.info before this Start has run gets
 * null.
 */
using UnityEngine;
/// <summary>
/// Serializable so JsonUtility can fill it: each public string field takes the JSON value whose key
/// matches the field name exactly. Keys missing from the JSON leave their field null, and extra
/// keys are ignored.
/// </summary>
[System.Serializable]
public class LocalizationInfo
{
    public string START;
    public string PAUSE;

    public string UNLOCK;
    public string AT;
    public string LEVEL;
    public string TAP;
    public string DAMAGE;

    public string CURRENTDPS;
    public string HEROSDPS;
    public string RAGEMETER;


    public string SKILLS;
    public string POWERUPS;
    public string ARTIFACTS;
    public string FRIENDS;

    public string SHOP;
    public string BUY;
    public string LEVELUP;
    public string ACTIVE;
    public string DPS;


    public string SETTINGS;
    public string OPTION;
    public string SOUND;
    public string MUSIC;
    public string NOTIFICATION;
    public string MULTI_LANGUAGE;
    public string SCIENTIFIC_NOTATION;
    public string RATE;

    public string POWER_OPTION;

    public string UPDATE_HISTORY;

    public string HIGH;
    public string MEDIUM;
    public string LOW;
    public string ON;
    public string OFF;
    public string ENGLISH;
    public string ENABLE;
    public string DISABLED;

    public string DAILYREWARDS;
    public string COLLECT;
    public string DAY;

    public string PROFILE;
    public string EDIT;
    public string LAST_PLAYED;
    public string COINS_COLLECTED;
    public string STAGE_COMPLETED;
    public string MINUTE_AGO;
    public string DAMAGE_METER_LV;
    public string DAMAGE_TEXT;

    public string LITTLE_SINGHAM;
    public string PUNJA_ATTACK;
    public string SUPER_STRENGTH;
    public string ROAR_WITH_JUMP;
    public string SUPER_TACKLE;
    public string SCARF_STRIKE;

    public string PRESTIGE;
    public string ALL_VALUES_RESET;

    public string KAVYA;
    public string HAVLDAR_KARATE;
    public string BABLI;
    public string PROFESSOR_AVISHKAR;
    public string MAYAR;
    public string MONTU;
    public string MISS_TARA;
    public string LATTU;

    public string ARTIFACT_1;
    public string ARTIFACT_2;
    public string ARTIFACT_3;
    public string ARTIFACT_4;
    public string ARTIFACT_5;
    public string ARTIFACT_6;
    public string ARTIFACT_7;
    public string ARTIFACT_8;
    public string ARTIFACT_9;
    public string ARTIFACT_10;
    public string ARTIFACT_11;
    public string ARTIFACT_12;
    public string ARTIFACT_13;
    public string ARTIFACT_14;
    public string ARTIFACT_15;
    public string ARTIFACT_16;
    public string ARTIFACT_17;
    public string ARTIFACT_18;
    public string ARTIFACT_19;
    public string ARTIFACT_20;

    public string UPGRADE;
    public string NUMBER_OF_PRESTIGE;

    public string COIN_SHOWER;
    public string MAGIC_FINGER;
    public string SUPER_FRIENDS;
    public string SUPER_LOOT;
    public string SUPER_SINGHAM;

    public string LEGAL_AGREEMENT;
    public string ABOUT_US;
    public string IACCEPT;

    public string DISCLAIMER;
    public string EULA;
    public string TERMS_CONDITIONS;
    public string PRIVACY_POLICY;
    public string HOW_TO_PLAY;
    public string RESTORE_PURCHASE;

    public string TERMS_CONDITIONS_TITLE;
    public string PRIVACY_POLICY_TITLE;
    public string HOW_TO_PLAY_TITLE;

    public string LEADER_BOARD;
    public string GLOBAL;
    public string LOGIN;
    public string LOGOUT;
    public string GOOGLE_PLAY_GAMES;
    public string DEVICE_ID;

    public string INFO;
    public string EXIT;
    public string YES;
    public string NO;
    public string EXIT_MSG;
}
public class LocalizationManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts can reach it from their own Start onward. If a second
    /// instance wakes, it replaces the first.
    /// </summary>
    public static LocalizationManager Inst;
    /// <summary>
    /// Indexed by the integer value of the Language enum, so the assets must be ordered to match
    /// that enum. A missing entry at the chosen index throws when Start parses.
    /// </summary>
    [SerializeField]
    TextAsset[] asset;
    internal LocalizationInfo info;
    /// <summary>
    /// Fixed to Eng in Start, so the language in use never changes after Start.
    /// </summary>
    internal Language curLang;
    void Awake()
    {
        Inst = this;
    }
    void Start()
    {
        curLang = Language.Eng;
        // Parses a new LocalizationInfo from the asset's raw text. The whole object is replaced,
        // not merged into the old one.
        info = JsonUtility.FromJson<LocalizationInfo>(asset[(int)curLang].text);
    }
}
