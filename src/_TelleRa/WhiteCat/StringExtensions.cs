/*
 * An extension that lets a format string call string.Format on itself with the given arguments.
 */
namespace WhiteCat
{
	/// <summary>
	/// 字符串扩展: "...{0}...".Format(arg)
	/// </summary>
	public static class StringExtensions
	{
		public static string Format(this string format, params object[] args)
		{
			return string.Format(format, args);
		}
	}
}
