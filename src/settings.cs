/*
 * Holds the string keys for saved game data and keeps a second copy of coins, cells, purchased
 * games and skins in CryptoPlayerPrefs. Awake seeds that copy on a fresh install and moves stores
 * written at version 1 to version 2. loadPrefsFromKeychain copies CryptoPlayerPrefs values into
 * the Save storage, and the update methods copy the other way, so callers pair a Save write with
 * the matching update call, as playerProperties does for coins.
 */
using UnityEngine;

public class settings : MonoBehaviour
{
    /// <summary>
    /// Stored in CryptoPlayerPrefs; its absence marks a fresh install, and value 1 triggers the
    /// migration in Awake.
    /// </summary>
    public static string keyVersion = "curentVer";
    public static int curentVersion = 2;

    public static string bilZapuskKey = "bilZapuskKey";
    public static string keyMaxDateTimeEnter = "keyMaxDateTimeEnter";

	public static string keyKolCoins = "keyKolCoins";	
	public static string keyTonus = "keyTonus";	
	public static string keyRadost = "keyRadost";	
	public static string keySitost = "keySitost";	
	public static string keyMyLevel = "keyMyLevel";
	public static string keyMyOpit = "keyMyOpit";
	public static string keyDirty = "keyDirty";
	public static string keyTimeToilet = "keyTimeToilet";
	public static string keyFromMiniGame = "keyFromMiniGame";
    public static string keyQuitDateTime = "keyQuitDateTime";
    public static string keyIsSleeping = "keyIsSleeping";

	public static string keyBuyGame = "keyBuyGame";
	/// <summary>
	/// A storage key, not a skin: playerProperties saves and loads the current skinName under it.
	/// </summary>
	public static string skinName = "enderman_map";
	/// <summary>
	/// Prefix for owned-skin flags; keySkin + i for i from 0 to 14 gives the same strings as
	/// keySkin_0 to keySkin_14.
	/// </summary>
	public static string keySkin = "Skin_";
	public static string keySkin_0 = "Skin_0";
	public static string keySkin_1 = "Skin_1";
	public static string keySkin_2 = "Skin_2";
	public static string keySkin_3 = "Skin_3";
	public static string keySkin_4 = "Skin_4";
	public static string keySkin_5 = "Skin_5";
	public static string keySkin_6 = "Skin_6";
	public static string keySkin_7 = "Skin_7";
	public static string keySkin_8 = "Skin_8";
	public static string keySkin_9 = "Skin_9";
	public static string keySkin_10 = "Skin_10";
	public static string keySkin_11 = "Skin_11";
	public static string keySkin_12 = "Skin_12";
	public static string keySkin_13 = "Skin_13";
	public static string keySkin_14 = "Skin_14";

	public static string curentRoom = "curentRoom";
	
	public static string keyIsPorogTonusa = "keyIsPorogTonusa";
    public static string keyIsPorogRadosti = "keyIsPorogRadosti";
    public static string keyIsPorogSitosti = "keyIsPorogSitosti";
	
	public static string keyMaxScoreMemoryGame = "keyMaxScoreMemoryGame";
    public static string keyMaxHight = "keyMaxHight";
    public static string keyMinTimePuzzle = "keyMinTimePuzzle";
	public static string keyMaxScorePuzzle = "keyMaxScorePuzzle";
    public static string keyMaxScoreFallingBall = "keyMaxScoreFallingBall";
    public static string keyMaxHeightSkyJump = "keyMaxHeightSkyJump";

    /// <summary>
    /// CryptoPlayerPrefs keys; keyKeychainGame and keychainKeySkin_ act as prefixes joined with an
    /// index, so keyKeychainGame + 3 equals keyKeychainGame3.
    /// </summary>
    public static string keyKeychainKolCoins = "keyKeychainKolCoins";
    public static string keyKeychainGame = "keyKeychainGame";
    public static string keyKeychainGame1 = "keyKeychainGame1";
    public static string keyKeychainGame2 = "keyKeychainGame2";
    public static string keyKeychainGame3 = "keyKeychainGame3";
    public static string keyKeychainGame4 = "keyKeychainGame4";
    public static string keyKeychainGame5 = "keyKeychainGame5";
    public static string keyKeychainGame6 = "keyKeychainGame6";
    public static string keychainKeySkin_ = "KeychainSkin_";
    public static string keychainKeySkin_0 = "KeychainSkin_0";
    public static string keychainKeySkin_1 = "KeychainSkin_1";
    public static string keychainKeySkin_2 = "KeychainSkin_2";
    public static string keychainKeySkin_3 = "KeychainSkin_3";
    public static string keychainKeySkin_4 = "KeychainSkin_4";
    public static string keychainKeySkin_5 = "KeychainSkin_5";
    public static string keychainKeySkin_6 = "KeychainSkin_6";
    public static string keychainKeySkin_7 = "KeychainSkin_7";
    public static string keychainKeySkin_8 = "KeychainSkin_8";
    public static string keychainKeySkin_9 = "KeychainSkin_9";
    public static string keychainKeySkin_10 = "KeychainSkin_10";
    public static string keychainKeySkin_11 = "KeychainSkin_11";
    public static string keychainKeySkin_12 = "KeychainSkin_12";
    public static string keychainKeySkin_13 = "KeychainSkin_13";
    public static string keychainKeySkin_14 = "KeychainSkin_14";

    public static string keychainKeyCells = "keychainKeyCells";

    /// <summary>
    /// iOS maps to the Apple store and Android to Google Play; the editor and every other platform
    /// give Unknown, and AmazonStore is never returned here.
    /// </summary>
    public static Store targetStore
    {
        get
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
                return Store.AppleAppStore;
            else if (Application.platform == RuntimePlatform.Android)
                return Store.GooglePlay;

            return Store.Unknown;
        }
    }

    public enum Store
    {
        Unknown,                // Unknown or target store not selected
        AppleAppStore,          // iOS App Store
        GooglePlay,             // Google Play store
        AmazonStore,            // Amazon App Store
    }

    private void RewriteMiniGameInfo1()
    {
    }
		
	void Awake()
    {
        // Fresh install: current version, 100 coins, game 1 and skin 0 owned, every other game and
        // skin unowned, and 1 cell.
        if (!CryptoPlayerPrefs.HasKey(keyVersion))
        {
            CryptoPlayerPrefs.SetInt(keyVersion, curentVersion);
            CryptoPlayerPrefs.SetInt(keyKeychainKolCoins, 100);
            CryptoPlayerPrefs.SetInt(keyKeychainGame1, 1);
            CryptoPlayerPrefs.SetInt(keyKeychainGame2, 0);
            CryptoPlayerPrefs.SetInt(keyKeychainGame3, 0);
            CryptoPlayerPrefs.SetInt(keyKeychainGame4, 0);
            CryptoPlayerPrefs.SetInt(keyKeychainGame5, 0);
            CryptoPlayerPrefs.SetInt(keyKeychainGame6, 0);
            CryptoPlayerPrefs.SetInt(keychainKeySkin_0, 1);
            CryptoPlayerPrefs.SetInt(keychainKeySkin_1, 0);
            CryptoPlayerPrefs.SetInt(keychainKeySkin_2, 0);
            CryptoPlayerPrefs.SetInt(keychainKeySkin_3, 0);
            CryptoPlayerPrefs.SetInt(keychainKeySkin_4, 0);
            CryptoPlayerPrefs.SetInt(keychainKeySkin_5, 0);
            CryptoPlayerPrefs.SetInt(keychainKeySkin_6, 0);
            CryptoPlayerPrefs.SetInt(keychainKeySkin_7, 0);
            CryptoPlayerPrefs.SetInt(keychainKeySkin_8, 0);
            CryptoPlayerPrefs.SetInt(keychainKeySkin_9, 0);
            CryptoPlayerPrefs.SetInt(keychainKeySkin_10, 0);
            CryptoPlayerPrefs.SetInt(keychainKeySkin_11, 0);
            CryptoPlayerPrefs.SetInt(keychainKeySkin_12, 0);
            CryptoPlayerPrefs.SetInt(keychainKeySkin_13, 0);
            CryptoPlayerPrefs.SetInt(keychainKeySkin_14, 0);
            CryptoPlayerPrefs.SetInt(keychainKeyCells, 1);
        }

        // A fresh install was just set to version 2, so this runs only for stores written at
        // version 1, copying the saved UserCels count into CryptoPlayerPrefs.
        if (CryptoPlayerPrefs.GetInt(keyVersion) == 1)
        {
            CryptoPlayerPrefs.SetInt(keyVersion, 2);
            CryptoPlayerPrefs.SetInt(keychainKeyCells, Load.LoadInt("UserCels"));
        }
	}

    /// <summary>
    /// Copies CryptoPlayerPrefs into the Save storage: coins and cells directly, games 1 to 6 and
    /// skins 0 to 14 as booleans where any nonzero value counts as owned.
    /// </summary>
    public static void loadPrefsFromKeychain()
    {
        Save.SaveInt(keyKolCoins, CryptoPlayerPrefs.GetInt(keyKeychainKolCoins));
        Save.SaveInt("UserCels", CryptoPlayerPrefs.GetInt(keychainKeyCells));
        for (int i = 1; i < 7; i++)
        {
            if (CryptoPlayerPrefs.GetInt(keyKeychainGame + i) == 0)
            {
                Save.SaveBool(keyBuyGame + i, false);
            }
            else
            {
                Save.SaveBool(keyBuyGame + i, true);
            }
        }

        for (int i = 0; i < 15; i++)
        {
            if (CryptoPlayerPrefs.GetInt(keychainKeySkin_ + i) == 0)
            {
                Save.SaveBool(keySkin + i, false);
            }
            else
            {
                Save.SaveBool(keySkin + i, true);
            }
        }
    }

    /// <summary>
    /// Inverse of the cells line in loadPrefsFromKeychain.
    /// </summary>
    public static void updateKeychainCels()
    {
        CryptoPlayerPrefs.SetInt(keychainKeyCells, Load.LoadInt("UserCels"));
    }

    /// <summary>
    /// Copies the saved coin count, not an in-memory value, so callers save coins first, as
    /// playerProperties does.
    /// </summary>
    public static void updateKeychainCoins()
    {
        CryptoPlayerPrefs.SetInt(keyKeychainKolCoins, Load.LoadInt(keyKolCoins));
    }

    /// <summary>
    /// Writes 1 or 0 for each game 1 to 6 from the saved purchase flags.
    /// </summary>
    public static void updateKeychainAllGame()
    {
        for(int i = 1; i < 7; i++)
        {
            if(Load.LoadBool(keyBuyGame + i))
            {
                CryptoPlayerPrefs.SetInt(keyKeychainGame + i, 1);
            }
            else
            {
                CryptoPlayerPrefs.SetInt(keyKeychainGame + i, 0);
            }
        }
    }

    /// <summary>
    /// Same mirroring for the skin flags, indices 0 to 14.
    /// </summary>
    public static void updateKeychainAllSkin()
    {
        for (int i = 0; i < 15; i++)
        {
            if (Load.LoadBool(keySkin + i))
            {
                CryptoPlayerPrefs.SetInt(keychainKeySkin_ + i, 1);
            }
            else
            {
                CryptoPlayerPrefs.SetInt(keychainKeySkin_ + i, 0);
            }
        }
    }
}
