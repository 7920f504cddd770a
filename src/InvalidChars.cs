using System.IO;

namespace SFAdministrationTool
{
    /// <summary>
    /// Makes a host or user name usable as part of a file name.
    /// </summary>
    public class InvalidChars
    {
        public static string ValidFileName(string name)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '_');
            }
            // Windows forbids these as well, wherever the file is written.
            foreach (char c in "\\/:*?\"<>|")
            {
                name = name.Replace(c, '_');
            }
            return name;
        }
    }
}
