/*
 * Lists the tool's run modes; DomainAdmin switches the password error text to the login wording.
 */
namespace SFAdministrationTool
{
    public enum AdminToolMode
    {
        Normal,
        DomainAdmin,
        Certificate
    }
}
