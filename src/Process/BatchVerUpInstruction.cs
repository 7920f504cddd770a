/*
 * Instruction for a version-up run using a .bin file. Its filter is built from EXT the same way as
 * the restore filter, giving "Bin files (*.bin)|*.bin".
 */
using System;

namespace SFAdministrationTool.Process
{
    public class BatchVerUpInstruction : ProcessInstruction
    {
        public const string NAME = "Version Up";
        public const string NAME_ACCESSKEY = "&Version Up";
        public const string EXT = ".bin";

        public BatchVerUpInstruction(string path)
            : base(path)
        {
            _Name = NAME;
            _ProcessExt = EXT;
            _IOFilter = string.Format("Bin files (*{0})|*{0}", EXT);
        }
    }
}
