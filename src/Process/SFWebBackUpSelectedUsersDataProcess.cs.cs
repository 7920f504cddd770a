/*
 * Instruction for exporting selected users' data to a path; it uses the .dat extension but sets an
 * empty file filter.
 */
using System.Windows.Forms;
using SFAdministrationTool.UI;
using SFAdministrationTool.Data;

namespace SFAdministrationTool.Process
{
	public class BatchBackUpSelectedUsersDataInstruction
		: ProcessInstruction
	{
		public const string NAME = "Export User Data";
		public const string EXT = ".dat";

		public BatchBackUpSelectedUsersDataInstruction(string path)
			: base(path)
		{
			_Name = NAME;
			_ProcessExt = EXT;
			_IOFilter = string.Empty;
		}
	}
}
