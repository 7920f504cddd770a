using System;

namespace SFAdministrationTool.Data
{
    /// <summary>
    /// Last error of a device or user: its number and message.
    /// </summary>
    public class SFError
    {
        protected int _ErrorNo = AdminToolException.ERROR_SUCCESS;
        protected string _Message = String.Empty;

        public int ErrorNo
        {
            get { return _ErrorNo; }
            set { _ErrorNo = value; }
        }

        public string Message
        {
            get { return _Message; }
            set { _Message = value; }
        }
    }
}
