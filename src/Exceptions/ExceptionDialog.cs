/*
 * Shows a modal error form for an ErrorReport and lets the user send the report, view or save it,
 * then continue, close or restart the application. Text boxes start with hint text that
 * TriggerHint clears on focus and restores when they are left blank, and the send path treats hint
 * text as an empty value. The checkboxes and the e-mail box are data-bound to Settings.Default, so
 * the user's choices are saved through those settings. Every button exit goes through
 * SendReportAndCloseDialog, which sends only when the send box is checked, then saves settings,
 * disposes the report and ends as chosen.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using System.Threading;
using System.Diagnostics;
using Mars.Common.Properties;
using Mars.Common.Tools;

namespace Mars.Common.Exceptions
{
	/// <summary>
	/// Windows Form
	/// </summary>
	internal class ExceptionDialog : Form
	{
	    /// <summary>
	    /// Report being shown; it is disposed in SendReportAndCloseDialog and again in the
	    /// FormClosing handler.
	    /// </summary>
	    readonly ErrorReport errorReport;

		public ExceptionDialog(ErrorReport report)
		{
			InitializeComponent();
		    errorReport = report;
		    txtComment.Text = TxtRes.txtAddComment;
            txtEmail.Text = TxtRes.txtEnterEmail;
            toolTip.SetToolTip(btnContinue, TxtRes.tooltipContinue);
            toolTip.SetToolTip(btnClose, TxtRes.tooltipClose);
            toolTip.SetToolTip(btnRestart, TxtRes.tooltipRestart);
            // A terminating report disables Continue, leaving Close or Restart as the only button
            // choices.
            btnContinue.Enabled = !errorReport.IsTerminating;
		}

        #region Send functions

        /// <summary>
        /// Отображает сообщение "Отправка" 
        /// и отправляет отчет
        /// </summary>
        void SendReportAndCloseDialog(TerminationCode code)
        {
            if (chkSendReport.Checked)
            {
                // Hiding all three action buttons stops a second choice from starting during the
                // send, and DoEvents lets the sending label paint before the blocking send call.
                btnContinue.Visible = btnClose.Visible = btnRestart.Visible = false;
                lblSending.Visible = true;
                Application.DoEvents();
                // A box that still shows its hint counts as empty, and the address is taken only
                // when notify is checked.
                var comment = txtComment.Text == TxtRes.txtAddComment ? string.Empty : txtComment.Text;
                var email = chkNotify.Checked && txtEmail.Text != TxtRes.txtEnterEmail ? txtEmail.Text : string.Empty;
                errorReport.AddReportSection("User Comment", comment);
                // The address section is added only for a non-empty address, with a null title.
                if (email.Length > 0) errorReport.AddReportSection(null, "mailto:" + email);
                try
                {
                    var info = new ErrorReportInfo
                    {
                        UserMail = email,
                        UserComment = comment
                    };
                    // The screenshot and settings checkboxes decide what goes with the report, and
                    // the comment and address travel in the info object.
                    errorReport.SendReport(chkSendScreenshot.Checked, chkSendSettings.Checked, info);
                }
                catch
                {
                    // On failure the buttons come back and the return skips saving, disposal and
                    // termination, so the user can choose again or uncheck sending.
                    MessageBox.Show("Error while sending report");
                    btnContinue.Visible = btnClose.Visible = btnRestart.Visible = true;
                    lblSending.Visible = false;
                    return;
                }
            }

            // Settings are saved here because Environment.Exit below does not raise FormClosing,
            // where they would otherwise be saved.
            Settings.Default.Save();
            errorReport.Dispose();
            // Continue closes only this dialog and the application keeps running, Close exits with
            // code 0, and Restart launches the same executable, waits 200 ms, then exits.
            switch(code)
            {
                case TerminationCode.Continue:
                    Close();
                    break;
                case TerminationCode.Close:
                    Environment.Exit(0);
                    break;
                case TerminationCode.Restart:
                    Process.Start(Application.ExecutablePath);
                    Thread.Sleep(200);
                    Environment.Exit(0);
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Enables or disables the controls used for sending; the e-mail box needs both b and
        /// chkNotify, so b true with notify unchecked leaves it disabled.
        /// </summary>
        void EnableSendControls(bool b)
		{
            btnDetails.Enabled = btnSaveReport.Enabled = txtComment.Enabled = 
                chkSendScreenshot.Enabled = chkSendSettings.Enabled = chkNotify.Enabled = b;
            txtEmail.Enabled = b && chkNotify.Checked;
		}

        #region Form event handlers
        /// <summary>
        /// Добавляет или убирает подсказку из текстового поля ввода при входе/выходе с поля
        /// </summary>
        /// <param name="ctl">поле с подсказкой</param>
        /// <param name="hintText">текст подсказки</param>
        static void TriggerHint(Control ctl, string hintText)
        {
            // On Enter the control is focused and hint text is removed; on Leave a box left blank
            // gets the hint back, and because of Trim a box holding only "  " also counts as
            // blank.
            if (ctl.Focused)
            {
                if (ctl.Text.Trim().Equals(hintText))
                    ctl.Text = string.Empty;
            }
            else
            {
                if (ctl.Text.Trim().Equals(string.Empty))
                    ctl.Text = hintText;
            }
        }

        private void chkSendReport_CheckedChanged(object sender, EventArgs e)
        {
            EnableSendControls(chkSendReport.Checked);
        }

        private void txtControl_FocusChanged(object sender, EventArgs e)
        {
            // Shared Enter/Leave handler for both text boxes, which picks the hint by sender.
            var ctl = sender as Control;
            var hintText = "";
            if (ctl == txtComment)
                hintText = TxtRes.txtAddComment;
            if (ctl == txtEmail)
                hintText = TxtRes.txtEnterEmail;
            TriggerHint(ctl, hintText);
        }

        private void chkNotify_CheckedChanged(object sender, EventArgs e)
        {
            txtEmail.Enabled = chkNotify.Checked;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            SendReportAndCloseDialog(TerminationCode.Close);
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
            // Continue asks for confirmation first; any answer but Yes leaves the dialog open.
            var d = MessageBox.Show(TxtRes.txtContinueWarning, "inVisit",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (d == DialogResult.Yes)
                SendReportAndCloseDialog(TerminationCode.Continue);
        }

        private void btnRestart_Click(object sender, EventArgs e)
        {
            SendReportAndCloseDialog(TerminationCode.Restart);
        }

        private void btnDetails_Click(object sender, EventArgs e)
        {
            // Opens the report file with its associated program, and only when the file exists.
            if (File.Exists(errorReport.ReportFileName))
                Process.Start(errorReport.ReportFileName);
        }

        /// <summary>
        /// Runs on its own STA thread because the folder browser is a shell COM dialog; save errors
        /// are shown as a message instead of propagating.
        /// </summary>
        void browseFolderThreadRoutine()
        {            
            using (var dlg = new FolderBrowserDialog())
            {
                dlg.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                dlg.Description = TxtRes.txtSelectFolder;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        errorReport.SaveReport(dlg.SelectedPath);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Error while saving report files");
                    }
                }
            }
        }

        private void btnSaveReport_Click(object sender, EventArgs e)
        {
            // Join blocks the UI thread until the folder dialog closes, so this form does not
            // respond meanwhile.
            var thread = new Thread(browseFolderThreadRoutine);
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
        }

        private void ExceptionDialog_FormClosing(object sender,
            FormClosingEventArgs e)
        {
            // Reached when Continue calls Close(); disposes the report and saves the bound
            // settings.
            errorReport.Dispose();
            Settings.Default.Save();
        }

        private void ExceptionDialog_Load(object sender, EventArgs e)
        {
            // The e-mail box is enabled only when both send and notify are checked, an empty bound
            // address shows the hint, and the application name is appended to the title.
            txtEmail.Enabled = chkSendReport.Checked && chkNotify.Checked;
            if (string.IsNullOrEmpty(txtEmail.Text))
                txtEmail.Text = TxtRes.txtEnterEmail;
            Text = Text + @": " + errorReport.ApplicationName;
        }
        #endregion

        #region Designer code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// The checkboxes and e-mail box bind to Settings.Default with OnPropertyChanged, so each
        /// change is written to the setting at once; ControlBox false removes the title-bar close
        /// button.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ExceptionDialog));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnDetails = new System.Windows.Forms.Button();
            this.btnSaveReport = new System.Windows.Forms.Button();
            this.txtComment = new System.Windows.Forms.TextBox();
            this.btnContinue = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnRestart = new System.Windows.Forms.Button();
            this.lblSending = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.chkNotify = new System.Windows.Forms.CheckBox();
            this.chkSendSettings = new System.Windows.Forms.CheckBox();
            this.chkSendScreenshot = new System.Windows.Forms.CheckBox();
            this.chkSendReport = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // btnDetails
            // 
            resources.ApplyResources(this.btnDetails, "btnDetails");
            this.btnDetails.Name = "btnDetails";
            this.btnDetails.UseVisualStyleBackColor = true;
            this.btnDetails.Click += new System.EventHandler(this.btnDetails_Click);
            // 
            // btnSaveReport
            // 
            resources.ApplyResources(this.btnSaveReport, "btnSaveReport");
            this.btnSaveReport.Name = "btnSaveReport";
            this.btnSaveReport.UseVisualStyleBackColor = true;
            this.btnSaveReport.Click += new System.EventHandler(this.btnSaveReport_Click);
            // 
            // txtComment
            // 
            this.txtComment.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.txtComment, "txtComment");
            this.txtComment.Name = "txtComment";
            this.txtComment.Leave += new System.EventHandler(this.txtControl_FocusChanged);
            this.txtComment.Enter += new System.EventHandler(this.txtControl_FocusChanged);
            // 
            // btnContinue
            // 
            resources.ApplyResources(this.btnContinue, "btnContinue");
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.UseVisualStyleBackColor = true;
            this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnRestart
            // 
            resources.ApplyResources(this.btnRestart, "btnRestart");
            this.btnRestart.Name = "btnRestart";
            this.btnRestart.UseVisualStyleBackColor = true;
            this.btnRestart.Click += new System.EventHandler(this.btnRestart_Click);
            // 
            // lblSending
            // 
            resources.ApplyResources(this.lblSending, "lblSending");
            this.lblSending.Name = "lblSending";
            // 
            // txtEmail
            // 
            this.txtEmail.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::Mars.Common.Properties.Settings.Default, "EMailAddress", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            resources.ApplyResources(this.txtEmail, "txtEmail");
            this.txtEmail.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Text = global::Mars.Common.Properties.Settings.Default.EMailAddress;
            this.txtEmail.Leave += new System.EventHandler(this.txtControl_FocusChanged);
            this.txtEmail.Enter += new System.EventHandler(this.txtControl_FocusChanged);
            // 
            // chkNotify
            // 
            resources.ApplyResources(this.chkNotify, "chkNotify");
            this.chkNotify.Checked = global::Mars.Common.Properties.Settings.Default.NotifyByEmail;
            this.chkNotify.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::Mars.Common.Properties.Settings.Default, "NotifyByEmail", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.chkNotify.Name = "chkNotify";
            this.chkNotify.UseVisualStyleBackColor = true;
            this.chkNotify.CheckedChanged += new System.EventHandler(this.chkNotify_CheckedChanged);
            // 
            // chkSendSettings
            // 
            resources.ApplyResources(this.chkSendSettings, "chkSendSettings");
            this.chkSendSettings.Checked = global::Mars.Common.Properties.Settings.Default.SendSettings;
            this.chkSendSettings.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSendSettings.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::Mars.Common.Properties.Settings.Default, "SendSettings", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.chkSendSettings.Name = "chkSendSettings";
            this.chkSendSettings.UseVisualStyleBackColor = true;
            // 
            // chkSendScreenshot
            // 
            resources.ApplyResources(this.chkSendScreenshot, "chkSendScreenshot");
            this.chkSendScreenshot.Checked = Mars.Common.Properties.Settings.Default.SendScreenshot;
            this.chkSendScreenshot.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSendScreenshot.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::Mars.Common.Properties.Settings.Default, "SendScreenshot", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.chkSendScreenshot.Name = "chkSendScreenshot";
            this.chkSendScreenshot.UseVisualStyleBackColor = true;
            // 
            // chkSendReport
            // 
            resources.ApplyResources(this.chkSendReport, "chkSendReport");
            this.chkSendReport.Checked = global::Mars.Common.Properties.Settings.Default.SendReport;
            this.chkSendReport.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSendReport.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::Mars.Common.Properties.Settings.Default, "SendReport", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.chkSendReport.Name = "chkSendReport";
            this.chkSendReport.UseVisualStyleBackColor = true;
            this.chkSendReport.CheckedChanged += new System.EventHandler(this.chkSendReport_CheckedChanged);
            // 
            // ExceptionDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.lblSending);
            this.Controls.Add(this.btnRestart);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnContinue);
            this.Controls.Add(this.txtEmail);
            this.Controls.Add(this.chkNotify);
            this.Controls.Add(this.chkSendSettings);
            this.Controls.Add(this.chkSendScreenshot);
            this.Controls.Add(this.txtComment);
            this.Controls.Add(this.btnSaveReport);
            this.Controls.Add(this.btnDetails);
            this.Controls.Add(this.chkSendReport);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExceptionDialog";
            this.Load += new System.EventHandler(this.ExceptionDialog_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExceptionDialog_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Holds the tooltip so that Dispose releases it with the form.
        /// </summary>
        IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox chkSendReport;
        private System.Windows.Forms.Button btnDetails;
        private System.Windows.Forms.Button btnSaveReport;
        private System.Windows.Forms.TextBox txtComment;
        private System.Windows.Forms.CheckBox chkSendScreenshot;
        private System.Windows.Forms.CheckBox chkSendSettings;
        private System.Windows.Forms.CheckBox chkNotify;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.Button btnContinue;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnRestart;
        private System.Windows.Forms.Label lblSending;
        private ToolTip toolTip;
        #endregion
    }
}
