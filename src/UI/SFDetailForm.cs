/*
 * Shows one device's users in a grid whose check column is tied back to each user's Active flag,
 * and starts jobs against the checked users. The grid is rebuilt from the device's user collection
 * on construction and after every job. Ticking a box commits at once, updates the matching user
 * through the hidden Guid column, and recomputes which job buttons are enabled. Each job goes
 * through DoUserProcess, which shows the confirmation, progress and result dialogs in that order
 * for this device only. Saving writes the whole user list, checked or not, to an XML file.
 */
using System;
using System.Windows.Forms;
using SFAdministrationTool.Data;
using SFAdministrationTool.Process;
using SFAdministrationTool.Result;
using SFAdministrationTool.Web;

namespace SFAdministrationTool.UI
{
    /// <summary>
    /// One device's users, and the jobs on the checked users. The users must have been read
    /// before (SFWebGetUserInformationsProcess).
    /// </summary>
    public class SFDetailForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label_HostName;
        private System.Windows.Forms.Label label_DeviceName;
        private System.Windows.Forms.Label label_IpAddress;
        private System.Windows.Forms.DataGridView dataGridView1;
        private SFAdministrationTool.Web.DataGridViewCostomizeCheckColumn Column_Active;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_UserName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_AuthServer;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_AddressCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_JobCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_ID;
        private System.Windows.Forms.Button button_BackUpUsers;
        private System.Windows.Forms.Button button_ExportUsers;
        private System.Windows.Forms.Button button_DeleteUsers;
        private System.Windows.Forms.Button button_VersionInfo;
        private System.Windows.Forms.Button button_Save;
        private System.Windows.Forms.Button button_OK;
        /// <summary>
        /// Passed to the confirmation, progress, result and version dialogs in place of the
        /// manager, so every job acts on this device alone.
        /// </summary>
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
            this.label_HostName = new System.Windows.Forms.Label();
            this.label_DeviceName = new System.Windows.Forms.Label();
            this.label_IpAddress = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Column_Active = new SFAdministrationTool.Web.DataGridViewCostomizeCheckColumn();
            this.Column_UserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_AuthServer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_AddressCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_JobCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.button_BackUpUsers = new System.Windows.Forms.Button();
            this.button_ExportUsers = new System.Windows.Forms.Button();
            this.button_DeleteUsers = new System.Windows.Forms.Button();
            this.button_VersionInfo = new System.Windows.Forms.Button();
            this.button_Save = new System.Windows.Forms.Button();
            this.button_OK = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // label_HostName
            // 
            this.label_HostName.AutoSize = true;
            this.label_HostName.Location = new System.Drawing.Point(12, 10);
            this.label_HostName.Name = "label_HostName";
            this.label_HostName.TabIndex = 0;
            // 
            // label_DeviceName
            // 
            this.label_DeviceName.AutoSize = true;
            this.label_DeviceName.Location = new System.Drawing.Point(12, 30);
            this.label_DeviceName.Name = "label_DeviceName";
            this.label_DeviceName.TabIndex = 1;
            // 
            // label_IpAddress
            // 
            this.label_IpAddress.AutoSize = true;
            this.label_IpAddress.Location = new System.Drawing.Point(12, 50);
            this.label_IpAddress.Name = "label_IpAddress";
            this.label_IpAddress.TabIndex = 2;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column_Active,
            this.Column_UserName,
            this.Column_AuthServer,
            this.Column_AddressCount,
            this.Column_JobCount,
            this.Column_ID});
            this.dataGridView1.Location = new System.Drawing.Point(12, 74);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowTemplate.Height = 21;
            this.dataGridView1.Size = new System.Drawing.Size(718, 238);
            this.dataGridView1.StandardTab = true;
            this.dataGridView1.TabIndex = 3;
            this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            this.dataGridView1.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridView1_CurrentCellDirtyStateChanged);
            // 
            // Column_Active
            // 
            this.Column_Active.HeaderText = "";
            this.Column_Active.Name = "Column_Active";
            this.Column_Active.Width = 50;
            // 
            // Column_UserName
            // 
            this.Column_UserName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column_UserName.FillWeight = 140F;
            this.Column_UserName.HeaderText = "User name";
            this.Column_UserName.Name = "Column_UserName";
            this.Column_UserName.ReadOnly = true;
            // 
            // Column_AuthServer
            // 
            this.Column_AuthServer.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column_AuthServer.HeaderText = "Authentication server";
            this.Column_AuthServer.Name = "Column_AuthServer";
            this.Column_AuthServer.ReadOnly = true;
            // 
            // Column_AddressCount
            // 
            this.Column_AddressCount.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column_AddressCount.FillWeight = 60F;
            this.Column_AddressCount.HeaderText = "Address count";
            this.Column_AddressCount.Name = "Column_AddressCount";
            this.Column_AddressCount.ReadOnly = true;
            // 
            // Column_JobCount
            // 
            this.Column_JobCount.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column_JobCount.FillWeight = 60F;
            this.Column_JobCount.HeaderText = "Job count";
            this.Column_JobCount.Name = "Column_JobCount";
            this.Column_JobCount.ReadOnly = true;
            // 
            // Column_ID
            // 
            this.Column_ID.HeaderText = "";
            this.Column_ID.Name = "Column_ID";
            this.Column_ID.Visible = false;
            // 
            // button_BackUpUsers
            // 
            this.button_BackUpUsers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_BackUpUsers.Location = new System.Drawing.Point(12, 320);
            this.button_BackUpUsers.Name = "button_BackUpUsers";
            this.button_BackUpUsers.Size = new System.Drawing.Size(150, 27);
            this.button_BackUpUsers.TabIndex = 4;
            this.button_BackUpUsers.UseVisualStyleBackColor = true;
            this.button_BackUpUsers.Click += new System.EventHandler(this.button_BackUpUsers_Click);
            // 
            // button_ExportUsers
            // 
            this.button_ExportUsers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_ExportUsers.Location = new System.Drawing.Point(168, 320);
            this.button_ExportUsers.Name = "button_ExportUsers";
            this.button_ExportUsers.Size = new System.Drawing.Size(150, 27);
            this.button_ExportUsers.TabIndex = 5;
            this.button_ExportUsers.UseVisualStyleBackColor = true;
            this.button_ExportUsers.Click += new System.EventHandler(this.button_ExportUsers_Click);
            // 
            // button_DeleteUsers
            // 
            this.button_DeleteUsers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_DeleteUsers.Location = new System.Drawing.Point(324, 320);
            this.button_DeleteUsers.Name = "button_DeleteUsers";
            this.button_DeleteUsers.Size = new System.Drawing.Size(150, 27);
            this.button_DeleteUsers.TabIndex = 6;
            this.button_DeleteUsers.UseVisualStyleBackColor = true;
            this.button_DeleteUsers.Click += new System.EventHandler(this.button_DeleteUsers_Click);
            // 
            // button_VersionInfo
            // 
            this.button_VersionInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_VersionInfo.Location = new System.Drawing.Point(12, 353);
            this.button_VersionInfo.Name = "button_VersionInfo";
            this.button_VersionInfo.Size = new System.Drawing.Size(150, 27);
            this.button_VersionInfo.TabIndex = 7;
            this.button_VersionInfo.UseVisualStyleBackColor = true;
            this.button_VersionInfo.Click += new System.EventHandler(this.button_VersionInfo_Click);
            // 
            // button_Save
            // 
            this.button_Save.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_Save.Location = new System.Drawing.Point(168, 353);
            this.button_Save.Name = "button_Save";
            this.button_Save.Size = new System.Drawing.Size(150, 27);
            this.button_Save.TabIndex = 8;
            this.button_Save.UseVisualStyleBackColor = true;
            this.button_Save.Click += new System.EventHandler(this.button_Save_Click);
            // 
            // button_OK
            // 
            this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_OK.Location = new System.Drawing.Point(640, 353);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(90, 27);
            this.button_OK.TabIndex = 9;
            this.button_OK.UseVisualStyleBackColor = true;
            // 
            // SFDetailForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_OK;
            this.ClientSize = new System.Drawing.Size(742, 392);
            this.Controls.Add(this.label_HostName);
            this.Controls.Add(this.label_DeviceName);
            this.Controls.Add(this.label_IpAddress);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.button_BackUpUsers);
            this.Controls.Add(this.button_ExportUsers);
            this.Controls.Add(this.button_DeleteUsers);
            this.Controls.Add(this.button_VersionInfo);
            this.Controls.Add(this.button_Save);
            this.Controls.Add(this.button_OK);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Name = "SFDetailForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SFDetailForm";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        protected void InitializeLabels()
        {
            this.label_HostName.Text = TorvidexLoc.GetLoc().Loc("IP address") + " / " + TorvidexLoc.GetLoc().Loc("Device name~web") + " : " + _ScanFront.HostName;
            this.label_DeviceName.Text = TorvidexLoc.GetLoc().Loc("Device name~web") + " : " + _ScanFront.DeviceName;
            this.label_IpAddress.Text = TorvidexLoc.GetLoc().Loc("IP address") + " : " + _ScanFront.IpAddress;
        }

        protected void InitializeGridView()
        {
            this.Column_UserName.HeaderText = TorvidexLoc.GetLoc().Loc("User name");
            this.Column_AuthServer.HeaderText = TorvidexLoc.GetLoc().Loc("Authentication server");
            this.Column_AddressCount.HeaderText = TorvidexLoc.GetLoc().Loc("Address count");
            this.Column_JobCount.HeaderText = TorvidexLoc.GetLoc().Loc("Job count");
        }

        protected void InitializeButton()
        {
            this.button_BackUpUsers.Text = TorvidexLoc.GetLoc().Loc("&Backup Selected User") + "...";
            this.button_ExportUsers.Text = TorvidexLoc.GetLoc().Loc("&Export User Data") + "...";
            this.button_DeleteUsers.Text = TorvidexLoc.GetLoc().Loc("&Delete Selected User") + "...";
            this.button_VersionInfo.Text = TorvidexLoc.GetLoc().Loc("&Version Info") + "...";
            this.button_Save.Text = TorvidexLoc.GetLoc().Loc("&Save") + "...";
            this.button_OK.Text = TorvidexLoc.GetLoc().Loc("OK");
        }

        protected void InitializeForm()
        {
            this.Text = TorvidexLoc.GetLoc().Loc("Details~title") + " - " + _ScanFront.HostName;
        }

        /// <summary>
        /// The user jobs need at least one checked user.
        /// </summary>
        protected void CheckActiveUserControlsEnable()
        {
            // The count is read from the device, not from the grid, so it relies on
            // CellValueChanged having updated each user's Active flag first.
            bool hasActiveUser = (_ScanFront.ActiveUserCount != 0);
            this.button_BackUpUsers.Enabled = hasActiveUser;
            this.button_ExportUsers.Enabled = hasActiveUser;
            this.button_DeleteUsers.Enabled = hasActiveUser;
        }

        protected void UpdateGridView()
        {
            // Full rebuild: rows are re-created from the current user collection, so the grid
            // shows the users and check marks as the last job left them.
            this.dataGridView1.Rows.Clear();
            foreach (SFUser user in _ScanFront.User)
            {
                // The cell order must match the column order set in InitializeComponent: check,
                // name, server, address count, job count, and last the hidden Guid used to find
                // the user again.
                this.dataGridView1.Rows.Add(user.Active, user.Name, user.AuthServer, user.AddressCount.ToString(), user.JobCount.ToString(), user.Guid);
            }
            this.CheckActiveUserControlsEnable();
        }

        public SFDetailForm(ScanFront scanfront, SFDataManager manager)
        {
            _ScanFront = scanfront;
            _Manager = manager;

            InitializeComponent();
            InitializeLabels();
            InitializeGridView();
            InitializeButton();
            InitializeForm();
            // Fills the grid and sets the enabled state of the job buttons before the form is
            // shown.
            UpdateGridView();
            if (Utility.isLayoutRightToLeftEnv())
            {
                this.RightToLeft = RightToLeft.Yes;
                this.RightToLeftLayout = true;
            }
        }

        private void dataGridView1_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // チェックボックスの変更をすぐに反映
            if (dataGridView1.IsCurrentCellDirty)
            {
                // A check box cell stays in edit mode until focus leaves it. Committing here makes
                // CellValueChanged fire on the click itself instead of when the user moves to
                // another cell.
                dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Skips header events (RowIndex -1) and every column other than the check column,
            // which is the only editable one.
            if (e.RowIndex < 0 || dataGridView1.Columns[e.ColumnIndex].Name != Column_Active.Name)
            {
                return;
            }
            // The hidden column holds the user's Guid. If no user matches, the change is not
            // stored, but the button state is still recomputed below.
            SFUser user = _ScanFront.FindUser((string)dataGridView1.Rows[e.RowIndex].Cells[Column_ID.Name].Value);
            if (user != null)
            {
                user.Active = (bool)dataGridView1.Rows[e.RowIndex].Cells[Column_Active.Name].Value;
            }
            this.CheckActiveUserControlsEnable();
        }

        /// <summary>
        /// Confirmation, progress and result over the checked users, then the grid again.
        /// </summary>
        protected void DoUserProcess(ProcessInstruction instruction)
        {
            // Cancelling the confirmation starts nothing and leaves the grid and the users
            // untouched.
            ConfirmationForm confirm = new ConfirmationForm(instruction, _ScanFront);
            if (confirm.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            ProcessForm processDialog = new ProcessForm(_ScanFront, instruction);
            // The progress dialog is modal, so the job runs to its end before the result dialog
            // opens. The grid is refreshed last, so it shows the users as the job left them.
            processDialog.ShowDialog();
            ProcessResultForm resultDialog = new ProcessResultForm(_ScanFront, instruction);
            resultDialog.ShowDialog();
            this.UpdateGridView();
        }

        private void button_BackUpUsers_Click(object sender, EventArgs e)
        {
            // Cancelling the folder choice starts no job and shows no confirmation.
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                DoUserProcess(new BackUpUsersInstruction(dialog.SelectedPath));
            }
        }

        private void button_ExportUsers_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            // The extension comes from the instruction class, so the dialog and the job agree on
            // the file type; the filter uses it twice through {0}.
            dialog.DefaultExt = BatchBackUpSelectedUsersDataInstruction.EXT;
            dialog.Filter = string.Format("Dat files (*{0})|*{0}", BatchBackUpSelectedUsersDataInstruction.EXT);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                DoUserProcess(new BatchBackUpSelectedUsersDataInstruction(dialog.FileName));
            }
        }

        private void button_DeleteUsers_Click(object sender, EventArgs e)
        {
            // No file choice is needed, so the confirmation inside DoUserProcess is the only step
            // before the job runs.
            DoUserProcess(new DeleteUsersInstruction());
        }

        private void button_VersionInfo_Click(object sender, EventArgs e)
        {
            // A modal view of the same device; the grid is not refreshed afterwards.
            VersionInfoForm form = new VersionInfoForm(_ScanFront);
            form.ShowDialog();
        }

        private void button_Save_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.DefaultExt = ".xml";
            dialog.Filter = "XML files (*.xml)|*.xml";
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // A write error is shown to the user and logged, and the detail view stays open.
            try
            {
                ResultXML.Save(_ScanFront.User, dialog.FileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                TraceLog.GetTrace().TraceException(ex);
            }
        }
    }
}
