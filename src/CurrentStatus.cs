namespace SFAdministrationTool
{
    /// <summary>
    /// Connection or job state carried by AdminToolException alongside its error number.
    /// </summary>
    public enum CurrentStatus
    {

        Connect, 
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
        NotSupported
    }
}
