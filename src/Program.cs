/*
 * Starts the application. It turns on visual styles, enables trace logging when a registry flag is
 * set, picks the localization locale and loads the language file. It then refuses to run a second
 * instance, and otherwise starts the main form. Logging and localization are set up before the
 * instance check so the already-running message is localized. Both rely on the TraceLog and
 * TorvidexLoc singletons used across the program.
 */
using System;
using System.Windows.Forms;

namespace SFAdministrationTool
{
    static class Program
    {
        static void LogSetting()
        {
            // GetTempPath ends with a separator, so the file name can be appended directly.
            string filepath = System.IO.Path.GetTempPath();
            filepath += "SFAdmin.log";

            bool fLogWrite = false;

            {
                // パフォーマンスログ出力フラグ取得
                Microsoft.Win32.RegistryKey swkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Selnevel Electronics Inc.\\SFAdminTool", false);
                if (swkey != null)
                {
                    // A missing WriteLog value yields the default 0, which leaves tracing off; any
                    // nonzero value turns it on.
                    int fWriteLog = (int)swkey.GetValue("WriteLog", 0);
                    if (fWriteLog != 0)
                    {
                        fLogWrite = true;
                    }
                    swkey.Close();
                }
            }

            if (fLogWrite)
            {
                TraceLog.GetTrace().EnableTrace(filepath);
            }

        }

        static void LocSetting()
        {
            System.Globalization.CultureInfo cultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;

            // Starts from the exact thread culture. The checks below replace it only for the five
            // neutral languages listed.
            TorvidexLoc.GetLoc().Locale = cultureInfo.LCID;

            // Parent is the neutral culture, so every regional variant of these languages maps to
            // one fixed locale. For example, German (Austria), LCID 3079, has parent 7 and becomes
            // 1031.
            int lcid = cultureInfo.Parent.LCID;
            if (19 == lcid)        // Dutch
            {
                TorvidexLoc.GetLoc().Locale = 1043;
            }
            else if (16 == lcid)    // Italian
            {
                TorvidexLoc.GetLoc().Locale = 1040;
            }
            else if (7 == lcid)    // German
            {
                TorvidexLoc.GetLoc().Locale = 1031;
            }
            else if (12 == lcid)    // French
            {
                TorvidexLoc.GetLoc().Locale = 1036;
            }
            else if (10 == lcid)    // Spanish
            {
                TorvidexLoc.GetLoc().Locale = 1034;
            }

            // ルートディレクトリを取得
            String loc_path = Dir.ProgramDir;

            // 言語ファイルパス
            loc_path += "sicily.loc";

            TorvidexLoc.GetLoc().AddLocalizeSrc(loc_path);
        }

        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            LogSetting();
            LocSetting();

            // The count includes this process, so more than one match means another process with
            // the same name is already running.
            if (System.Diagnostics.Process.GetProcessesByName(System.Diagnostics.Process.GetCurrentProcess().ProcessName).Length > 1)
            {
                System.Windows.Forms.MessageBox.Show(TorvidexLoc.GetLoc().Loc("Administration Tool is already running."));
                return;
            }

            TraceLog.GetTrace().Trace("----------Application Start-------");
            AdminToolModeInstance.GetInstance().Init();
            Application.Run(new UI.MainForm());
        }
    }
}
