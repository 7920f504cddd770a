/*
 * Gives the program's base folder and a per-user folder under the roaming application data folder,
 * both passed through AddSeparator so a file name can be appended directly.
 */
using System;
using System.IO;

namespace SFAdministrationTool
{
    /// <summary>
    /// Folders of the program; each path ends with a directory separator.
    /// </summary>
    public class Dir
    {
        //プログラムのフォルダ
        public static string ProgramDir
        {
            get { return AddSeparator(AppDomain.CurrentDomain.BaseDirectory); }
        }

        //保存データのフォルダ (なければ作成)
        public static string SaveDataFileDir
        {
            get
            {
                string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SFAdminTool");
                // Does nothing if the folder already exists; if it cannot be created, the getter
                // throws.
                Directory.CreateDirectory(dir);
                return AddSeparator(dir);
            }
        }

        protected static string AddSeparator(string dir)
        {
            // For example "C:\App" becomes "C:\App\", while "C:\App\" stays as it is.
            if (!dir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                dir += Path.DirectorySeparatorChar;
            }
            return dir;
        }
    }
}
