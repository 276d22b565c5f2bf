/*
 * Loads two comma-separated damage tables from Resources at Start into the lists of a referenced
 * LS_DamagePower component. Hero rows hold a level and an amount. Helper rows add a third column
 * kept as a text benchmark. Rows are appended without clearing the lists first. display prints
 * both lists.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

/// <summary>
/// One hero row: the level and the damage amount for it.
/// </summary>
public class ls_level_amount {
    public int level;
    public int amount;
}

/// <summary>
/// One helper row, which also keeps the raw third field.
/// </summary>
public class helper_level_amount
{
    public int level;
    public int amount;
    public string Benchmark;
}


public class LS_DamagePower : MonoBehaviour 
{
    public List<ls_level_amount> LS_hero_LevelAmount_List = new List<ls_level_amount>();
    public List<helper_level_amount> LS_helper_LevelAmount_List = new List<helper_level_amount>();
}

public class Load_LS_DamageLevelAmount : MonoBehaviour 
{
    /// <summary>
    /// Paths inside the project's Resources folder, without the extension: Resources.Load finds them
    /// in the editor and in a built player alike.
    /// </summary>
    string ls_Hero_File = "DamageValues/damageAmount";
    string ls_Helper_File = "DamageValues/helperDamageAmount";
    string[] val = new string[3];

    public LS_DamagePower ls_DP;
    public ls_level_amount _ls_Level_Amount;
    public helper_level_amount _helper_Level_Amount;

    string jsonString;

	// Use this for initialization
	void Start () {
        readTextData();
    }

    void readTextData()
    {
        
        TextAsset heroText = Resources.Load<TextAsset>(ls_Hero_File);
        if (heroText != null)
        {
            
            // Trimming first stops a trailing newline from producing an empty row that int.Parse
            // would reject, and removing \r lets Windows line endings split cleanly. For example,
            // "1,10\r\n2,20\r\n" becomes ["1,10", "2,20"].
            string[] ls = heroText.text.TrimEnd().Replace("\r", "").Split('\n');

            val = ls[0].Split(',');

            foreach(string s in ls)
            {
                // Each line needs a new object, because reusing one instance would add the same
                // reference every time.
                _ls_Level_Amount = new ls_level_amount();
                val = s.Split(',');
                // A non-numeric field or a line with fewer than two fields throws here and stops
                // the load; rows added earlier stay in the list.
                _ls_Level_Amount.level = int.Parse(val[0]);
                _ls_Level_Amount.amount = int.Parse(val[1]);
                ls_DP.LS_hero_LevelAmount_List.Add(_ls_Level_Amount);
            }
        }
        else
        {
            print("File not exist..");
        }

        TextAsset helperText = Resources.Load<TextAsset>(ls_Helper_File);
        if (helperText != null)
        {
            string[] ls = helperText.text.TrimEnd().Replace("\r", "").Split('\n');

            val = ls[0].Split(',');

            foreach (string s in ls)
            {
                _helper_Level_Amount = new helper_level_amount();
                val = s.Split(',');
                _helper_Level_Amount.level = int.Parse(val[0]);
                _helper_Level_Amount.amount = int.Parse(val[1]);
               // A helper line needs three fields, and any fields after the third are ignored.
               _helper_Level_Amount.Benchmark = val[2];
                ls_DP.LS_helper_LevelAmount_List.Add(_helper_Level_Amount);
            }
        }
        else
        {
            print("File not exist..");
        }
    }

    public void display()
    {
        foreach(ls_level_amount LVL in ls_DP.LS_hero_LevelAmount_List)
        {
            print("level : " + LVL.level + " Amount : " + LVL.amount);
        }

        foreach(helper_level_amount lvl_am in ls_DP.LS_helper_LevelAmount_List)
        {
            print("level : " + lvl_am.level + " Amount : " + lvl_am.amount + " Benchmark : " + lvl_am.Benchmark);
        }
    }
  
}
