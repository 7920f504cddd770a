/*
 * Backs up the device's user data the way the base class backs up settings, but with fn=user.dat
 * and the file prefix userdat. It reads the versions instead of doing the bare login check.
 * CheckScanFrontVersion also throws on a login page, so a wrong password still stops the job
 * before the download.
 */
using System.Collections.Generic;
using SFAdministrationTool.Data;
using SFAdministrationTool.Process;

namespace SFAdministrationTool.Web
{
    /// <summary>
    /// Downloads all the device's users into "userdat_host_time.dat" in the chosen folder.
    /// </summary>
    public class SFWebBackUpUserDataProcess : SFWebBackUpAllSettingsProcess
    {
        protected override void MakePostParams(List<PostParam> postparams)
        {
            postparams.Add(new PostParam("fn", "user.dat"));
        }

        protected override void Process_Core(ScanFront scanfront, ProcessInstruction instruction)
        {
            InitClient(scanfront);
            TryToPingConnect();
            CheckHostIsScanFront();
            CheckScanFrontVersion();

            List<PostParam> postparams = new List<PostParam>();
            MakePostParams(postparams);

            // chkuser なしで全ユーザー
            string recstr = Client.DOWNLOAD(GetProcessPath(), MakeFilePath(instruction, "userdat"), postparams, new List<PostParam>());
            if (recstr != string.Empty)
            {
                WebMenuPage wmp = _Analizer.Analize(recstr);
                LoginSucceeded(wmp, recstr);
                CheckWebError(wmp, recstr);
            }
        }
    }
}
