/*
 * Sends a version-up module file to a device, following the same steps as the settings restore.
 * Those steps are client setup, the connection, host and login checks, and an upload of the
 * instruction's ProcessPath file. Here the target is /uploadmodule with UploadFile set to upgrade,
 * and the parsed response is checked for login and web errors.
 */
using System;
using System.Collections.Generic;
using SFAdministrationTool.Process;
using SFAdministrationTool.Data;

namespace SFAdministrationTool.Web
{
    public class SFWebVerUpProcess : SFWebAdminBatchProcess
    {
        protected override String GetProcessPath()
        {
            return "/uploadmodule";
        }

        protected virtual void MakePostParams(List<PostParam> postparams)
        {
            // Overridable in a subclass. This value and the upload path are the only differences
            // from the restore upload.
            postparams.Add(new PostParam("UploadFile", "upgrade"));
        }

        /// <summary>
        /// Uploads the version up module to the device.
        /// </summary>
        /// <param name="scanfront">Target device</param>
        /// <param name="instruction">Process instruction</param>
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

            // The response is parsed once, and both checks receive the same parsed page together
            // with the raw HTML.
            WebMenuPage menupage = Analizer.Analize(html);

            LoginSucceeded(menupage, html);

            CheckWebError(menupage, html);
        }
    }
}
