/*
 * Restores and records a form's location, size and window state, leaving where the values are
 * stored to subclasses through three abstract properties and SaveSettings. Load reads the stored
 * values and applies location, then size, then state. Save copies the form's current values into
 * the properties and then calls SaveSettings to persist them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Mars.Common.FormState
{
	public abstract class FormStateSettings
	{
		#region Non-Public Members
		protected readonly ISaveableForm form;
		protected abstract Point SavedLocation { get; set; }
		protected abstract Size? SavedSize { get; set; }
		protected abstract FormWindowState? SavedWindowsState { get; set; }
		
		protected abstract void SaveSettings();
		#endregion

		protected FormStateSettings(ISaveableForm form)
		{
			this.form = form;
		}

		public void Load()
		{
			ApplySettings(SavedLocation, SavedSize, SavedWindowsState);
		}

		private void ApplySettings(Point location, Size? size = null, FormWindowState? windowState = null)
		{
			ApplyLocation(location);
			ApplySize(size);
			ApplyWindowState(windowState);
		}

		protected virtual void ApplyLocation(Point location)
		{
			// An empty point (0,0) counts as nothing saved. Negative coordinates are clamped, so
			// (-8, 120) becomes (0, 120).
			if (!location.IsEmpty)
			{

				Point newLocation = location;
				newLocation.X = Math.Max(location.X, 0);
				newLocation.Y = Math.Max(location.Y, 0);

				form.Location = newLocation;
			}

		}

		protected virtual void ApplySize(Size? size)
		{
			Size minSize = form.MinimumSize;
			// A saved size smaller than the form's minimum in either dimension is ignored; for
			// example, 350x500 is rejected against a 400x300 minimum.
			if (size != null && !size.Value.IsEmpty && size.Value.Width >= minSize.Width && size.Value.Height >= minSize.Height)
			{
				form.Size = size.Value;
			}

		}

		protected virtual void ApplyWindowState(FormWindowState? windowState)
		{
			if (windowState != null)
			{
				form.WindowState = windowState.Value;
			}
		}

		public void Save()
		{
			StoreWindowProperties();
			SaveSettings();
		}

		/// <summary>
		/// Location and size are only taken in the normal state, so the last normal bounds survive
		/// a maximized or minimized close.
		/// </summary>
		public void StoreWindowProperties()
		{
			if (form.WindowState == FormWindowState.Normal)
			{
				SavedLocation = form.Location;
				SavedSize = form.Size;
			}
			// A minimized form is recorded as Normal so it does not reopen minimized.
			SavedWindowsState = form.WindowState == FormWindowState.Minimized 
														? FormWindowState.Normal 
														: form.WindowState;
		}
	}
}
