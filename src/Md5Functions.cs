using System.Security.Cryptography;
using System.Text;

/// <summary>
/// The checksum sent with a capture rank submit: the lowercase hex MD5 of the UTF-8 text.
/// </summary>
public static class Md5Functions
{
	public static string ComputeHash(string in_text)
	{
		using (MD5 md5 = MD5.Create())
		{
			byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(in_text));
			StringBuilder sb = new StringBuilder(hash.Length * 2);
			foreach (byte b in hash)
			{
				sb.Append(b.ToString("x2"));
			}
			return sb.ToString();
		}
	}
}
