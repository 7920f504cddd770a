using System;
using System.IO;
using System.Linq;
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
    public class WebJobTests
    {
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
                ScanFront ok = Run(new CheckConnectionInstruction(), ScanFrontOf(device));
                Assert.Equal(CurrentStatus.Normal, ok.Status);
                Assert.Equal(0, ok.LastError);
                Assert.NotEqual(new DateTime(), ok.LastAccessTime);

                ScanFront wrong = Run(new CheckConnectionInstruction(), ScanFrontOf(device, "wrong"));
                Assert.Equal(CurrentStatus.PasswordIncorrect, wrong.Status);
                Assert.Equal(AdminToolException.ERROR_PASSWORD_INVALID, wrong.LastError);

                ScanFront unknown = Run(new CheckConnectionInstruction(), new ScanFront("no-such-device.invalid"));
                Assert.Equal(CurrentStatus.NotFound, unknown.Status);

                // The address answers ping, but no device listens there.
                ScanFront nodevice = Run(new CheckConnectionInstruction(), new ScanFront("127.0.0.250"));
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
                ScanFront unchecked_sf = ScanFrontOf(device);
                unchecked_sf.Active = false;
                manager.AddScanFront(unchecked_sf);

                new ProcessForm(manager, new CheckConnectionInstruction()).ShowDialog();

                Assert.Equal(CurrentStatus.Normal, manager.GetScanFront(0).Status);
                Assert.Equal(CurrentStatus.DisConnect, unchecked_sf.Status);
                Assert.Equal(1, manager.Active_and_NoErrorCount);
            }
            finally
            {
                device.Stop();
            }
        }
    }
}
