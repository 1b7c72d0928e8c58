/*
 * Saved values go through Base64 of their UTF-8, invariant-culture text and back; each un- method
 * reverses its sec- method, and Md5Sum gives a lowercase hex digest.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// The stored form of saved values: the invariant text of the value, UTF-8, in Base64.
/// </summary>
public class Security
{
	public static string secString(string val)
	{
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(val));
	}

	public static string unSecString(string val)
	{
		return Encoding.UTF8.GetString(Convert.FromBase64String(val));
	}

	public static string secInt(int val)
	{
		return secString(val.ToString(CultureInfo.InvariantCulture));
	}

	/// <summary>
	/// Throws FormatException when val is not Base64 or not an integer's text.
	/// </summary>
	public static int unSecInt(string val)
	{
		return int.Parse(unSecString(val), CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// "R" round-trips the float, so unSecFloat returns the same value.
	/// </summary>
	public static string secFloat(float val)
	{
		return secString(val.ToString("R", CultureInfo.InvariantCulture));
	}

	public static float unSecFloat(string val)
	{
		return float.Parse(unSecString(val), CultureInfo.InvariantCulture);
	}

	public static string Md5Sum(string str)
	{
		return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(str))).ToLowerInvariant();
	}
}
