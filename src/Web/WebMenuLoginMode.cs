/*
 * Lists whether the web menu is entered as a user or as the administrator.
 */
namespace SFAdministrationTool.Web
{
    public enum WebMenuLoginMode
    {
        Login_As_User, Login_As_Admin
    }

}
