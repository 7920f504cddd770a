/*
 * Lists the two protocols for reaching the web menu: plain HTTP or HTTPS.
 */
namespace SFAdministrationTool.Web
{
    public enum WebMenuAccessMode
    {
        HTTP, HTTPS
    }

}
