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
            // The characters Windows forbids as well, wherever the file is written.
            foreach (char c in new string(Path.GetInvalidFileNameChars()) + "\\/:*?\"<>|")
            {
                name = name.Replace(c, '_');
            }
            return name;
        }
    }
}
