// Stand-in for the encrypted prefs plug-in: ints kept in PlayerPrefs under keys of their own, apart
// from the plain ones (no encryption).
using UnityEngine;

public static class CryptoPlayerPrefs
{
	const string Prefix = "crypto:";
	public static bool HasKey(string key) { return PlayerPrefs.HasKey(Prefix + key); }
	public static int GetInt(string key) { return PlayerPrefs.GetInt(Prefix + key); }
	public static void SetInt(string key, int value) { PlayerPrefs.SetInt(Prefix + key, value); }
}
