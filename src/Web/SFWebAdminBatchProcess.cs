using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using SFAdministrationTool.Data;
using SFAdministrationTool.Process;

namespace SFAdministrationTool.Web
{
    /// <summary>
    /// Base of the jobs that go through a device's web menu: the client, the page analyser and the
    /// checks. Each check that fails throws AdminToolException with its status and error number.
    /// </summary>
    public class SFWebAdminBatchProcess : SFWebProcess
    {
        /// <summary>
        /// The lowest App version the tool supports.
        /// </summary>
        public static readonly Version LOWEST_APP_VERSION = new Version(2, 0);

        protected ScanFront _ScanFront;
        protected WebMenuClient _Client;
        protected WebMenuAnalizer _Analizer = new WebMenuAnalizer();

        public WebMenuClient Client
        {
            get { return _Client; }
        }

        public WebMenuAnalizer Analizer
        {
            get { return _Analizer; }
        }

        protected virtual string GetProcessPath()
        {
            return String.Empty;
        }

        /// <summary>
        /// Logs in as administrator: on the device in normal mode, through the server with the
        /// Domain\User name in domain administrator mode.
        /// </summary>
        protected void InitClient(ScanFront scanfront)
        {
            _ScanFront = scanfront;
            WebMenuAuthMode authmode = WebMenuAuthMode.Device_Auth;
            if (AdminToolModeInstance.GetInstance().ToolMode == AdminToolMode.DomainAdmin)
            {
                authmode = WebMenuAuthMode.Server_Auth;
            }
            _Client = new WebMenuClient(scanfront.HostName, WebMenuAccessMode.HTTP, WebMenuLoginMode.Login_As_Admin, authmode,
                scanfront.Administrator.Name, scanfront.Administrator.Password);
        }

        protected void TryToPingConnect()
        {
            if (!TorvidexPing.TryConnect(_ScanFront.HostName))
            {
                throw WebMenuClient.Error(CurrentStatus.NotFound, AdminToolException.ERROR_NOT_FOUND);
            }
        }

        protected void CheckHostIsScanFront()
        {
            string html;
            try
            {
                html = Client.GET("/");
            }
            catch (AdminToolException e)
            {
                if (e.ErrorNo == AdminToolException.ERROR_TIMEOUT)
                {
                    throw;
                }
                throw WebMenuClient.Error(CurrentStatus.InvalidHost, AdminToolException.ERROR_HOSTNAME_INVALID);
            }
            if (_Analizer.Analize(html) != WebMenuPage.login)
            {
                throw WebMenuClient.Error(CurrentStatus.InvalidHost, AdminToolException.ERROR_HOSTNAME_INVALID);
            }
        }

        protected void CheckScanFrontLogin()
        {
            string html = Client.POST("/login", new List<PostParam>());
            WebMenuPage page = _Analizer.Analize(html);
            LoginSucceeded(page, html);
            CheckWebError(page, html);
        }

        /// <summary>
        /// Reads the device's versions into ScanFront.Versions and refuses an App version below
        /// LOWEST_APP_VERSION.
        /// </summary>
        protected void CheckScanFrontVersion()
        {
            string html = Client.POST("/versions", new List<PostParam>());
            WebMenuPage page = _Analizer.Analize(html);
            LoginSucceeded(page, html);
            CheckWebError(page, html);

            List<SFVersion> versions = new List<SFVersion>();
            foreach (Match m in Regex.Matches(html, "<tr><td>(.*?)</td><td>(.*?)</td></tr>"))
            {
                versions.Add(new SFVersion(System.Net.WebUtility.HtmlDecode(m.Groups[1].Value), System.Net.WebUtility.HtmlDecode(m.Groups[2].Value)));
            }
            _ScanFront.Versions = versions;

            SFVersion app = versions.Find(v => v.Name == "App");
            Version version;
            if (app == null || !Version.TryParse(app.Version, out version) || version < LOWEST_APP_VERSION)
            {
                throw WebMenuClient.Error(CurrentStatus.VersionError, AdminToolException.ERROR_VERSION_OLD);
            }
        }

        protected void LoginSucceeded(WebMenuPage page, string html)
        {
            if (page == WebMenuPage.login)
            {
                throw WebMenuClient.Error(CurrentStatus.PasswordIncorrect, AdminToolException.ERROR_PASSWORD_INVALID);
            }
        }

        /// <summary>
        /// The device's error page carries its own message, which becomes LastErrorString.
        /// </summary>
        protected void CheckWebError(WebMenuPage page, string html)
        {
            if (page == WebMenuPage.ERRORPAGE)
            {
                throw new AdminToolException(_Analizer.ErrorMessage(html), CurrentStatus.ErrorFromScanFront, AdminToolException.ERROR_FROM_SCANFRONT);
            }
            if (page == WebMenuPage.unknown)
            {
                throw WebMenuClient.Error(CurrentStatus.ErrorWhileProcessing, AdminToolException.ERROR_UNKNOWN_WEB);
            }
        }

        /// <summary>
        /// A device without certificate support answers with the upload page.
        /// </summary>
        protected void CheckSupportCertificate(string html, WebMenuPage page)
        {
            if (page == WebMenuPage.upload)
            {
                throw WebMenuClient.Error(CurrentStatus.NotSupported, AdminToolException.ERROR_VERSION_OLD);
            }
        }

        /// <summary>
        /// "prefix_host_yyyyMMddHHmmss.dat" in the folder of the instruction.
        /// </summary>
        protected string MakeFilePath(ProcessInstruction instruction, string prefix)
        {
            string fullpath = instruction.ProcessPath;
            if (!fullpath.EndsWith("\\")) fullpath += "\\";
            return fullpath + prefix + "_" + InvalidChars.ValidFileName(_ScanFront.HostName) + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".dat";
        }
    }
}
