/*
 * Refreshes a ScanFront from its device. CheckScanFrontVersion reads the versions, and the full
 * user list is downloaded into a temporary file and loaded into ScanFront.User. The temporary file
 * is deleted whether or not the job succeeds.
 */
using System.Collections.Generic;
using System.IO;
using SFAdministrationTool.Data;
using SFAdministrationTool.Process;

namespace SFAdministrationTool.Web
{
    /// <summary>
    /// Reads the device's versions and users into the ScanFront, replacing the old users.
    /// </summary>
    public class SFWebGetUserInformationsProcess : SFWebAdminBatchProcess
    {
        protected override string GetProcessPath()
        {
            return "/download";
        }

        protected override void Process_Core(ScanFront scanfront, ProcessInstruction instruction)
        {
            InitClient(scanfront);
            TryToPingConnect();
            CheckHostIsScanFront();
            CheckScanFrontVersion();        // バージョン情報もここで読む

            List<PostParam> pagepathpostparams = new List<PostParam>();
            pagepathpostparams.Add(new PostParam("fn", "user.dat"));

            // chkuser なしで全ユーザー
            string tmppath = Path.GetTempFileName();
            try
            {
                string recstr = Client.DOWNLOAD(GetProcessPath(), tmppath, pagepathpostparams, new List<PostParam>());
                if (recstr != string.Empty)
                {
                    WebMenuPage wmp = _Analizer.Analize(recstr);
                    LoginSucceeded(wmp, recstr);
                    CheckWebError(wmp, recstr);
                    // Any HTML answer means the user file did not come, so even a page that passes
                    // both checks ends the job as an unknown web answer.
                    throw WebMenuClient.Error(CurrentStatus.ErrorWhileProcessing, AdminToolException.ERROR_UNKNOWN_WEB);
                }
                // Old users are cleared only after a file has arrived, so a failed download leaves
                // them in place.
                scanfront.User.Clear();
                scanfront.AddUserFromFile(tmppath);
            }
            finally
            {
                System.IO.File.Delete(tmppath);
            }
        }
    }
}
