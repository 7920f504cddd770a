/*
 * Keeps one process-wide tool mode, read from the current user's registry by Init and returned by
 * ToolMode; until Init runs, ToolMode is Normal.
 */
namespace SFAdministrationTool
{
    /// <summary>
    /// Holds the tool mode. Init reads the DWORD "ToolMode" (0 Normal, 1 DomainAdmin,
    /// 2 Certificate) beside "WriteLog" in the program's registry key; missing means Normal.
    /// </summary>
    public class AdminToolModeInstance
    {
        protected static AdminToolModeInstance _Instance = new AdminToolModeInstance();

        protected AdminToolMode _ToolMode = AdminToolMode.Normal;

        public static AdminToolModeInstance GetInstance()
        {
            return _Instance;
        }

        public void Init()
        {
            // Reset first, so a second Init after the value was removed goes back to Normal.
            _ToolMode = AdminToolMode.Normal;
            Microsoft.Win32.RegistryKey swkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Selnevel Electronics Inc.\\SFAdminTool", false);
            if (swkey != null)
            {
                int mode = (int)swkey.GetValue("ToolMode", 0);
                // Only the two non-default modes are taken; a stored 0, 7 or -1 leaves Normal.
                if (mode == (int)AdminToolMode.DomainAdmin || mode == (int)AdminToolMode.Certificate)
                {
                    _ToolMode = (AdminToolMode)mode;
                }
                swkey.Close();
            }
            // Reaches the trace file only if EnableTrace was called before Init.
            TraceLog.GetTrace().Trace("ToolMode : " + _ToolMode.ToString());
        }

        public AdminToolMode ToolMode
        {
            get { return _ToolMode; }
        }
    }
}
