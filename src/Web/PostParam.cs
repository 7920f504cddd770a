namespace SFAdministrationTool.Web
{
    /// <summary>
    /// One form field of a request to the web menu.
    /// </summary>
    public class PostParam
    {
        protected string _Name;
        protected string _Value;

        public PostParam(string name, string value)
        {
            _Name = name;
            _Value = value;
        }

        public string Name
        {
            get { return _Name; }
        }

        public string Value
        {
            get { return _Value; }
        }
    }
}
