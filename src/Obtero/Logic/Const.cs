using System;
using System.Security.Cryptography;
using System.Text;

namespace Obtero.Logic
{
	/// <summary>
	/// アプリの定数
	/// </summary>
	public static class Const
	{
		/// <summary>
		/// アプリのバージョン
		/// </summary>
		public static string GetVersionString()
		{
			return "1.5";
		}

		/// <summary>
		/// The version for the request header: AES-CBC with the SHA-256 of Config.API_VERSION_KEY as the key,
		/// a new IV before the cipher text, in Base64.
		/// </summary>
		public static string GetEncryptedVersionString()
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(Config.API_VERSION_KEY));
				byte[] iv = RandomNumberGenerator.GetBytes(16);
				byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(GetVersionString()), iv);
				byte[] text = new byte[iv.Length + cipher.Length];
				iv.CopyTo(text, 0);
				cipher.CopyTo(text, iv.Length);
				return Convert.ToBase64String(text);
			}
		}
	}
}
