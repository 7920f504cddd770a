using SFAdministrationTool.Process;
using SFAdministrationTool.Data;

namespace SFAdministrationTool.Web
{
    public class SFCheckConnectionProcess : SFWebAdminBatchProcess
    {
        /// <summary>
        /// Checks the connection to the device and the login.
        /// </summary>
        /// <param name="scanfront">Target device</param>
        /// <param name="instruction">Process instruction</param>
        protected override void Process_Core(ScanFront scanfront, ProcessInstruction instruction)
        {
            // InitClient must come first because the later checks take no device argument. The
            // checks then run from reachability, to device identity, to login.
            this.InitClient(scanfront);

            TryToPingConnect();

            CheckHostIsScanFront();

            CheckScanFrontLogin();
        }
    }
}
