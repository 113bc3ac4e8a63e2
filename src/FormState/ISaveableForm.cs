using System.Drawing;
using System.Windows.Forms;

namespace Mars.Common.FormState
{
	/// <summary>
	/// The bounds and state of a form that FormStateSettings keeps; a Form implements it as it is.
	/// </summary>
	public interface ISaveableForm
	{
		Point Location { get; set; }
		Size Size { get; set; }
		Size MinimumSize { get; set; }
		FormWindowState WindowState { get; set; }
	}
}
