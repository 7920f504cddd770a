/*
 * Tests the main window and the SFDataManager list it holds. The tests cover start-up from a saved
 * list under the thread's culture, the selection buttons switching the jobs on and off, deleting,
 * importing with conflict questions, renaming, saving on close, the XML list file, localized text
 * and error strings. Two pieces of state are shared between tests: the file at SavedListPath and
 * the locale of the TorvidexLoc object returned by GetLoc, and Dispose resets both. Dialog answers
 * are set up with Answer before the action that opens the dialogs, in the order the dialogs
 * appear.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SFAdministrationTool.Data;
using SFAdministrationTool.Process;
using SFAdministrationTool.UI;
using Xunit;
using static SFAdministrationTool.Tests.Helpers;

namespace SFAdministrationTool.Tests
{
    /// <summary>
    /// The main window's jobs and the list they rest on.
    /// </summary>
    public class MainWindowTests : ProgramTest, IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test and calls Dispose after it. Deleting the saved
        /// list and putting the shared locale back to 1033 keeps one test's list or language from
        /// reaching the next one.
        /// </summary>
        public void Dispose()
        {
            File.Delete(SavedListPath);
            TorvidexLoc.GetLoc().Locale = 1033;
        }

        /// <summary>
        /// Active is the checked flag that the selection buttons set and that the batch jobs and
        /// Delete act on.
        /// </summary>
        private static ScanFront Device(string host, bool active)
        {
            ScanFront sf = new ScanFront(host);
            sf.Active = active;
            return sf;
        }

        /// <summary>
        /// Reads the form's private list by reflection, so the asserts see the data the window
        /// really works on rather than a separate copy.
        /// </summary>
        private static SFDataManager Manager(MainForm form)
        {
            return Field<SFDataManager>(form, "_DataManager");
        }

        [Fact]
        public void Start_LoadsSavedListInTheLocaleAndWritesTheTrace()
        {
            // One checked and one unchecked device are saved. Both must load, which gives the
            // count of 2 asserted below.
            SaveList(Device("h1", true), Device("h2", false));
            // SetToolValue returns the previous value so the finally block can restore it.
            // WriteLog set to 1 switches on the trace file that is checked at the end.
            object writelog = SetToolValue("WriteLog", 1);
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // A German culture that is not the base one. The assert below expects LocSetting to
            // turn it into locale 1031.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-AT");
            try
            {
                // Program.Main's own set-up, before the window.
                typeof(TorvidexLoc).Assembly.GetType("SFAdministrationTool.Program").GetMethod("LogSetting", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
                // LocSetting reads the current culture, so it must run after the culture switch
                // and before the MainForm constructor, which builds the translated menu and label
                // texts.
                typeof(TorvidexLoc).Assembly.GetType("SFAdministrationTool.Program").GetMethod("LocSetting", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
                Assert.Equal(1031, TorvidexLoc.GetLoc().Locale);

                MainForm form = new MainForm();
                Assert.Equal(2, Manager(form).ScanFrontCount);
                // The ampersand is the menu mnemonic, so this text shows that the owning File menu
                // was translated.
                Assert.Equal("&Datei", MenuItem(form, "toolStripMenuItem_Close").OwnerItem.Text);
                // The label combines a translated caption with the count of 2 loaded devices.
                Assert.Equal("Anzahl : 2", Controls(form).Single(c => c.Name == "label_SFCount").Text);

                // LogSetting ran with WriteLog on, so the trace goes to SFAdmin.log in the temp
                // directory.
                TraceLog.GetTrace().Trace("trace check");
                Assert.Contains("trace check", File.ReadAllText(Path.GetTempPath() + "SFAdmin.log"));
            }
            finally
            {
                // Restored in finally so that a failed assert does not leave the German culture on
                // this thread for later tests.
                Thread.CurrentThread.CurrentCulture = culture;
                SetToolValue("WriteLog", writelog);
            }
        }

        [Fact]
        public void SelectAllAndExceptAll_EnableTheJobs()
        {
            // Both devices are unchecked, so every job button must start disabled.
            SaveList(Device("h1", false), Device("h2", false));
            MainForm form = new MainForm();
            // Showing the form is needed because Button.PerformClick only raises Click when the
            // button can be selected, and that requires it to be visible.
            form.Show();
            Button check = (Button)Controls(form).Single(c => c.Name == "button_CheckScanFrontConnect");
            Assert.False(check.Enabled);

            ((Button)Controls(form).Single(c => c.Name == "button_SelectAll")).PerformClick();
            // Select All checks both devices. One or more checked devices enables the check button
            // and the job menu items.
            Assert.Equal(2, Manager(form).ActiveScanFrontCount);
            Assert.True(check.Enabled);
            Assert.True(MenuItem(form, "toolStripMenuItem_DeleteData").Enabled);

            ((Button)Controls(form).Single(c => c.Name == "button_ExceptAll")).PerformClick();
            Assert.Equal(0, Manager(form).ActiveScanFrontCount);
            Assert.False(check.Enabled);
            // With nothing checked, the job menu items are disabled again, not only the button.
            Assert.False(MenuItem(form, "toolStripMenuItem_BackupAllSetting").Enabled);
            form.Dispose();
        }

        [Fact]
        public void Delete_RemovesCheckedDevicesAfterTheQuestion()
        {
            SaveList(Device("h1", true), Device("h2", false));
            MainForm form = new MainForm();
            form.Show();
            // Answering No to the confirmation must leave both devices in the list.
            Answer(Click("MessageBoxForm", "No"));
            MenuItem(form, "toolStripMenuItem_DeleteData").PerformClick();
            Assert.Equal(2, Manager(form).ScanFrontCount);

            // After Yes, only the checked h1 is removed, so the unchecked h2 moves to index 0.
            Answer(Click("MessageBoxForm", "Yes"));
            MenuItem(form, "toolStripMenuItem_DeleteData").PerformClick();
            Assert.Equal("h2", Manager(form).GetScanFront(0).HostName);
            Assert.Equal(1, Manager(form).ScanFrontCount);
            form.Dispose();
        }

        [Fact]
        public void Import_MergesAndAsksAboutListedHosts()
        {
            // The existing list holds h1, h2 and h4, all unchecked. The import holds h1, h3, h2,
            // h4 and h5, all checked, so h1, h2 and h4 each raise a conflict question.
            SFDataManager manager = new SFDataManager();
            foreach (string host in new[] { "h1", "h2", "h4" }) manager.AddScanFront(Device(host, false));
            SFDataManager import = new SFDataManager();
            foreach (string host in new[] { "h1", "h3", "h2", "h4", "h5" }) import.AddScanFront(Device(host, true));

            // Replace h1, skip h2, cancel at h4: h5 is not imported. Each question is modal to
            // the progress dialog, on the UI thread.
            List<Form> owners = new List<Form>();
            // Owner is recorded only when the question runs on the UI thread and null otherwise.
            // The owners assert therefore fails if a question comes from a worker thread or is not
            // owned by the progress dialog.
            int ui = Thread.CurrentThread.ManagedThreadId;
            Func<string, KeyValuePair<string, Action<Form>>> asked = button => On("ConfirmConflictForm", f =>
            {
                owners.Add(Thread.CurrentThread.ManagedThreadId == ui ? f.Owner : null);
                Click("ConfirmConflictForm", button).Value(f);
            });
            // One answer per conflict, in import order: h1 gets Replace, h2 gets Skip, h4 gets
            // Cancel.
            Answer(asked("button_Replace"), asked("button_Skip"), asked("button_Cancel"));
            ProcessForm process = new ProcessForm(manager, import, new ItemImport("list.xml"));
            process.ShowDialog();
            // Exactly three questions were asked, so h5 came after the cancel and raised none.
            Assert.Equal(new Form[] { process, process, process }, owners);

            // Trace: the list starts as h1, h2, h4. Replacing h1 removes it and appends the
            // imported h1, giving h2, h4, h1. The new h3 is appended. h2 is skipped, h4 is
            // cancelled and h5 is never reached.
            Assert.Equal(new[] { "h2", "h4", "h1", "h3" }, Enumerable.Range(0, manager.ScanFrontCount).Select(i => manager.GetScanFront(i).HostName));
            // A replaced entry is the import's own ScanFront object, not a copy of it.
            Assert.Same(import.GetScanFront(0), manager.GetScanFront(2));
            // The per-entry codes in import order: h1 and h3 succeed with 0, skipped h2 gets 16,
            // and h4 and h5 share 13. NoErrorCount below counts the two zeros.
            Assert.Equal(new[] { 0, 0, 16, 13, 13 }, Enumerable.Range(0, 5).Select(i => import.GetScanFront(i).LastError));
            Assert.Equal(2, import.NoErrorCount);
        }

        [Fact]
        public void Import_StopsAddingAtMaxCount()
        {
            SFDataManager manager = new SFDataManager();
            // Filling to MaxCount minus one leaves exactly one free slot.
            for (int i = 0; i < manager.MaxCount - 1; i++) manager.AddScanFront(Device("h" + i, false));
            SFDataManager import = new SFDataManager();
            import.AddScanFront(Device("new1", true));
            import.AddScanFront(Device("new2", true));
            import.AddScanFront(Device("new3", true));

            // Exactly one message box is expected during this import, and it is answered OK.
            Answer(Click("MessageBoxForm", "OK"));
            new ProcessForm(manager, import, new ItemImport("list.xml")).ShowDialog();

            Assert.Equal(manager.MaxCount, manager.ScanFrontCount);
            // new1 takes the last slot. new2 and new3 are not added and get code 15.
            Assert.Equal(new[] { 0, 15, 15 }, Enumerable.Range(0, 3).Select(i => import.GetScanFront(i).LastError));
        }

        [Fact]
        public void Rename_RefusesAListedNameThenRenames()
        {
            SFDataManager manager = new SFDataManager();
            manager.AddScanFront(Device("h1", false));
            manager.AddScanFront(Device("h2", false));
            // Status is set to Normal so the test can see the rename reset it to DisConnect.
            manager.GetScanFront(0).Status = CurrentStatus.Normal;

            // The first name entered, h2, is already listed and is refused with a message box. A
            // second name dialog then accepts "renamed".
            Answer(Enter("ChangeHostNameForm", "h2"), Click("MessageBoxForm", "OK"), Enter("ChangeHostNameForm", "renamed"));
            // The device is looked up by its ID, not by its index in the list.
            manager.ChangeHostName(manager.GetScanFront(0).ID);

            Assert.Equal("renamed", manager.GetScanFront(0).HostName);
            Assert.Equal(CurrentStatus.DisConnect, manager.GetScanFront(0).Status);
        }

        [Fact]
        public void Close_SavesTheList()
        {
            // The device is saved unchecked and then checked through the window. Reading Active
            // true back from the file proves that Close wrote the list again.
            SaveList(Device("h1", false));
            MainForm form = new MainForm();
            form.Show();
            ((Button)Controls(form).Single(c => c.Name == "button_SelectAll")).PerformClick();
            form.Close();

            SFDataManager saved = new SFDataManager();
            saved.FromXML(SavedListPath);
            Assert.Equal("h1", saved.GetScanFront(0).HostName);
            Assert.True(saved.GetScanFront(0).Active);
        }

        [Fact]
        public void ListFile_RoundTripAndLimits()
        {
            string path = Path.Combine(TempDir(), "list.xml");
            SFDataManager manager = new SFDataManager();
            // MaxCount plus 5 entries, with only the first checked, to show that ToXML and FromXML
            // apply no limit.
            for (int i = 0; i < manager.MaxCount + 5; i++) manager.AddScanFront(Device("h" + i, i == 0));
            manager.GetScanFront(0).Administrator.Name = "DOM\\user";
            manager.GetScanFront(0).Administrator.Password = "pw";
            manager.ToXML(path);

            SFDataManager all = new SFDataManager();
            all.FromXML(path);
            Assert.Equal(manager.MaxCount + 5, all.ScanFrontCount);
            Assert.Equal("DOM\\user", all.GetScanFront(0).Administrator.Name);
            // The administrator name and password come back unchanged from the file.
            Assert.Equal("pw", all.GetScanFront(0).Administrator.Password);
            Assert.Equal(1, all.ActiveScanFrontCount);

            // At start no more than MaxCount are read.
            SFDataManager limited = new SFDataManager();
            // FromMaxCheckXML stops at MaxCount, so 5 of the saved entries are left out.
            limited.FromMaxCheckXML(path);
            Assert.Equal(limited.MaxCount, limited.ScanFrontCount);

            // An unknown ID throws KeyNotFoundException rather than returning null.
            Assert.Throws<KeyNotFoundException>(() => limited.Find("no such id"));
        }

        [Fact]
        public void Loc_TranslatesOrShowsTheKeyWithoutSuffix()
        {
            string path = Path.Combine(TempDir(), "test.loc");
            // Lines are tab-separated as locale, key, text. Lines starting with # and lines
            // without tabs are skipped without an exception. The key "Details~title" carries a
            // suffix after the tilde.
            File.WriteAllText(path, "# comment\n1031\tDetails~title\tEinzelheiten\n1036\tStatus\tÉtat\nbroken line\n");
            TorvidexLoc loc = TorvidexLoc.GetLoc();
            loc.AddLocalizeSrc(path);

            loc.Locale = 1031;
            Assert.Equal("Einzelheiten", loc.Loc("Details~title"));
            // No 1031 entry exists for Status, so the key itself is returned.
            Assert.Equal("Status", loc.Loc("Status"));
            loc.Locale = 1033;
            // With no entry for this locale, the key is shown with its tilde suffix removed.
            Assert.Equal("Details", loc.Loc("Details~title"));
            loc.Locale = 1036;
            Assert.Equal("État", loc.Loc("Status"));
        }

        [Fact]
        public void ErrorNo2String_FollowsTheToolMode()
        {
            // A ToolMode of 1 gives DomainAdmin, which changes the wording of the password error.
            object mode = SetToolValue("ToolMode", 1);
            try
            {
                Assert.Equal(AdminToolMode.DomainAdmin, AdminToolModeInstance.GetInstance().ToolMode);
                Assert.Equal("Login information is incorrect.", AdminToolException.ErrorNo2String(AdminToolException.ERROR_PASSWORD_INVALID));

                // With the value cleared, the default mode uses the plain password wording.
                SetToolValue("ToolMode", null);
                Assert.Equal("Password is incorrect.", AdminToolException.ErrorNo2String(AdminToolException.ERROR_PASSWORD_INVALID));
                // ERROR_CANNOT_CREATE has no text of its own and falls back to "Unknown Error".
                Assert.Equal("Unknown Error", AdminToolException.ErrorNo2String(AdminToolException.ERROR_CANNOT_CREATE));
            }
            finally
            {
                SetToolValue("ToolMode", mode);
            }
        }
    }
}
