/*
 * Uploads a saved settings file to a device within a batch web process. Process_Core sets up the
 * client for the device and runs the connection, host and login checks in that order. It then
 * posts the instruction's ProcessPath file to /upload with UploadFile set to allsettings. The
 * response HTML is parsed and checked by LoginSucceeded and then CheckWebError.
 */
using System;
using System.Collections.Generic;
using SFAdministrationTool.Process;
using SFAdministrationTool.Data;

namespace SFAdministrationTool.Web
{
    public class SFWebRestoreProcess : SFWebAdminBatchProcess
    {
        protected override String GetProcessPath()
        {
            return "/upload";
        }

        /// <summary>
        /// Virtual, so a subclass can add or change the form fields sent with the file.
        /// </summary>
        protected virtual void MakePostParams(List<PostParam> postparams)
        {
            postparams.Add(new PostParam("UploadFile", "allsettings"));
        }

        protected override void Process_Core(ScanFront scanfront, ProcessInstruction instruction)
        {
            this.InitClient(scanfront);

            TryToPingConnect();

            CheckHostIsScanFront();

            CheckScanFrontLogin();

            var postparam = new List<PostParam>();
            MakePostParams(postparam);
            String filepath = instruction.ProcessPath;

            String html = this.Client.UPLOAD(GetProcessPath(), filepath, postparam);
            WebMenuPage menupage = Analizer.Analize(html);
            this.LoginSucceeded(menupage, html);

            CheckWebError(menupage, html);
        }
    }
}
