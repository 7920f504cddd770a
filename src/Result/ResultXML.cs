/*
 * Saves a user list as an indented UTF-8 XML file, with one user element per SFUser under a
 * userdata root and each field written as an attribute.
 */
using System.Collections.Generic;
using System.Text;
using System.Xml;
using SFAdministrationTool.Data;
using SFAdministrationTool.Web;

namespace SFAdministrationTool.Result
{
    public class ResultXML
    {
        /// <summary>
        /// Writes the users in the "userdata" / "user" format that ScanFront.AddUserFromFile
        /// reads.
        /// </summary>
        public static void Save(List<SFUser> userlist, string filepath)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = Encoding.UTF8;
            settings.Indent = true;
            // XmlWriter.Create with a path creates or overwrites the file. The using block flushes
            // and closes it even if a write throws.
            using (XmlWriter writer = XmlWriter.Create(filepath, settings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("userdata");
                // An empty list still produces a document, containing only an empty userdata
                // element.
                foreach (SFUser user in userlist)
                {
                    writer.WriteStartElement("user");
                    writer.WriteAttributeString("name", user.Name);
                    writer.WriteAttributeString("id", user.Guid);
                    writer.WriteAttributeString("password", user.Password);
                    writer.WriteAttributeString("authserver", user.AuthServer);
                    // Counts are written as decimal text, so an unread count appears as "65535".
                    writer.WriteAttributeString("addrcnt", user.AddressCount.ToString());
                    writer.WriteAttributeString("jobcnt", user.JobCount.ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }
    }
}
