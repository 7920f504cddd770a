/*
 * Instruction for backing up all settings to a .dat file, with an empty file filter.
 * NAME_ACCESSKEY is the same text with an ampersand marking the mnemonic letter.
 */
namespace SFAdministrationTool.Process
{
    public class BatchBackUpAllSettingsInstruction : ProcessInstruction
    {
        public const string NAME = "Backup All Settings";
        public const string NAME_ACCESSKEY = "&Backup All Settings";
        public const string EXT = ".dat";

        public BatchBackUpAllSettingsInstruction(string path)
            : base(path)
        {
            _Name = NAME;
            _ProcessExt = EXT;
            _IOFilter = string.Empty;
        }
    }
}
