using System;
using System.Text.RegularExpressions;

namespace SFAdministrationTool.Web
{
    /// <summary>
    /// Tells which web menu page an answer is: the text of its title names a WebMenuPage member.
    /// </summary>
    public class WebMenuAnalizer
    {
        public WebMenuPage Analize(string html)
        {
            Match m = Regex.Match(html ?? string.Empty, "<title>\\s*(.*?)\\s*</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            WebMenuPage page;
            // A number parses as well, so the name itself must be a member.
            if (m.Success && Enum.IsDefined(typeof(WebMenuPage), m.Groups[1].Value)
                && Enum.TryParse(m.Groups[1].Value, out page))
            {
                return page;
            }
            return WebMenuPage.unknown;
        }

        /// <summary>
        /// The device's message on an ERRORPAGE.
        /// </summary>
        public string ErrorMessage(string html)
        {
            Match m = Regex.Match(html, "<p class=\"error\">(.*?)</p>", RegexOptions.Singleline);
            return System.Net.WebUtility.HtmlDecode(m.Groups[1].Value);
        }
    }
}
