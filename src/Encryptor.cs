using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// AES with a key derived from the shared secret; the random IV goes before the cipher text, and
/// the whole is Base64. The web service decrypts it the same way.
/// </summary>
public static class Encryptor
{
	private static readonly byte[] SALT = Encoding.ASCII.GetBytes("sniper.score.salt");
	private const int ITERATIONS = 1000;

	public static string EncryptStringAES(string plainText, string sharedSecret)
	{
		using (Aes aes = Aes.Create())
		{
			aes.Key = Rfc2898DeriveBytes.Pbkdf2(sharedSecret, SALT, ITERATIONS, HashAlgorithmName.SHA256, 32);
			byte[] cipherText = aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), aes.IV);
			byte[] result = new byte[aes.IV.Length + cipherText.Length];
			aes.IV.CopyTo(result, 0);
			cipherText.CopyTo(result, aes.IV.Length);
			return Convert.ToBase64String(result);
		}
	}
}
