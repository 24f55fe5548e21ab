/*
 * Saves player progress from the static fields of GameDataManager into ObscuredPrefs under fixed
 * keys and reads it back. LoadFile and SaveFile each switch on one key and move a single field, or
 * one entry per array element with the index appended to the key. A key that matches no case does
 * nothing. Load_USER_INFO and Save_USER_INFO run all ten keys in the same order. The array loops
 * use each array's current Length, so the GameDataManager arrays must already be allocated before
 * loading.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class LocalDataManager : MonoBehaviour
{
    // device unique userid.
    public int UserID;
    
    // default User Variable
    private const bool initIsSoundOn = true;                                // bool isSoundOn       -> fjOegNLAWz
    private const int initCoin = 300;                                         // long coin            -> REQjHLZgKE
    private const int initHighDistance = 1;                                 // float highDistance   -> ItRvIBwbKx
    private const int initCheckBirdNoticed = 0;                             // int checkBirdNoticed -> KmjELXwnIw
    private const int initUpgradeLevels = 1;                                // int upgradeLevel     -> WIjTAnSOWp
    private const int initGumEquipIndex = 0;                                // int gumEquip         -> uKIBdPijel
    private const int initTotalPlayCount = 0;                               // int totalPlayCount   -> SugJFdPMKC
    private const int initBoostTutorialShown = 0;                           // int boostTutorialShown -> lzkNzbIomy

    /* profile data */

    private static  Dictionary<string, int> userIntData;
    private static  Dictionary<string, int> userFloatData;
    

    /// <summary>
    /// Only loads saved data; no defaults are written to prefs until a save runs.
    /// </summary>
    public static void Init_USER_INFO()
    {
        Load_USER_INFO();
    }
    
    public static void Load_USER_INFO()
    {
        LoadFile("REQjHLZgKE");      // coin 
		LoadFile("ItRvIBwbKx");      // highDistance
		LoadFile("KmjELXwnIw");      // checkBirdNoticed
		LoadFile("WIjTAnSOWp");      // upgradeLevels
		LoadFile("kMalmTmrgS");      // purchaseGums
		LoadFile("uKIBdPijel");      // currentGum
		LoadFile("LEyPmIgAmk");      // gumAdRemainCount
		LoadFile("SugJFdPMKC");      // totalPlayCount 
        LoadFile("lzkNzbIomy");      // boostTutorialShown 
        LoadFile("fjOegNLAWz");      // isSoundOn 
    }

    /// <summary>
    /// Array fields are written as one entry per index; for example, upgradeLevels of length 3 goes
    /// to the key plus "0", "1" and "2".
    /// </summary>
    public static void SaveFile(string definedKeyCode)
    {
        switch(definedKeyCode)
		{
			case "REQjHLZgKE":	                                                        // coin
			    // Coin is saved as a long under the key plus "LONG"; LoadFile reads that entry
			    // first.
			    ObscuredPrefs.SetLong(definedKeyCode + "LONG", GameDataManager.coin);
			break;
			case "ItRvIBwbKx":	                                                        // highDistance
			    ObscuredPrefs.SetFloat(definedKeyCode, GameDataManager.highDistance);
			break;
			case "KmjELXwnIw":                                                          // checkBirdNoticed
                for (int i = 0; i < GameDataManager.checkBirdNoticed.Length; i++)
                {
                    ObscuredPrefs.SetInt(definedKeyCode + i, GameDataManager.checkBirdNoticed[i]);
                }
			break;
			case "WIjTAnSOWp":	                                                        // upgradeLevels
			    for (int i = 0; i < GameDataManager.upgradeLevels.Length; i++)
                {
                    ObscuredPrefs.SetInt(definedKeyCode + i, GameDataManager.upgradeLevels[i]);
                }
			break;
			case "kMalmTmrgS":                                                        // purchaseGums
                for (int i = 0; i < GameDataManager.gumPossessArr.Length; i++ )
                {
                    ObscuredPrefs.SetInt(definedKeyCode + i, GameDataManager.gumPossessArr[i]);
                }
			break;
            case "uKIBdPijel":                                                        // currentGum
                ObscuredPrefs.SetInt(definedKeyCode, GameDataManager.gumEquipIndex);
            break;
            case "SugJFdPMKC":                                                        //totalplaycounnt
                ObscuredPrefs.SetInt(definedKeyCode, GameDataManager.totalPlayCount);
            break;
            case "lzkNzbIomy":
                ObscuredPrefs.SetInt(definedKeyCode, GameDataManager.boostTutorialShown);
            break;
            case "fjOegNLAWz":                                                       
                ObscuredPrefs.SetBool(definedKeyCode, GameDataManager.isSoundOn);
            break;
			case "LEyPmIgAmk":
				for (int i = 0; i < GameDataManager.gumAdRemainCountArr.Length; i++ )
                {
                    ObscuredPrefs.SetInt(definedKeyCode + i, GameDataManager.gumAdRemainCountArr[i]);
                }
				break;
		}
    }

    /// <summary>
    /// Writes loaded values straight into GameDataManager's existing fields and arrays, using each
    /// default when an entry is absent.
    /// </summary>
    public static void LoadFile(string definedKeyCode)
    {
        switch(definedKeyCode)
		{
			case "REQjHLZgKE":	                                                        // coin     
                // load part
                GameDataManager.coin = ObscuredPrefs.GetLong(definedKeyCode + "LONG", -1);
			    if (GameDataManager.coin == -1) // fail -> change to int type
                {
                    GameDataManager.coin = ObscuredPrefs.GetInt(definedKeyCode, initCoin);                  // coin
                }
				break;
			case "ItRvIBwbKx":                                                          //highDistance
			    GameDataManager.highDistance = ObscuredPrefs.GetFloat(definedKeyCode, initHighDistance);
			break;
			case "KmjELXwnIw":                                                          // checkBirdNoticed
                for (int i = 0; i < GameDataManager.checkBirdNoticed.Length; i++)
                {
                    GameDataManager.checkBirdNoticed[i] = ObscuredPrefs.GetInt(definedKeyCode + i, initCheckBirdNoticed);
                }
			break;
			case "WIjTAnSOWp":	                                                        // upgradeLevels
                for (int i = 0; i < GameDataManager.upgradeLevels.Length; i++)
                {
                    // Each upgrade level that is missing starts at 1, not 0.
                    GameDataManager.upgradeLevels[i] = ObscuredPrefs.GetInt(definedKeyCode + i, initUpgradeLevels);
                }
			break;
			case "kMalmTmrgS":                                                        // purchaseGums
                // On fresh data, only index 0 defaults to 1 and every other entry to 0, so the
                // first gum counts as owned.
                for (int i = 0; i < GameDataManager.gumPossessArr.Length; i++)
                {
                    int inital = 0;
                    if (i == 0)
                    {
                        inital = 1;
                    }
                    GameDataManager.gumPossessArr[i] = ObscuredPrefs.GetInt(definedKeyCode + i, inital);
                }
			break;
            case "uKIBdPijel":                                                        // currentGum
                GameDataManager.gumEquipIndex = ObscuredPrefs.GetInt(definedKeyCode, initGumEquipIndex);
            break;
            case "SugJFdPMKC":                                                              //totalPlayCount
                GameDataManager.totalPlayCount = ObscuredPrefs.GetInt(definedKeyCode, initTotalPlayCount);
            break;
            case "fjOegNLAWz":                                                              //useSound
                GameDataManager.isSoundOn = ObscuredPrefs.GetBool(definedKeyCode, initIsSoundOn);
            break;
            case "lzkNzbIomy":  
                GameDataManager.boostTutorialShown = ObscuredPrefs.GetInt(definedKeyCode, initBoostTutorialShown);
            break;
			case "LEyPmIgAmk":                                                        // gumAdRemainCount
                for (int i = 0; i < GameDataManager.gumAdRemainCountArr.Length; i++)
                { 
					// Defaults by index: 0, 1 and 2 get 3, index 3 gets 6, index 4 gets 9, and any
					// higher index gets 3. Each loaded value is logged.
					int defaultRemainCount = 3;
					switch (i)
					{
						case 2:
							defaultRemainCount = 3;
							break;
						case 3:
							defaultRemainCount = 6;
							break;
						case 4:
							defaultRemainCount = 9;
							break;
					}

                    GameDataManager.gumAdRemainCountArr[i] = ObscuredPrefs.GetInt(definedKeyCode + i, defaultRemainCount);
                    Debug.Log(">>>>>>>> AD_REMAIN_COUNT >>" + i + " // " + GameDataManager.gumAdRemainCountArr[i]);
                }
				break;
		}
    }

    /// <summary>
    /// Writes every key in the same order that Load_USER_INFO reads them. Each SaveFile call stores
    /// the current GameDataManager value, overwriting what was there.
    /// </summary>
    public static void Save_USER_INFO()     // Save value stored in GameDataManager
    {
        Debug.Log("!!!! Save_USER_INFO / " + GameDataManager.highDistance);
       
        // Keeps a save from running before launch has completed; otherwise values not yet loaded
        // could overwrite the stored data.
        if (GamePlayManager.isAppLaunchCompleted == false)        // Captioned method was executed by Destroying GamePlayManager (means program is finishing)
        {
            Debug.Log("!!! Save_USER_INFO / app launch is not completed yet !!!");
            return;
        }

        SaveFile("REQjHLZgKE");      // coin 
		SaveFile("ItRvIBwbKx");      // highDistance
		SaveFile("KmjELXwnIw");      // checkBirdNoticed
		SaveFile("WIjTAnSOWp");      // upgradeLevels
		SaveFile("kMalmTmrgS");      // purchaseGums
		SaveFile("uKIBdPijel");      // currentGum
		SaveFile("LEyPmIgAmk");     // gumAdRemainCount
		SaveFile("SugJFdPMKC");      // totalPlayCount 
        SaveFile("lzkNzbIomy");      // boostTutorialShown 
        SaveFile("fjOegNLAWz");      // isSoundOn 
    }
}
