/*
 * Dialog that, in one of two modes chosen at construction, writes a password, or a user name and a
 * password, into the administrator record of the manager's devices when OK is pressed. The mode
 * flag is stored before InitializeComponent and the Initialize helpers run, because
 * InitializeLabels and InitializeForm read it to hide the name field and to pick the title. A
 * device is reset to DisConnect only when one of its stored values actually changes; unchanged
 * devices keep their status.
 */
using System;
using System.Windows.Forms;
using SFAdministrationTool.Data;

namespace SFAdministrationTool.UI
{
    /// <summary>
    /// Sets the administrator password of every checked device, or, for credentials, the
    /// Domain\User name and password of every listed device. A changed device goes back to
    /// DisConnect.
    /// </summary>
    public class PasswordForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label_UserName;
        private System.Windows.Forms.TextBox textBox_UserName;
        private System.Windows.Forms.Label label_Password;
        private System.Windows.Forms.TextBox textBox_Password;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
        private SFDataManager _Manager;
        /// <summary>
        /// Fixed for the life of the form; the layout helpers and button_OK_Click read it.
        /// </summary>
        private bool _bCredentials;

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
            this.label_UserName = new System.Windows.Forms.Label();
            this.textBox_UserName = new System.Windows.Forms.TextBox();
            this.label_Password = new System.Windows.Forms.Label();
            this.textBox_Password = new System.Windows.Forms.TextBox();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_UserName
            // 
            this.label_UserName.AutoSize = true;
            this.label_UserName.Location = new System.Drawing.Point(14, 14);
            this.label_UserName.Name = "label_UserName";
            this.label_UserName.TabIndex = 0;
            this.label_UserName.Text = "Domain\\User name";
            // 
            // textBox_UserName
            // 
            this.textBox_UserName.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.textBox_UserName.Location = new System.Drawing.Point(14, 34);
            this.textBox_UserName.MaxLength = 48;
            this.textBox_UserName.Name = "textBox_UserName";
            this.textBox_UserName.Size = new System.Drawing.Size(357, 22);
            this.textBox_UserName.TabIndex = 1;
            // 
            // label_Password
            // 
            this.label_Password.AutoSize = true;
            this.label_Password.Location = new System.Drawing.Point(14, 66);
            this.label_Password.Name = "label_Password";
            this.label_Password.TabIndex = 2;
            this.label_Password.Text = "Password";
            // 
            // textBox_Password
            // 
            this.textBox_Password.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.textBox_Password.Location = new System.Drawing.Point(14, 86);
            this.textBox_Password.MaxLength = 32;
            this.textBox_Password.Name = "textBox_Password";
            this.textBox_Password.PasswordChar = '*';
            this.textBox_Password.Size = new System.Drawing.Size(357, 22);
            this.textBox_Password.TabIndex = 3;
            // 
            // button_OK
            // 
            this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_OK.Location = new System.Drawing.Point(189, 120);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(87, 27);
            this.button_OK.TabIndex = 4;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(284, 120);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(87, 27);
            this.button_Cancel.TabIndex = 5;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // PasswordForm
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(387, 159);
            this.Controls.Add(this.label_UserName);
            this.Controls.Add(this.textBox_UserName);
            this.Controls.Add(this.label_Password);
            this.Controls.Add(this.textBox_Password);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PasswordForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PasswordForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        protected void InitializeLabels()
        {
            this.label_UserName.Text = TorvidexLoc.GetLoc().Loc("&Enter the Domain\\User name");
            this.label_Password.Text = TorvidexLoc.GetLoc().Loc("&Password");
            // The user name is entered only with the credentials.
            this.label_UserName.Visible = _bCredentials;
            this.textBox_UserName.Visible = _bCredentials;
        }

        protected void InitializeButton()
        {
            this.button_Cancel.Text = TorvidexLoc.GetLoc().Loc("Cancel");
            this.button_OK.Text = TorvidexLoc.GetLoc().Loc("OK");
        }

        protected void InitializeForm()
        {
            if (_bCredentials)
            {
                this.Text = TorvidexLoc.GetLoc().Loc("Set Credentials");
            }
            else
            {
                this.Text = TorvidexLoc.GetLoc().Loc("Change Password");
            }
        }

        public PasswordForm(SFDataManager manager, bool bCredentials)
        {
            _Manager = manager;
            _bCredentials = bCredentials;

            InitializeComponent();
            InitializeButton();
            // Replaces the designer's placeholder texts with localized ones and hides the name
            // controls in password mode.
            InitializeLabels();
            InitializeForm();
            if (Utility.isLayoutRightToLeftEnv())
            {
                this.RightToLeft = RightToLeft.Yes;
                this.RightToLeftLayout = true;
            }
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            string name = textBox_UserName.Text;
            string password = textBox_Password.Text;
            // Only the name is validated, so an empty password is accepted and written like any
            // other value. In password mode the hidden name box is ignored entirely.
            if (_bCredentials && string.IsNullOrEmpty(name))
            {
                MessageBox.Show(TorvidexLoc.GetLoc().Loc("Domain\\User name is blank"));
                return;
            }

            for (int i = 0; i < _Manager.ScanFrontCount; i++)
            {
                ScanFront sf = _Manager.GetScanFront(i);
                // パスワードはチェックした装置、資格情報は全ての装置
                if (!_bCredentials && !sf.Active)
                {
                    continue;
                }
                // The comparison is exact and case-sensitive, so changing only the letter case of
                // the name still counts as a change and resets the status.
                if (_bCredentials && sf.Administrator.Name != name)
                {
                    sf.Administrator.Name = name;
                    sf.Status = CurrentStatus.DisConnect;
                }
                // Runs in both modes. If three devices hold the passwords "a", "b" and "a" and the
                // new password is "a", only the second device is changed and set to DisConnect.
                if (sf.Administrator.Password != password)
                {
                    sf.Administrator.Password = password;
                    sf.Status = CurrentStatus.DisConnect;
                }
            }
            // The OK button has no designer DialogResult, so the result is set here only after
            // validation passes; the early return above leaves the dialog open.
            this.DialogResult = DialogResult.OK;
            Close();
        }
    }
}
