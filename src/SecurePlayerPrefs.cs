/*
 * Wraps PlayerPrefs so that keys are stored as MD5 hex strings and values pass through
 * DESEncryption with a caller-supplied password. HasKey and both GetString overloads hash the key
 * the same way, so callers always use the plain name.
 */
using UnityEngine;


using System.IO;
using System.Security.Cryptography;
using System.Text;

public static class SecurePlayerPrefs
{
	public static void SetString(string key, string value, string password)
	{
		var des = new DESEncryption();
		string encryptedKey = GenerateMD5(key);
		string encryptedValue = des.Encrypt(value, password);
		PlayerPrefs.SetString(encryptedKey, encryptedValue);
	}

	public static string GetString(string key, string password)
	{
		string encryptedKey = GenerateMD5(key);
		if (PlayerPrefs.HasKey(encryptedKey))
		{
			var des = new DESEncryption();
			string encryptedValue = PlayerPrefs.GetString(encryptedKey);
			string decryptedValue;
			des.TryDecrypt(encryptedValue, password, out decryptedValue);
			return decryptedValue;
		}
		// A missing key yields an empty string.
		return string.Empty;
	}

	/// <summary>
	/// Returns defaultValue without decrypting when the key is absent.
	/// </summary>
	public static string GetString(string key, string defaultValue, string password)
	{
		if (HasKey(key))
		{
			return GetString(key, password);
		}
		return defaultValue;
	}

	public static bool HasKey(string key)
	{
		string encryptedKey = GenerateMD5(key);
		return PlayerPrefs.HasKey(encryptedKey);
	}
	
	private static string GenerateMD5(string text)
	{
		MD5 md5Hasher = MD5.Create();
		byte[] data = Encoding.UTF8.GetBytes(text);
		byte[] hashBytes = md5Hasher.ComputeHash(data);
		StringBuilder sb = new StringBuilder();
		
		for (int i = 0; i < hashBytes.Length; i++)
		{
			// Each of the 16 hash bytes becomes two uppercase hex digits, giving a 32-character
			// key.
			sb.Append(hashBytes[i].ToString("X2"));
		}
		
		return sb.ToString();
	}
}
