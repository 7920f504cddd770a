/*
 * Modal question for one imported device whose host name is already listed. The three buttons each
 * carry their own DialogResult and share button_Click, which copies the check box into
 * _bDoThisAllCheck and closes, so the caller reads both the result and the flag after ShowDialog
 * returns. The title-bar buttons are hidden, and Enter and Escape map to Replace and Cancel.
 */
using System;
using System.Windows.Forms;
using SFAdministrationTool.Data;

namespace SFAdministrationTool.UI
{
    /// <summary>
    /// Asks about an imported host name that is already listed: Replace gives DialogResult.OK,
    /// Skip gives No (the listed one is kept) and Cancel stops the import.
    /// </summary>
    public class ConfirmConflictForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label_Message;
        private System.Windows.Forms.CheckBox checkBox_DoThisAll;
        private System.Windows.Forms.Button button_Replace;
        private System.Windows.Forms.Button button_Skip;
        private System.Windows.Forms.Button button_Cancel;
        /// <summary>
        /// Used here just for its host name in the message.
        /// </summary>
        private ScanFront _ScanFront;

        /// <summary>
        /// The "do this for all" check box, read by the import after the dialog closes.
        /// </summary>
        public bool _bDoThisAllCheck = false;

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
            this.label_Message = new System.Windows.Forms.Label();
            this.checkBox_DoThisAll = new System.Windows.Forms.CheckBox();
            this.button_Replace = new System.Windows.Forms.Button();
            this.button_Skip = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_Message
            // 
            this.label_Message.Location = new System.Drawing.Point(14, 14);
            this.label_Message.Name = "label_Message";
            this.label_Message.Size = new System.Drawing.Size(357, 42);
            this.label_Message.TabIndex = 0;
            this.label_Message.Text = "Message";
            // 
            // checkBox_DoThisAll
            // 
            this.checkBox_DoThisAll.AutoSize = true;
            this.checkBox_DoThisAll.Location = new System.Drawing.Point(14, 62);
            this.checkBox_DoThisAll.Name = "checkBox_DoThisAll";
            this.checkBox_DoThisAll.TabIndex = 1;
            this.checkBox_DoThisAll.Text = "Do this for all";
            this.checkBox_DoThisAll.UseVisualStyleBackColor = true;
            // 
            // button_Replace
            // 
            this.button_Replace.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_Replace.Location = new System.Drawing.Point(94, 92);
            this.button_Replace.Name = "button_Replace";
            this.button_Replace.Size = new System.Drawing.Size(87, 27);
            this.button_Replace.TabIndex = 2;
            this.button_Replace.Text = "Replace";
            this.button_Replace.UseVisualStyleBackColor = true;
            this.button_Replace.Click += new System.EventHandler(this.button_Click);
            // 
            // button_Skip
            // 
            this.button_Skip.DialogResult = System.Windows.Forms.DialogResult.No;
            this.button_Skip.Location = new System.Drawing.Point(189, 92);
            this.button_Skip.Name = "button_Skip";
            this.button_Skip.Size = new System.Drawing.Size(87, 27);
            this.button_Skip.TabIndex = 3;
            this.button_Skip.Text = "Skip";
            this.button_Skip.UseVisualStyleBackColor = true;
            this.button_Skip.Click += new System.EventHandler(this.button_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(284, 92);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(87, 27);
            this.button_Cancel.TabIndex = 4;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Click);
            // 
            // ConfirmConflictForm
            // 
            this.AcceptButton = this.button_Replace;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(387, 131);
            this.ControlBox = false;
            this.Controls.Add(this.label_Message);
            this.Controls.Add(this.checkBox_DoThisAll);
            this.Controls.Add(this.button_Replace);
            this.Controls.Add(this.button_Skip);
            this.Controls.Add(this.button_Cancel);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfirmConflictForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ConfirmConflictForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        protected void InitializeLabels()
        {
            this.label_Message.Text = string.Format(TorvidexLoc.GetLoc().Loc("The IP address/Device name '{0}' already exists."), _ScanFront.HostName)
                + "\r\n" + TorvidexLoc.GetLoc().Loc("Do you want to replace it?");
            this.checkBox_DoThisAll.Text = TorvidexLoc.GetLoc().Loc("&Do this for all");
        }

        protected void InitializeButton()
        {
            this.button_Replace.Text = TorvidexLoc.GetLoc().Loc("&Replace");
            this.button_Skip.Text = TorvidexLoc.GetLoc().Loc("&Skip");
            this.button_Cancel.Text = TorvidexLoc.GetLoc().Loc("Cancel");
        }

        protected void InitializeForm()
        {
            this.Text = TorvidexLoc.GetLoc().Loc("Confirmation");
        }

        public ConfirmConflictForm(ScanFront item)
        {
            // Must be set before InitializeLabels, which reads its HostName.
            _ScanFront = item;

            InitializeComponent();
            InitializeLabels();
            InitializeButton();
            InitializeForm();
            if (Utility.isLayoutRightToLeftEnv())
            {
                this.RightToLeft = RightToLeft.Yes;
                this.RightToLeftLayout = true;
            }
        }

        /// <summary>
        /// Enter and Escape click the accept and cancel buttons, so this handler runs for them as
        /// well and the flag is still recorded.
        /// </summary>
        private void button_Click(object sender, EventArgs e)
        {
            // The answer itself comes from the button's DialogResult.
            _bDoThisAllCheck = checkBox_DoThisAll.Checked;
            this.Close();
        }
    }
}
