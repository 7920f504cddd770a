/*
 * Holds one user's account fields and per-user state: name, password, GUID, auth server, address
 * and job counts, an active flag, connection status and the last error. Each property reads and
 * writes its protected backing field directly with no checks. The two error properties are the
 * exception: they pass through to one SFError object created with the user. A new user starts
 * inactive and disconnected, with both counts set to the unknown marker and the auth server set to
 * the localized text for "Unknown".
 */
using System;

namespace SFAdministrationTool.Data
{
    public class SFUser
    {
        /// <summary>
        /// Marker for a count that has not been read yet, equal to 65535. It is stored and saved
        /// as-is, so a saved user whose counts were never read shows addrcnt="65535".
        /// </summary>
        public const int COUNT_UNKNOWN = UInt16.MaxValue;
        // メンバ変数
        protected String _Name;
        protected String _Password;
        protected String _AuthServer;
        protected String _Guid;
        protected int _JobCount;
        protected int _AddressCount;
        protected bool _Active;
        protected CurrentStatus _Status = CurrentStatus.DisConnect;
        /// <summary>
        /// One SFError per user, never replaced here. LastError and LastErrorString each write only
        /// their own field of it, so setting one leaves the other unchanged.
        /// </summary>
        protected SFError _LastError = new SFError();

        //
        // constructor
        //
        public SFUser(string name, string password, string guid)
        {
            this.Name = name;
            this.Password = password;
            this.Guid = guid;
            this.AddressCount = COUNT_UNKNOWN;
            this.JobCount = COUNT_UNKNOWN;
            this.Active = false;
            // The text is resolved through the localizer at construction. It therefore stays in
            // the locale chosen at startup, even if the locale is changed later.
            this.AuthServer = TorvidexLoc.GetLoc().Loc("Unknown");
        }

        public bool Active
        {
            get
            {
                return _Active;
            }
            set
            {
                _Active = value;
            }
        }

        public int AddressCount
        {
            get
            {
                return _AddressCount;
            }
            set
            {
                _AddressCount = value;
            }
        }

        public int JobCount
        {
            get
            {
                return _JobCount;
            }
            set
            {
                _JobCount = value;
            }
        }

        public virtual string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        public string Password
        {
            get
            {
                return _Password;
            }
            set
            {
                _Password = value;
            }
        }

        public string AuthServer
        {
            get
            {
                return _AuthServer;
            }
            set
            {
                _AuthServer = value;
            }
        }

        public virtual string Guid
        {
            get
            {
                return _Guid;
            }
            set
            {
                _Guid = value;
            }
        }

        public CurrentStatus Status
        {
            get
            {
                return _Status;
            }
            set
            {
                _Status = value;
            }
        }

        public int LastError
        {
            get
            {
                return _LastError.ErrorNo;
            }
            set
            {
                _LastError.ErrorNo = value;
            }
        }

        public string LastErrorString
        {
            get
            {
                return _LastError.Message;
            }
            set
            {
                _LastError.Message = value;
            }
        }
    }
}
