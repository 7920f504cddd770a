/*
 * Runs each batch job against DeviceStub devices that each test starts and stops in finally. Most
 * tests call SingleProc directly on the process object that SFWebProcess.CreateProcessClass
 * returns for the instruction. The batch-loop test goes through ProcessForm instead. Outcomes are
 * read both from the ScanFront fields Status, LastError and LastErrorString and from the device's
 * own Settings, Users, Versions and Certificate. StartDevice(true) gives an old device that
 * refuses newer jobs, and ScanFrontOf(device, "wrong") gives a ScanFront with the wrong password.
 */
using System;
using System.Drawing;
using System.IO;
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
    /// The batch jobs, each through the process class that ProcessForm creates for it, against a
    /// stand-in device.
    /// </summary>
    public class WebJobTests : ProgramTest
    {
        /// <summary>
        /// Runs one job on one ScanFront synchronously and returns the same object, so its result
        /// fields can be asserted straight away.
        /// </summary>
        private static ScanFront Run(ProcessInstruction instruction, ScanFront sf)
        {
            new SFWebProcess().CreateProcessClass(instruction).SingleProc(sf, instruction);
            return sf;
        }

        [Fact]
        public void CheckConnection_MarksEachOutcome()
        {
            Device device = StartDevice();
            try
            {
                // On success the status becomes Normal, LastError is 0 and LastAccessTime is
                // stamped with a value other than the default.
                ScanFront ok = Run(new CheckConnectionInstruction(), ScanFrontOf(device));
                Assert.Equal(CurrentStatus.Normal, ok.Status);
                Assert.Equal(0, ok.LastError);
                Assert.NotEqual(new DateTime(), ok.LastAccessTime);

                ScanFront wrong = Run(new CheckConnectionInstruction(), ScanFrontOf(device, "wrong"));
                Assert.Equal(CurrentStatus.PasswordIncorrect, wrong.Status);
                Assert.Equal(AdminToolException.ERROR_PASSWORD_INVALID, wrong.LastError);

                // The .invalid domain is reserved and never resolves, so this covers a failed name
                // lookup, which gives NotFound.
                ScanFront unknown = Run(new CheckConnectionInstruction(), new ScanFront("no-such-device.invalid"));
                Assert.Equal(CurrentStatus.NotFound, unknown.Status);

                // The address answers ping, but no device listens there.
                ScanFront nodevice = Run(new CheckConnectionInstruction(), new ScanFront("127.0.0.250"));
                // A reachable address with nothing listening is told apart from an unknown name.
                // It gives InvalidHost and ERROR_HOSTNAME_INVALID.
                Assert.Equal(CurrentStatus.InvalidHost, nodevice.Status);
                Assert.Equal(AdminToolException.ERROR_HOSTNAME_INVALID, nodevice.LastError);
            }
            finally
            {
                device.Stop();
            }
        }

        [Fact]
        public void BatchLoop_ProcessesOnlyCheckedDevices()
        {
            Device device = StartDevice();
            try
            {
                SFDataManager manager = new SFDataManager();
                manager.AddScanFront(ScanFrontOf(device));
                // The same device is added a second time but unchecked, so the loop must leave it
                // alone.
                ScanFront unchecked_sf = ScanFrontOf(device);
                unchecked_sf.Active = false;
                manager.AddScanFront(unchecked_sf);
                // This entry is checked but has the wrong password, so it is processed and fails.
                manager.AddScanFront(ScanFrontOf(device, "wrong"));

                ProcessInstruction instruction = new CheckConnectionInstruction();
                // This constructor runs the batch loop over the checked entries while the dialog
                // is shown modally.
                new ProcessForm(manager, instruction).ShowDialog();

                Assert.Equal(CurrentStatus.Normal, manager.GetScanFront(0).Status);
                // The unchecked entry keeps its DisConnect status, showing it was never contacted.
                Assert.Equal(CurrentStatus.DisConnect, unchecked_sf.Status);
                // Of the two checked entries, only the first succeeded.
                Assert.Equal(1, manager.Active_and_NoErrorCount);
                // The result window paints a device that succeeded aqua, one that failed yellow.
                using (ResultDetailForm detail = new ResultDetailForm(manager, instruction))
                {
                    DataGridView grid = Controls(detail).OfType<DataGridView>().Single();
                    // Only the two checked devices appear as rows, in list order.
                    Assert.Equal(new[] { Color.Aqua, Color.Yellow }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Column_Status"].Style.BackColor));
                }
            }
            finally
            {
                device.Stop();
            }
        }

        [Fact]
        public void BackUpAllSettings_RestoredOntoAnotherDevice()
        {
            Device a = StartDevice(), b = StartDevice();
            string dir = TempDir();
            try
            {
                // The backup writes exactly one file into the directory, named with the
                // allsettings_ prefix and the device address.
                ScanFront sfa = Run(new BatchBackUpAllSettingsInstruction(dir), ScanFrontOf(a));
                Assert.Equal(0, sfa.LastError);
                string backup = Directory.GetFiles(dir).Single();
                Assert.StartsWith("allsettings_" + a.Address + "_", Path.GetFileName(backup));

                ScanFront sfb = Run(new BatchRestoreAllSettingsInstruction(backup), ScanFrontOf(b));
                Assert.Equal(CurrentStatus.Normal, sfb.Status);
                // Restoring a's backup onto b makes b's settings equal to a's.
                Assert.Equal(a.Settings, b.Settings);
            }
            finally
            {
                a.Stop(); b.Stop();
            }
        }

        [Fact]
        public void ExportUserData_ThenImportWithAndWithoutOverwrite()
        {
            Device a = StartDevice(), b = StartDevice();
            string dir = TempDir();
            try
            {
                Assert.Equal(0, Run(new BatchBackUpUserDataInstruction(dir), ScanFrontOf(a)).LastError);
                string export = Directory.GetFiles(dir).Single();
                Assert.StartsWith("userdat_" + a.Address + "_", Path.GetFileName(export));

                // b starts with alice, bob and carol. Carol is removed and alice is renamed, so
                // the two restore modes give different results.
                b.Users.RemoveAt(2);
                b.Users[0].Name = "changed";
                // Without overwrite, the renamed entry still counts as present, so alice is not
                // added beside it. Only carol is restored.
                Assert.Equal(0, Run(new BatchRestoreUserDataInstruction(export), ScanFrontOf(b)).LastError);
                // Without overwrite only the missing user comes back.
                Assert.Equal(new[] { "changed", "bob", "carol" }, b.Users.Select(u => u.Name));

                ScanFront sfb = ScanFrontOf(b);
                // OverWrite is set on each ScanFront, not on the instruction.
                sfb.OverWrite = true;
                Assert.Equal(0, Run(new BatchRestoreUserDataInstruction(export), sfb).LastError);
                // With overwrite on, the exported data replaces the renamed entry, so alice
                // returns.
                Assert.Equal(new[] { "alice", "bob", "carol" }, b.Users.Select(u => u.Name));
            }
            finally
            {
                a.Stop(); b.Stop();
            }
        }

        [Fact]
        public void VersionUp_ChangesTheVersions()
        {
            Device device = StartDevice();
            string module = Path.Combine(TempDir(), "module.bin");
            // The module lists name=version lines. The device takes App to 3.0.0.
            File.WriteAllText(module, "App=3.0.0\n");
            try
            {
                Assert.Equal(0, Run(new BatchVerUpInstruction(module), ScanFrontOf(device)).LastError);
                Assert.Contains(device.Versions, v => v.Key == "App" && v.Value == "3.0.0");
            }
            finally
            {
                device.Stop();
            }
        }

        [Fact]
        public void Certificate_TakenByANewDevice_NotSupportedByAnOldOne()
        {
            Device device = StartDevice(), old = StartDevice(true);
            string cert = Path.Combine(TempDir(), "device.cer");
            File.WriteAllText(cert, "-----BEGIN CERTIFICATE-----\nMIIB\n-----END CERTIFICATE-----\n");
            try
            {
                Assert.Equal(0, Run(new BatchCertificateUpload(cert), ScanFrontOf(device)).LastError);
                Assert.Contains("MIIB", device.Certificate);

                // The old device refuses the upload with ERROR_VERSION_OLD and keeps no
                // certificate.
                ScanFront sfold = Run(new BatchCertificateUpload(cert), ScanFrontOf(old));
                Assert.Equal(AdminToolException.ERROR_VERSION_OLD, sfold.LastError);
                Assert.Null(old.Certificate);
            }
            finally
            {
                device.Stop(); old.Stop();
            }
        }

        [Fact]
        public void GetUserInformations_ReplacesUsersAndVersions()
        {
            Device device = StartDevice();
            try
            {
                ScanFront sf = ScanFrontOf(device);
                // A stale user is added first to show that the user list is replaced, not appended
                // to.
                sf.User.Add(new SFUser("stale", "", "x"));
                Run(new GetUserInformationsInstruction(), sf);

                Assert.Equal(CurrentStatus.Normal, sf.Status);
                Assert.Equal(new[] { "alice", "bob", "carol" }, sf.User.Select(u => u.Name));
                // The device returns bob with two addresses.
                Assert.Equal(2, sf.User[1].AddressCount);
                // The same job also refreshes the version list.
                Assert.Equal("2.1.0", sf.Versions.Single(v => v.Name == "App").Version);
            }
            finally
            {
                device.Stop();
            }
        }

        [Fact]
        public void ErrorPaths_OldDevice_DeviceErrorPage_MissingFile()
        {
            Device device = StartDevice(), old = StartDevice(true);
            string dir = TempDir();
            string bad = Path.Combine(dir, "bad.dat");
            // The file exists but does not hold settings, so the device itself rejects it.
            File.WriteAllText(bad, "not settings");
            try
            {
                // The old device cannot run the user-data export, which gives VersionError.
                ScanFront sfold = Run(new BatchBackUpUserDataInstruction(dir), ScanFrontOf(old));
                Assert.Equal(CurrentStatus.VersionError, sfold.Status);

                // The device's own message is kept for the detail window.
                ScanFront sf = Run(new BatchRestoreAllSettingsInstruction(bad), ScanFrontOf(device));
                // An error page from the device maps to ErrorFromScanFront, and its text is copied
                // into LastErrorString.
                Assert.Equal(CurrentStatus.ErrorFromScanFront, sf.Status);
                Assert.Equal(AdminToolException.ERROR_FROM_SCANFRONT, sf.LastError);
                Assert.Equal("The settings file cannot be read.", sf.LastErrorString);

                // A module file that does not exist gives ERROR_TARGET_FILE_NOT_FOUND.
                sf = Run(new BatchVerUpInstruction(Path.Combine(dir, "missing.bin")), ScanFrontOf(device));
                Assert.Equal(AdminToolException.ERROR_TARGET_FILE_NOT_FOUND, sf.LastError);
            }
            finally
            {
                device.Stop(); old.Stop();
            }
        }
    }
}
