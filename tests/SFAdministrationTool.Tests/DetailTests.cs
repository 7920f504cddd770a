using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DeviceStub;
using SFAdministrationTool.Data;
using SFAdministrationTool.Process;
using SFAdministrationTool.Result;
using SFAdministrationTool.UI;
using SFAdministrationTool.Web;
using Xunit;
using static SFAdministrationTool.Tests.Helpers;

namespace SFAdministrationTool.Tests
{
    /// <summary>
    /// The grid buttons of the main window and the jobs of the device detail window.
    /// </summary>
    public class DetailTests : ProgramTest
    {
        /// <summary>
        /// A device whose users have been read, as Check Details leaves it, with users checked.
        /// </summary>
        private static ScanFront ReadDevice(Device device, params string[] checkedusers)
        {
            // ScanFrontOf sets the admin password "admin", which is StartDevice's default, and
            // marks the entry Active.
            ScanFront sf = ScanFrontOf(device);
            // Runs the user read directly on this thread, without a ProcessForm, which fills
            // sf.User from the device.
            new SFWebGetUserInformationsProcess().SingleProc(sf, new GetUserInformationsInstruction());
            // Every user not named is unchecked, so with no names every user starts unchecked.
            sf.User.ForEach(u => u.Active = checkedusers.Contains(u.Name));
            return sf;
        }

        private static MainForm MainFormWith(ScanFront sf)
        {
            // Removing the list the program reads at start (see Helpers.SavedListPath) keeps
            // entries left by earlier tests out of the grid, so sf becomes row 0.
            File.Delete(SavedListPath);
            MainForm form = new MainForm();
            // The manager is a private field, reached by reflection, and the private
            // UpdateGridView is then invoked so that the grid shows the added row.
            Field<SFDataManager>(form, "_DataManager").AddScanFront(sf);
            Call(form, "UpdateGridView");
            return form;
        }

        [Fact]
        public void CheckDetails_ReadsTheUsersThenOpensTheDetailWindow()
        {
            Device device = StartDevice();
            try
            {
                ScanFront sf = ScanFrontOf(device);
                MainForm form = MainFormWith(sf);
                // Queued before the click because the detail window opens modally and blocks the
                // handler; the timer records the window's texts and presses its OK button.
                List<string> texts = Answer(Click("SFDetailForm", "button_OK"));
                // Cell (column 5, row 0) is the Details button cell of sf's row. The handler is
                // private, so it is invoked by reflection.
                Call(form, "Column_Details_Clicked", new DataGridViewCellEventArgs(5, 0));

                // Three entries in sf.User show that the handler read the users from the device.
                Assert.Equal(3, sf.User.Count);
                // Single() also proves that exactly one form was answered; its joined texts hold
                // the title with the device address.
                Assert.Contains("Details - " + device.Address, texts.Single());
                form.Dispose();
            }
            finally
            {
                device.Stop();
            }
        }

        [Fact]
        public void OpenWebMenu_ShowsTheCauseWhenTheCheckFails()
        {
            // The .invalid top-level domain is reserved and never resolves, so the check fails
            // without any device.
            ScanFront sf = new ScanFront("no-such-device.invalid");
            MainForm form = MainFormWith(sf);
            // The failure's message box is closed by the queued OK press.
            Answer(Click("MessageBoxForm", "OK"));
            Call(form, "Column_WebMenuOpen_Click", new DataGridViewCellEventArgs(6, 0));
            // NotFound, rather than another failure status, is kept on the entry after the lookup
            // fails.
            Assert.Equal(CurrentStatus.NotFound, sf.Status);
            form.Dispose();
        }

        [Fact]
        public void DetailWindow_CheckColumnSelectsUsersForTheJobs()
        {
            Device device = StartDevice();
            try
            {
                ScanFront sf = ReadDevice(device);
                SFDetailForm form = new SFDetailForm(sf, new SFDataManager());
                // Show rather than ShowDialog keeps this thread free to read and change the grid.
                form.Show();
                Button delete = (Button)Controls(form).Single(c => c.Name == "button_DeleteUsers");
                // ReadDevice was given no names, so no user is checked and the delete button
                // starts disabled.
                Assert.False(delete.Enabled);

                DataGridView grid = Controls(form).OfType<DataGridView>().Single();
                // Checking row 1's cell must write through to sf.User[1] and enable the delete
                // button.
                grid.Rows[1].Cells["Column_Active"].Value = true;
                Assert.True(sf.User[1].Active);
                Assert.True(delete.Enabled);
                form.Dispose();
            }
            finally
            {
                device.Stop();
            }
        }

        [Fact]
        public void BackUpSelectedUsers_OneFilePerCheckedUser()
        {
            Device device = StartDevice();
            string dir = TempDir();
            try
            {
                // alice and carol are checked; bob is not.
                ScanFront sf = ReadDevice(device, "alice", "carol");
                // No Answer is queued, so the test relies on ProcessForm closing itself when the
                // job ends.
                new ProcessForm(sf, new BackUpUsersInstruction(dir)).ShowDialog();

                string[] files = Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(f => f).ToArray();
                Assert.Equal(2, files.Length);
                Assert.Matches("^userdat_" + device.Address.Replace(".", "\\.") + "_\\d{14}_alice\\.dat$", files[0]);
                Assert.EndsWith("_carol.dat", files[1]);
                // The host name "x" does not matter; this entry only parses the backup file.
                ScanFront read = new ScanFront("x");
                read.AddUserFromFile(Path.Combine(dir, files[1]));
                Assert.Equal("carol", read.User.Single().Name);
                // Both checked users count as active and without error after the backup.
                Assert.Equal(2, sf.ActiveUser_and_NoErrorCount);
            }
            finally
            {
                device.Stop();
            }
        }

        [Fact]
        public void ExportSelectedUsers_OneFileWithTheCheckedUsers()
        {
            Device device = StartDevice();
            string path = Path.Combine(TempDir(), "users.dat");
            try
            {
                ScanFront sf = ReadDevice(device, "alice", "bob");
                // Unlike the backup job, this export writes every checked user into the one file
                // at path.
                new ProcessForm(sf, new BatchBackUpSelectedUsersDataInstruction(path)).ShowDialog();

                ScanFront read = new ScanFront("x");
                read.AddUserFromFile(path);
                // The file keeps the device's order, so alice comes before bob.
                Assert.Equal(new[] { "alice", "bob" }, read.User.Select(u => u.Name));
                Assert.Equal(CurrentStatus.Normal, sf.User[0].Status);
            }
            finally
            {
                device.Stop();
            }
        }

        [Fact]
        public void DeleteSelectedUsers_ResultWindowReadsTheUsersAgain()
        {
            Device device = StartDevice();
            try
            {
                ScanFront sf = ReadDevice(device, "alice", "carol");
                ProcessInstruction instruction = new DeleteUsersInstruction();
                // The job deletes the checked alice and carol on the device, which leaves only
                // bob.
                new ProcessForm(sf, instruction).ShowDialog();
                Assert.Equal(new[] { "bob" }, device.Users.Select(u => u.Name));

                // The result window opens modally, so its OK press is queued first.
                Answer(Click("ProcessResultForm", "button_OK"));
                new ProcessResultForm(sf, instruction).ShowDialog();
                // The result window read the users again, so sf.User now matches the device.
                Assert.Equal(new[] { "bob" }, sf.User.Select(u => u.Name));
            }
            finally
            {
                device.Stop();
            }
        }

        [Fact]
        public void VersionInfo_ListsAppOsAndProductVersion()
        {
            Device device = StartDevice();
            device.Versions.Add(new KeyValuePair<string, string>("ProductVersion", "3.0.0"));
            // Of the two added entries, only ProductVersion is expected among the listed rows;
            // Boot is not.
            device.Versions.Add(new KeyValuePair<string, string>("Boot", "1.0.0"));
            try
            {
                VersionInfoForm form = new VersionInfoForm(ReadDevice(device));
                DataGridView grid = Controls(form).OfType<DataGridView>().Single();
                // The first cell of each row gives the expected order App, OS, ProductVersion.
                Assert.Equal(new[] { "App", "OS", "ProductVersion" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value));
                form.Dispose();
            }
            finally
            {
                device.Stop();
            }
        }

        [Fact]
        public void ResultXmlSave_IsReadBackByAddUserFromFile()
        {
            string path = Path.Combine(TempDir(), "users.xml");
            // The ampersand and quotes in the name check escaping on the XML round trip.
            SFUser user = new SFUser("a&b \"quoted\"", "pw", "id-1");
            user.AuthServer = "LDAP";
            user.AddressCount = 7;
            user.JobCount = 3;
            // The second user has an empty password, so a user without one must also be read back.
            ResultXML.Save(new List<SFUser> { user, new SFUser("second", "", "id-2") }, path);

            ScanFront read = new ScanFront("x");
            read.AddUserFromFile(path);
            Assert.Equal(2, read.User.Count);
            SFUser back = read.FindUser("id-1");
            // Comparing one array makes a single assertion report every field that differs.
            Assert.Equal(new object[] { "a&b \"quoted\"", "pw", "LDAP", 7, 3 }, new object[] { back.Name, back.Password, back.AuthServer, back.AddressCount, back.JobCount });
        }
    }
}
