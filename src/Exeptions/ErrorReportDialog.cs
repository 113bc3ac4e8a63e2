/*
 * Shows a simpler error form for an ErrorReport, where the user can send the report with a comment
 * and an optional notify address, view it, save it to a folder or cancel. Text boxes use hint text
 * that TriggerHint clears on focus and restores when they are left blank, and SendReport treats
 * hint text as empty. Send runs SendReport, then disposes the report and closes the form. Cancel
 * closes the form through the form's CancelButton, and the FormClosing handler disposes the report
 * on that path too. Unlike ExceptionDialog, no control is bound to application settings.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using System.Diagnostics;
using Mars.Common.Tools;
using TxtRes = Mars.Common.Exceptions.TxtRes;

namespace Mars.Common.Exeptions
{
    /// <summary>
    /// Выводит окно с подробной информацией об ошибке
    /// с возможностью отправки отчета разработчику
    /// </summary>
    public class ErrorReportDialog : Form
    {
        /// <summary>
        /// Создает диалог
        /// </summary>
        /// <param name="report">отчет об ошибке для диалога</param>
        public ErrorReportDialog(ErrorReport report)
        {
            InitializeComponent();
            errorReport = report;
            // Both boxes start with their hint text.
            txtComment.Text = TxtRes.txtAddComment;
            txtEmail.Text = TxtRes.txtEnterEmail;
        }

        /// <summary>
        /// Report being shown; disposed after sending and in FormClosing.
        /// </summary>
        readonly ErrorReport errorReport;

        #region Send functions

        /// <summary>
        /// Отображает сообщение "Отправка"
        /// и отправляет отчет
        /// </summary>
        void SendReport()
        {
            // Hiding Send and Cancel stops repeat clicks, and DoEvents paints the sending label
            // before the blocking send.
            btnSend.Visible = btnCancel.Visible = false;
            lblSending.Visible = true;
            Application.DoEvents();
            // A box that still shows its hint counts as empty, and the address is taken only when
            // notify is checked.
            var comment = txtComment.Text == TxtRes.txtAddComment ? string.Empty : txtComment.Text;
            var email = chkNotify.Checked && txtEmail.Text != TxtRes.txtEnterEmail ? txtEmail.Text : string.Empty;
            errorReport.AddReportSection("User Comment", comment);
            // The address section is added only when an address is given, and its title is null.
            if (email.Length > 0) errorReport.AddReportSection(null, "mailto:" + email);
            try
            {
                var info = new Exceptions.ErrorReportInfo
                {
                    UserMail = email,
                    UserComment = comment
                };
                // The checkboxes choose whether a screenshot and the settings go with the report.
                errorReport.SendReport(chkSendScreenshot.Checked, chkSendSettings.Checked, info);
            }
            catch
            {
                // A failed send is reported in a message box and the label is hidden, and
                // btnSend_Click then still disposes the report and closes the form.
                MessageBox.Show("Error while sending report");
                lblSending.Visible = false;
            }
        }
        #endregion

        #region Form event handlers

        /// <summary>
        /// Добавляет или убирает подсказку из текстового поля ввода при входе/выходе с поля
        /// </summary>
        /// <param name="ctl">поле с подсказкой</param>
        /// <param name="hintText">текст подсказки</param>
        static void TriggerHint(Control ctl, string hintText)
        {
            // Focused means Enter, which removes the hint; on Leave a blank or whitespace-only box
            // gets the hint back.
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

        /// <summary>
        /// Shared Enter/Leave handler for both boxes, with the hint chosen by sender.
        /// </summary>
        private void txtControl_FocusChanged(object sender, EventArgs e)
        {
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

        /// <summary>
        /// The order is send, then dispose, then Close, so the report is sent before its resources
        /// are released.
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        {
            SendReport();
            errorReport.Dispose();
            Close();
        }

        private void btnDetails_Click(object sender, EventArgs e)
        {
            // Opens the report file with its associated program, only when it exists.
            if (File.Exists(errorReport.ReportFileName))
                Process.Start(errorReport.ReportFileName);
        }

        private void btnSaveReport_Click(object sender, EventArgs e)
        {
            // The folder dialog runs directly on the calling UI thread, and save errors are shown
            // as a message.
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

        /// <summary>
        /// Runs on every close, including Cancel, so the report is disposed whether or not it was
        /// sent.
        /// </summary>
        private void ErrorReportDialog_FormClosing(object sender,
            FormClosingEventArgs e)
        {
            errorReport.Dispose();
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
        /// btnCancel is both the form's CancelButton and a DialogResult.Cancel button, so Esc or a
        /// click closes the modal form without sending; the screenshot and settings boxes start
        /// checked.
        /// </summary>
        void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorReportDialog));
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
            this.txtEmail.Leave += new System.EventHandler(this.txtControl_FocusChanged);
            this.txtEmail.Enter += new System.EventHandler(this.txtControl_FocusChanged);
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
            this.txtComment.Leave += new System.EventHandler(this.txtControl_FocusChanged);
            this.txtComment.Enter += new System.EventHandler(this.txtControl_FocusChanged);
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
            // ErrorReportDialog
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

        IContainer components;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.CheckBox chkNotify;
        private System.Windows.Forms.CheckBox chkSendSettings;
        private System.Windows.Forms.CheckBox chkSendScreenshot;
        private System.Windows.Forms.TextBox txtComment;
        private System.Windows.Forms.Button btnSaveReport;
        private System.Windows.Forms.Button btnDetails;
        private System.Windows.Forms.Label label1;
        private Button btnCancel;
        private Button btnSend;
        private Label lblSending;

        #endregion
    }
}
