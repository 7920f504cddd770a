/*
 * Dialog for editing one device's host name or IP address. The constructor looks the device up by
 * id in the data manager and builds the controls. It then replaces their texts with localized
 * strings and fills the box with the current host name. OK validates the entry; if it passes, the
 * dialog writes it to the device and closes. Any failed check shows a message and leaves the
 * dialog open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SFAdministrationTool.Data;
using System.Text.RegularExpressions;

namespace SFAdministrationTool.UI
{
    public class ChangeHostNameForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
        /// <summary>
        /// Input is capped at 15 characters and the IME is disabled, so typed text stays within
        /// that length.
        /// </summary>
        private System.Windows.Forms.TextBox textBox_HostName;
        private System.Windows.Forms.Label label_Description;
        private ScanFront _ScanFront;
        private SFDataManager _Manager;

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
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.textBox_HostName = new System.Windows.Forms.TextBox();
            this.label_Description = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // button_OK
            // 
            this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_OK.Location = new System.Drawing.Point(189, 75);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(87, 27);
            this.button_OK.TabIndex = 2;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(284, 75);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(87, 27);
            this.button_Cancel.TabIndex = 3;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // textBox_HostName
            // 
            this.textBox_HostName.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.textBox_HostName.Location = new System.Drawing.Point(14, 43);
            this.textBox_HostName.MaxLength = 15;
            this.textBox_HostName.Name = "textBox_HostName";
            this.textBox_HostName.Size = new System.Drawing.Size(357, 22);
            this.textBox_HostName.TabIndex = 1;
            // 
            // label_Description
            // 
            this.label_Description.AutoSize = true;
            this.label_Description.Location = new System.Drawing.Point(14, 14);
            this.label_Description.Name = "label_Description";
            this.label_Description.Size = new System.Drawing.Size(118, 14);
            this.label_Description.TabIndex = 0;
            this.label_Description.Text = "Enter the hostname";
            // 
            // ChangeHostNameForm
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(387, 114);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.textBox_HostName);
            this.Controls.Add(this.label_Description);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangeHostNameForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ChangeHostNameForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        protected void InitializeLabels()
        {
            this.label_Description.Text = TorvidexLoc.GetLoc().Loc("&Enter the IP address or Device name.");
            this.textBox_HostName.Text = _ScanFront.HostName;
        }

        protected void InitializeButton()
        {
            this.button_Cancel.Text = TorvidexLoc.GetLoc().Loc("Cancel");
            this.button_OK.Text = TorvidexLoc.GetLoc().Loc("OK");
        }

        protected void InitializeForm()
        {
            this.Text = TorvidexLoc.GetLoc().Loc("IP address") + " / " + TorvidexLoc.GetLoc().Loc("Device name~web");
        }

        public ChangeHostNameForm(string id, SFDataManager manager)
        {
            _Manager = manager;
            // Find runs before the controls are built and labelled, because InitializeLabels reads
            // this device's host name.
            _ScanFront = manager.Find(id);


            InitializeComponent();

            InitializeButton();
            InitializeLabels();
            InitializeForm();
            // Only the culture tested by Utility switches to right-to-left, which mirrors the
            // layout as well as the text.
            if (Utility.isLayoutRightToLeftEnv())
            {
                this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                this.RightToLeftLayout = true;
            }
        }

        protected void ChangeHostName(ScanFront src_sf, SFDataManager manager)
        {
            // 空だったらエラー
            if (this.textBox_HostName.Text == "")
            {
                MessageBox.Show(TorvidexLoc.GetLoc().Loc("An invalid value has been set.") + TorvidexLoc.GetLoc().Loc("Please change, and try again."));
                return;
            }
            // 半角英数(かつ不可記号) でなければならない
            Regex re = new Regex("[^!-~]", RegexOptions.IgnoreCase);
            MatchCollection mc = re.Matches(this.textBox_HostName.Text);
            if (mc.Count > 0 )
            {
                MessageBox.Show(TorvidexLoc.GetLoc().Loc("An invalid value has been set.") + TorvidexLoc.GetLoc().Loc("Please change, and try again."));
                return;
            }
            // 同じ名前があってはならない
            for (int i = 0; i < manager.ScanFrontCount; i++)
            {
                ScanFront sf = manager.GetScanFront(i);
                // The comparison is case-sensitive, and a match on the device being edited is
                // skipped, so re-entering its current name passes.
                if (sf.HostName == this.textBox_HostName.Text)
                {
                    if (sf.ID != src_sf.ID)
                    {
                        MessageBox.Show(string.Format(TorvidexLoc.GetLoc().Loc("The IP address/Device name '{0}' already exists."),sf.HostName) + TorvidexLoc.GetLoc().Loc("Please change, and try again."));
                        return;
                    }
                }
            }
             
            // Only a real change updates the device and marks it disconnected. An unchanged name
            // leaves its status as it was.
            if (src_sf.HostName != this.textBox_HostName.Text)
            {
                src_sf.HostName = textBox_HostName.Text;
                src_sf.Status = CurrentStatus.DisConnect;
            }

            // Reached only when every check passed; each failure returns earlier without closing.
            this.Close();
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            this.ChangeHostName(_ScanFront, _Manager);
        }
    }
}
