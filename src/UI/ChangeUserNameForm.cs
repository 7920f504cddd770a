/*
 * Dialog for editing the administrator name of one device, which is looked up by ID through the
 * manager. The constructor finds the device and builds the controls, then fills in localized texts
 * and the current name. Label and title wording depend on whether the tool runs in domain-admin
 * mode. OK writes a changed, non-empty name straight into the device's administrator and resets
 * its status to DisConnect. A blank name shows a message and keeps the dialog open.
 */
using System;
using System.Windows.Forms;
using SFAdministrationTool.Data;

namespace SFAdministrationTool.UI
{
    public partial class ChangeUserNameForm : Form
    {
        private ScanFront _ScanFront;

        private SFDataManager _Manager;

        protected void InitializeLabels()
        {
            if (AdminToolModeInstance.GetInstance().ToolMode == AdminToolMode.DomainAdmin)
            {
                label_Description.Text = TorvidexLoc.GetLoc().Loc("&Enter the Domain\\User name");
            }
            else
            {
                label_Description.Text = TorvidexLoc.GetLoc().Loc("&Enter the user name.");
            }
            textBox_UserName.Text = _ScanFront.Administrator.Name;
        }

        protected void InitializeButton()
        {
            button_Cancel.Text = TorvidexLoc.GetLoc().Loc("Cancel");
            button_OK.Text = TorvidexLoc.GetLoc().Loc("OK");
        }

        protected void InitializeForm()
        {
            if (AdminToolModeInstance.GetInstance().ToolMode == AdminToolMode.DomainAdmin)
            {
                this.Text = TorvidexLoc.GetLoc().Loc("Domain\\User name");
            }
            else
            {
                this.Text = TorvidexLoc.GetLoc().Loc("User name");
            }
        }
        /// <summary>
        /// InitializeComponent must run before the Initialize methods, because they set texts on
        /// the controls it creates.
        /// </summary>
        public ChangeUserNameForm(string id, SFDataManager manager)
        {
            _Manager = manager;
            _ScanFront = manager.Find(id);

            InitializeComponent();            
            InitializeButton();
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
            string orgname = _ScanFront.Administrator.Name;
            string newname = textBox_UserName.Text;
			// An unchanged name closes the dialog without touching the device, so its status is
			// kept. Only a real change forces DisConnect.
			if (newname != orgname)
			{
				if (string.IsNullOrEmpty(newname))
				{
					if (AdminToolModeInstance.GetInstance().ToolMode == AdminToolMode.DomainAdmin)
					{
						MessageBox.Show(TorvidexLoc.GetLoc().Loc("Domain\\User name is blank"));
						return;
					}
					else
					{
						MessageBox.Show(TorvidexLoc.GetLoc().Loc("User Name is blank."));
						return;
					}
				}
				else
				{
					_ScanFront.Administrator.Name = newname;
					_ScanFront.Status = CurrentStatus.DisConnect;
				}
			}
            Close();
        }		
		
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
