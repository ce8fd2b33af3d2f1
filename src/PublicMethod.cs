using System.Text;

/// <summary>
/// Helpers shared by the scripts.
/// </summary>
public static class PublicMethod
{
	// 文字列を順につなげる
	public static string StringBuild(params string[] strings)
	{
		StringBuilder sb = new StringBuilder();
		foreach (string s in strings)
		{
			sb.Append(s);
		}
		return sb.ToString();
	}
}
