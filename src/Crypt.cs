using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Encrypts the member-check payload for the server: AES (CBC, PKCS7), as Base64 text.
/// </summary>
public static class Crypt
{
	// サーバーと共有する鍵とIV
	private const string Key = "escapeprison0102escapeprison0102";
	private const string IV = "escapeprison0102";

	public static string Encrypt(string text)
	{
		using (Aes aes = Aes.Create())
		{
			aes.Key = Encoding.UTF8.GetBytes(Key);
			aes.IV = Encoding.UTF8.GetBytes(IV);
			byte[] plain = Encoding.UTF8.GetBytes(text);
			byte[] encrypted = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
			return Convert.ToBase64String(encrypted);
		}
	}
}
