/*
 * Describes the data import job for .xml files; the filter works out to "XML files (*.xml)|*.xml".
 */
namespace SFAdministrationTool.Process
{
    public class ItemImport
        : ProcessInstruction
    {
        public const string NAME = "Import Data";
        public const string EXT = ".xml";

        public ItemImport(string path)
            : base(path)
        {
            _Name = NAME;
            _ProcessExt = EXT;
            _IOFilter = string.Format("XML files (*{0})|*{0}", EXT);
        }
    }
}
