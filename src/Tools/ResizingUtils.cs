using System.Drawing;

namespace Mars.Common.Tools
{
	public static class ResizingUtils
	{
		/// <summary>
		/// Вычисляет, каким прямоугольником следует заполнить область, занятую собственно размером target, чтобы вписать source, сохранив соотношение сторон
		/// Подразумевается, что source > target
		/// </summary>
		/// <param name="source"></param>
		/// <param name="target"></param>
		/// <returns></returns>
		public static Rectangle StretchTo(this Size source, Size target)
		{
			// A zero source side would make the ratio zero or infinite, so it returns an empty
			// rectangle instead.
			if (source.Width == 0 || source.Height == 0)
				return Rectangle.Empty;
			if (source == target)
				return new Rectangle(Point.Empty, target);

			var aratio = source.GetRatio();
			var tratio = target.GetRatio();

			// Если соотношение сторон исходника больше, чем соотношение целевого, растягиваем по ширине
			if (aratio > tratio)
			{
				int w = target.Width;
				// Example: source 400x100 into 200x200 gives ratio 4, w=200, h=50, y=75.
				var h = (int) System.Math.Round(w / aratio);
				var y = (target.Height - h) / 2;

				// This x is always 0, because w equals target.Width.
				return new Rectangle((target.Width - w) / 2, y, w, h);
			}
			else
			{
				int h = target.Height;
				var w = (int) System.Math.Round(h * aratio);
				var x = (target.Width - w) / 2;
				// This y is always 0; the image is centred only horizontally in this branch.
				var y = (target.Height - h) / 2;

				return new Rectangle(x, y, w, h);
			}
		}

		public static double GetRatio(this Size size)
		{
			return size.Width/(double) size.Height;
		}

		/// <summary>
		/// Вычисляет по какому scale следует растянуть source, чтобы вписать его в target
		/// </summary>
		/// <param name="source"></param>
		/// <param name="target"></param>
		/// <returns></returns>
		public static double CalcScale(this Size source, Size target)
		{
			if (source.Width == 0 || source.Height == 0)
				return 0;
			if (source == target)
				return 1;

			var aratio = source.GetRatio();
			var tratio = target.GetRatio();

			// Если соотношение сторон исходника больше, чем соотношение целевого, scale по ширине
			if (aratio > tratio)
				return target.Width / (double)source.Width; // source.Width = target.Width / scale
			else
				return target.Height / (double)source.Height;
		}

		/// <summary>
		/// Вычисляет, влезет ли прямоугольник source в target
		/// </summary>
		/// <param name="source"></param>
		/// <param name="target"></param>
		/// <returns></returns>
		public static bool FillsIn(this Size source, Size target)
		{
			return source.Width <= target.Width
				&& source.Height <= target.Height;
		}
	}
}
