/*
 * Holds a level, a text file path and a Constant property that picks a multiplier by level.
 */
using UnityEngine;

public class SaveDataTest : MonoBehaviour
{
	private int lvl;
    string path = "Assets/Resources/DamageValues/KalluHp.txt";

    string jsonString;
	// Use this for initialization
	void Awake () 
	{

    }

    private int Constant
    {
        get
        {
            // Level 7 gives index 2, so MULTI_X needs at least five entries.
            return LS.LSConfig.MULTI_X[LS.LSConfig.LEVEL % 5];
        }
    }

    [System.Serializable]    
    public class LocalizationManager
    {
    }



}
