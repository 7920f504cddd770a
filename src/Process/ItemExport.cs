/*
 * Export instruction for a given path, using the .dat extension and the file dialog filter "Dat
 * files (*.dat)|*.dat".
 */
using System.Windows.Forms;
using SFAdministrationTool.UI;

namespace SFAdministrationTool.Process
{
    public class ItemExport
        : ProcessInstruction
    {
        public const string NAME = "Export Data";
        public const string EXT = ".dat";

        public ItemExport(string path)
            : base(path)
        {
            _Name = NAME;
            _ProcessExt = EXT;
            _IOFilter = string.Format("Dat files (*{0})|*{0}", EXT);
        }
    }
}
