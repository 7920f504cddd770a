/*
 * Process instruction that only names the get-users-information step; it passes an empty path and
 * sets an empty extension.
 */
using System.Windows.Forms;
using SFAdministrationTool.UI;

namespace SFAdministrationTool.Process
{
    public class GetUserInformationsInstruction
        : ProcessInstruction
    {
        public const string NAME = "Get users information";
        public const string EXT = "";

        public GetUserInformationsInstruction()
            : base(string.Empty)
        {
            _Name = NAME;
            _ProcessExt = EXT;
        }
    }
}
