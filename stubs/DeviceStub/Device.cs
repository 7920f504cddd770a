// A stand-in for the device's web menu, for running and testing the tool here; it is not the
// device. It keeps one device's state in memory and answers the requests of
// ../../../shared/device-protocol.md (copied in stubs/README.md).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;

namespace DeviceStub
{
    public class StubUser
    {
        public string Id, Name, Password, AuthServer;
        public int AddrCnt, JobCnt;
    }

    public class Device
    {
        public const string DOMAIN_USER = "SFDOMAIN\\admin";
        public const string DOMAIN_PASSWORD = "domainpass";

        public readonly object Lock = new object();
        public string Address;
        public string AdminPassword;
        public bool Old;
        public List<KeyValuePair<string, string>> Versions = new List<KeyValuePair<string, string>>();
        public string Settings;
        public string Certificate;
        public List<StubUser> Users = new List<StubUser>();
        private TcpListener _Listener;

        /// <summary>
        /// A new device with three users; an old one has an App version below the tool's lowest
        /// and no certificate support.
        /// </summary>
        public Device(string address, string password, bool old)
        {
            Address = address;
            AdminPassword = password;
            Old = old;
            Versions.Add(new KeyValuePair<string, string>("App", old ? "1.0.0" : "2.1.0"));
            Versions.Add(new KeyValuePair<string, string>("OS", "1.3.0"));
            Settings = "[allsettings]\nname=device-" + address + "\nlanguage=en\n";
            string[] names = { "alice", "bob", "carol" };
            for (int i = 0; i < names.Length; i++)
            {
                Users.Add(new StubUser { Id = "u" + (i + 1), Name = names[i], Password = names[i] + "pw", AuthServer = "Device", AddrCnt = i + 1, JobCnt = i * 2 });
            }
            _Listener = new TcpListener(IPAddress.Parse(address), 80);
        }

        public void Start()
        {
            _Listener.Start();
            Thread thread = new Thread(() =>
            {
                while (true)
                {
                    TcpClient client;
                    try { client = _Listener.AcceptTcpClient(); }
                    catch (Exception) { return; }
                    ThreadPool.QueueUserWorkItem(_ => Serve(client));
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            _Listener.Stop();
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    Request request = Request.Read(client.GetStream());
                    string type;
                    byte[] body;
                    lock (Lock)
                    {
                        body = Answer(request, out type);
                    }
                    byte[] head = Encoding.ASCII.GetBytes(string.Format("HTTP/1.1 200 OK\r\nContent-Type: {0}\r\nContent-Length: {1}\r\nConnection: close\r\n\r\n", type, body.Length));
                    client.GetStream().Write(head, 0, head.Length);
                    client.GetStream().Write(body, 0, body.Length);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e.Message);
                }
            }
        }

        public static string Page(string title, string content)
        {
            return "<html><head><title>" + title + "</title></head><body>" + content + "</body></html>";
        }

        private static byte[] Html(string title, string content, out string type)
        {
            type = "text/html; charset=utf-8";
            return Encoding.UTF8.GetBytes(Page(title, content));
        }

        private static byte[] Error(string message, out string type)
        {
            return Html("ERRORPAGE", "<p class=\"error\">" + WebUtility.HtmlEncode(message) + "</p>", out type);
        }

        private static string MD5(string text)
        {
            using (MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                return string.Concat(md5.ComputeHash(Encoding.ASCII.GetBytes(text)).Select(b => b.ToString("x2")));
            }
        }

        private bool LoggedIn(Request request)
        {
            if (request.Field("loginmode") != "Login_As_Admin")
            {
                return false;
            }
            if (request.Field("authmode") == "Server_Auth")
            {
                return request.Field("user") == DOMAIN_USER && request.Field("pass") == MD5(DOMAIN_PASSWORD);
            }
            return request.Field("authmode") == "Device_Auth" && request.Field("pass") == MD5(AdminPassword);
        }

        private byte[] Answer(Request request, out string type)
        {
            if (request.Method == "GET" && request.Path == "/")
            {
                return Html("login", "", out type);
            }
            if (request.Method != "POST")
            {
                return Html("unknown", "", out type);
            }
            if (!LoggedIn(request))
            {
                return Html("login", "", out type);
            }
            switch (request.Path)
            {
                case "/login":
                    return Html("entrance", "", out type);
                case "/versions":
                    return Html("VERSIONS", "<table>" + string.Concat(Versions.Select(v => "<tr><td>" + WebUtility.HtmlEncode(v.Key) + "</td><td>" + WebUtility.HtmlEncode(v.Value) + "</td></tr>")) + "</table>", out type);
                case "/download":
                    return Download(request, out type);
                case "/upload":
                    return Upload(request, out type);
                case "/uploadmodule":
                    return UploadModule(request, out type);
                case "/usermgmt":
                    if (request.Field("delete") == "1")
                    {
                        List<string> ids = request.Fields("chkuser");
                        Users.RemoveAll(u => ids.Contains(u.Id));
                    }
                    return Html("usermgmt", "", out type);
            }
            return Html("unknown", "", out type);
        }

        private byte[] Download(Request request, out string type)
        {
            string data;
            if (request.Field("fn") == "user.dat")
            {
                List<string> ids = request.Fields("chkuser");
                data = UsersToXml(Users.Where(u => ids.Count == 0 || ids.Contains(u.Id)));
            }
            else if (request.Field("fn") == "allsettings.dat")
            {
                data = Settings;
            }
            else
            {
                return Error("No such file.", out type);
            }
            type = "application/octet-stream";
            return Encoding.UTF8.GetBytes(data);
        }

        public static string UsersToXml(IEnumerable<StubUser> users)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("userdata");
            doc.AppendChild(root);
            foreach (StubUser u in users)
            {
                XmlElement e = doc.CreateElement("user");
                e.SetAttribute("name", u.Name);
                e.SetAttribute("id", u.Id);
                e.SetAttribute("password", u.Password);
                e.SetAttribute("authserver", u.AuthServer);
                e.SetAttribute("addrcnt", u.AddrCnt.ToString());
                e.SetAttribute("jobcnt", u.JobCnt.ToString());
                root.AppendChild(e);
            }
            return doc.OuterXml;
        }

        private byte[] Upload(Request request, out string type)
        {
            string file = request.FileText;
            switch (request.Field("UploadFile"))
            {
                case "allsettings":
                    if (file == null || !file.StartsWith("[allsettings]"))
                    {
                        return Error("The settings file cannot be read.", out type);
                    }
                    Settings = file;
                    return Html("UPLOADED", "", out type);
                case "user":
                    List<StubUser> users = new List<StubUser>();
                    try
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.XmlResolver = null;
                        doc.LoadXml(file ?? string.Empty);
                        foreach (XmlElement e in doc.DocumentElement.GetElementsByTagName("user"))
                        {
                            int addrcnt, jobcnt;
                            int.TryParse(e.GetAttribute("addrcnt"), out addrcnt);
                            int.TryParse(e.GetAttribute("jobcnt"), out jobcnt);
                            users.Add(new StubUser { Id = e.GetAttribute("id"), Name = e.GetAttribute("name"), Password = e.GetAttribute("password"), AuthServer = e.GetAttribute("authserver"), AddrCnt = addrcnt, JobCnt = jobcnt });
                        }
                    }
                    catch (XmlException)
                    {
                        return Error("The user data file cannot be read.", out type);
                    }
                    foreach (StubUser user in users)
                    {
                        int index = Users.FindIndex(u => u.Id == user.Id);
                        if (index < 0)
                        {
                            Users.Add(user);
                        }
                        else if (request.Field("overwrite") == "1")
                        {
                            Users[index] = user;
                        }
                    }
                    return Html("UPLOADED", "", out type);
                case "certificates":
                    if (Old)
                    {
                        return Html("upload", "", out type);
                    }
                    if (file == null || !file.Contains("-----BEGIN CERTIFICATE-----"))
                    {
                        return Error("The certificate cannot be read.", out type);
                    }
                    Certificate = file;
                    return Html("UPLOADED", "", out type);
            }
            return Error("Unknown upload.", out type);
        }

        /// <summary>
        /// A module file holds "name=version" lines that become the device's versions.
        /// </summary>
        private byte[] UploadModule(Request request, out string type)
        {
            string[] lines = (request.FileText ?? string.Empty).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            if (request.Field("UploadFile") != "upgrade" || lines.Length == 0 || lines.Any(l => l.IndexOf('=') <= 0))
            {
                return Error("The module file cannot be read.", out type);
            }
            foreach (string line in lines)
            {
                string name = line.Substring(0, line.IndexOf('='));
                Versions.RemoveAll(v => v.Key == name);
                Versions.Add(new KeyValuePair<string, string>(name, line.Substring(name.Length + 1)));
            }
            return Html("UPLOADED", "", out type);
        }
    }
}
