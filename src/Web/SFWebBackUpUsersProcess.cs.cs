/*
 * Downloads one user's data file from a device to a local folder. Process_Core connects and checks
 * the host and its version without logging in, and skips the target user if that user is inactive.
 * It then posts fn=user.dat and the user's Guid to /download and saves the reply under a name
 * built from host, time and user name. A non-empty reply is analysed for login and web errors.
 */
using System;
using System.Collections.Generic;
using SFAdministrationTool.Data;
using SFAdministrationTool.UI;
using SFAdministrationTool.Process;
using System.Windows.Forms;

namespace SFAdministrationTool.Web
{
	class SFWebBackUpUsersProcess : SFWebAdminBatchProcess
	{
		protected override string GetProcessPath()
		{
			return "/download";
		}

		protected virtual void MakePostParams(List<PostParam> pagepathpostparams, List<PostParam> itemidpostparams, SFUser user)
		{
			pagepathpostparams.Add(new PostParam("fn", "user.dat"));
			itemidpostparams.Add(new PostParam("chkuser", user.Guid));
		}
		protected override void Process_Core(ScanFront scanfront, ProcessInstruction instruction)
		{
			//デバイスとの接続
			InitClient(scanfront);
			TraceLog.GetTrace().Trace("InitClient(scanfront)");
			TryToPingConnect();
			TraceLog.GetTrace().Trace("TryToPingConnect();");
			CheckHostIsScanFront();
			TraceLog.GetTrace().Trace("CheckHostIsScanFront();");
			CheckScanFrontVersion();       // スキャンフロントのバージョンチェック
			//ログインはしない

			//ユーザーのアクティブでないものは省く
			SFUser user = scanfront.User[scanfront.TargetUserIndex];
			if (!user.Active)
				return;

			//パラメータの生成
			List<PostParam> pagepathpostparams = new List<PostParam>();
			List<PostParam> itemidpostparams = new List<PostParam>();
			MakePostParams(pagepathpostparams, itemidpostparams, user);

			//ファイルパスの生成
			string fullpath = instruction.ProcessPath;
			if (!fullpath.EndsWith("\\")) fullpath += "\\";
			fullpath += "userdat_";
			fullpath += InvalidChars.ValidFileName(scanfront.HostName);
			fullpath += "_";
			fullpath += DateTime.Now.ToString("yyyyMMddHHmmss");
			fullpath += "_";
			fullpath += InvalidChars.ValidFileName(user.Name);
			fullpath += ".dat";

			//Clientによる転送
			string recstr = Client.DOWNLOAD(GetProcessPath(), fullpath, pagepathpostparams, itemidpostparams);
			WebMenuPage wmp;
			// An empty reply skips all checks, so no error is raised for it here.
			if (recstr != string.Empty)
			{
				wmp = _Analizer.Analize(recstr);
				LoginSucceeded(wmp, recstr);
				CheckWebError(wmp, recstr);
			}
		}
	}
}
