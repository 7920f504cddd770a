/*
 * Modal box showing the localized tool name and this assembly's version. The designer layout is
 * built first and its placeholder texts are then replaced; the one OK button is both accept and
 * cancel button, so Enter and Escape both close it with DialogResult.OK.
 */
using System;
using System.Windows.Forms;

namespace SFAdministrationTool.UI
{
    /// <summary>
    /// Shows the tool's name and the program's version.
    /// </summary>
    public class AboutForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label_ToolName;
        private System.Windows.Forms.Label label_Version;
        private System.Windows.Forms.Button button_OK;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label_ToolName = new System.Windows.Forms.Label();
            this.label_Version = new System.Windows.Forms.Label();
            this.button_OK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_ToolName
            // 
            this.label_ToolName.AutoSize = true;
            this.label_ToolName.Location = new System.Drawing.Point(14, 14);
            this.label_ToolName.Name = "label_ToolName";
            this.label_ToolName.TabIndex = 0;
            this.label_ToolName.Text = "ToolName";
            // 
            // label_Version
            // 
            this.label_Version.AutoSize = true;
            this.label_Version.Location = new System.Drawing.Point(14, 40);
            this.label_Version.Name = "label_Version";
            this.label_Version.TabIndex = 1;
            this.label_Version.Text = "Version";
            // 
            // button_OK
            // 
            this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_OK.Location = new System.Drawing.Point(284, 75);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(87, 27);
            this.button_OK.TabIndex = 2;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            // 
            // AboutForm
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_OK;
            this.ClientSize = new System.Drawing.Size(387, 114);
            this.Controls.Add(this.label_ToolName);
            this.Controls.Add(this.label_Version);
            this.Controls.Add(this.button_OK);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "AboutForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        protected void InitializeLabels()
        {
            // The same text as the main window's title.
            this.label_ToolName.Text = TorvidexLoc.GetLoc().Loc("ScanFront Administration Tool");
            this.label_Version.Text = TorvidexLoc.GetLoc().Loc("Version") + " " + typeof(AboutForm).Assembly.GetName().Version.ToString();
        }

        protected void InitializeButton()
        {
            this.button_OK.Text = TorvidexLoc.GetLoc().Loc("OK");
        }

        protected void InitializeForm()
        {
            this.Text = TorvidexLoc.GetLoc().Loc("Version Info");
        }

        public AboutForm()
        {
            // Must come first: the Initialize methods below write to controls that this call
            // creates.
            InitializeComponent();
            InitializeLabels();
            InitializeButton();
            InitializeForm();
            // RightToLeftLayout mirrors the form only together with RightToLeft set to Yes, so
            // both are set.
            if (Utility.isLayoutRightToLeftEnv())
            {
                this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                this.RightToLeftLayout = true;
            }
        }
    }
}
