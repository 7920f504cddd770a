/*
 * Lists whether login is checked by the device itself or by a server.
 */
namespace SFAdministrationTool.Web
{
    public enum WebMenuAuthMode
    {
        Device_Auth,Server_Auth
    }
}
