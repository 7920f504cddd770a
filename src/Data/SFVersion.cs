namespace SFAdministrationTool.Data
{
    /// <summary>
    /// One version entry of a device, such as "App" or "OS".
    /// </summary>
    public class SFVersion
    {
        protected string _Name;
        protected string _Version;

        public SFVersion(string name, string version)
        {
            _Name = name;
            _Version = version;
        }

        public string Name
        {
            get { return _Name; }
        }

        public string Version
        {
            get { return _Version; }
        }
    }
}
