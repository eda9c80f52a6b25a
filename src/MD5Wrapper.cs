using System;
using System.Text;
using UnityEngine;
using System.Security.Cryptography;

[NotConverted]
[NotRenamed]
public static class MD5Wrapper
{
	/// <summary>
	/// Hashes using MD5
	/// </summary>
	/// <returns>The hex-encoded hash</returns>
	/// <param name="strToEncrypt">String to hash.</param>
	[NotRenamed]
	public static string Md5Sum(string strToEncrypt)
	{
		// Encode the string
		UTF8Encoding ue = new UTF8Encoding();
		byte[] bytes = ue.GetBytes(strToEncrypt);
		
		// Hash the string.
		MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
		byte[] hashBytes = md5.ComputeHash(bytes);
		
		string hashString = string.Empty;
		// Each byte becomes two lowercase hex digits; PadLeft(2) keeps bytes below 16, e.g. 0x0A,
		// as "0a" rather than "a".
		for (int i = 0; i < hashBytes.Length; i++)
		{
			hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
		}
		
		// Sixteen MD5 bytes at two digits each already give 32 characters, so this padding never
		// adds any.
		return hashString.PadLeft(32, '0');
	}
}
