/*
 * Result dialog shown after a process finishes, reporting the process name and its success and
 * failure counts. One constructor takes a data manager, for runs over devices; the other takes a
 * single device, for runs over its users. Exactly one of _Manager and _ScanFront is set, and the
 * Detail handler branches on which. The controls are built first and then given localized texts.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SFAdministrationTool.Process;
using SFAdministrationTool.Data;
using SFAdministrationTool.Web;

namespace SFAdministrationTool.UI
{
    public class ProcessResultForm : Form
    {
        SFDataManager _Manager;
        ScanFront _ScanFront;
        ProcessInstruction _Instruction;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button button_Detail;
        private System.Windows.Forms.Label label_ProcessName;
        private System.Windows.Forms.Label label_Succeeded;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Label label_Failed;

        /// <summary>
        /// label初期化
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="instruction"></param>
        protected void InitializeLabels(SFDataManager manager, ProcessInstruction instruction)
        {
            this.label_ProcessName.Text = TorvidexLoc.GetLoc().Loc("Process Name : ");
            // The instruction's name also goes through the localizer, so each instruction's NAME
            // constant is used as a lookup key.
            this.label_ProcessName.Text += TorvidexLoc.GetLoc().Loc(instruction.Name);

            // This compares against the untranslated name. For this instruction every device
            // counts: with 5 devices and 3 error-free, the labels read Successful: 3 and Failed:
            // 2. Every other instruction counts only active devices.
            if ("Import Data" == instruction.Name)
            {
                this.label_Succeeded.Text = string.Format(TorvidexLoc.GetLoc().Loc("Successful: {0} "), manager.NoErrorCount.ToString());
                this.label_Failed.Text = string.Format(TorvidexLoc.GetLoc().Loc("Failed: {0} "), (manager.ScanFrontCount - manager.NoErrorCount).ToString());
            }
            else
            {
                this.label_Succeeded.Text = string.Format(TorvidexLoc.GetLoc().Loc("Successful: {0} "), manager.Active_and_NoErrorCount.ToString());
                this.label_Failed.Text = string.Format(TorvidexLoc.GetLoc().Loc("Failed: {0} "), (manager.ActiveScanFrontCount - manager.Active_and_NoErrorCount).ToString());
            }
        }

        protected void InitializeLabels(ScanFront scanfront, ProcessInstruction instruction)
        {
            this.label_ProcessName.Text = TorvidexLoc.GetLoc().Loc("Process Name : ");
            this.label_ProcessName.Text += TorvidexLoc.GetLoc().Loc(instruction.Name);
            // The per-device variant counts active users instead: 4 active users with 1 error
            // gives Successful: 3 and Failed: 1.
            this.label_Succeeded.Text = string.Format(TorvidexLoc.GetLoc().Loc("Successful: {0} "), scanfront.ActiveUser_and_NoErrorCount.ToString());
            this.label_Failed.Text = string.Format(TorvidexLoc.GetLoc().Loc("Failed: {0} "), (scanfront.ActiveUserCount - scanfront.ActiveUser_and_NoErrorCount).ToString());
        }


        /// <summary>
        /// ボタン初期化
        /// </summary>
        protected void InitializeButtons()
        {
            this.button_OK.Text = TorvidexLoc.GetLoc().Loc("OK");
            this.button_Detail.Text = TorvidexLoc.GetLoc().Loc("&Detail information") + "...";
        }

        protected void InitializeForm()
        {
            this.Text = TorvidexLoc.GetLoc().Loc("Process has been completed.");
        }

        public ProcessResultForm(SFDataManager manager, ProcessInstruction instruction)
        {
            _Manager = manager;
            _ScanFront = null;
            _Instruction = instruction;

            InitializeComponent();

            InitializeLabels(manager, instruction);
            InitializeButtons();

            InitializeForm();
            if (Utility.isLayoutRightToLeftEnv())
            {
                this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                this.RightToLeftLayout = true;
            }
        }

        public ProcessResultForm(ScanFront scanfront, ProcessInstruction instruction)
        {
            _Manager = null;
            _ScanFront = scanfront;
            _Instruction = instruction;

            InitializeComponent();

            InitializeLabels(scanfront, instruction);
            InitializeButtons();

            InitializeForm();
            if (Utility.isLayoutRightToLeftEnv())
            {
                this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                this.RightToLeftLayout = true;
            }
        }


        private void button_OK_Click(object sender, EventArgs e)
        {
            // This is an exact type match, so a subclass of DeleteUsersInstruction does not
            // trigger the refresh.
            Type type = _Instruction.GetType();
            if (type == typeof(DeleteUsersInstruction))
            {
                // After a delete, the user information is fetched again with a fresh process and
                // instruction before the dialog closes. The fetch runs on _ScanFront, the device
                // given to the per-device constructor.
                ProcessInstruction instruction = new GetUserInformationsInstruction();
                SFWebGetUserInformationsProcess process = new SFWebGetUserInformationsProcess();
                process.SingleProc(_ScanFront, instruction);
            }
            this.Close();
        }

        private void button_Detail_Click(object sender, EventArgs e)
        {
            if (_Manager != null)
            {
                // ShowDialog does not dispose the form when it closes, so each branch disposes it
                // explicitly.
                ResultDetailForm form = new ResultDetailForm(_Manager, _Instruction);
                form.ShowDialog();
                form.Dispose();
            }
            else
            {
                if (_ScanFront != null)
                {
                    ResultDetailForm form = new ResultDetailForm(_ScanFront, _Instruction);
                    form.ShowDialog();
                    form.Dispose();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// No control box is shown, which leaves OK, also the accept button, as the visible way to
        /// close the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.button_Detail = new System.Windows.Forms.Button();
            this.label_ProcessName = new System.Windows.Forms.Label();
            this.label_Succeeded = new System.Windows.Forms.Label();
            this.button_OK = new System.Windows.Forms.Button();
            this.label_Failed = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // button_Detail
            // 
            this.button_Detail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Detail.AutoSize = true;
            this.button_Detail.Location = new System.Drawing.Point(326, 95);
            this.button_Detail.Name = "button_Detail";
            this.button_Detail.Size = new System.Drawing.Size(90, 27);
            this.button_Detail.TabIndex = 4;
            this.button_Detail.Text = "Detail ... ";
            this.button_Detail.UseVisualStyleBackColor = true;
            this.button_Detail.Click += new System.EventHandler(this.button_Detail_Click);
            // 
            // label_ProcessName
            // 
            this.label_ProcessName.AutoSize = true;
            this.label_ProcessName.Location = new System.Drawing.Point(14, 10);
            this.label_ProcessName.Name = "label_ProcessName";
            this.label_ProcessName.Size = new System.Drawing.Size(90, 14);
            this.label_ProcessName.TabIndex = 1;
            this.label_ProcessName.Text = "Process name :";
            // 
            // label_Succeeded
            // 
            this.label_Succeeded.AutoSize = true;
            this.label_Succeeded.Location = new System.Drawing.Point(14, 37);
            this.label_Succeeded.Name = "label_Succeeded";
            this.label_Succeeded.Size = new System.Drawing.Size(110, 14);
            this.label_Succeeded.TabIndex = 2;
            this.label_Succeeded.Text = "succeeded 3 items";
            // 
            // button_OK
            // 
            this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_OK.Location = new System.Drawing.Point(422, 95);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(90, 27);
            this.button_OK.TabIndex = 0;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // label_Failed
            // 
            this.label_Failed.AutoSize = true;
            this.label_Failed.Location = new System.Drawing.Point(14, 65);
            this.label_Failed.Name = "label_Failed";
            this.label_Failed.Size = new System.Drawing.Size(39, 14);
            this.label_Failed.TabIndex = 3;
            this.label_Failed.Text = "failed ";
            // 
            // ProcessResultForm
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(521, 134);
            this.ControlBox = false;
            this.Controls.Add(this.label_Failed);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.label_Succeeded);
            this.Controls.Add(this.label_ProcessName);
            this.Controls.Add(this.button_Detail);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ProcessResultForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "ResultDetailForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
