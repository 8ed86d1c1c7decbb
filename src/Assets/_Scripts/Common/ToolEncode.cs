/*
 * Hashes text to a 32-character lowercase hex MD5 digest, treating null as the empty string.
 */
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 编码工具
/// </summary>
public class ToolEncode
{
	/// UTF-8 字节的 MD5, 小写十六进制
	public static string GetMd5(string str)
	{
		using (MD5 md5 = MD5.Create())
		{
			byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(str ?? string.Empty));
			StringBuilder sb = new StringBuilder(hash.Length * 2);
			foreach (byte b in hash)
				sb.Append(b.ToString("x2"));
			return sb.ToString();
		}
	}
}
