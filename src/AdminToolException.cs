/*
 * Carries an error code and an operation status in one exception, and turns error codes into
 * localized messages. The constructor stores the code in the base HResult, which ErrorNo reads
 * back, and keeps the status for the read-only Status property. ErrorNo2String maps a code to
 * English text passed through the localizer. The text for a bad password also depends on the tool
 * mode in effect when it is called.
 */
using System;
using System.Linq;

namespace SFAdministrationTool
{
    public class AdminToolException : Exception
    {
        public const int ERROR_SUCCESS = 0;
        public const int ERROR_NOT_FOUND = 1;
        public const int ERROR_PASSWORD_INVALID = 2;
        public const int ERROR_TIMEOUT = 3;
        public const int ERROR_VERSION_OLD = 4;
        public const int ERROR_IO = 5;
        public const int ERROR_UNKNOWN_WEB = 6;
        public const int ERROR_UNKNOWN = 7;
        public const int ERROR_HOSTNAME_INVALID = 8;
        public const int ERROR_INNER_SEQUENCE = 9;
        public const int ERROR_CANNOT_CREATE = 10;
        public const int ERROR_TARGET_FILE_NOT_FOUND = 11;
        public const int ERROR_FROM_SCANFRONT = 12;
        public const int ERROR_ABORT = 13;
        public const int ERROR_UNAUTORIZED_ACCESS = 14;
        public const int ERROR_MAXIMUM_EXCEED = 15;
        public const int ERROR_REFUSE_OVERWRITE = 16;
        

        /// <summary>
        /// Backs the read-only Status property and is assigned only in the constructor.
        /// </summary>
        protected CurrentStatus _Status;
        
        /// <summary>
        /// Codes without a case fall to the default and read "Unknown Error". That includes
        /// ERROR_INNER_SEQUENCE (9), ERROR_CANNOT_CREATE (10) and any value outside 0 to 16, so
        /// ERROR_UNKNOWN (7) and, for example, 99 give the same text.
        /// </summary>
        public static string ErrorNo2String(int errorno)
        {
            String ret = String.Empty;

            // Every branch passes its English key through loc.Loc, so the returned string is the
            // localized form rather than the key itself.
            TorvidexLoc loc = TorvidexLoc.GetLoc();
            switch (errorno)
            {
                case ERROR_SUCCESS: ret = loc.Loc("No Error");break;      
                case ERROR_NOT_FOUND:ret= loc.Loc("Host not found.");break;      
                case ERROR_PASSWORD_INVALID:{
                    // The mode is read from the shared instance each time, so the same code 2
                    // gives the login text in DomainAdmin mode and the password text in Normal or
                    // Certificate mode.
                    if (AdminToolModeInstance.GetInstance().ToolMode == AdminToolMode.DomainAdmin)
                    {
                        ret= loc.Loc("Login information is incorrect.");
                    }
                    else {
                        ret= loc.Loc("Password is incorrect.");
                    }
                    break;
                }
                case ERROR_TIMEOUT: ret= loc.Loc("Connection timed out.");break;              
                case ERROR_VERSION_OLD: ret= loc.Loc("This function is not supported because the version of the device is old.");break;             
                case ERROR_IO: ret= loc.Loc("IO Error");break;                   
                case ERROR_UNKNOWN_WEB: ret= loc.Loc("Unknown web error");break;          
                case ERROR_UNKNOWN: ret= loc.Loc("Unknown Error");break;               
                case ERROR_HOSTNAME_INVALID: ret= loc.Loc("Host is not ScanFront.");break;      
                case ERROR_FROM_SCANFRONT: ret = loc.Loc("Error from ScanFront. Check the ScanFront.");break;      
                case ERROR_ABORT: ret = loc.Loc("User cancelled operation.");break;	             
                case ERROR_UNAUTORIZED_ACCESS: ret = loc.Loc("File access is denied.");break;
                case ERROR_MAXIMUM_EXCEED: ret = loc.Loc("Maximum items exceeded.");break;	        
                case ERROR_REFUSE_OVERWRITE: ret = loc.Loc("You refused overwrite."); break;      
                case ERROR_TARGET_FILE_NOT_FOUND: ret = loc.Loc("File not found."); break;         
                default: ret = loc.Loc("Unknown Error");break;
            }

            return ret;
        }

        public CurrentStatus Status
        {
            get { return _Status; }
        }

        /// <summary>
        /// Reads the error number back from the base HResult, where the constructor put it, so
        /// ErrorNo and HResult always agree.
        /// </summary>
        public int ErrorNo
        {
            get
            {
                return HResult;
            }
        }
        
        public AdminToolException(string message, CurrentStatus status, int errorno)
            : base(message)
        {
            _Status = status;
            // The error number is kept in the inherited HResult rather than in a field of its own.
            HResult = errorno;
        }
    }
}
