/*
 * Lets the user add a comment and an optional e-mail address, choose whether to include the
 * screenshot and settings, and then send, view or save an ErrorReport that was already generated.
 * Send closes the form only on success, so the user can retry or save instead. Closing the form in
 * any way disposes the report and deletes its files.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

using Mars.Common.Properties;

namespace Mars.Common.Exceptions
{
	public class ErrorReportDialog : Form
	{
		private readonly ErrorReport errorReport;
		private System.ComponentModel.IContainer components;
		private TextBox txtEmail;
		private CheckBox chkNotify;
		private CheckBox chkSendSettings;
		private CheckBox chkSendScreenshot;
		private TextBox txtComment;
		private Button btnSaveReport;
		private Button btnDetails;
		private Label label1;
		private Button btnCancel;
		private Button btnSend;
		private Label lblSending;

		public ErrorReportDialog(ErrorReport report)
		{
			this.InitializeComponent();

			this.errorReport = report;

			this.txtComment.Text = TxtRes.txtAddComment;
			this.txtEmail.Text = TxtRes.txtEnterEmail;
		}

		/// <summary>
		/// The buttons are hidden, and Application.DoEvents lets the sending label paint before the
		/// upload blocks the thread. Any exception from sending counts as a failure, the label is
		/// hidden either way, and a failure shows a message.
		/// </summary>
		private bool SendReport()
		{
			this.btnSend.Visible = this.btnCancel.Visible = false;
			this.lblSending.Visible = true;

			Application.DoEvents();

			// A box that still shows its hint counts as empty, and the address is taken only when
			// notify is checked.
			string comment = this.txtComment.Text == TxtRes.txtAddComment ? string.Empty : this.txtComment.Text;
			string email = this.chkNotify.Checked && this.txtEmail.Text != TxtRes.txtEnterEmail ? this.txtEmail.Text : string.Empty;
			// AddReportSection skips empty text, so a box still showing its hint adds no section.
			this.errorReport.AddReportSection("User Comment", comment);

			if (email.Length > 0)
			{
				// The address is added as a section with no header line.
				this.errorReport.AddReportSection(null, "mailto:" + email);
			}

			bool isSent;
			try
			{
				ErrorReportInfo reportInfo = new ErrorReportInfo
				{
					UserMail = email,
					UserComment = comment
				};

				isSent = this.errorReport.SendReport(this.chkSendScreenshot.Checked, this.chkSendSettings.Checked, reportInfo);
			}
			catch
			{
				isSent = false;
			}
			finally
			{
				this.lblSending.Visible = false;
			}

			if (!isSent)
			{
				MessageBox.Show(Resources.ErrorReport_SendReportError);
			}

			return isSent;
		}

		/// <summary>
		/// On Enter a box showing its hint is cleared so the user types into an empty box; on Leave
		/// a blank box gets the hint back. Both checks compare the trimmed text.
		/// </summary>
		private static void TriggerHint(Control ctl, string hintText)
		{
			if (ctl.Focused)
			{
				if (ctl.Text.Trim().Equals(hintText))
				{
					ctl.Text = string.Empty;
				}
			}
			else
			{
				if (ctl.Text.Trim().Equals(string.Empty))
				{
					ctl.Text = hintText;
				}
			}
		}

		/// <summary>
		/// Handles both Enter and Leave for the two text boxes; TriggerHint uses Focused to tell
		/// which event fired.
		/// </summary>
		private void txtControl_FocusChanged(object sender, EventArgs e)
		{
			Control ctl = sender as Control;
			String hintText = "";
			if (ctl == this.txtComment)
			{
				hintText = TxtRes.txtAddComment;
			}
			if (ctl == this.txtEmail)
			{
				hintText = TxtRes.txtEnterEmail;
			}
			TriggerHint(ctl, hintText);
		}

		private void chkNotify_CheckedChanged(object sender, EventArgs e)
		{
			this.txtEmail.Enabled = this.chkNotify.Checked;
		}

		private void btnSend_Click(object sender, EventArgs e)
		{
			if (this.SendReport())
			{
				this.Close();
			}
		}

		private void btnDetails_Click(object sender, EventArgs e)
		{
			if (File.Exists(this.errorReport.ReportFileName))
			{
				Process.Start(this.errorReport.ReportFileName);
			}
		}

		private void btnSaveReport_Click(object sender, EventArgs e)
		{
			using (FolderBrowserDialog dlg = new FolderBrowserDialog())
			{
				dlg.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				dlg.Description = TxtRes.txtSelectFolder;
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					try
					{
						this.errorReport.SaveReport(dlg.SelectedPath);
					}
					catch
					{
						MessageBox.Show("Error while saving report files");
					}
				}
			}
		}

		/// <summary>
		/// Disposing the report here removes the temp folder, so Details and Save work only while
		/// the dialog is open.
		/// </summary>
		private void ErrorReportDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			this.errorReport.Dispose();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ErrorReportDialog));
			this.txtEmail = new System.Windows.Forms.TextBox();
			this.chkNotify = new System.Windows.Forms.CheckBox();
			this.chkSendSettings = new System.Windows.Forms.CheckBox();
			this.chkSendScreenshot = new System.Windows.Forms.CheckBox();
			this.txtComment = new System.Windows.Forms.TextBox();
			this.btnSaveReport = new System.Windows.Forms.Button();
			this.btnDetails = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnSend = new System.Windows.Forms.Button();
			this.lblSending = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// txtEmail
			// 
			resources.ApplyResources(this.txtEmail, "txtEmail");
			this.txtEmail.Name = "txtEmail";
			this.txtEmail.Leave += new EventHandler(this.txtControl_FocusChanged);
			this.txtEmail.Enter += new EventHandler(this.txtControl_FocusChanged);
			// 
			// chkNotify
			// 
			resources.ApplyResources(this.chkNotify, "chkNotify");
			this.chkNotify.Name = "chkNotify";
			this.chkNotify.UseVisualStyleBackColor = true;
			this.chkNotify.CheckedChanged += new System.EventHandler(this.chkNotify_CheckedChanged);
			// 
			// chkSendSettings
			// 
			resources.ApplyResources(this.chkSendSettings, "chkSendSettings");
			this.chkSendSettings.Checked = true;
			this.chkSendSettings.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkSendSettings.Name = "chkSendSettings";
			this.chkSendSettings.UseVisualStyleBackColor = true;
			// 
			// chkSendScreenshot
			// 
			resources.ApplyResources(this.chkSendScreenshot, "chkSendScreenshot");
			this.chkSendScreenshot.Checked = true;
			this.chkSendScreenshot.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkSendScreenshot.Name = "chkSendScreenshot";
			this.chkSendScreenshot.UseVisualStyleBackColor = true;
			// 
			// txtComment
			// 
			resources.ApplyResources(this.txtComment, "txtComment");
			this.txtComment.Name = "txtComment";
			this.txtComment.Leave += new EventHandler(this.txtControl_FocusChanged);
			this.txtComment.Enter += new EventHandler(this.txtControl_FocusChanged);
			// 
			// btnSaveReport
			// 
			resources.ApplyResources(this.btnSaveReport, "btnSaveReport");
			this.btnSaveReport.Name = "btnSaveReport";
			this.btnSaveReport.UseVisualStyleBackColor = true;
			this.btnSaveReport.Click += new System.EventHandler(this.btnSaveReport_Click);
			// 
			// btnDetails
			// 
			resources.ApplyResources(this.btnDetails, "btnDetails");
			this.btnDetails.Name = "btnDetails";
			this.btnDetails.UseVisualStyleBackColor = true;
			this.btnDetails.Click += new System.EventHandler(this.btnDetails_Click);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnSend
			// 
			resources.ApplyResources(this.btnSend, "btnSend");
			this.btnSend.Name = "btnSend";
			this.btnSend.UseVisualStyleBackColor = true;
			this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
			// 
			// lblSending
			// 
			resources.ApplyResources(this.lblSending, "lblSending");
			this.lblSending.Name = "lblSending";
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.lblSending);
			this.Controls.Add(this.btnSend);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtEmail);
			this.Controls.Add(this.chkNotify);
			this.Controls.Add(this.chkSendSettings);
			this.Controls.Add(this.chkSendScreenshot);
			this.Controls.Add(this.txtComment);
			this.Controls.Add(this.btnSaveReport);
			this.Controls.Add(this.btnDetails);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ErrorReportDialog";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ErrorReportDialog_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
