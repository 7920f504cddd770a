/*
 * Uploads a certificate file to a device's /upload page. After the ping, host, login and version
 * checks, it posts the file at the instruction's path with UploadFile=certificates and then
 * analyses the reply.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using SFAdministrationTool.UI;
using SFAdministrationTool.Data;
using SFAdministrationTool.Process;
namespace SFAdministrationTool.Web
{
    public class SFWebCertificateUploadProcess
        : SFWebRestoreProcess
    {
        protected override string GetProcessPath()
        {
            return "/upload";
        }

        protected virtual void MakePostParams(List<PostParam> postparams)
        {
            postparams.Add(new PostParam("UploadFile", "certificates"));          
        }

        protected override void Process_Core(ScanFront scanfront, ProcessInstruction instruction)
        {
            InitClient(scanfront);

            TryToPingConnect();
            CheckHostIsScanFront();                 // ホストのスキャンフロントチェック                       
            CheckScanFrontLogin();
			CheckScanFrontVersion();
            List<PostParam> postparams = new List<PostParam>();
            MakePostParams(postparams);

            string fullpath = instruction.ProcessPath;

            string recstr = Client.UPLOAD(GetProcessPath(), fullpath, postparams);
            WebMenuPage wmp = Analizer.Analize(recstr);

            // The certificate-support check runs before the login and web error checks on the same
            // reply. Unlike the backup download, the reply is analysed even when it is empty.
            CheckSupportCertificate(recstr, wmp);   // 証明書をサポートしていなかった場合
            LoginSucceeded(wmp, recstr);
			CheckWebError(wmp, recstr);
        }
        

    }
}
