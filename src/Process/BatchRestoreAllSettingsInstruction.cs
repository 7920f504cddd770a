/*
 * Instruction for restoring all settings from a .dat file. The path goes to the base, and the
 * name, extension and open-file filter are set from constants.
 */
namespace SFAdministrationTool.Process
{
    public class BatchRestoreAllSettingsInstruction : ProcessInstruction
    {
        public const string NAME = "Restore All Settings";
        public const string NAME_ACCESSKEY = "&Restore All Settings";
        public const string EXT = ".dat";

        public BatchRestoreAllSettingsInstruction(string path)
            : base(path)
        {
            _Name = NAME;
            _ProcessExt = EXT;
            // Builds "Dat files (*.dat)|*.dat": a description, a bar, then the pattern.
            _IOFilter = string.Format("Dat files (*{0})|*{0}", EXT);
        }
    }

}
