using System.Windows.Forms;

namespace Mars.Common.Wizard
{
    partial class TextViewForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private TextBox txtText;
        private System.Windows.Forms.Button btnClose;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextViewForm));
            txtText = new System.Windows.Forms.TextBox();
            btnClose = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // txtText
            // 
            txtText.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(txtText, "txtText");
            txtText.Name = "txtText";
            txtText.ReadOnly = true;
            // 
            // btnClose
            // 
            resources.ApplyResources(btnClose, "btnClose");
            btnClose.Name = "btnClose";
            btnClose.UseVisualStyleBackColor = true;
            // 
            // TextViewForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(btnClose);
            Controls.Add(txtText);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "TextViewForm";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

    }
}
