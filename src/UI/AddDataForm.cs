/*
 * Dialog that checks a typed host name and appends it as a new device to the manager given to the
 * constructor. The OK button carries no DialogResult, so its click runs AddHostName, which either
 * shows a message and leaves the dialog open for another try, or adds the device, sets
 * DialogResult.OK and closes; Cancel or Escape closes with DialogResult.Cancel and adds nothing.
 */
using System;
using System.Windows.Forms;
using SFAdministrationTool.Data;
using System.Text.RegularExpressions;

namespace SFAdministrationTool.UI
{
    /// <summary>
    /// Adds a device by its IP address or device name. The rules are those of ChangeHostNameForm:
    /// not empty, printable ASCII only, not already listed; and the list holds at most MaxCount.
    /// </summary>
    public class AddDataForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.TextBox textBox_HostName;
        private System.Windows.Forms.Label label_Description;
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
            this.label_Description.TabIndex = 0;
            this.label_Description.Text = "Enter the hostname";
            // 
            // AddDataForm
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
            this.Name = "AddDataForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "AddDataForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        protected void InitializeLabels()
        {
            this.label_Description.Text = TorvidexLoc.GetLoc().Loc("&Enter the IP address or Device name.");
        }

        protected void InitializeButton()
        {
            this.button_Cancel.Text = TorvidexLoc.GetLoc().Loc("Cancel");
            this.button_OK.Text = TorvidexLoc.GetLoc().Loc("OK");
        }

        protected void InitializeForm()
        {
            this.Text = TorvidexLoc.GetLoc().Loc("Add");
        }

        public AddDataForm(SFDataManager manager)
        {
            _Manager = manager;

            InitializeComponent();

            InitializeButton();
            InitializeLabels();
            InitializeForm();
            if (Utility.isLayoutRightToLeftEnv())
            {
                this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                this.RightToLeftLayout = true;
            }
        }

        /// <summary>
        /// The text box takes at most 15 characters (its MaxLength), so longer names cannot be
        /// entered here.
        /// </summary>
        protected void AddHostName(SFDataManager manager)
        {
            string hostname = this.textBox_HostName.Text;
            // 空か、半角英数(かつ不可記号) 以外があったらエラー
            if (hostname == "" || new Regex("[^!-~]").IsMatch(hostname))
            {
                MessageBox.Show(TorvidexLoc.GetLoc().Loc("An invalid value has been set.") + TorvidexLoc.GetLoc().Loc("Please change, and try again."));
                return;
            }
            // 同じ名前があってはならない
            for (int i = 0; i < manager.ScanFrontCount; i++)
            {
                // Exact, case-sensitive match: "Scan1" is accepted when only "scan1" is listed.
                if (manager.GetScanFront(i).HostName == hostname)
                {
                    MessageBox.Show(string.Format(TorvidexLoc.GetLoc().Loc("The IP address/Device name '{0}' already exists."), hostname) + TorvidexLoc.GetLoc().Loc("Please change, and try again."));
                    return;
                }
            }
            // Checked after the duplicate test, so with 100 devices a listed name still gets the
            // duplicate message first.
            if (manager.ScanFrontCount >= manager.MaxCount)
            {
                MessageBox.Show(TorvidexLoc.GetLoc().Loc("Maximum data has been registered.") + TorvidexLoc.GetLoc().Loc("You can't register any more."));
                return;
            }

            manager.AddScanFront(new ScanFront(hostname));
            // The caller sees OK only on this path; every error return keeps the dialog open.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            this.AddHostName(_Manager);
        }
    }
}
