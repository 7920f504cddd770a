/*
 * Instruction for backing up selected users: the path goes to the base, the name and the .dat
 * extension come from constants, and the file filter is left empty.
 */
using System;

namespace SFAdministrationTool.Process
{
    public class BackUpUsersInstruction : ProcessInstruction
    {
        public const String NAME = "Backup Selected User";
        public const String EXT = ".dat";

        public BackUpUsersInstruction(String path)
            : base(path)
        {
            _Name = BackUpUsersInstruction.NAME;
            _ProcessExt = BackUpUsersInstruction.EXT;
            _IOFilter = String.Empty;
        }
    }
}
