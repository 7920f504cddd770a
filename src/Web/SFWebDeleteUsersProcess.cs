/*
 * Removes users from a device in a single POST to /usermgmt with delete=1. Every ScanFront user
 * whose Active flag is set is sent as one chkuser field holding its Guid. The answer page is only
 * checked and the ScanFront's own user list is left unchanged, so SingleProc can still record the
 * outcome on those Active users.
 */
using System.Collections.Generic;
using SFAdministrationTool.Data;
using SFAdministrationTool.Process;

namespace SFAdministrationTool.Web
{
    /// <summary>
    /// Deletes the device's checked users.
    /// </summary>
    public class SFWebDeleteUsersProcess : SFWebAdminBatchProcess
    {
        protected override string GetProcessPath()
        {
            return "/usermgmt";
        }

        protected virtual void MakePostParams(List<PostParam> postparams, ScanFront scanfront)
        {
            postparams.Add(new PostParam("delete", "1"));
            // With no Active user, only delete=1 is posted.
            foreach (SFUser user in scanfront.User)
            {
                if (user.Active)
                {
                    postparams.Add(new PostParam("chkuser", user.Guid));
                }
            }
        }

        protected override void Process_Core(ScanFront scanfront, ProcessInstruction instruction)
        {
            InitClient(scanfront);
            TryToPingConnect();
            CheckHostIsScanFront();
            CheckScanFrontVersion();
            CheckScanFrontLogin();

            List<PostParam> postparams = new List<PostParam>();
            MakePostParams(postparams, scanfront);

            string recstr = Client.POST(GetProcessPath(), postparams);
            WebMenuPage wmp = _Analizer.Analize(recstr);
            LoginSucceeded(wmp, recstr);
            CheckWebError(wmp, recstr);
        }
    }
}
