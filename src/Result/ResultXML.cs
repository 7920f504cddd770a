using System.Collections.Generic;
using SFAdministrationTool.Data;
using SFAdministrationTool.Web;

namespace SFAdministrationTool.Result
{
    public class ResultXML
    {
        public static void Save(List<SFUser> userlist, string filepath)
        {
        }
    }
}
