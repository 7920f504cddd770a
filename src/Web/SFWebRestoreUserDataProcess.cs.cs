/*
 * Uploads a saved user data file back to a device through /upload, with UploadFile=user and an
 * overwrite flag taken from the device's OverWrite setting. It checks reachability, host, version
 * and login before posting, then analyses the reply for login and web errors.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using SFAdministrationTool.UI;
using SFAdministrationTool.Data;
using SFAdministrationTool.Process;

namespace SFAdministrationTool.Web
{
    public class SFWebRestoreUserDataProcess
         : SFWebAdminBatchProcess
    {
        protected override string GetProcessPath()
        {
            return "/upload";
        }

        protected virtual void MakePostParams(List<PostParam> postparams, bool bOverWrite)
        {
            postparams.Add(new PostParam("UploadFile", "user"));
            // OverWrite true sends "1" and false sends "0".
            string overwrite = bOverWrite ? "1" : "0";          
            postparams.Add(new PostParam("overwrite", overwrite));
        }

        protected override void Process_Core(ScanFront scanfront, ProcessInstruction instruction)
        {
            InitClient(scanfront);
            TryToPingConnect();
            CheckHostIsScanFront(); 
            CheckScanFrontVersion(); // スキャンフロントのバージョンチェック
            CheckScanFrontLogin(); //他ユーザーからの上書きをチェック（排他処理一段）

            List<PostParam> postparams = new List<PostParam>();
            MakePostParams(postparams, scanfront.OverWrite);

            string fullpath = instruction.ProcessPath;

            // The file is sent from instruction.ProcessPath exactly as given, with no file name
            // built around it.
            string recstr = Client.UPLOAD(GetProcessPath(), fullpath, postparams);

            WebMenuPage wmp = Analizer.Analize(recstr);
            LoginSucceeded(wmp, recstr);
            CheckWebError(wmp, recstr); 
        }
    }
}
