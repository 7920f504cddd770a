namespace SFAdministrationTool.Process
{
    /// <summary>
    /// Deletes the checked users of one device; it carries no file.
    /// </summary>
    public class DeleteUsersInstruction : ProcessInstruction
    {
        public const string NAME = "Delete Selected User";
        public const string EXT = "";

        public DeleteUsersInstruction()
            : base(string.Empty)
        {
            _Name = NAME;
            _ProcessExt = EXT;
        }
    }
}
