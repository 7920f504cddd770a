/*
 * Picks the process class for an instruction and runs it with a single outcome record. SingleProc
 * calls the virtual Process_Core, which each subclass overrides with its own steps. It turns any
 * thrown exception into a status, error number and message. These go to the ScanFront and, for the
 * per-user instructions, to the affected SFUser entries, and a Process_Core that returns normally
 * leaves Normal with ERROR_SUCCESS.
 */
using System;
using SFAdministrationTool.Data;
using SFAdministrationTool.Process;

namespace SFAdministrationTool.Web
{
    /// <summary>
    /// Runs one job on one device and records its outcome on the device and, for a per-user job,
    /// on the users.
    /// </summary>
    public class SFWebProcess
    {
        /// <summary>
        /// The process class that runs the instruction.
        /// </summary>
        public SFWebProcess CreateProcessClass(ProcessInstruction instruction)
        {
            // The tests run in this order and the first matching type decides, so an instruction
            // that is an instance of two listed types gets the earlier class.
            if (instruction is CheckConnectionInstruction) return new SFCheckConnectionProcess();
            if (instruction is BatchRestoreAllSettingsInstruction) return new SFWebRestoreProcess();
            if (instruction is BatchVerUpInstruction) return new SFWebVerUpProcess();
            if (instruction is BatchRestoreUserDataInstruction) return new SFWebRestoreUserDataProcess();
            if (instruction is BatchCertificateUpload) return new SFWebCertificateUploadProcess();
            if (instruction is BackUpUsersInstruction) return new SFWebBackUpUsersProcess();
            if (instruction is BatchBackUpSelectedUsersDataInstruction) return new SFWebBackUpSelectedUsersDataProcess();
            if (instruction is GetUserInformationsInstruction) return new SFWebGetUserInformationsProcess();
            if (instruction is BatchBackUpAllSettingsInstruction) return new SFWebBackUpAllSettingsProcess();
            if (instruction is BatchBackUpUserDataInstruction) return new SFWebBackUpUserDataProcess();
            if (instruction is DeleteUsersInstruction) return new SFWebDeleteUsersProcess();
            // An instruction of none of these types throws ERROR_CANNOT_CREATE to the caller of
            // this method.
            throw new AdminToolException(AdminToolException.ErrorNo2String(AdminToolException.ERROR_CANNOT_CREATE), CurrentStatus.ErrorWhileProcessing, AdminToolException.ERROR_CANNOT_CREATE);
        }

        /// <summary>
        /// Left empty, so a plain SFWebProcess does nothing and SingleProc records success.
        /// </summary>
        protected virtual void Process_Core(ScanFront scanfront, ProcessInstruction instruction)
        {
        }

        /// <summary>
        /// Runs Process_Core and records the outcome; nothing is thrown to the caller.
        /// </summary>
        public void SingleProc(ScanFront scanfront, ProcessInstruction instruction)
        {
            CurrentStatus status = CurrentStatus.Normal;
            int errorno = AdminToolException.ERROR_SUCCESS;
            string message = AdminToolException.ErrorNo2String(errorno);
            try
            {
                Process_Core(scanfront, instruction);
            }
            catch (AdminToolException e)
            {
                TraceLog.GetTrace().TraceException(e);
                status = e.Status;
                errorno = e.ErrorNo;
                message = e.Message;
            }
            catch (Exception e)
            {
                TraceLog.GetTrace().TraceException(e);
                // Any other exception loses its own message and gets ErrorWhileProcessing with the
                // generic ERROR_UNKNOWN text.
                status = CurrentStatus.ErrorWhileProcessing;
                errorno = AdminToolException.ERROR_UNKNOWN;
                message = AdminToolException.ErrorNo2String(errorno);
            }

            // LastAccessTime is set on failure as well as on success.
            scanfront.Status = status;
            scanfront.LastError = errorno;
            scanfront.LastErrorString = message;
            scanfront.LastAccessTime = DateTime.Now;

            //個人に対する処理は対象のユーザーにも結果を残す
            for (int i = 0; i < scanfront.User.Count; i++)
            {
                SFUser user = scanfront.User[i];
                // BackUpUsersInstruction marks only the entry at TargetUserIndex, for example
                // User[1] of three users when the index is 1. The selected-users backup and the
                // deletion mark every Active user, and other instructions mark none.
                if ((instruction is BackUpUsersInstruction && i == scanfront.TargetUserIndex)
                    || ((instruction is BatchBackUpSelectedUsersDataInstruction || instruction is DeleteUsersInstruction) && user.Active))
                {
                    user.Status = status;
                    user.LastError = errorno;
                    user.LastErrorString = message;
                }
            }
        }
    }
}
