/*
 * Describes the export-user-data job. It passes the target path to the ProcessInstruction base,
 * names the job, uses the .dat extension and sets the IO filter to an empty string.
 */
using SFAdministrationTool.Data;
using SFAdministrationTool.Web;

namespace SFAdministrationTool.Process
{
    public class BatchBackUpUserDataInstruction : ProcessInstruction
    {
        public const string NAME = "Export User Data";
        public const string NAME_ACCESSKEY = "&Export User Data";
        public const string EXT = ".dat";

        public BatchBackUpUserDataInstruction(string path):base(path)
        {
            this._Name = NAME;
            this._ProcessExt = EXT;
            this._IOFilter = string.Empty;
        }
    }
}
