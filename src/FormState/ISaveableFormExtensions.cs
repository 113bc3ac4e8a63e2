/*
 * Sets a child's minimum size and makes the parent's minimum that size plus the border around the
 * child. For example, a 500x400 parent with a 480x340 child and size 300x200 gives a 20x60 border
 * and a 320x260 parent minimum.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Mars.Common.FormState
{
	public static class ISaveableFormExtensions
	{
		public static Size SetMinimumSizeByChild(this ISaveableForm parent, Control child, Size size)
		{
			child.MinimumSize = size;
			Size borderSize = parent.Size - child.Size;
			parent.MinimumSize = borderSize + child.MinimumSize;

			return borderSize;
		}
	}
}
