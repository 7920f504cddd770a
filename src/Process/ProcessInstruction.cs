/*
 * Models a process step as a path plus a name, description, file extension and I/O filter. Each
 * value sits in a protected field that a subclass fills in its constructor, and the public virtual
 * getters read those fields; only ProcessPath also has a setter. MoveUsersInstruction passes an
 * empty path to the base and sets its name and extension constants, leaving the filter empty.
 */
#region Using Directives


using SFAdministrationTool.Data;

#endregion // Using Directives

namespace SFAdministrationTool.Process
{
    public class ProcessInstruction
    {
        /// <summary>
        /// All fields start as empty strings, so a getter returns null only if a subclass or the
        /// ProcessPath setter assigns null.
        /// </summary>
        protected string _ProcessPath = string.Empty;
        protected string _ProcessDescription = string.Empty;
        protected string _ProcessExt = string.Empty;
        protected string _Name = string.Empty;
        protected string _IOFilter = string.Empty;

        public ProcessInstruction(string path)
        {
            this.ProcessPath = path;
        }

        public virtual string IOFilter 
        {
            get { return this._IOFilter; }
        }

        public virtual string Name 
        {
            get { return this._Name; }
        }

        public virtual string ProcessPath 
        {
            get { return this._ProcessPath; }
            set { this._ProcessPath = value; }
        }

        public virtual string ProcessDescription
        {
            get { return this._ProcessDescription; }
        }
        public virtual string ProcessExt
        {
            get { return this._ProcessExt; }
        }
    }

    public class MoveUsersInstruction : ProcessInstruction
    {
        public enum CurrentInstruction
        {
            BatchBackUpSelectedUsersDataInstruction,
            BatchRestoreUserDataInstruction,
            DeleteUsersInstruction
        }

        public const string NAME = "Move User Data";
        public const string EXT = ".dat";

        public MoveUsersInstruction()
            : base(string.Empty)
        {
            this._Name = NAME;
            this._ProcessExt = EXT;
            this._IOFilter = string.Empty;
        }
    }
}
