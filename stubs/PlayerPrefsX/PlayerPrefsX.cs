// Stand-in for the PlayerPrefsX helper: string arrays kept in one PlayerPrefs string (as a JSON array).
using System.Text.Json;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool SetStringArray(string key, string[] stringArray)
	{
		PlayerPrefs.SetString(key, JsonSerializer.Serialize(stringArray ?? new string[0]));
		return true;
	}

	// An empty array for a missing key (or for text that is not such an array).
	public static string[] GetStringArray(string key)
	{
		string s = PlayerPrefs.GetString(key, "");
		if (string.IsNullOrEmpty(s)) return new string[0];
		try
		{
			return JsonSerializer.Deserialize<string[]>(s) ?? new string[0];
		}
		catch (JsonException)
		{
			return new string[0];
		}
	}
}
