/*
 * Maps each CurrentStatus value to a fixed English key and looks it up in the shared TorvidexLoc,
 * so the text follows the Locale set at the time of the call; the single instance holds no state
 * of its own.
 */
namespace SFAdministrationTool.Data
{
    /// <summary>
    /// Gives the localized text of a status.
    /// </summary>
    public class StatusConverter
    {
        protected static StatusConverter _Instance = new StatusConverter();

        public static StatusConverter GetConverter()
        {
            return _Instance;
        }

        public string ToString(CurrentStatus status)
        {
            TorvidexLoc loc = TorvidexLoc.GetLoc();
            switch (status)
            {
                case CurrentStatus.Normal: return loc.Loc("Normal");
                // DisConnect gives "Not connected", which is a different key from the default's
                // "No connection".
                case CurrentStatus.DisConnect: return loc.Loc("Not connected");
                case CurrentStatus.PasswordIncorrect: return loc.Loc("Password incorrect");
                case CurrentStatus.NotFound: return loc.Loc("Not found");
                case CurrentStatus.InvalidHost: return loc.Loc("Invalid host");
                case CurrentStatus.VersionError: return loc.Loc("Version error");
                case CurrentStatus.TimeOut: return loc.Loc("Timed out");
                case CurrentStatus.ErrorWhileProcessing: return loc.Loc("Error while processing");
                case CurrentStatus.ErrorFromScanFront: return loc.Loc("Error from the device");
                case CurrentStatus.Abort: return loc.Loc("Aborted");
                case CurrentStatus.RegistFailed: return loc.Loc("Registration failed");
                case CurrentStatus.RegistSuccess: return loc.Loc("Registered");
                case CurrentStatus.NotSupported: return loc.Loc("Not supported");
                // Any value without its own case, such as an integer cast to CurrentStatus outside
                // the listed names, falls here.
                default: return loc.Loc("No connection");
            }
        }
    }
}
