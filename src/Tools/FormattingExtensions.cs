/*
 * Extension methods that turn a Size, a byte count or a float into display text, always formatting
 * numbers with the invariant culture.
 */
using System;
using System.Drawing;
using System.Globalization;

namespace Mars.Common.Tools
{
	public static class FormattingExtensions
	{
		private const int KB = 1024;
		private const int MB = 1024 * KB;
		/// <summary>
		/// 1024 cubed is 1073741824, which still fits in an int.
		/// </summary>
		private const int GB = 1024 * MB;

		public static string Format(this Size size, bool addPx = true)
		{
			return addPx
				? string.Format("{0}x{1} px", size.Width, size.Height)
				: string.Format("{0}x{1}", size.Width, size.Height);
		}

		/// <summary>
		/// Размер в KB, MB или GB (округленный)
		/// </summary>
		public static string FmtLengthKB(this long size)
		{
			// The largest unit the size reaches is picked, but nothing below KB: 300 bytes gives
			// 0.29, which rounds to 0 and prints "<1 KB", as do zero and negative sizes.
			int divider;
			string unit;
			if (size >= GB)
			{
				divider = GB;
				unit = "GB";
			}
			else if (size >= MB)
			{
				divider = MB;
				unit = "MB";
			}
			else
			{
				divider = KB;
				unit = "KB";
			}

			// Math.Round rounds halves to even, so 1536 bytes (1.5 KB) gives "2 KB" and 2560 bytes
			// (2.5 KB) also gives "2 KB".
			var rounded = Math.Round(size / (double) divider);
			var text = rounded < 1 ? "<1" : rounded.ToString(CultureInfo.InvariantCulture);
			return string.Format("{0} {1}", text, unit);
		}

		/// <summary>
		/// Размер в B, KB, MB или GB (округленный)
		/// </summary>
		public static string FmtLength(this long size)
		{
			int divider;
			string unit;
			if (size >= GB)
			{
				divider = GB;
				unit = "GB";
			}
			else if (size >= MB)
			{
				divider = MB;
				unit = "MB";
			}
			else if (size >= KB)
			{
				divider = KB;
				unit = "KB";
			}
			else
			{
				// Sizes under 1024 are shown in bytes, so 0 bytes prints "<1 B".
				divider = 1;
				unit = "B";
			}

			var rounded = Math.Round(size / (double) divider);
			var text = rounded < 1 ? "<1" : rounded.ToString(CultureInfo.InvariantCulture);
			return string.Format("{0} {1}", text, unit);
		}

		public static string Format(this float f, int precision)
		{
			// For example, precision 2 builds "F2", and 3.14159f becomes "3.14".
			var format = string.Format("F{0}", precision);
			return f.ToString(format, CultureInfo.InvariantCulture);
		}
	}
}
