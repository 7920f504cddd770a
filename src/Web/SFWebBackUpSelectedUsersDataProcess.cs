/*
 * Downloads the data of a ScanFront's active users to the instruction's path. Process_Core
 * prepares the client, pings, confirms the host is a ScanFront and checks its version. It then
 * collects the GUIDs of active users and has MakePostParams fill two parameter lists. It requests
 * /download with these lists, and a non-empty response is classified as a page before the login
 * and error checks.
 */
using System;
using System.Collections.Generic;
using SFAdministrationTool.Data;
using SFAdministrationTool.Process;

namespace SFAdministrationTool.Web
{
    public class SFWebBackUpSelectedUsersDataProcess : SFWebAdminBatchProcess
    {
        
        protected override string GetProcessPath()
        {
            return "/download";
        }

        /// <summary>
        /// Fills the two lists the caller passes in. The page path list gets the fixed file name
        /// user.dat, and the item list gets one chkuser entry per GUID in input order. For example,
        /// three active users yield three chkuser entries; an empty user list adds only the file
        /// name.
        /// </summary>
        protected virtual void MakePostParams(List<PostParam> pagepathpostparams, List<PostParam> itemidpostparams, List<string> backupuserlist )
        {
            pagepathpostparams.Add(new PostParam("fn", "user.dat"));
            foreach (string v in backupuserlist)
            {
                itemidpostparams.Add(new PostParam("chkuser", v));
            }
        }
        
     
        protected override void Process_Core(SFAdministrationTool.Data.ScanFront scanfront, ProcessInstruction instruction)
        {
            this.InitClient(scanfront);
            TraceLog.GetTrace().Trace("InitClient(scanfront)");
            this.TryToPingConnect();
            TraceLog.GetTrace().Trace("TryToPingConnect();");
            this.CheckHostIsScanFront();
            TraceLog.GetTrace().Trace("CheckHostIsScanFront();");
            this.CheckScanFrontVersion();

            List<string> scanfrontuserlist = new List<string>();
            // Users whose Active flag is false are left out, so they get no chkuser entry and are
            // not part of the request.
            foreach (SFUser user in scanfront.User)
            {
                if (user.Active)
                {
                    scanfrontuserlist.Add(user.Guid);
                }
            }

           
            List<PostParam> itemidpostparams = new List<PostParam>();
            List<PostParam> pagepathpostparams = new List<PostParam>();
            MakePostParams(pagepathpostparams, itemidpostparams, scanfrontuserlist);
            WebMenuPage page = WebMenuPage.unknown;

            string download = Client.DOWNLOAD(GetProcessPath(),instruction.ProcessPath, pagepathpostparams, itemidpostparams);

            // An empty response skips the analysis and both checks, so page stays unknown.
            if (download != String.Empty)
            {
                // The response text is classified as a menu page first, because LoginSucceeded and
                // CheckWebError both take that page together with the raw text.
                page = _Analizer.Analize(download);
                LoginSucceeded(page, download);
                CheckWebError(page, download);
          
            }
         
        }
    }
}
