using System;

namespace SFAdministrationTool.Data
{
    /// <summary>
    /// The administrator the web client logs in with: in domain administrator mode Name holds
    /// "Domain\User".
    /// </summary>
    public class SFAdmin
    {
        protected string _Name;
        protected string _Password = String.Empty;

        public SFAdmin(string name)
        {
            _Name = name;
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }
    }
}
