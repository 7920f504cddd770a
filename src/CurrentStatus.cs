/*
 * Lists the outcome states that an AdminToolException carries. NoConnect shares Normal's value, so
 * the two compare equal and cannot be told apart at run time.
 */
namespace SFAdministrationTool
{
    public enum CurrentStatus
    {

        Normal, 
        DisConnect,
        PasswordIncorrect,
        NotFound,
        InvalidHost,
        VersionError,
        TimeOut, 
        ErrorWhileProcessing, 
        ErrorFromScanFront,
        Abort,
        RegistFailed,
        RegistSuccess,
        NotSupported,
        // The result window's name for Normal.
        NoConnect = Normal
    }
}
