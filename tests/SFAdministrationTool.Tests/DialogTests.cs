using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DeviceStub;
using SFAdministrationTool.Data;
using SFAdministrationTool.Process;
using SFAdministrationTool.UI;
using SFAdministrationTool.Web;
using Xunit;
using static SFAdministrationTool.Tests.Helpers;

namespace SFAdministrationTool.Tests
{
    /// <summary>
    /// The main window's dialogs, driven through their own buttons.
    /// </summary>
    public class DialogTests : ProgramTest
    {
        [Fact]
        public void About_ShowsTheProgramVersion()
        {
            MainForm form = new MainForm();
            List<string> texts = Answer(Click("AboutForm", "button_OK"));
            // The menu item is found by name among the drop-down items of the form's first menu
            // strip.
            MenuItem(form, "toolStripMenuItem_Version").PerformClick();
            Assert.Contains("ScanFront Administration Tool", texts.Single());
            Assert.Contains(typeof(AboutForm).Assembly.GetName().Version.ToString(), texts.Single());
            form.Dispose();
        }

        [Fact]
        public void Add_RefusesEmptyNonAsciiAndListedNames()
        {
            SFDataManager manager = new SFDataManager();
            // h1 is listed beforehand so that entering h1 again is a duplicate.
            manager.AddScanFront(new ScanFront("h1"));

            // The answers are taken in order: an empty name, "h ost" with its space, and the
            // listed h1 are each refused with a message box that is closed, and then h2 is
            // accepted.
            Answer(Enter("AddDataForm", ""), Click("MessageBoxForm", "OK"),
                Enter("AddDataForm", "h ost"), Click("MessageBoxForm", "OK"),
                Enter("AddDataForm", "h1"), Click("MessageBoxForm", "OK"),
                Enter("AddDataForm", "h2"));
            Assert.Equal(DialogResult.OK, new AddDataForm(manager).ShowDialog());

            // Only h2 is added after h1; the refused names leave no entries.
            Assert.Equal(new[] { "h1", "h2" }, Enumerable.Range(0, manager.ScanFrontCount).Select(i => manager.GetScanFront(i).HostName));
        }

        [Fact]
        public void Password_IsUsedByTheNextCheck_OnCheckedDevicesOnly()
        {
            Device device = StartDevice();
            try
            {
                SFDataManager manager = new SFDataManager();
                manager.AddScanFront(ScanFrontOf(device, "old"));
                // Two entries for the same device, both with the old password "old".
                manager.AddScanFront(ScanFrontOf(device, "old"));
                // Only the first entry stays checked, so only it should take the new password.
                manager.GetScanFront(1).Active = false;

                Answer(Enter("PasswordForm", "admin", box: "textBox_Password"));
                manager.SetPassword();
                // The unchecked entry keeps "old".
                Assert.Equal("old", manager.GetScanFront(1).Administrator.Password);

                new ProcessForm(manager, new CheckConnectionInstruction()).ShowDialog();
                // The checked entry now logs in with "admin".
                Assert.Equal(CurrentStatus.Normal, manager.GetScanFront(0).Status);

                Answer(Enter("PasswordForm", "wrong", box: "textBox_Password"));
                manager.SetPassword();
                // Setting a password marks the checked entry DisConnect before any check, so
                // another check is needed to learn that the password is wrong.
                Assert.Equal(CurrentStatus.DisConnect, manager.GetScanFront(0).Status);
                new ProcessForm(manager, new CheckConnectionInstruction()).ShowDialog();
                // The device refuses "wrong", which gives PasswordIncorrect.
                Assert.Equal(CurrentStatus.PasswordIncorrect, manager.GetScanFront(0).Status);
            }
            finally
            {
                device.Stop();
            }
        }

        [Fact]
        public void Credentials_SetOnEveryDevice_AndLogInThroughTheServer()
        {
            Device device = StartDevice();
            // Writes 1 to the registry value ToolMode and keeps the old value in mode;
            // SetToolValue also calls AdminToolModeInstance's Init, so the new mode is read in.
            object mode = SetToolValue("ToolMode", 1);
            try
            {
                SFDataManager manager = new SFDataManager();
                manager.AddScanFront(ScanFrontOf(device));
                // The entry is unchecked, yet the credentials are still expected on it.
                manager.GetScanFront(0).Active = false;

                // A blank Domain\User name is refused and the dialog stays.
                Answer(Enter("PasswordForm", "", box: "textBox_UserName"), Click("MessageBoxForm", "OK"),
                    On("PasswordForm", f =>
                    {
                        // On the dialog's second showing both boxes are filled here, because Enter
                        // fills only one box.
                        Controls(f).OfType<TextBox>().Single(t => t.Name == "textBox_UserName").Text = DeviceStub.Device.DOMAIN_USER;
                        Controls(f).OfType<TextBox>().Single(t => t.Name == "textBox_Password").Text = DeviceStub.Device.DOMAIN_PASSWORD;
                        Controls(f).OfType<Button>().Single(b => b.Name == "button_OK").PerformClick();
                    }));
                manager.SetCredentials();
                // The domain user name was stored as the entry's administrator.
                Assert.Equal(DeviceStub.Device.DOMAIN_USER, manager.GetScanFront(0).Administrator.Name);

                ProcessInstruction check = new CheckConnectionInstruction();
                // The process class is chosen for the instruction by CreateProcessClass, and
                // SingleProc runs it on this thread.
                new SFWebProcess().CreateProcessClass(check).SingleProc(manager.GetScanFront(0), check);
                // Normal shows the device accepted the domain user and password.
                Assert.Equal(CurrentStatus.Normal, manager.GetScanFront(0).Status);
            }
            finally
            {
                // A null old value deletes ToolMode rather than writing it.
                SetToolValue("ToolMode", mode);
                device.Stop();
            }
        }

        [Fact]
        public void OverwriteConfirmation_SetsOverWriteOfCheckedDevices()
        {
            SFDataManager manager = new SFDataManager();
            manager.AddScanFront(new ScanFront("h1"));
            manager.AddScanFront(new ScanFront("h2"));
            // Only h1 is marked Active here.
            manager.GetScanFront(0).Active = true;
            ProcessInstruction instruction = new BatchRestoreUserDataInstruction("users.dat");

            Answer(Click("ConfirmOverwriteForm", "button_Cancel"));
            // Cancel closes the dialog with DialogResult.Cancel.
            Assert.Equal(DialogResult.Cancel, new ConfirmOverwriteForm(instruction, manager).ShowDialog());

            Answer(On("ConfirmOverwriteForm", f =>
            {
                // The form's only check box is ticked before OK is pressed.
                Controls(f).OfType<CheckBox>().Single().Checked = true;
                Controls(f).OfType<Button>().Single(b => b.Name == "button_OK").PerformClick();
            }));
            Assert.Equal(DialogResult.OK, new ConfirmOverwriteForm(instruction, manager).ShowDialog());
            Assert.True(manager.GetScanFront(0).OverWrite);
            // h2 is not Active here, so its OverWrite stays false.
            Assert.False(manager.GetScanFront(1).OverWrite);
        }
    }
}
