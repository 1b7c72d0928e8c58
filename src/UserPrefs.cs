/*
 * Wraps Unity's PlayerPrefs so that every int, float and string is stored as a string, produced by
 * the Security helpers, under a key that secKey transforms. Each getter first looks for the
 * transformed key and decodes it with the matching Security helper. Failing that, it looks for a
 * plain PlayerPrefs entry with the untransformed name, moves it to the transformed form and
 * returns it. If neither exists, it returns the default.
 */
using System;
using UnityEngine;

public class UserPrefs
{
	/// <summary>
	/// Characters of this string, cycled in order, are added to the key's character codes in secKey
	/// and subtracted in unsecKey, so changing it makes every entry already stored under a
	/// transformed key unreachable.
	/// </summary>
	private const string secret = "PREFS_KEY_PLACEHOLDER";

	public static void SetInt(string key, int val)
	{
		PlayerPrefs.SetString(secKey(key), Security.secInt(val));
	}

	public static void SetFloat(string key, float val)
	{
		PlayerPrefs.SetString(secKey(key), Security.secFloat(val));
	}

	public static void SetString(string key, string val)
	{
		PlayerPrefs.SetString(secKey(key), Security.secString(val));
	}

	public static int GetInt(string key, int def)
	{
		// A transformed entry wins over a plain one with the same name.
		if (PlayerPrefs.HasKey(secKey(key)))
		{
			return Security.unSecInt(PlayerPrefs.GetString(secKey(key)));
		}
		// The plain value is re-saved through SetInt before its key is deleted, so after one read
		// it exists only in transformed form and later reads take the first branch.
		if (PlayerPrefs.HasKey(key))
		{
			int intValue = PlayerPrefs.GetInt(key);
			SetInt(key, intValue);
			PlayerPrefs.DeleteKey(key);
			return intValue;
		}
		return def;
	}

	/// <summary>
	/// Same lookup and migration as the overload above, returning 0 when neither form exists.
	/// </summary>
	public static int GetInt(string key)
	{
		if (PlayerPrefs.HasKey(secKey(key)))
		{
			return Security.unSecInt(PlayerPrefs.GetString(secKey(key)));
		}
		if (PlayerPrefs.HasKey(key))
		{
			int intValue = PlayerPrefs.GetInt(key);
			SetInt(key, intValue);
			PlayerPrefs.DeleteKey(key);
			return intValue;
		}
		return 0;
	}

	public static float GetFloat(string key, float def)
	{
		if (PlayerPrefs.HasKey(secKey(key)))
		{
			return Security.unSecFloat(PlayerPrefs.GetString(secKey(key)));
		}
		if (PlayerPrefs.HasKey(key))
		{
			float floatValue = PlayerPrefs.GetFloat(key);
			SetFloat(key, floatValue);
			PlayerPrefs.DeleteKey(key);
			return floatValue;
		}
		return def;
	}

	public static float GetFloat(string key)
	{
		if (PlayerPrefs.HasKey(secKey(key)))
		{
			return Security.unSecFloat(PlayerPrefs.GetString(secKey(key)));
		}
		if (PlayerPrefs.HasKey(key))
		{
			float floatValue = PlayerPrefs.GetFloat(key);
			SetFloat(key, floatValue);
			PlayerPrefs.DeleteKey(key);
			return floatValue;
		}
		return 0f;
	}

	public static string GetString(string key, string def)
	{
		if (PlayerPrefs.HasKey(secKey(key)))
		{
			return Security.unSecString(PlayerPrefs.GetString(secKey(key)));
		}
		if (PlayerPrefs.HasKey(key))
		{
			string str = PlayerPrefs.GetString(key);
			SetString(key, str);
			PlayerPrefs.DeleteKey(key);
			return str;
		}
		return def;
	}

	public static string GetString(string key)
	{
		if (PlayerPrefs.HasKey(secKey(key)))
		{
			return Security.unSecString(PlayerPrefs.GetString(secKey(key)));
		}
		if (PlayerPrefs.HasKey(key))
		{
			string str = PlayerPrefs.GetString(key);
			SetString(key, str);
			PlayerPrefs.DeleteKey(key);
			return str;
		}
		return string.Empty;
	}

	public static void DeleteKey(string key)
	{
		// Both forms go, so the next Get cannot bring a plain one back.
		if (PlayerPrefs.HasKey(secKey(key)))
		{
			PlayerPrefs.DeleteKey(secKey(key));
		}
		PlayerPrefs.DeleteKey(key);
	}

	public static void DeleteAll()
	{
		// Clears every PlayerPrefs entry, including ones not written through this class.
		PlayerPrefs.DeleteAll();
	}

	/// <summary>
	/// Only the transformed form counts, so a plain entry that a getter would still migrate reports
	/// false here.
	/// </summary>
	public static bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(secKey(key));
	}

	private static string secKey(string key)
	{
		string encoded = string.Empty;
		int secretIndex = 0;
		// Each character code is added to the secret character at the same position, with the
		// secret index wrapping after its last character. For example, a code of 100 with a secret
		// code of 200 gives 300 % 255 = 45. An empty key gives an empty string.
		for (int i = 0; i <= key.Length - 1; i++)
		{
			encoded = string.Concat(encoded, Convert.ToChar((Convert.ToInt32(key[i]) + Convert.ToInt32(secret[secretIndex])) % 255));
			secretIndex++;
			if (secretIndex == secret.Length)
			{
				secretIndex = 0;
			}
		}
		return encoded;
	}

	private static string unsecKey(string encKey)
	{
		string decoded = string.Empty;
		int code = 0;
		int secretIndex = 0;
		for (int i = 0; i <= encKey.Length - 1; i++)
		{
			code = Convert.ToInt32(encKey[i]) - Convert.ToInt32(secret[secretIndex]);
			// This undoes the addition in secKey, for example 45 - 200 = -155, which becomes -155
			// + 255 = 100.
			code = (code > 0 ? code % 255 : code + 255);
			decoded = string.Concat(decoded, Convert.ToChar(code));
			secretIndex++;
			if (secretIndex == secret.Length)
			{
				secretIndex = 0;
			}
		}
		return decoded;
	}
}
