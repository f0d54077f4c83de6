// Plain local replacement for the ZPlayerPrefs encrypted-prefs script, written from its caller
// (src/Prefs.cs). Every key and value is kept AES-encrypted, as base64, in UnityEngine.PlayerPrefs.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class ZPlayerPrefs
{
	static string password, salt;
	static byte[] key, iv;

	/// <summary>
	/// Derives the AES key and a fixed IV from the password and salt. The IV is fixed so that
	/// one key name always maps to one stored key.
	/// </summary>
	public static void Initialize(string password, string salt)
	{
		if (key != null && password == ZPlayerPrefs.password && salt == ZPlayerPrefs.salt)
			return;
		byte[] bytes = Rfc2898DeriveBytes.Pbkdf2(password, Encoding.UTF8.GetBytes(salt), 10000, HashAlgorithmName.SHA256, 48);
		key = bytes[0..32];
		iv = bytes[32..48];
		ZPlayerPrefs.password = password;
		ZPlayerPrefs.salt = salt;
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(Encrypt(key), Encrypt(value));
	}

	/// <summary>Gives def when the key is missing or its stored value cannot be read.</summary>
	public static string GetString(string key, string def)
	{
		string stored = Encrypt(key);
		if (!PlayerPrefs.HasKey(stored))
			return def;
		try {
			return Decrypt(PlayerPrefs.GetString(stored, null));
		} catch (Exception e) when (e is FormatException || e is CryptographicException || e is ArgumentNullException) {
			return def;
		}
	}

	public static void SetFloat(string key, float value)
	{
		SetString(key, value.ToString(CultureInfo.InvariantCulture));
	}

	/// <summary>The game always passes isDecrypt true; every value is kept encrypted anyway.</summary>
	public static float GetFloat(string key, float def, bool isDecrypt)
	{
		float value;
		string s = GetString(key, null);
		return s != null && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : def;
	}

	public static void SetInt(string key, int value)
	{
		SetString(key, value.ToString(CultureInfo.InvariantCulture));
	}

	/// <summary>The game always passes isDecrypt true; every value is kept encrypted anyway.</summary>
	public static int GetInt(string key, int def, bool isDecrypt)
	{
		int value;
		string s = GetString(key, null);
		return s != null && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : def;
	}

	static Aes Cipher()
	{
		if (key == null)
			throw new InvalidOperationException("ZPlayerPrefs.Initialize has not been called");
		Aes aes = Aes.Create();
		aes.Key = key;
		return aes;
	}

	static string Encrypt(string text)
	{
		using (Aes aes = Cipher())
			return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(text ?? ""), iv, PaddingMode.PKCS7));
	}

	static string Decrypt(string base64)
	{
		using (Aes aes = Cipher())
			return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(base64), iv, PaddingMode.PKCS7));
	}
}
