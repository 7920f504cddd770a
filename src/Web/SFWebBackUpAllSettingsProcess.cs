/*
 * Backs up a device's whole settings. The checks of the base class find and log in to the device,
 * then fn=allsettings.dat is posted to /download, and the client writes a file answer into the
 * instruction's folder. The user-data subclass reuses GetProcessPath and swaps only the posted
 * field through MakePostParams.
 */
using System.Collections.Generic;
using SFAdministrationTool.Data;
using SFAdministrationTool.Process;

namespace SFAdministrationTool.Web
{
    /// <summary>
    /// Downloads the device's settings into "allsettings_host_time.dat" in the chosen folder.
    /// </summary>
    public class SFWebBackUpAllSettingsProcess : SFWebAdminBatchProcess
    {
        protected override string GetProcessPath()
        {
            return "/download";
        }

        protected virtual void MakePostParams(List<PostParam> postparams)
        {
            postparams.Add(new PostParam("fn", "allsettings.dat"));
        }

        protected override void Process_Core(ScanFront scanfront, ProcessInstruction instruction)
        {
            InitClient(scanfront);
            TryToPingConnect();
            CheckHostIsScanFront();
            CheckScanFrontLogin();

            List<PostParam> postparams = new List<PostParam>();
            MakePostParams(postparams);

            // The second, empty list adds no item fields. A file answer is saved and yields
            // String.Empty.
            string recstr = Client.DOWNLOAD(GetProcessPath(), MakeFilePath(instruction, "allsettings"), postparams, new List<PostParam>());
            // An HTML answer means no file came.
            if (recstr != string.Empty)
            {
                // Only the pages login, ERRORPAGE and unknown stop the job here; any other page
                // title passes without an error.
                WebMenuPage wmp = _Analizer.Analize(recstr);
                LoginSucceeded(wmp, recstr);
                CheckWebError(wmp, recstr);
            }
        }
    }
}
