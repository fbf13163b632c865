// Stand-in for the PlayerPrefsX helper (not its code): arrays kept in PlayerPrefs as comma-separated text.
using System.Globalization;
using UnityEngine;

public static class PlayerPrefsX {
	public static bool[] GetBoolArray(string key) {
		string[] parts = Split(key);
		bool[] values = new bool[parts.Length];
		for (int i = 0; i < parts.Length; i++) values[i] = parts[i] == "1";
		return values;
	}

	public static void SetBoolArray(string key, bool[] values) {
		string[] parts = new string[values.Length];
		for (int i = 0; i < values.Length; i++) parts[i] = values[i] ? "1" : "0";
		PlayerPrefs.SetString(key, string.Join(",", parts));
	}

	public static float[] GetFloatArray(string key) {
		string[] parts = Split(key);
		float[] values = new float[parts.Length];
		for (int i = 0; i < parts.Length; i++) values[i] = float.Parse(parts[i], CultureInfo.InvariantCulture);
		return values;
	}

	public static void SetFloatArray(string key, float[] values) {
		string[] parts = new string[values.Length];
		for (int i = 0; i < values.Length; i++) parts[i] = values[i].ToString(CultureInfo.InvariantCulture);
		PlayerPrefs.SetString(key, string.Join(",", parts));
	}

	// A key never set gives no entries.
	static string[] Split(string key) {
		string text = PlayerPrefs.GetString(key);
		return text == "" ? new string[0] : text.Split(',');
	}
}
