/*
 * Adds one check box to the base confirmation dialog and, when the dialog closes with OK, copies
 * its state onto the device records held by the shared data manager. The base constructor builds
 * the dialog first, then the check box is added, and the right-to-left switch comes last, after
 * every control exists.
 */
using System;
using System.Windows.Forms;
using SFAdministrationTool.Data;
using SFAdministrationTool.Process;

namespace SFAdministrationTool.UI
{
    /// <summary>
    /// ConfirmationForm for the user data import, with a check box that decides whether users
    /// already on the device are overwritten. On OK its value goes into OverWrite of every checked
    /// device.
    /// </summary>
    public class ConfirmOverwriteForm : ConfirmationForm
    {
        private System.Windows.Forms.CheckBox checkBox_OverWrite;
        /// <summary>
        /// Kept from the constructor so that OnFormClosed can walk the device list; the base class
        /// receives the same manager.
        /// </summary>
        private SFDataManager _Manager;

        private void InitializeCheckBox()
        {
            this.checkBox_OverWrite = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // checkBox_OverWrite
            // 
            this.checkBox_OverWrite.AutoSize = true;
            this.checkBox_OverWrite.Location = new System.Drawing.Point(17, 208);
            this.checkBox_OverWrite.Name = "checkBox_OverWrite";
            this.checkBox_OverWrite.TabIndex = 7;
            this.checkBox_OverWrite.Text = TorvidexLoc.GetLoc().Loc("&Overwrite users that already exist");
            this.checkBox_OverWrite.UseVisualStyleBackColor = true;
            this.Controls.Add(this.checkBox_OverWrite);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public ConfirmOverwriteForm(ProcessInstruction instruction, SFDataManager manager)
            : base(instruction, manager)
        {
            _Manager = manager;
            InitializeCheckBox();
            if (Utility.isLayoutRightToLeftEnv())
            {
                this.RightToLeft = RightToLeft.Yes;
                this.RightToLeftLayout = true;
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Cancel, or closing the window any other way, leaves every device's OverWrite flag as
            // it was.
            if (this.DialogResult == DialogResult.OK)
            {
                // Devices that are not checked keep their earlier OverWrite value. With three
                // devices where only the second is checked, only that one is updated.
                for (int i = 0; i < _Manager.ScanFrontCount; i++)
                {
                    if (_Manager.GetScanFront(i).Active)
                    {
                        _Manager.GetScanFront(i).OverWrite = checkBox_OverWrite.Checked;
                    }
                }
            }
            // The flags are set before the base handler runs, so handlers of the FormClosed event,
            // which the base raises, already see the new values.
            base.OnFormClosed(e);
        }
    }
}
