/*
 * Keeps the device list in memory and moves it to and from an XML file with one scanfront element
 * per device and four attributes. The counters filter the same list on the Active flag and on
 * LastError being zero. Reading appends to the list as it stands, without clearing it or checking
 * for duplicate host names; FromMaxCheckXML stops at MaxCount while FromXML reads every element.
 * The edit methods open modal dialogs that get this manager and work on its list directly.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using SFAdministrationTool.UI;

namespace SFAdministrationTool.Data
{
    /// <summary>
    /// The list of devices. Its XML file (the list saved on close, File > Export and File >
    /// Import) holds per device the host name, the administrator's name and password and the
    /// check state.
    /// </summary>
    public class SFDataManager
    {
        /// <summary>
        /// List order is the index order that GetScanFront and DeleteScanFront use.
        /// </summary>
        protected List<ScanFront> _ScanFronts = new List<ScanFront>();

        protected const string XMLROOT = "scanfronts";             //XMLのルート
        protected const string XMLNODENAME = "scanfront";          //XMLのノードの名前
        protected const string XMLNODEATTR_HOSTNAME = "hostname";  //XMLのノードの属性（ホスト名）
        protected const string XMLNODEATTR_USER = "user";          //XMLのノードの属性（管理者名）
        protected const string XMLNODEATTR_PASSWORD = "password";  //XMLのノードの属性（パスワード）
        protected const string XMLNODEATTR_ACTIVE = "active";      //XMLのノードの属性（チェック状態）

        /// <summary>
        /// AddScanFront does not check this cap itself; AddDataForm and FromMaxCheckXML do.
        /// </summary>
        public int MaxCount
        {
            get { return 100; }
        }

        public int ScanFrontCount
        {
            get { return _ScanFronts.Count; }
        }

        public int ActiveScanFrontCount
        {
            get { return _ScanFronts.FindAll(sf => sf.Active).Count; }
        }

        public int NoErrorCount
        {
            // Counts devices with no error whether they are checked or not.
            get { return _ScanFronts.FindAll(sf => sf.LastError == 0).Count; }
        }

        public int Active_and_NoErrorCount
        {
            get { return _ScanFronts.FindAll(sf => sf.Active && sf.LastError == 0).Count; }
        }

        public ScanFront GetScanFront(int index)
        {
            return _ScanFronts[index];
        }

        /// <summary>
        /// Throws KeyNotFoundException for an id that no device has.
        /// </summary>
        public ScanFront Find(string id)
        {
            // If several devices share an id, the first in list order is returned.
            ScanFront sf = _ScanFronts.Find(item => item.ID == id);
            if (sf == null)
            {
                throw new KeyNotFoundException(id);
            }
            return sf;
        }

        public void AddScanFront(ScanFront sf)
        {
            _ScanFronts.Add(sf);
        }

        public void DeleteScanFront(int index)
        {
            _ScanFronts.RemoveAt(index);
        }

        public void DeleteActiveScanFront()
        {
            // Removes all checked devices in one pass; the indexes of those left shift down.
            _ScanFronts.RemoveAll(sf => sf.Active);
        }

        public void ToXML(string filepath)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = Encoding.UTF8;
            settings.Indent = true;
            // An existing file at filepath is overwritten; the writer is flushed and closed when
            // the using block ends.
            using (XmlWriter writer = XmlWriter.Create(filepath, settings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement(XMLROOT);
                foreach (ScanFront sf in _ScanFronts)
                {
                    writer.WriteStartElement(XMLNODENAME);
                    writer.WriteAttributeString(XMLNODEATTR_HOSTNAME, sf.HostName);
                    writer.WriteAttributeString(XMLNODEATTR_USER, sf.Administrator.Name);
                    writer.WriteAttributeString(XMLNODEATTR_PASSWORD, sf.Administrator.Password);
                    // bool.ToString gives "True" or "False", which ReadXML compares against
                    // true.ToString().
                    writer.WriteAttributeString(XMLNODEATTR_ACTIVE, sf.Active.ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }

        public void FromXML(string filepath)
        {
            // int.MaxValue means the count check in ReadXML never stops the loop.
            ReadXML(filepath, int.MaxValue);
        }

        /// <summary>
        /// Reads the devices of the file until the list holds MaxCount.
        /// </summary>
        public void FromMaxCheckXML(string filepath)
        {
            ReadXML(filepath, MaxCount);
        }

        protected void ReadXML(string filepath, int maxcount)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, Load fetches no external DTD or entity referenced by the file.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(filepath);

            foreach (XmlNode node in xmlDoc.DocumentElement.ChildNodes)
            {
                // Comments and elements of other names under the root are passed over.
                if (node.Name != XMLNODENAME)
                {
                    continue;
                }
                // The count includes devices already listed before the read: with 95 listed and a
                // cap of 100, only the first 5 scanfront elements of the file are added.
                if (ScanFrontCount >= maxcount)
                {
                    break;
                }
                XmlElement element = (XmlElement)node;
                // GetAttribute returns an empty string for a missing attribute, so a missing
                // hostname, user or password becomes empty.
                ScanFront sf = new ScanFront(element.GetAttribute(XMLNODEATTR_HOSTNAME));
                sf.Administrator.Name = element.GetAttribute(XMLNODEATTR_USER);
                sf.Administrator.Password = element.GetAttribute(XMLNODEATTR_PASSWORD);
                // The match is case-sensitive: "True" checks the device, while "true", "1" or a
                // missing attribute leave it unchecked.
                sf.Active = (element.GetAttribute(XMLNODEATTR_ACTIVE) == true.ToString());
                AddScanFront(sf);
            }
        }

        public void ChangeHostName(string id)
        {
            using (ChangeHostNameForm form = new ChangeHostNameForm(id, this))
            {
                form.ShowDialog();
            }
        }

        public void ChangeUserName(string id)
        {
            using (ChangeUserNameForm form = new ChangeUserNameForm(id, this))
            {
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Sets the administrator password of every checked device.
        /// </summary>
        public void SetPassword()
        {
            using (PasswordForm form = new PasswordForm(this, false))
            {
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Sets the Domain\User name and password of every listed device.
        /// </summary>
        public void SetCredentials()
        {
            using (PasswordForm form = new PasswordForm(this, true))
            {
                form.ShowDialog();
            }
        }
    }
}
