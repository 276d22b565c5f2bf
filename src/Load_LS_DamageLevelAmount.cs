using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class ls_level_amount {
    public int level;
    public int amount;
}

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
    /// Relative paths resolve against the working directory, which is the project folder in the
    /// editor.
    /// </summary>
    string ls_Hero_File = "Assets/Resources/DamageValues/damageAmount.txt";
    string ls_Helper_File = "Assets/Resources/DamageValues/helperDamageAmount.txt";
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
        
        if (File.Exists(ls_Hero_File))
        {
            
            string[] ls = File.ReadAllLines(ls_Hero_File);

            val = ls[0].Split(',');

            // Each line is "level,amount", so "3,150" gives level 3 with amount 150. A blank or
            // non-numeric line throws and stops the load.
            foreach(string s in ls)
            {
                _ls_Level_Amount = new ls_level_amount();
                val = s.Split(',');
                _ls_Level_Amount.level = int.Parse(val[0]);
                _ls_Level_Amount.amount = int.Parse(val[1]);
                // Entries are appended, so reading again duplicates them in the list.
                ls_DP.LS_hero_LevelAmount_List.Add(_ls_Level_Amount);
            }
        }
        else
        {
            // A missing file is only logged, and the helper file is still read.
            print("File not exist..");
        }

        if (File.Exists(ls_Helper_File))
        {
            string[] ls = File.ReadAllLines(ls_Helper_File);

            val = ls[0].Split(',');

            // Helper lines need three fields, such as "2,80,x", and the third is kept as text.
            foreach (string s in ls)
            {
                _helper_Level_Amount = new helper_level_amount();
                val = s.Split(',');
                _helper_Level_Amount.level = int.Parse(val[0]);
                _helper_Level_Amount.amount = int.Parse(val[1]);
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
