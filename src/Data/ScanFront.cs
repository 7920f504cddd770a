/*
 * Holds what the tool knows about one remote device: host name, administrator, user list, status,
 * last error, last access time and firmware versions. AddUserFromFile reads a user XML file and
 * passes each top-level node and each of its direct children to GetItemFromNode. Only elements
 * named "user" become SFUser objects, which are appended to the _Users list that User exposes.
 * DeviceName and IpAddress ping the host and query DNS on every read, so each read can block on
 * the network. FindUser and the counting properties all walk that same list.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using SFAdministrationTool.Web;
using System.Net;

namespace SFAdministrationTool.Data
{
    public class ScanFront
    {
        //各IDに対して基本管理者ID群相当
        protected SFAdmin _Administrator = new SFAdmin(String.Empty);

        //スキャンフロントID
        protected string _HostName = string.Empty;

        //各IDに対するユーザー情報
        protected List<SFUser> _Users = new List<SFUser>();

        //　スキャンフロント通番
        protected Guid _ID = new Guid();

        //　状態
        protected CurrentStatus _Status = CurrentStatus.DisConnect;

        //　最終エラー内容（厳密にはクラスを参照にした方が良い。）
        protected SFError _LastError = new SFError();

        //　最終アクセス時間
        protected DateTime _LastAccessTime = new DateTime();

        //  対象User
        protected int _TargetUserIndex = -1;

        //　ファームウェアバージョン情報
        protected List<SFVersion> _Versions = new List<SFVersion>();

        //解析不能の際の文字列
        public String ACCESS_YET_STRING = TorvidexLoc.GetLoc().Loc("Not access yet");

        protected const string XMLROOT = "userdata";                //XMLのルート
        /// <summary>
        /// GetItemFromNode accepts only elements with exactly this name, and the comparison is
        /// case-sensitive. Attribute names below are matched the same way by the switch.
        /// </summary>
        protected const string XMLNODENAME = "user";                //XMLのノードの名前
        protected const string XMLNODEATTR_NAME = "name";           //XMLのノードの属性（名前）
        protected const string XMLNODEATTR_ID = "id";               //XMLのノードの属性（ID）
        protected const string XMLNODEATTR_PASSWORD = "password";   //XMLのノードの属性（パスワード）
        protected const string XMLNODEAUTH_SERVER = "authserver";   //XMLのノードの属性（認証サーバー）;
        protected const string XMLNODEATTR_ADDRESSCNT = "addrcnt";  //XMLのノードの属性（アドレス数のカウント数）;
        protected const string XMLNODEATTR_JOBCNT = "jobcnt";       //XMLのノードの属性（ジョブ数のカウント数）;

        /// <summary>
        /// Builds one SFUser from the attributes of a "user" element and appends it to User,
        /// without checking for an entry with the same id. Any other node is ignored. Missing
        /// attributes leave name, password, id and auth server empty and both counts at 0, and
        /// unknown attributes are skipped.
        /// </summary>
        protected void GetItemFromNode(XmlNode node)
        {
            if (node.Name != XMLNODENAME) 
                return;
            string name = string.Empty;
            string password = string.Empty;
            string authserver = string.Empty;
            string id = string.Empty;
            int addrcnt = 0;
            int jobcnt = 0;
            XmlAttributeCollection attrs = node.Attributes;
            foreach (XmlNode attr in attrs)
            {
                switch (attr.Name)
                {
                    case XMLNODEATTR_NAME:
                        name = attr.Value;
                        break;
                    case XMLNODEATTR_ID:
                        id = attr.Value;
                        break;
                    case XMLNODEATTR_PASSWORD:
                        password = attr.Value;
                        break;
                    case XMLNODEATTR_ADDRESSCNT:
						// A count that is not an integer, e.g. "abc" or an empty value, becomes 0
						// instead of throwing.
						if (!int.TryParse(attr.Value, out addrcnt))
						{
							addrcnt = 0;
						}
                        break;
                    case XMLNODEATTR_JOBCNT:
						if (!int.TryParse(attr.Value, out jobcnt))
						{
							jobcnt = 0;
						}
                        break;
                    case XMLNODEAUTH_SERVER:
                        authserver = attr.Value;
                        break;
                }
            }
			SFUser user = new SFUser(name, password, id);
			user.JobCount = jobcnt;
			user.AddressCount = addrcnt;
            user.AuthServer = authserver;
			this.User.Add(user);
        }           

        //ファイルからユーザー情報を追加
        public void AddUserFromFile(string filepath)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external DTDs or entities the file refers to are not fetched
            // during Load.
            xmlDoc.XmlResolver = null;
            // Load throws on a missing file or malformed XML. The exception reaches the caller
            // before any user is added.
            xmlDoc.Load(filepath);

            XmlNodeList nodelist = xmlDoc.ChildNodes; 
            foreach (XmlNode xml in nodelist)
            {
                
                GetItemFromNode(xml);               
                XmlNodeList nodelist2 = xml.ChildNodes;
                foreach (XmlNode xml2 in nodelist2)                
                {
                    GetItemFromNode(xml2);
                }
            }
        }

        //　GUIDを指定して該当するユーザーを検索
        public SFUser FindUser(string guid)
        {
            SFUser su = null;
            foreach (SFUser ut in this.User)
            {
                if (ut.Guid == guid)
                {
                    su = ut;
                }
            }
            return su;
        }
       
        /// <summary>
        /// Each instance gets a fresh random ID, so two objects for the same host name still have
        /// distinct IDs.
        /// </summary>
        public ScanFront(string hostname)
        {
            HostName = hostname;
            _ID = Guid.NewGuid();
        }

        public string ID
        {
            get { return _ID.ToString(); }
        }

        public SFAdmin Administrator
        {
            get { return _Administrator; }
        }

        public List<SFUser> User
        {
            get { return _Users; }
        }

        public string HostName
        {
            get { return _HostName; }
			set { _HostName = value; }
        }

        /// <summary>
        /// Compares the string forms of LastAccessTime and the default DateTime. While the access
        /// time was never set, the localized not-accessed text is shown instead of the default
        /// date.
        /// </summary>
        public String LastAccessTimeString
        {
            get {
                DateTime dt = LastAccessTime;
                if ((dt.ToString()) == (_DefaultTime.ToString()))
                {
                    return (ACCESS_YET_STRING);
                }
                return (LastAccessTime.ToString());
            }
        }

        public CurrentStatus Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        /// <summary>
        /// LastError and LastErrorString read and write the same SFError object, so the number and
        /// the message are kept together.
        /// </summary>
        public int LastError
        {
            get { return _LastError.ErrorNo; }
            set { _LastError.ErrorNo = value; }
        }

        public string LastErrorString
        {
            get { return _LastError.Message; }
            set { _LastError.Message = value; }
        }

        public DateTime LastAccessTime
        {
            get { return _LastAccessTime; }
            set { _LastAccessTime = value; }
        }
                
        public bool Active
        {
            get { return _Active; }
            set { _Active = value; }
        }

        public int TargetUserIndex
        {
            get { return _TargetUserIndex; }
            set { _TargetUserIndex = value; }
        }

        public bool OverWrite
        {
            get { return _OverWrite; }
            set { _OverWrite = value; }
        }

        /// <summary>
        /// Resolves a display name on each read. An unreachable host gives the localized "Unknown",
        /// and a host name that is not an IP address is returned as is. An IP address goes to
        /// reverse DNS, and an empty string means the lookup failed or gave back only the address
        /// itself.
        /// </summary>
        public String DeviceName
        {
            get
            {
                //デバイス名を抽出
                string strDeviceName = string.Empty;
                if (!TorvidexPing.TryConnect(HostName))
                {
                    strDeviceName = TorvidexLoc.GetLoc().Loc("Unknown");
                }
                else
                {
                    // ホスト名がIPアドレスの場合はDNS名を探す
                    IPAddress ipa;
                    if (!IPAddress.TryParse(HostName, out ipa))
                    {
                        strDeviceName = HostName;
                    }
                    else
                    {
                        try
                        {
                            IPHostEntry ph = Dns.GetHostEntry(ipa);
                            // When GetHostEntry returns the address text as the name, the older
                            // GetHostByAddress lookup is tried once before giving up.
                            if (ph.HostName == HostName)
                            {
                                ph = Dns.GetHostByAddress(ipa);
                            }

                            if (ph.HostName == HostName)
                            {
                                return string.Empty;
                            }

                            strDeviceName = ph.HostName;
                        }
                        catch (Exception e)
                        {
                            // DNS errors are logged and turned into an empty name rather than
                            // thrown to the caller.
                            TraceLog.GetTrace().TraceException(e);
                            strDeviceName = string.Empty;
                        }
                    }
                }

                return (strDeviceName);
            }
        }

        /// <summary>
        /// Works like DeviceName in reverse: an IP address is returned unchanged and a name is
        /// resolved forward. A result is accepted only when a lookup yields exactly one address. A
        /// name with two entries, say one IPv4 and one IPv6, falls through to GetHostByName and
        /// then to an empty string.
        /// </summary>
        public String IpAddress
        {
            get
            {
                string strDeviceName = string.Empty;
                if (!TorvidexPing.TryConnect(HostName))
                {
                    strDeviceName = TorvidexLoc.GetLoc().Loc("Unknown");
                }
                else
                {
                    // ホスト名がIPアドレスの場合
                    IPAddress ipa;
                    if (IPAddress.TryParse(HostName, out ipa))
                    {
                        strDeviceName = HostName;
                    }
                    else
                    {
                        try
                        {
                            // IPv6で動作確認できていないので
                            // とりあえずIPv4と分離する
                            IPHostEntry ph = Dns.GetHostEntry(HostName);
                            if (ph.AddressList.Length == 1 &&
                                IPAddress.TryParse(ph.AddressList[0].ToString(), out ipa))
                            {
                                return (ipa.ToString());
                            }
                            ph = Dns.GetHostByName(HostName);
                            if (ph.AddressList.Length == 1 &&
                                IPAddress.TryParse(ph.AddressList[0].ToString(), out ipa))
                            {
                                return (ipa.ToString());
                            }
                            strDeviceName = string.Empty;
                        }
                        catch (Exception e)
                        {
                            TraceLog.GetTrace().TraceException(e);
                            strDeviceName = string.Empty;
                        }
                    }
                }
                return (strDeviceName);
            }
        }

        public int ActiveUserCount
        {
            get
            {
                int count = 0;
                foreach (SFUser user in this.User)
                {
                    if (user.Active)
                    {
                        count++;
                    }
                }
                return (count);
            }
        }

		/// <summary>
		/// Counts users that are both active and have LastError 0. For example, three active users
		/// with errors 0, 5 and 0 give 2 here, while ActiveUserCount gives 3.
		/// </summary>
		public int ActiveUser_and_NoErrorCount
		{
			get
			{
				int count = 0;
				foreach (SFUser user in this.User)
				{
					if (user.Active
						&& user.LastError == 0) // エラーコードが0(OK)以外の場合は数えず
					{
						count++;
					}
				}
				return (count);
			}
		}

		protected bool _Active;
		protected bool _OverWrite;

		public List<SFVersion> Versions
		{
			get
			{
				return _Versions;
			}
			// Stores the caller's list reference itself, so later changes to that list show
			// through Versions.
			set
			{
				_Versions = value;
			}
		}
		
		/// <summary>
		/// The default DateTime that LastAccessTimeString treats as never accessed.
		/// </summary>
		protected DateTime _DefaultTime = new DateTime();
    }
}
