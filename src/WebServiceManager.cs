/*
 * Fetches the controls endpoint once in Start and parses the JSON reply into the nested LSControls
 * classes, stored in the serialized controls field. On a request error the message is logged and
 * controls keeps its earlier value. The object survives scene loads through DontDestroyOnLoad, and
 * Inst points at it after Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class WebServiceManager : MonoBehaviour
{

    public static WebServiceManager Inst;

    [SerializeField] LSControls controls;

    internal string BaseUrl = "api.game-backend.example:5000/api/v1/admin/";     

    private void Awake()
    {
        Inst = this;
    }

   
    void Start()
    {        
        OnSubmit();
        DontDestroyOnLoad(gameObject);
    }


    public void OnSubmit()
    {
        
        StartCoroutine(RespHandler());
    }

    IEnumerator RespHandler()
    {
        WWW www = new WWW(BaseUrl + "controls");
        // Yielding the WWW suspends the coroutine until the response or error arrives.
        yield return www;
        print("RespHandler->" + www.text);
        if (!string.IsNullOrEmpty(www.error))
        {
            print(www.error);
        }
        else
        {
            yield return new WaitForEndOfFrame();
            // JsonUtility maps JSON keys to public field names, so the fields of these classes
            // must match the response keys exactly.
            controls = JsonUtility.FromJson(www.text, typeof(LSControls)) as LSControls;            
        }
        // Runs on both paths to release the request.
        www.Dispose();
    }

    /// <summary>
    /// [Serializable] is required for JsonUtility to fill nested classes.
    /// </summary>
    [System.Serializable]
    public class LSControls
    {
        public string message;
        public Data data;     
    }

    [System.Serializable]
    public class Data
    {
        public MonkeyData monkey_data;
        public PrestigeData prestige_data;
        public TitansData titans_data;
        public HeroData hero_data;
        public BonusData bonus_data;
    }

    [System.Serializable]
    public class MonkeyData
    {
        public int interval;
        public double coins;
        public bool is_active;      
    }

    [System.Serializable]
    public class PrestigeData
    {
        public int level_number;
        public int relics;
        public double artifacts_dps;        
    }

    [System.Serializable]
    public class TitansData
    {
        public float titans_hp;
        public double coins;       
    }

    [System.Serializable]
    public class HeroData
    {
        public double singham_dps;
        public double singham_skill_dps;
        public int rage_meter;
        public int rage_meter_power;       
    }

    [System.Serializable]
    public class BonusData
    {
        public double daily_bonus_coin;
        public int shop_management;
        public bool is_active;       
    }
}
