/*
 * Main window that keeps a list of ScanFront devices in one SFDataManager and shows it as a grid
 * whose rows map back to entries through a hidden ID cell. The constructor loads the saved list
 * from a mode-specific file and builds the localized controls. FormClosing writes the list back to
 * that same file. Most menu commands follow one path: build a ProcessInstruction, ask for a file
 * or folder, confirm, run ProcessForm, show ProcessResultForm, then call UpdateGridView.
 * UpdateGridView rebuilds every row from _DataManager and recomputes which controls are enabled.
 * Checkbox edits are committed at once and copied into each ScanFront's Active flag, and that flag
 * drives most of the enabling rules.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using SFAdministrationTool.Data;
using SFAdministrationTool.Process;
using SFAdministrationTool.Web;

namespace SFAdministrationTool.UI
{
    /// <summary>
    /// SFAdminTool メイン画面の実装クラス
    /// </summary>
    public class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Designer container released in Dispose, and only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Save-file name that LoadAppPathFile and MainForm_FormClosing both append to
        /// Dir.SaveDataFileDir. Domain-admin mode gets its own file, so each mode loads and saves a
        /// separate device list. The name is joined by plain concatenation, so any path separator
        /// must already end the directory value.
        /// </summary>
        protected string APPDATA_RESTORE_FILENAME
        {
            get {
                // The mode is read on every access, so the file written on close is chosen by the
                // mode in effect at that moment.
                if (AdminToolModeInstance.GetInstance().ToolMode == AdminToolMode.DomainAdmin)
                {
                    return "SFAdminDataRestore_DomainAdminMode.xml";
                }
                else
                {
                    return "SFAdminDataRestore.xml";
                }
            }
        }

        /// <summary>
        /// ボタンの初期化
        /// </summary>
        protected void InitializeButton()
        {
            // Every caption goes through Loc, and the "&" marks the WinForms access-key letter, so
            // it must stay inside the string passed to Loc.
            button_SelectAll.Text = TorvidexLoc.GetLoc().Loc("&Select All");
            button_ExceptAll.Text = TorvidexLoc.GetLoc().Loc("E&xcept All");
            button_CheckScanFrontConnect.Text = TorvidexLoc.GetLoc().Loc("&Check the connection");

            // The caption follows the same mode test as button_PasswordChange_Click, which calls
            // SetCredentials in domain-admin mode and SetPassword otherwise.
            if (AdminToolModeInstance.GetInstance().ToolMode == AdminToolMode.DomainAdmin)
            {
                button_PasswordChange.Text = TorvidexLoc.GetLoc().Loc("Set C&redentials") + "...";
            }
            else
            {
                button_PasswordChange.Text = TorvidexLoc.GetLoc().Loc("C&hange Password") + "...";
            }
        }

        /// <summary>
        /// メニューの初期化
        /// </summary>
        protected void InitializeMenu()
        {
            this.toolStripMenuItem_File.Text = TorvidexLoc.GetLoc().Loc("&File");
            this.toolStripMenuItem_ExportData.Text = TorvidexLoc.GetLoc().Loc("&Export") + "...";
            this.toolStripMenuItem_Import.Text = TorvidexLoc.GetLoc().Loc("&Import") + "...";
            this.toolStripMenuItem_Close.Text = TorvidexLoc.GetLoc().Loc("&Close");

            this.toolStripMenuItem_Process.Text = TorvidexLoc.GetLoc().Loc("&Processing");
            this.toolStripMenuItem_RestoreAllSetting.Text = TorvidexLoc.GetLoc().Loc("&Restore All Settings") + "...";
            this.toolStripMenuItem_BackupAllSetting.Text = TorvidexLoc.GetLoc().Loc("&Backup All Settings") + "...";
            this.toolStripMenuItem_RestoreUserData.Text = TorvidexLoc.GetLoc().Loc("&Import User Data") + "...";
            this.toolStripMenuItem_BackupUserData.Text = TorvidexLoc.GetLoc().Loc("&Export User Data") + "...";
            this.toolStripMenuItem_VersionUp.Text = TorvidexLoc.GetLoc().Loc("&Version Up") + "...";

            // The certificate item is built in code, so it is null until this method runs;
            // CheckActiveSFControlsEnable guards against that.
            ToolStripMenuItem_Certificate = new ToolStripMenuItem();
            // "ユーザデータのバックアップ" の後ろに追加
            this.toolStripMenuItem_Process.DropDownItems.Insert(
                this.toolStripMenuItem_Process.DropDownItems.IndexOf(this.toolStripMenuItem_BackupUserData) + 1, ToolStripMenuItem_Certificate);
            // With the designer order Restore all (0), Back up all (1), Restore user data (2),
            // Back up user data (3), Version up (4), IndexOf returns 3, so the item is inserted at
            // 4, just before Version up.
            ToolStripMenuItem_Certificate.Name = "Certificate";
            ToolStripMenuItem_Certificate.Text = TorvidexLoc.GetLoc().Loc("Import certificate") + "...";
            // The handler is wired here because the item exists only in code and has no designer
            // wiring.
            ToolStripMenuItem_Certificate.Click += new System.EventHandler(this.toolStripMenuItem_Certificate_Click);

            this.toolStripMenuItem_Edit.Text = TorvidexLoc.GetLoc().Loc("&Edit");
            this.toolStripMenuItem_Add2List.Text = TorvidexLoc.GetLoc().Loc("&Add") + "...";
            this.toolStripMenuItem_DeleteData.Text = TorvidexLoc.GetLoc().Loc("&Delete") + "...";
            this.toolStripMenuItem_About.Text = TorvidexLoc.GetLoc().Loc("&About");
            this.toolStripMenuItem_Version.Text = TorvidexLoc.GetLoc().Loc("&Version Info");
        }

        /// <summary>
        /// フォームの初期化
        /// </summary>
        protected void InitializeForm()
        {
            // The domain-admin suffix is appended as a literal, outside Loc.
            this.Text = TorvidexLoc.GetLoc().Loc("ScanFront Administration Tool");
            if (AdminToolModeInstance.GetInstance().ToolMode == AdminToolMode.DomainAdmin)
            {
                this.Text += " --Domain administrator mode--";
            }
        }

        /// <summary>
        /// データグリットビューの初期化
        /// </summary>
        protected void InitializeGridView()
        {
            // The header joins two separately localized strings with " / ".
            this.Column_Hostname.HeaderText = TorvidexLoc.GetLoc().Loc("IP address") + " / " + TorvidexLoc.GetLoc().Loc("Device name~web"); 
            this.Column_Status.HeaderText = TorvidexLoc.GetLoc().Loc("Status");
            this.Column_LastAccess.HeaderText = TorvidexLoc.GetLoc().Loc("Last access time");
            this.Column_Details.HeaderText = TorvidexLoc.GetLoc().Loc("Details~title");
            this.Column_OpenWebMenu.HeaderText = TorvidexLoc.GetLoc().Loc("Open Web Menu");
            this.Column_UserName.HeaderText = TorvidexLoc.GetLoc().Loc("User Name");

            // The user-name column stays hidden in both modes; domain-admin mode only changes its
            // header text.
            if (AdminToolModeInstance.GetInstance().ToolMode == AdminToolMode.DomainAdmin)
            {
                this.Column_UserName.Visible = false;
                this.Column_UserName.HeaderText = TorvidexLoc.GetLoc().Loc("Domain\\User name");
            }
            else
            {
                this.Column_UserName.Visible = false;
            }
        }

        /// <summary>
        /// ラベルの初期化
        /// </summary>
        protected void InitializeLabels()
        {
            // Shows the total number of entries, not the number that are checked.
            this.label_SFCount.Text = TorvidexLoc.GetLoc().Loc("Data count") + " : " + this._DataManager.ScanFrontCount.ToString();
        }

        /// <summary>
        /// メイン画面リスト制御情報クラス
        /// </summary>
        private SFAdministrationTool.Data.SFDataManager _DataManager = new SFAdministrationTool.Data.SFDataManager();

        /// <summary>
        /// インポート用の一時バッファ
        /// </summary>
        private SFAdministrationTool.Data.SFDataManager _ImportData = new SFAdministrationTool.Data.SFDataManager();

        /// <summary>
        /// グリッドビューにスキャンフロント情報を追加
        /// </summary>
        /// <param name="sf">追加するスキャンフロント情報</param>
        protected void AddScanFront2Row(SFAdministrationTool.Data.ScanFront sf)
        {
            // The values must follow the designer's column order: Active, Hostname, UserName,
            // LastAccess, Status, Details, OpenWebMenu, ID. The hidden ID cell is the key every
            // click handler passes to Find, so it must match an entry in _DataManager.
            // The row is filled before it is added, so RowsAdded reads the ID under Mono too,
            // whose Rows.Add(values) sets the values only after raising it.
            DataGridViewRow row = new DataGridViewRow();
            // The two button cells get the shared captions from Column_Details_Text and
            // Column_OpenWeb_Text, not per-device values.
            row.CreateCells(this.dataGridView1,
                sf.Active,
                sf.HostName,
                sf.Administrator.Name,
                sf.LastAccessTimeString,
                SFAdministrationTool.Data.StatusConverter.GetConverter().ToString(sf.Status), 
                Column_Details_Text, Column_OpenWeb_Text, 
                sf.ID);
            // Adding the row raises RowsAdded, whose handler looks up this row's ScanFront by ID
            // and colours its status cell.
            this.dataGridView1.Rows.Add(row);
        }

        /// <summary>
        /// コントロールの有効無効を制御する。
        /// ・チェックボックスが一つもチェックされていない場合は"接続チェック"ボタンを無効にする。
        /// ・リストにスキャンフロントが一つもない場合"パスワード変更"ボタンを無効化する
        /// </summary>
        protected void CheckActiveSFControlsEnable()
        {
            // Two flags drive all enabling below. For example, 3 entries with none checked gives
            // hasSFdata true and hasActiveItem false: the connection check, backup/restore,
            // version-up, certificate and delete stay disabled, while Export stays enabled.
            bool hasActiveItem = false;
            bool hasSFdata = false;

            if (this._DataManager.ActiveScanFrontCount != 0)
            {
                hasActiveItem = true;
            }

            if (this._DataManager.ScanFrontCount != 0)
            {
                hasSFdata = true;
            }

            this.button_CheckScanFrontConnect.Enabled = hasActiveItem;
            // In domain-admin mode the credentials button needs only a non-empty list; in the
            // other mode at least one entry must be checked.
            if (AdminToolModeInstance.GetInstance().ToolMode == AdminToolMode.DomainAdmin)
            {
                this.button_PasswordChange.Enabled = hasSFdata;
            }
            else
            {
                this.button_PasswordChange.Enabled = hasActiveItem;
            }
            this.toolStripMenuItem_BackupAllSetting.Enabled = hasActiveItem;
            this.toolStripMenuItem_BackupUserData.Enabled = hasActiveItem;
            this.toolStripMenuItem_RestoreAllSetting.Enabled = hasActiveItem;
            this.toolStripMenuItem_RestoreUserData.Enabled = hasActiveItem;
            this.toolStripMenuItem_VersionUp.Enabled = hasActiveItem;
            // Null only if this runs before InitializeMenu has created the item.
            if (ToolStripMenuItem_Certificate != null)
            {
                ToolStripMenuItem_Certificate.Enabled = hasActiveItem;
            }

            this.toolStripMenuItem_DeleteData.Enabled = hasActiveItem;
            // Export depends only on the list having entries, since its handler writes the whole
            // _DataManager.
            this.toolStripMenuItem_ExportData.Enabled = hasSFdata;

            // The >= test also disables Add when the count is above MaxCount. For example, with
            // MaxCount 100, Add is disabled at 100 entries and enabled again at 99.
            if (this._DataManager.ScanFrontCount >= this._DataManager.MaxCount)
            {
                this.toolStripMenuItem_Add2List.Enabled = false;
            }
            else 
            {
                this.toolStripMenuItem_Add2List.Enabled = true;
            }
        }

        /// <summary>
        /// グリッドビューの更新
        /// </summary>
        protected void UpdateGridView()
        {
            // Rebuilds every row from _DataManager, then restores the sort, scroll position and
            // control states the user had before.
            try
            {
                // Scroll position, scroll-bar mode, row auto-size and sort are saved first because
                // clearing and refilling the rows loses them.
                int firstRowIndex = this.dataGridView1.FirstDisplayedScrollingRowIndex;
                ScrollBars scrollBars = this.dataGridView1.ScrollBars;
                DataGridViewAutoSizeRowsMode autoSizeRowsMode = this.dataGridView1.AutoSizeRowsMode;
                this.dataGridView1.SuspendLayout();
                // Scroll bars and row auto-sizing stay off while the rows are re-added, and are
                // restored after the refill.
                this.dataGridView1.ScrollBars = ScrollBars.None;
                this.dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
                DataGridViewColumn sortedColumn = this.dataGridView1.SortedColumn;
                SortOrder sortOrder = this.dataGridView1.SortOrder;
                // Rows are rebuilt in the manager's index order; the sort below then reorders
                // them.
                this.dataGridView1.Rows.Clear();

                for (int i = 0; i < this._DataManager.ScanFrontCount; i++)
                {
                    this.AddScanFront2Row(this._DataManager.GetScanFront(i));
                }

                // A grid sorted by a column with SortOrder.None is treated as ascending, so a
                // remembered column is always re-sorted.
                if (sortedColumn != null)
                {
                    System.ComponentModel.ListSortDirection direction;
                    if (sortOrder == System.Windows.Forms.SortOrder.None)
                    {
                        direction = ListSortDirection.Ascending;
                    }
                    else if (sortOrder == System.Windows.Forms.SortOrder.Ascending)
                    {
                        direction = ListSortDirection.Ascending;
                    }
                    else
                    {
                        direction = ListSortDirection.Descending;
                    }
                    this.dataGridView1.Sort(sortedColumn, direction);
                }

                this.dataGridView1.ScrollBars = scrollBars;
                this.dataGridView1.AutoSizeRowsMode = autoSizeRowsMode;
                this.dataGridView1.ResumeLayout(true);

                // The saved scroll position is only restored when it is above 0 and still inside
                // the new row count. For example, if the first visible row was 12 and a delete
                // leaves 10 rows, the grid stays at the top.
                if (firstRowIndex > 0 && firstRowIndex < this.dataGridView1.Rows.Count)
                {
                    this.dataGridView1.FirstDisplayedScrollingRowIndex = firstRowIndex;
                }

                // Enabling and the count label are refreshed only after the rows exist, so they
                // reflect the rebuilt list.
                this.CheckActiveSFControlsEnable();
                this.InitializeLabels();

            }
            catch (Exception e)
            {
                // Any failure in the rebuild is shown to the user and traced; it is not passed up
                // to the calling handler.
                System.Windows.Forms.MessageBox.Show(e.Message);
                TraceLog.GetTrace().TraceException(e);
            }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so these captions are fixed with
        /// whatever Loc returns at construction.
        /// </summary>
        protected string Column_Details_Text = TorvidexLoc.GetLoc().Loc("Check Details") + "...";
        protected string Column_OpenWeb_Text = TorvidexLoc.GetLoc().Loc("Open Web Menu");
        private System.Windows.Forms.Button button_CheckScanFrontConnect;

        /// <summary>
        /// メイン画面の実装のコンストラクタ
        /// </summary>
        public MainForm()
        {
            // LoadAppPathFile runs first and touches only data, so the list is filled before any
            // control exists. InitializeComponent must run before the Initialize* calls that set
            // control text. InitializeMenu must run before UpdateGridView so the certificate item
            // is included in the enabling.
            this.LoadAppPathFile();
            InitializeComponent();
            InitializeButton();
            InitializeMenu();
            InitializeForm();
            InitializeGridView();
            InitializeLabels();
            UpdateGridView();
            // In a right-to-left environment both properties are set, so the layout and the text
            // direction are mirrored.
            if (Utility.isLayoutRightToLeftEnv())
            {
                this.RightToLeftLayout = true;
                this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            }
        }

        /// <summary>
        /// 「閉じる」メニュー選択時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント発生時の引数</param>
        private void toolStripMenuItem_Close_Click(object sender, EventArgs e)
        {
            // Closing raises FormClosing, which saves the list.
            this.Close();
        }

        /// <summary>
        /// フォール閉じる場合の終了化分
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント発生時の引数</param>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saving is skipped when no save directory is set. A failure is reported, but the form
            // still closes because e.Cancel is never set.
            try
            {
                string filePath = Dir.SaveDataFileDir;
                if (filePath != null && filePath != string.Empty)
                {
                    filePath += APPDATA_RESTORE_FILENAME;
                    this._DataManager.ToXML(filePath);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
                TraceLog.GetTrace().TraceException(ex);
            }
        }

        /// <summary>
        /// 「バージョン情報」メニュー選択時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント発生時の引数</param>
        private void toolStripMenuItem_Version_Click(object sender, EventArgs e)
        {
            // Shown modally; the main window is blocked until it closes.
            AboutForm form = new AboutForm();
            form.ShowDialog();
        }

        /// <summary>
        /// バッチ処理を呼び出す
        /// </summary>
        /// <param name="instruction">バッチ処理の命令</param>
        private void BatchProcessMenu_Click(SFAdministrationTool.Process.ProcessInstruction instruction)
        {
            // The instruction's Name selects the confirmation dialog: "Import User Data" gets
            // ConfirmOverwriteForm, and every other instruction gets ConfirmationForm. Any result
            // other than OK ends the command with nothing run.
            if (instruction.Name == "Import User Data")
            {
                ConfirmOverwriteForm confirm = new ConfirmOverwriteForm(instruction, _DataManager);

                if (confirm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
            }
            else
            {
                ConfirmationForm confirm = new ConfirmationForm(instruction, _DataManager);

                if (confirm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
            }

            // The result dialog follows the process dialog whatever the process dialog returned,
            // and both get the same instruction and list.
            ProcessForm processDialog = new ProcessForm(_DataManager, instruction);
            processDialog.ShowDialog();
            ProcessResultForm resultDialog = new ProcessResultForm(_DataManager, instruction);
            resultDialog.ShowDialog();
        }

        /// <summary>
        /// ファイル選択ダイアログの設定
        /// </summary>
        /// <param name="dialog">ファイル選択ダイアログ</param>
        /// <param name="instruction">処理命令</param>
        private void SetFileDialogProp(ref OpenFileDialog dialog, SFAdministrationTool.Process.ProcessInstruction instruction)
        {
            // The extension and filter come from the instruction, and only one file can be picked
            // because an instruction holds a single ProcessPath.
            dialog.DefaultExt = instruction.ProcessExt;
            dialog.Filter = instruction.IOFilter;
            dialog.Multiselect = false;
        }

        /// <summary>
        /// 復元メニュー選択時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント発生時の引数</param>
        private void toolStripMenuItem_RestoreAllSetting_Click(object sender, EventArgs e)
        {
            // The instruction is created with an empty path and gets the chosen file later.
            // Cancelling the picker, or choosing a file that no longer exists, ends the command
            // without a message.
            try
            {
                SFAdministrationTool.Process.ProcessInstruction instruction = new SFAdministrationTool.Process.BatchRestoreAllSettingsInstruction(string.Empty);
                OpenFileDialog dialog = new OpenFileDialog();

                SetFileDialogProp(ref dialog, instruction);

                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                instruction.ProcessPath = dialog.FileName;

                // The existence check runs after ProcessPath is set, but a failed check returns
                // before anything uses it.
                if (!System.IO.File.Exists(instruction.ProcessPath))
                {
                    return;
                }

                // The grid is refreshed after the batch because processing can change each
                // device's status and last access time.
                BatchProcessMenu_Click(instruction);
                UpdateGridView();

            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
                TraceLog.GetTrace().TraceException(ex);
            }
        }

        /// <summary>
        /// バージョンアップ選択時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント発生時の引数</param>
        private void toolStripMenuItem_VersionUp_Click(object sender, EventArgs e)
        {
            try
            {
                // Same flow as the restore command, with a BatchVerUpInstruction choosing the file
                // type through SetFileDialogProp.
                SFAdministrationTool.Process.ProcessInstruction instruction = new SFAdministrationTool.Process.BatchVerUpInstruction(string.Empty);
                OpenFileDialog dialog = new OpenFileDialog();

                SetFileDialogProp(ref dialog, instruction);

                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                instruction.ProcessPath = dialog.FileName;

                if (!System.IO.File.Exists(instruction.ProcessPath))
                {
                    return;
                }

                BatchProcessMenu_Click(instruction);
                UpdateGridView();

            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
                TraceLog.GetTrace().TraceException(ex);
            }
        }

        /// <summary>
        /// 「ユーザデータの復元」メニュー選択時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント発生時の引数</param>
        private void toolStripMenuItem_RestoreUserData_Click(object sender, EventArgs e)
        {
            try
            {
                // Same flow again, with BatchRestoreUserDataInstruction. Its Name decides whether
                // BatchProcessMenu_Click shows the overwrite confirmation or the plain one.
                SFAdministrationTool.Process.ProcessInstruction instruction = new SFAdministrationTool.Process.BatchRestoreUserDataInstruction(string.Empty);
                OpenFileDialog dialog = new OpenFileDialog();

                SetFileDialogProp(ref dialog, instruction);

                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                instruction.ProcessPath = dialog.FileName;

                if (!System.IO.File.Exists(instruction.ProcessPath))
                {
                    return;
                }

                BatchProcessMenu_Click(instruction);
                UpdateGridView();

            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
                TraceLog.GetTrace().TraceException(ex);
            }
        }

        /// <summary>
        /// 「全設定のバックアップ」メニュー選択時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント発生時の引数</param>
        private void toolStripMenuItem_BackupAllSetting_Click(object sender, EventArgs e)
        {
            try
            {
                // Backups go to a folder, so a FolderBrowserDialog supplies ProcessPath and no
                // existence check follows.
                SFAdministrationTool.Process.ProcessInstruction instruction = new SFAdministrationTool.Process.BatchBackUpAllSettingsInstruction(string.Empty);
                FolderBrowserDialog dialog = new FolderBrowserDialog();

                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                instruction.ProcessPath = dialog.SelectedPath;
                BatchProcessMenu_Click(instruction);
                UpdateGridView();

            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
                TraceLog.GetTrace().TraceException(ex);
            }
        }

        /// <summary>
        /// 「ユーザデータのバックアップ」メニュー選択時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント発生時の引数</param>
        private void toolStripMenuItem_BackupUserData_Click(object sender, EventArgs e)
        {
            try
            {
                // Same folder-based flow as the settings backup, with
                // BatchBackUpUserDataInstruction.
                SFAdministrationTool.Process.ProcessInstruction instruction = new SFAdministrationTool.Process.BatchBackUpUserDataInstruction(string.Empty);
                FolderBrowserDialog dialog = new FolderBrowserDialog();

                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                instruction.ProcessPath = dialog.SelectedPath;
                BatchProcessMenu_Click(instruction);
                UpdateGridView();

            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
                TraceLog.GetTrace().TraceException(ex);
            }
        }

        /// <summary>
        /// 「追加」メニュー選択時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント発生時の引数</param>
        private void toolStripMenuItem_Add2List_Click(object sender, EventArgs e)
        {
            try
            {
                // The using block disposes the dialog, and the grid is refreshed whether or not
                // anything was added.
                using (AddDataForm dialog = new AddDataForm(_DataManager))
                {
                    dialog.ShowDialog();
                }
                UpdateGridView();
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
                TraceLog.GetTrace().TraceException(ex);
            }
        }

        /// <summary>
        /// チェックボックスで削除指定したスキャンフロントの削除を行う。
        /// </summary>
        protected void DeleteActiveScanFrontData()
        {
            // Failures are reported here rather than thrown, so the delete handler still goes on
            // to refresh the grid.
            try
            {
                this._DataManager.DeleteActiveScanFront();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
                TraceLog.GetTrace().TraceException(ex);
            }
        }

        /// <summary>
        /// 「削除」メニュー選択時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント発生時の引数</param>
        private void toolStripMenuItem_DeleteData_Click(object sender, EventArgs e)
        {
            // Does nothing when no entry is checked; the menu item is normally disabled then
            // anyway.
            if (this._DataManager.ActiveScanFrontCount != 0)
            {
                // Two localized lines are joined with CRLF in one Yes/No box, and any answer other
                // than Yes cancels.
                DialogResult ret = System.Windows.Forms.MessageBox.Show(
                  TorvidexLoc.GetLoc().Loc("Selected items will be deleted.")
                + "\r\n" + TorvidexLoc.GetLoc().Loc("Are you sure to execute?"),
                TorvidexLoc.GetLoc().Loc("Confirmation"), MessageBoxButtons.YesNo);
                if (ret != DialogResult.Yes)
                {
                    return;
                }

                this.DeleteActiveScanFrontData();
                this.UpdateGridView();
            }
        }

        /// <summary>
        /// 「エクスポート」メニュー選択時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント発生時の引数</param>
        private void toolStripMenuItem_ExportData_Click(object sender, EventArgs e)
        {
            try
            {
                // The ItemExport instruction is only handed to the confirmation dialog. The file
                // itself is written below by _DataManager.ToXML, not by a ProcessForm.
                SFAdministrationTool.Process.ProcessInstruction instruction = new ItemExport(string.Empty);
                SaveFileDialog dialog = new SaveFileDialog();
                // Uses a fixed XML filter instead of SetFileDialogProp.
                dialog.DefaultExt = ".xml";
                dialog.Filter = "XML files (*.xml)|*.xml";

                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                instruction.ProcessPath = dialog.FileName;

                ConfirmationForm confirm = new ConfirmationForm(instruction, this._DataManager);

                if (confirm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // Writes to the chosen file, which is the same path as instruction.ProcessPath.
                this._DataManager.ToXML(dialog.FileName);

            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
                TraceLog.GetTrace().TraceException(ex);
            }
        }

        /// <summary>
        /// アイテムインポートの呼び出し
        /// </summary>
        /// <param name="instruction">処理命令</param>
        private void ItemIportMenu_Click(SFAdministrationTool.Process.ProcessInstruction instruction)
        {
            // Both the current list and the imported buffer go to the confirmation and process
            // dialogs. The result dialog is shown against _ImportData, not _DataManager.
            ConfirmationForm confirm = new ConfirmationForm(instruction, _DataManager, _ImportData);

            if (confirm.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            ProcessForm processDialog = new ProcessForm(_DataManager, _ImportData, instruction);
            processDialog.ShowDialog();
            ProcessResultForm resultDialog = new ProcessResultForm(_ImportData, instruction);
            resultDialog.ShowDialog();
        }

        /// <summary>
        /// 「インポート」メニュー選択時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント発生時の引数</param>
        private void toolStripMenuItem_Import_Click(object sender, EventArgs e)
        {
            try
            {
                SFAdministrationTool.Process.ProcessInstruction instruction = new ItemImport(string.Empty);
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.DefaultExt = ".xml";
                dialog.Filter = "XML files (*.xml)|*.xml";
                dialog.Multiselect = false;

                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // A file missing at this point ends the import quietly; the finally below still
                // resets the buffer.
                if (!System.IO.File.Exists(dialog.FileName))
                {
                    return;
                }
                instruction.ProcessPath = dialog.FileName;

                // The buffer is loaded before the confirmation so the dialogs can show its
                // contents. An XML error here is caught below and no dialog opens.
                this._ImportData.FromXML(dialog.FileName);
                ItemIportMenu_Click(instruction);
                UpdateGridView();
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
                TraceLog.GetTrace().TraceException(ex);
            }
            finally
            {
                // The finally runs on every exit path, including the early returns, so data from
                // one import never carries into the next.
                this._ImportData = new SFDataManager();
            }
        }

        /// <summary>
        /// 「接続確認」ボタン動作時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント発生時の引数</param>
        private void button_CheckScanFrontConnect_Click(object sender, EventArgs e)
        {
            // The connection check runs with no confirmation or result dialog. The refresh
            // afterwards shows the statuses it updated.
            SFAdministrationTool.Process.ProcessInstruction checkInstruction = new CheckConnectionInstruction();
            ProcessForm processForm = new ProcessForm(this._DataManager, checkInstruction);
            processForm.ShowDialog();
            this.UpdateGridView();
        }

        /// <summary>
        /// 「全て選択」ボタン動作時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント発生時の引数</param>
        private void button_SelectAll_Click(object sender, EventArgs e)
        {
            try
            {
                // Setting each cell value raises CellValueChanged, whose handler copies true into
                // every ScanFront and re-evaluates enabling.
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    row.Cells[this.Column_Active.Name].Value = true;
                }
            }
            catch (System.Exception ex)
            {
                TraceLog.GetTrace().TraceException(ex);
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 「全て選択解除」ボタン動作時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント発生時の引数</param>
        private void button_ExceptAll_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (DataGridViewRow row in this.dataGridView1.Rows)
                {
                    // The mirror of Select All: each cleared cell sets its ScanFront's Active flag
                    // to false through CellValueChanged.
                    row.Cells[this.Column_Active.Name].Value = false;
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
                TraceLog.GetTrace().TraceException(ex);
            }
        }

        /// <summary>
        /// カレントセルの編集状態変更時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント発生時の引数</param>
        private void dataGridView1_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
          // A checkbox click only marks the cell dirty, and WinForms does not raise
          // CellValueChanged until the edit is committed. Committing here makes the model and
          // buttons update on the click itself.
          if (dataGridView1.IsCurrentCellDirty)
          {
            dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
          }
        }

        /// <summary>
        /// Maps a row back to its ScanFront through the hidden ID cell and stores the checkbox
        /// value in Active. Find can throw KeyNotFoundException, which the CellValueChanged handler
        /// catches. The bool cast relies on AddScanFront2Row having put sf.Active in that cell.
        /// </summary>
        protected void SetCheckState2ScanFront(DataGridViewCellEventArgs e)
        {
          string sfId = (string)this.dataGridView1.Rows[e.RowIndex].Cells[this.Column_ID.Name].Value;
          SFAdministrationTool.Data.ScanFront sf = this._DataManager.Find(sfId);
          sf.Active = (bool)this.dataGridView1.Rows[e.RowIndex].Cells[this.Column_Active.Name].Value;
          this.CheckActiveSFControlsEnable();
        }

        /// <summary>
        /// データグリットビューのセルの値更新時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント発生時の引数</param>
        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
          // Header cells report row index -1 and are ignored.
          if (e.RowIndex == -1)
          {
            return;
          }

          try
          {
            // Only the checkbox column writes back to the model; changes in other columns are
            // ignored.
            if (dataGridView1.Columns[e.ColumnIndex].Name == Column_Active.Name)
            {
              this.SetCheckState2ScanFront(e);
            }
          }
          catch (KeyNotFoundException kne)
          {
            TraceLog.GetTrace().TraceException(kne);
            return;
          }
          catch (System.Exception exc)
          {
            TraceLog.GetTrace().TraceException(exc);
          }
        }

        /// <summary>
        /// 詳細ボタンクリック時の処理
        /// </summary>
        /// <param name="e">イベント発生時の引数</param>
        protected void Column_Details_Clicked(DataGridViewCellEventArgs e)
        {
            // Sends one user-information request to this device, calling SingleProc directly in
            // the click handler. The detail form opens only when the device's status is Normal and
            // LastError is 0; otherwise the status text is shown as the cause.
            string sfId = (string)this.dataGridView1.Rows[e.RowIndex].Cells[this.Column_ID.Name].Value;

            SFAdministrationTool.Data.ScanFront sf = this._DataManager.Find(sfId);
            SFAdministrationTool.Process.GetUserInformationsInstruction instruction = new SFAdministrationTool.Process.GetUserInformationsInstruction();
            SFAdministrationTool.Web.SFWebGetUserInformationsProcess proc = new SFAdministrationTool.Web.SFWebGetUserInformationsProcess();
            proc.SingleProc(sf, instruction);

            if (sf.Status != CurrentStatus.Normal || sf.LastError != 0)
            {
                System.Windows.Forms.MessageBox.Show(TorvidexLoc.GetLoc().Loc("Failed to connect.")
                    + "\r\n\r\n"
                    + TorvidexLoc.GetLoc().Loc("Cause") + " : " 
                    + SFAdministrationTool.Data.StatusConverter.GetConverter().ToString(sf.Status));
            }
            else
            {
                SFDetailForm dialog = new SFDetailForm(sf, this._DataManager);
                dialog.ShowDialog();
            }

            // Refreshed in every case because SingleProc can change the device's status and access
            // time.
            this.UpdateGridView();
        }

        /// <summary>
        /// WEBメニュー開くクリック時の処理
        /// </summary>
        /// <param name="e">イベント発生時の引数</param>
        protected void Column_WebMenuOpen_Click(DataGridViewCellEventArgs e)
        {
            string sfId = (string)this.dataGridView1.Rows[e.RowIndex].Cells[this.Column_ID.Name].Value;

            SFAdministrationTool.Data.ScanFront sf = this._DataManager.Find(sfId);
            // Checks the connection first, and opens the web menu only if that check leaves the
            // status Normal with LastError 0.
            SFAdministrationTool.Process.CheckConnectionInstruction instruction = new SFAdministrationTool.Process.CheckConnectionInstruction();
            SFAdministrationTool.Web.SFCheckConnectionProcess proc = new SFAdministrationTool.Web.SFCheckConnectionProcess();
            proc.SingleProc(sf, instruction);

            if (sf.Status == CurrentStatus.Normal && sf.LastError == 0)
            {
                System.Diagnostics.Process.Start( "https://" + sf.HostName + "/login/" );
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(TorvidexLoc.GetLoc().Loc("Failed to connect.")
                    + "\r\n\r\n"
                    + TorvidexLoc.GetLoc().Loc("Cause") + " : " 
                    + SFAdministrationTool.Data.StatusConverter.GetConverter().ToString(sf.Status));
            }

            this.UpdateGridView();
        }

        /// <summary>
        /// データグリットビューをクリックできるセルが押下された時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント発生時の引数</param>
        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks are ignored.
            if (e.RowIndex < 0)
            {
                return;
            }

            // The two checks are independent, but a column name matches at most one of them.
            if ((dataGridView1.Columns[e.ColumnIndex].Name == this.Column_Details.Name))
            {
                this.Column_Details_Clicked(e);
            }
            if ((dataGridView1.Columns[e.ColumnIndex].Name == this.Column_OpenWebMenu.Name))
            {
                this.Column_WebMenuOpen_Click(e);
            }
        }

        /// <summary>
        /// データグリットビューをダブルクリックできるセルがダブルクリックされた時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント発生時の引数</param>
        private void dataGridView1_DoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Double-click on the host-name cell edits that device's host name, and on the
            // user-name cell edits its user name, both by ID through _DataManager. A null or empty
            // ID does nothing.
            if (e.RowIndex < 0)
            {
                return;
            }

            if ((dataGridView1.Columns[e.ColumnIndex].Name == this.Column_Hostname.Name))
            {
                string sfId = (string)this.dataGridView1.Rows[e.RowIndex].Cells[this.Column_ID.Name].Value;
                if (sfId != null && sfId != string.Empty)
                {
                    this._DataManager.ChangeHostName(sfId);
                    this.UpdateGridView();
                }
            }

            if ((dataGridView1.Columns[e.ColumnIndex].Name == this.Column_UserName.Name))
            {
                string sfId = (string)this.dataGridView1.Rows[e.RowIndex].Cells[this.Column_ID.Name].Value;
                if (!string.IsNullOrEmpty(sfId))
                {
                    this._DataManager.ChangeUserName(sfId);
                    this.UpdateGridView();
                }
            }
        }

        /// <summary>
        /// データグリットビューに行が追加された時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント発生時の引数</param>
        private void dataGridView1_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Colours the status cell once per added row: Aqua for Normal, Yellow for any status
            // other than Normal, DisConnect or Abort, and the default colour for those two. It
            // relies on the ID cell being filled before the row is added, which AddScanFront2Row
            // does.
            string sfId = (string)this.dataGridView1.Rows[e.RowIndex].Cells[this.Column_ID.Name].Value;
            SFAdministrationTool.Data.ScanFront sf = this._DataManager.Find(sfId);

            if (sf.Status == CurrentStatus.Normal)
            {
                this.dataGridView1.Rows[e.RowIndex].Cells[this.Column_Status.Name].Style.BackColor = System.Drawing.Color.Aqua;
            }
            else if (sf.Status == CurrentStatus.DisConnect)
            {
            }
            else if (sf.Status == CurrentStatus.Abort)
            {
            }
            else
            {
                this.dataGridView1.Rows[e.RowIndex].Cells[this.Column_Status.Name].Style.BackColor = System.Drawing.Color.Yellow;
            }
        }

        /// <summary>
        /// 「パスワード変更」ボタン押下時のイベント
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント発生時の引数</param>
        private void button_PasswordChange_Click(object sender, EventArgs e)
        {
            // Acts on the whole list through _DataManager; which entries it affects is left to
            // SetCredentials and SetPassword.
            if (AdminToolModeInstance.GetInstance().ToolMode == AdminToolMode.DomainAdmin)
            {
                this._DataManager.SetCredentials();
            }
            else
            {
                this._DataManager.SetPassword();
            }
            this.UpdateGridView();
        }

        /// <summary>
        /// データグリッドビューにてキーが押された時のイベント
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント発生時の引数</param>
        private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Space on a host-name cell does the same as double-clicking it, so the host
            // name can be edited from the keyboard.
            DataGridView view = (DataGridView)sender;
            
            if (e.KeyCode == Keys.Space)
            {
                //カーソルがあるセルを取得するため、1行も表示されていない場合は終了
                if(view.RowCount <= 0)
                {
                    return;
                }
                
                // Builds the event arguments from the current cell's row and the host-name column,
                // and passes them to the double-click handler.
                if(view.CurrentCell.ColumnIndex == this.Column_Hostname.Index)
                {
                    DataGridViewCellEventArgs ce = new DataGridViewCellEventArgs(this.Column_Hostname.Index, view.CurrentCell.RowIndex);
                    this.dataGridView1_DoubleClick(sender, ce);
                }
            }
        }

        #region ### Windows フォーム デザイナで生成されたコード ###
        /// <summary>
        ///  必要なデザイナ変数です。
        /// </summary>
        private System.Windows.Forms.MenuStrip MainDialogMenuStrip;
        private System.Windows.Forms.Button button_ExceptAll;
        private System.Windows.Forms.Button button_SelectAll;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_File;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Close;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Process;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_RestoreAllSetting;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_VersionUp;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_RestoreUserData;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_BackupAllSetting;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_BackupUserData;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Edit;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Add2List;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_DeleteData;
        private System.Windows.Forms.Label label_SFCount;
        private System.Windows.Forms.Button button_PasswordChange;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_ExportData;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Import;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_About;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Version;
        /// <summary>
        /// Checkbox column whose values the CellValueChanged handler copies into ScanFront.Active.
        /// </summary>
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column_Active;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_Hostname;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_UserName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_LastAccess;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_Status;
        private System.Windows.Forms.DataGridViewButtonColumn Column_Details;
        private System.Windows.Forms.DataGridViewButtonColumn Column_OpenWebMenu;
        /// <summary>
        /// Hidden column holding each row's ScanFront ID; every row handler reads it to call Find.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_ID;
        /// <summary>
        /// Disposes the designer container only when disposing is true and the container exists,
        /// then lets the base class release the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, fixes the grid's column order that AddScanFront2Row must match,
        /// and wires every handler. The constructor's Initialize* calls overwrite most of the Text
        /// values set here with Loc results.
        /// </summary>
        private void InitializeComponent()
        {
            this.MainDialogMenuStrip = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItem_File = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Import = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_ExportData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Close = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Add2List = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_DeleteData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Process = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_RestoreAllSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_BackupAllSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_RestoreUserData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_BackupUserData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_VersionUp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_About = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Version = new System.Windows.Forms.ToolStripMenuItem();
            this.button_CheckScanFrontConnect = new System.Windows.Forms.Button();
            this.button_ExceptAll = new System.Windows.Forms.Button();
            this.button_SelectAll = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.label_SFCount = new System.Windows.Forms.Label();
            this.button_PasswordChange = new System.Windows.Forms.Button();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column_Active = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column_Hostname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_UserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_LastAccess = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_Status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_Details = new System.Windows.Forms.DataGridViewButtonColumn();
            this.Column_OpenWebMenu = new System.Windows.Forms.DataGridViewButtonColumn();
            this.Column_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MainDialogMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            //
            // MainDialogMenuStrip
            //
            this.MainDialogMenuStrip.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.MainDialogMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_File,
            this.toolStripMenuItem_Edit,
            this.toolStripMenuItem_Process,
            this.toolStripMenuItem_About});
            this.MainDialogMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.MainDialogMenuStrip.Name = "MainDialogMenuStrip";
            this.MainDialogMenuStrip.Padding = new System.Windows.Forms.Padding(7, 2, 0, 2);
            this.MainDialogMenuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.MainDialogMenuStrip.Size = new System.Drawing.Size(942, 24);
            this.MainDialogMenuStrip.TabIndex = 0;
            this.MainDialogMenuStrip.TabStop = true;
            this.MainDialogMenuStrip.Text = "menuStrip1";
            //
            // toolStripMenuItem_File
            //
            this.toolStripMenuItem_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_Import,
            this.toolStripMenuItem_ExportData,
            this.toolStripMenuItem_Close});
            this.toolStripMenuItem_File.Name = "toolStripMenuItem_File";
            this.toolStripMenuItem_File.Size = new System.Drawing.Size(36, 20);
            this.toolStripMenuItem_File.Text = "File";
            //
            // toolStripMenuItem_Import
            // 
            this.toolStripMenuItem_Import.Name = "toolStripMenuItem_Import";
            this.toolStripMenuItem_Import.Size = new System.Drawing.Size(103, 22);
            this.toolStripMenuItem_Import.Text = "Import";
            this.toolStripMenuItem_Import.Click += new System.EventHandler(this.toolStripMenuItem_Import_Click);
            //
            // toolStripMenuItem_ExportData
            // 
            this.toolStripMenuItem_ExportData.Name = "toolStripMenuItem_ExportData";
            this.toolStripMenuItem_ExportData.Size = new System.Drawing.Size(103, 22);
            this.toolStripMenuItem_ExportData.Text = "Export";
            this.toolStripMenuItem_ExportData.Click += new System.EventHandler(this.toolStripMenuItem_ExportData_Click);
            //
            // toolStripMenuItem_Close
            //
            this.toolStripMenuItem_Close.Name = "toolStripMenuItem_Close";
            this.toolStripMenuItem_Close.Size = new System.Drawing.Size(103, 22);
            this.toolStripMenuItem_Close.Text = "close";
            this.toolStripMenuItem_Close.Click += new System.EventHandler(this.toolStripMenuItem_Close_Click);
            //
            // toolStripMenuItem_Edit
            //
            this.toolStripMenuItem_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_Add2List,
            this.toolStripMenuItem_DeleteData});
            this.toolStripMenuItem_Edit.Name = "toolStripMenuItem_Edit";
            this.toolStripMenuItem_Edit.Size = new System.Drawing.Size(37, 20);
            this.toolStripMenuItem_Edit.Text = "Edit";
            //
            // toolStripMenuItem_Add2List
            //
            this.toolStripMenuItem_Add2List.Name = "toolStripMenuItem_Add2List";
            this.toolStripMenuItem_Add2List.Size = new System.Drawing.Size(124, 22);
            this.toolStripMenuItem_Add2List.Text = "Add to list";
            this.toolStripMenuItem_Add2List.Click += new System.EventHandler(this.toolStripMenuItem_Add2List_Click);
            //
            // toolStripMenuItem_DeleteData
            //
            this.toolStripMenuItem_DeleteData.Name = "toolStripMenuItem_DeleteData";
            this.toolStripMenuItem_DeleteData.Size = new System.Drawing.Size(124, 22);
            this.toolStripMenuItem_DeleteData.Text = "Delete";
            this.toolStripMenuItem_DeleteData.Click += new System.EventHandler(this.toolStripMenuItem_DeleteData_Click);
            //
            // toolStripMenuItem_Process
            //
            this.toolStripMenuItem_Process.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_RestoreAllSetting,
            this.toolStripMenuItem_BackupAllSetting,
            this.toolStripMenuItem_RestoreUserData,
            this.toolStripMenuItem_BackupUserData,
            this.toolStripMenuItem_VersionUp});
            this.toolStripMenuItem_Process.Name = "toolStripMenuItem_Process";
            this.toolStripMenuItem_Process.Size = new System.Drawing.Size(58, 20);
            this.toolStripMenuItem_Process.Text = "Process";
            //
            // toolStripMenuItem_RestoreAllSetting
            // 
            this.toolStripMenuItem_RestoreAllSetting.Name = "toolStripMenuItem_RestoreAllSetting";
            this.toolStripMenuItem_RestoreAllSetting.Size = new System.Drawing.Size(173, 22);
            this.toolStripMenuItem_RestoreAllSetting.Text = "Restore all setting";
            this.toolStripMenuItem_RestoreAllSetting.Click += new System.EventHandler(this.toolStripMenuItem_RestoreAllSetting_Click);
            //
            // toolStripMenuItem_BackupAllSetting
            // 
            this.toolStripMenuItem_BackupAllSetting.Name = "toolStripMenuItem_BackupAllSetting";
            this.toolStripMenuItem_BackupAllSetting.Size = new System.Drawing.Size(173, 22);
            this.toolStripMenuItem_BackupAllSetting.Text = "Back up all settings";
            this.toolStripMenuItem_BackupAllSetting.Click += new System.EventHandler(this.toolStripMenuItem_BackupAllSetting_Click);
            //
            // toolStripMenuItem_RestoreUserData
            //
            this.toolStripMenuItem_RestoreUserData.Name = "toolStripMenuItem_RestoreUserData";
            this.toolStripMenuItem_RestoreUserData.Size = new System.Drawing.Size(173, 22);
            this.toolStripMenuItem_RestoreUserData.Text = "Restore user data";
            this.toolStripMenuItem_RestoreUserData.Click += new System.EventHandler(this.toolStripMenuItem_RestoreUserData_Click);
            //
            // toolStripMenuItem_BackupUserData
            //
            this.toolStripMenuItem_BackupUserData.Name = "toolStripMenuItem_BackupUserData";
            this.toolStripMenuItem_BackupUserData.Size = new System.Drawing.Size(173, 22);
            this.toolStripMenuItem_BackupUserData.Text = "Back up user data";
            this.toolStripMenuItem_BackupUserData.Click += new System.EventHandler(this.toolStripMenuItem_BackupUserData_Click);
            //
            // toolStripMenuItem_VersionUp
            // 
            this.toolStripMenuItem_VersionUp.Name = "toolStripMenuItem_VersionUp";
            this.toolStripMenuItem_VersionUp.Size = new System.Drawing.Size(173, 22);
            this.toolStripMenuItem_VersionUp.Text = "Version up";
            this.toolStripMenuItem_VersionUp.Click += new System.EventHandler(this.toolStripMenuItem_VersionUp_Click);
            //
            // toolStripMenuItem_About
            //
            this.toolStripMenuItem_About.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_Version});
            this.toolStripMenuItem_About.Name = "toolStripMenuItem_About";
            this.toolStripMenuItem_About.Size = new System.Drawing.Size(47, 20);
            this.toolStripMenuItem_About.Text = "About";
            //
            // toolStripMenuItem_Version
            // 
            this.toolStripMenuItem_Version.Name = "toolStripMenuItem_Version";
            this.toolStripMenuItem_Version.Size = new System.Drawing.Size(107, 22);
            this.toolStripMenuItem_Version.Text = "version";
            this.toolStripMenuItem_Version.Click += new System.EventHandler(this.toolStripMenuItem_Version_Click);
            //
            // button_CheckScanFrontConnect
            //
            this.button_CheckScanFrontConnect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_CheckScanFrontConnect.Location = new System.Drawing.Point(564, 31);
            this.button_CheckScanFrontConnect.Name = "button_CheckScanFrontConnect";
            this.button_CheckScanFrontConnect.Size = new System.Drawing.Size(180, 27);
            this.button_CheckScanFrontConnect.TabIndex = 3;
            this.button_CheckScanFrontConnect.Text = "Check the connection";
            this.button_CheckScanFrontConnect.UseVisualStyleBackColor = true;
            this.button_CheckScanFrontConnect.Click += new System.EventHandler(this.button_CheckScanFrontConnect_Click);
            //
            // button_ExceptAll
            //
            this.button_ExceptAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_ExceptAll.Location = new System.Drawing.Point(399, 31);
            this.button_ExceptAll.Name = "button_ExceptAll";
            this.button_ExceptAll.Size = new System.Drawing.Size(150, 27);
            this.button_ExceptAll.TabIndex = 2;
            this.button_ExceptAll.Text = "Except All";
            this.button_ExceptAll.UseVisualStyleBackColor = true;
            this.button_ExceptAll.Click += new System.EventHandler(this.button_ExceptAll_Click);
            //
            // button_SelectAll
            //
            this.button_SelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_SelectAll.Location = new System.Drawing.Point(243, 31);
            this.button_SelectAll.Name = "button_SelectAll";
            this.button_SelectAll.Size = new System.Drawing.Size(150, 27);
            this.button_SelectAll.TabIndex = 1;
            this.button_SelectAll.Text = "Select All";
            this.button_SelectAll.UseVisualStyleBackColor = true;
            this.button_SelectAll.Click += new System.EventHandler(this.button_SelectAll_Click);
            //
            // dataGridView1
            //
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column_Active,
            this.Column_Hostname,
            this.Column_UserName,
            this.Column_LastAccess,
            this.Column_Status,
            this.Column_Details,
            this.Column_OpenWebMenu,
            this.Column_ID});
            this.dataGridView1.Location = new System.Drawing.Point(12, 64);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowTemplate.Height = 21;
            this.dataGridView1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridView1.Size = new System.Drawing.Size(918, 238);
            this.dataGridView1.StandardTab = true;
            this.dataGridView1.TabIndex = 6;
            this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            this.dataGridView1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_DoubleClick);
            this.dataGridView1.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridView1_RowsAdded);
            this.dataGridView1.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridView1_CurrentCellDirtyStateChanged);
            this.dataGridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyDown);
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            //
            // label_SFCount
            //
            this.label_SFCount.AutoSize = true;
            this.label_SFCount.Location = new System.Drawing.Point(12, 44);
            this.label_SFCount.Name = "label_SFCount";
            this.label_SFCount.Size = new System.Drawing.Size(38, 14);
            this.label_SFCount.TabIndex = 5;
            this.label_SFCount.Text = "label1";
            //
            // button_PasswordChange
            //
            this.button_PasswordChange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_PasswordChange.Location = new System.Drawing.Point(750, 31);
            this.button_PasswordChange.Name = "button_PasswordChange";
            this.button_PasswordChange.Size = new System.Drawing.Size(180, 27);
            this.button_PasswordChange.TabIndex = 4;
            this.button_PasswordChange.Text = "Change Password";
            this.button_PasswordChange.UseVisualStyleBackColor = true;
            this.button_PasswordChange.Click += new System.EventHandler(this.button_PasswordChange_Click);
            //
            // dataGridViewCheckBoxColumn1
            //
            this.dataGridViewCheckBoxColumn1.HeaderText = "";
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            this.dataGridViewCheckBoxColumn1.Width = 50;
            //
            // Column_Active
            //
            this.Column_Active.HeaderText = "";
            this.Column_Active.Name = "Column_Active";
            this.Column_Active.Width = 50;
            //
            // Column_Hostname
            //
            this.Column_Hostname.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column_Hostname.FillWeight = 140F;
            this.Column_Hostname.HeaderText = "IPAddress / HostName";
            this.Column_Hostname.Name = "Column_Hostname";
            this.Column_Hostname.ReadOnly = true;
            //
            // Column_UserName
            //
            this.Column_UserName.HeaderText = "User name";
            this.Column_UserName.MaxInputLength = 48;
            this.Column_UserName.Name = "Column_UserName";
            this.Column_UserName.ReadOnly = true;
            //
            // Column_LastAccess
            //
            this.Column_LastAccess.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column_LastAccess.FillWeight = 110F;
            this.Column_LastAccess.HeaderText = "Last Access";
            this.Column_LastAccess.Name = "Column_LastAccess";
            this.Column_LastAccess.ReadOnly = true;
            //
            // Column_Status
            //
            this.Column_Status.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column_Status.FillWeight = 110F;
            this.Column_Status.HeaderText = "Status";
            this.Column_Status.Name = "Column_Status";
            this.Column_Status.ReadOnly = true;

            this.Column_Details.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column_Details.FillWeight = 75F;
            this.Column_Details.HeaderText = "Detail";
            this.Column_Details.Name = "Column_Details";

            this.Column_OpenWebMenu.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column_OpenWebMenu.FillWeight = 75F;
            this.Column_OpenWebMenu.HeaderText = "Open Web Menu";
            this.Column_OpenWebMenu.Name = "Column_OpenWebMenu";
            //
            //Column_ID
            //
            this.Column_ID.HeaderText = "";
            this.Column_ID.Name = "Column_ID";
            this.Column_ID.Visible = false;
            //
            // MainForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(942, 316);
            this.Controls.Add(this.button_PasswordChange);
            this.Controls.Add(this.label_SFCount);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.button_SelectAll);
            this.Controls.Add(this.button_ExceptAll);
            this.Controls.Add(this.button_CheckScanFrontConnect);
            this.Controls.Add(this.MainDialogMenuStrip);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "MainForm";
            this.Text = "MainDialog";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.MainDialogMenuStrip.ResumeLayout(false);
            this.MainDialogMenuStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// 保存データファイルがあれば読み込む
        /// </summary>
        protected void LoadAppPathFile()
        {
            // Uses the same directory and file name as the save on close, so a list saved in one
            // run is reloaded in the next run of the same mode.
            string filePath = Dir.SaveDataFileDir;
            if (filePath != null && filePath != string.Empty)
            {
                filePath += APPDATA_RESTORE_FILENAME;
                if (System.IO.File.Exists(filePath))
                {
                    // Loads with FromMaxCheckXML rather than the FromXML used by Import. A missing
                    // file leaves the list empty.
                    this._DataManager.FromMaxCheckXML(filePath);
                }
            }
        }

        /// <summary>
        /// 証明書の一括アップロードメニュー選択時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント発生時の引数</param>
        private void toolStripMenuItem_Certificate_Click(object sender, EventArgs e)
        {
            // Same file-based batch flow as the other restore commands, using a
            // BatchCertificateUpload instruction. The item is enabled under the same checked-entry
            // rule as the other batch items.
            try
            {
                ProcessInstruction instruction = new BatchCertificateUpload(string.Empty);
                OpenFileDialog dialog = new OpenFileDialog();

                SetFileDialogProp(ref dialog, instruction);

                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                instruction.ProcessPath = dialog.FileName;

                if (!System.IO.File.Exists(instruction.ProcessPath))
                {
                    return;
                }

                // As with the other batch commands, the list is redrawn afterwards so status
                // changes from the upload show up.
                BatchProcessMenu_Click(instruction);
                UpdateGridView();

            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
                TraceLog.GetTrace().TraceException(ex);
            }
        }

        /// <summary>
        /// 証明書の一括アップロードのメニュー項目。
        /// 「処理」メニューの「ユーザデータのバックアップ」の下に挿入する。
        /// </summary>
        private ToolStripMenuItem ToolStripMenuItem_Certificate;
    }
}
