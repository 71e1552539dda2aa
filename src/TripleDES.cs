using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Encrypts and decrypts text with Triple DES under a secret: the key is the MD5 hash of the
/// secret, the text is taken as UTF-16 (Unicode), and the result is Base64.
/// </summary>
public static class TripleDES
{
	public static string EncryptUnicode(string inText, string inSecret)
	{
		byte[] data = Encoding.Unicode.GetBytes(inText);
		using (System.Security.Cryptography.TripleDES des = CreateDES(inSecret))
		{
			using (ICryptoTransform transform = des.CreateEncryptor())
			{
				byte[] result = transform.TransformFinalBlock(data, 0, data.Length);
				return Convert.ToBase64String(result);
			}
		}
	}

	public static string DecryptUnicode(string inText, string inSecret)
	{
		byte[] data = Convert.FromBase64String(inText);
		using (System.Security.Cryptography.TripleDES des = CreateDES(inSecret))
		{
			using (ICryptoTransform transform = des.CreateDecryptor())
			{
				byte[] result = transform.TransformFinalBlock(data, 0, data.Length);
				return Encoding.Unicode.GetString(result);
			}
		}
	}

	private static System.Security.Cryptography.TripleDES CreateDES(string inSecret)
	{
		byte[] key;
		using (MD5 md5 = MD5.Create())
		{
			key = md5.ComputeHash(Encoding.Unicode.GetBytes(inSecret));
		}
		System.Security.Cryptography.TripleDES des = System.Security.Cryptography.TripleDES.Create();
		des.Key = key;
		des.Mode = CipherMode.ECB;
		des.Padding = PaddingMode.PKCS7;
		return des;
	}
}
