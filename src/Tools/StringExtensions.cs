/*
 * String helpers that treat whitespace-only strings as empty.
 */
using System.Globalization;

namespace Mars.Common.Tools
{
	public static class StringExtensions
	{
		/// <summary>
		/// Whitespace-only text such as "  " also returns true.
		/// </summary>
		public static bool IsNullOrEmpty(this string value)
		{
			return string.IsNullOrWhiteSpace(value);
		}

		public static string NullIfEmpty(this string value)
		{
			return string.IsNullOrWhiteSpace(value) ? null : value;
		}

		/// <summary>
		/// Returns string.Empty for null or whitespace input, so "abc" becomes "Abc" and "" stays
		/// "".
		/// </summary>
		public static string Capitalize(this string value)
		{
			if (value.IsNullOrEmpty())
				return string.Empty;
			else if (value.Length == 1)
				return value[0].ToString(CultureInfo.InvariantCulture).ToUpper();
			else
				return value[0].ToString(CultureInfo.InvariantCulture).ToUpper() + value.Substring(1);
		}
	}
}
