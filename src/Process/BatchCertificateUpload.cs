namespace SFAdministrationTool.Process
{
    public class BatchCertificateUpload : ProcessInstruction
    {
        public const string NAME = "Import certificate";
        public const string EXT = "";

        /// <summary>
        /// No filter is set, so a certificate file of any extension can be chosen.
        /// </summary>
        public BatchCertificateUpload(string path)
            : base(path)
        {
            _Name = NAME;
            _ProcessExt = EXT;
            _IOFilter = string.Empty;
        }
    }
}
