// Stand-in for the P31 prefs wrapper: Save and Load write plain PlayerPrefs under the very key given.
using System.Globalization;
using UnityEngine;

namespace P31
{
	public static class Save
	{
		public static void SaveInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
		public static void SaveFloat(string key, float value) { PlayerPrefs.SetFloat(key, value); }
		public static void SaveString(string key, string value) { PlayerPrefs.SetString(key, value); }
		public static void SaveBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
		/// <summary>The values joined by '|' under the key.</summary>
		public static void SaveFloatArray(string key, float[] values)
		{
			var parts = new string[values.Length];
			for (int i = 0; i < values.Length; i++) parts[i] = values[i].ToString("R", CultureInfo.InvariantCulture);
			PlayerPrefs.SetString(key, string.Join("|", parts));
		}
	}

	public static class Load
	{
		public static int LoadInt(string key) { return PlayerPrefs.GetInt(key); }
		public static float LoadFloat(string key) { return PlayerPrefs.GetFloat(key); }
		public static string LoadString(string key) { return PlayerPrefs.GetString(key); }
		public static bool LoadBool(string key) { return PlayerPrefs.GetInt(key) != 0; }
		public static float[] LoadFloatArray(string key)
		{
			string s = PlayerPrefs.GetString(key);
			if (s.Length == 0) return new float[0];
			var parts = s.Split('|');
			var values = new float[parts.Length];
			for (int i = 0; i < parts.Length; i++) values[i] = float.Parse(parts[i], CultureInfo.InvariantCulture);
			return values;
		}
	}
}
