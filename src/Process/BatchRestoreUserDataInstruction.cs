/*
 * Describes the user-data import job: its name, the .dat extension and the file dialog filter "Dat
 * files (*.dat)|*.dat" built from it.
 */
namespace SFAdministrationTool.Process
{
    public class BatchRestoreUserDataInstruction : ProcessInstruction
    {
        public const string NAME = "Import User Data";
        public const string NAME_ACCESSKEY = "&Import User Data";
        public const string EXT = ".dat";

        public BatchRestoreUserDataInstruction(string path)
            : base(path)
        {
            _Name = NAME;
            _ProcessExt = EXT;
            _IOFilter = string.Format("Dat files (*{0})|*{0}", EXT);
        }
    }
}
