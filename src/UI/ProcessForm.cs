/*
 * Runs a chosen process against devices or users on a worker thread while a modal progress dialog
 * shows the current item, a count and an Abort button. The constructors store the device list,
 * single device or import data together with the instruction, then build and fill the controls.
 * The Shown handler picks one of the Do* loops by instruction name or by which data field is set
 * and starts it on a new thread. The worker touches the controls only through Invoke on the form's
 * delegates, and each started loop ends by invoking _DisposeDialog, so the dialog closes even
 * after an exception. Abort is a flag set by the button and read by the loops between items.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SFAdministrationTool;
using SFAdministrationTool.Data;
using SFAdministrationTool.Process;
using SFAdministrationTool.Web;

namespace SFAdministrationTool.UI
{
	public class ProcessForm :Form
	{
		/// <summary>
		/// Each delegate wraps a control-updating method so the worker thread can hand it to Invoke
		/// and have it run on the thread that owns the controls.
		/// </summary>
		protected delegate void DisposeDialogDelegate();		/** 処理終了用デリゲートの宣言です。 */
		protected delegate void PerformStepDelegate();			/** プログレスバー更新用デリゲートの宣言です。*/
		protected delegate void SetCurrentItemTextDelegate(string str);		//現在の処理対象の更新用
		protected delegate void SetProcessingTextDelegate(int pos);				//現在の処理内容の更新用

		private IContainer components;											/** フォーム部品です（デザイナ管理）*/
		private System.Windows.Forms.Label label_ProcessName;					/** ラベルです */
		private System.Windows.Forms.ProgressBar progressBar;					/** プログレスバーです */
		private System.Windows.Forms.Button button_Abort;						/** 中断ボタンです */
		private System.Windows.Forms.Label label_Progress;						/** 処理している内容のラベルです */
		private System.Windows.Forms.Label label_CurrentItem;					/** 現在の処理対象のラベルです */

		/// <summary>
		/// Each constructor assigns one of _Manager and _ScanFront and sets the other to null;
		/// SetProcessingText, InitializeProgressBar and ProcessForm_Shown branch on which one is
		/// non-null.
		/// </summary>
		private SFDataManager _Manager;					/** 処理対象の装置一覧です */
		private ScanFront _ScanFront;					/** 処理対象の装置です */
		private ProcessInstruction _Instruction;		/** 処理内容です */
		/// <summary>
		/// Only the import constructor assigns this; each read of it sits behind a test for the
		/// instruction name "Import Data".
		/// </summary>
		private SFDataManager _ImportData;				/** インポートするデータです */
		/// <summary>
		/// Set by the Abort button on the UI thread and by the import loop on the worker; loops
		/// test it only at the top of each item, so the item in progress finishes first.
		/// </summary>
		protected bool Abort;							/** 中断フラグです */

		/**
		 *	Disposeメソッド
		 *	使用中のリソースを解放します
		 */
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/**
		 *	InitializeComponentメソッド
		 *	デザイナで作成しているので、これを改変してはいけない
		 *	Label / ProgressBar / Button についてです
		 */
		private void InitializeComponent()
		{
			this.label_ProcessName = new System.Windows.Forms.Label();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.button_Abort = new System.Windows.Forms.Button();
			this.label_Progress = new System.Windows.Forms.Label();
			this.label_CurrentItem = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label_ProcessName
			// 
			this.label_ProcessName.AutoSize = true;
			this.label_ProcessName.Location = new System.Drawing.Point(14, 66);
			this.label_ProcessName.Name = "label_ProcessName";
			this.label_ProcessName.Size = new System.Drawing.Size(82, 14);
			this.label_ProcessName.TabIndex = 2;
			this.label_ProcessName.Text = "Process name";
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(17, 106);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(461, 27);
			this.progressBar.TabIndex = 3;
			// 
			// button_Abort
			// 
			this.button_Abort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_Abort.AutoSize = true;
			this.button_Abort.Location = new System.Drawing.Point(358, 139);
			this.button_Abort.Name = "button_Abort";
			this.button_Abort.Size = new System.Drawing.Size(120, 27);
			this.button_Abort.TabIndex = 4;
			this.button_Abort.Text = "Abort";
			this.button_Abort.UseVisualStyleBackColor = true;
			this.button_Abort.Click += new System.EventHandler(this.button_Abort_Click);
			// 
			// label_Progress
			// 
			this.label_Progress.AutoSize = true;
			this.label_Progress.Location = new System.Drawing.Point(14, 10);
			this.label_Progress.Name = "label_Progress";
			this.label_Progress.Size = new System.Drawing.Size(135, 14);
			this.label_Progress.TabIndex = 0;
			this.label_Progress.Text = "Processing ... (1 / 100)";
			// 
			// label_CurrentItem
			// 
			this.label_CurrentItem.AutoSize = true;
			this.label_CurrentItem.Location = new System.Drawing.Point(14, 37);
			this.label_CurrentItem.Name = "label_CurrentItem";
			this.label_CurrentItem.Size = new System.Drawing.Size(149, 14);
			this.label_CurrentItem.TabIndex = 1;
			this.label_CurrentItem.Text = "Current Processing item : ";
			// 
			// ProcessForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(491, 178);
			this.ControlBox = false;
			this.Controls.Add(this.label_CurrentItem);
			this.Controls.Add(this.label_Progress);
			this.Controls.Add(this.button_Abort);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.label_ProcessName);
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ProcessForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ProcessForm";
			this.Shown += new System.EventHandler(this.ProcessForm_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/**
		 *	SetProcessingTextメソッド
		 *	現在の処理内容を更新
		 */
		protected void SetProcessingText(int num)
		{
			// The total after the slash uses the same count that InitializeProgressBar takes as
			// Maximum. DoProcess passes j++, so the third active device of five shows (2/5), while
			// the import loop starts at 1. If no branch matches, the text keeps its designer
			// value.
			if (this._Instruction.Name == "Import Data")
				this.label_Progress.Text = TorvidexLoc.GetLoc().Loc("Batch processing is being executed.") + string.Format("  ({0}/{1})", num.ToString(), this._ImportData.ScanFrontCount.ToString());
			else if (this._Manager != null)
				this.label_Progress.Text = TorvidexLoc.GetLoc().Loc("Batch processing is being executed.") + string.Format("  ({0}/{1})", num.ToString(), this._Manager.ActiveScanFrontCount.ToString());
			else if (this._ScanFront != null)
				this.label_Progress.Text = TorvidexLoc.GetLoc().Loc("Batch processing is being executed.") + string.Format("  ({0}/{1})", num.ToString(), this._ScanFront.ActiveUserCount.ToString());
		}

		/**
		 *	SetCurrentItemTextメソッド
		 *	割り当てられたControlに指定された文字列を表示
		 */
		protected void SetCurrentItemText(string str)
		{
			label_CurrentItem.Text = TorvidexLoc.GetLoc().Loc("Current processing item : ") + str;
		}

		/**
		 *	InitializeLabelsメソッド
		 *	ラベルを初期化します
		 */
		protected void InitializeLabels()
		{
			// Runs from the constructor, so _Instruction and the data fields must already be
			// assigned; SetProcessingText(0) shows zero of the total before work begins.
			SetCurrentItemText(TorvidexLoc.GetLoc().Loc("None"));	//未選択
			label_ProcessName.Text = TorvidexLoc.GetLoc().Loc("Process Name : ") + TorvidexLoc.GetLoc().Loc(this._Instruction.Name);
			SetProcessingText(0);
		}

		/**
		 *	InitializeButtonsメソッド
		 *	ボタンを初期化します
		 */
		protected void InitializeButtons()
		{
			button_Abort.Text = TorvidexLoc.GetLoc().Loc("&Abort");
		}

		/**
		 *	InitializeFormメソッド
		 *	今の処理が始まるとき、タイトルバーも初期化されるようにする
		 */
		protected void InitializeForm()
		{
			this.Text = TorvidexLoc.GetLoc().Loc("Now processing...");
		}
		
		/**
		 *	WndPrcメソッド
		 *	システムメニューの無効化
		 */
	    protected override void WndProc(ref Message m)
		{
			// WM_SYSCOMMAND
			if (m.Msg == 0x112)
			{
				// SC_CLOSE で無効
				if (m.WParam.ToInt32() == 0xF060)
				{
					// Dropping SC_CLOSE keeps the user from closing the dialog while the worker
					// still runs; _DisposeDialog closes it through Close(), which does not use
					// this message.
					return;
				}
			}
			base.WndProc(ref m);
		}

		/**
		 *	InitializeProgressBarメソッド
		 *	プログレス・バーを初期化します
		 */
		protected void InitializeProgressBar()
		{
			//取得したデータの数を最大数として設定
			if (this._Instruction.Name == "Import Data")
				progressBar.Maximum = this._ImportData.ScanFrontCount;
			else if (this._Manager != null)
				progressBar.Maximum = _Manager.ActiveScanFrontCount;
			else if (this._ScanFront != null)
				progressBar.Maximum = _ScanFront.ActiveUserCount;

			//刻みを１に変更
			progressBar.Step = 1;
		}
		
	    /// <summary>
	    /// CreateProcessClass on this instance returns the SFWebProcess for a given instruction;
	    /// the loops call SingleProc on that returned object, not on _Processor.
	    /// </summary>
	    private SFWebProcess _Processor = new SFWebProcess();		//装置への処理はSFWebProcessを介して行われます

		/**
		 *	コンストラクタ
		 *	SFManagerが渡されるパターン
		 */
		public ProcessForm(SFDataManager manager, ProcessInstruction instruction)
		{
			// The fields are assigned before InitializeComponent and the helpers because
			// InitializeLabels and InitializeProgressBar read _Instruction and the data fields.
			this._Manager = manager;		//データ受け渡し
			this._ScanFront = null;			//データ受け渡し
			this._Instruction = instruction;//データ受け渡し

			this.InitializeComponent();		//部品の初期化
			this.InitializeLabels();		//
			this.InitializeButtons();		//
			this.InitializeProgressBar();	//
			this.InitializeForm();			//

			//右から左に書く言語ならフォームのレイアウトも変更
			if (Utility.isLayoutRightToLeftEnv())
			{
				this.RightToLeft = RightToLeft.Yes;
				this.RightToLeftLayout = true;
			}
		}

		/**
		 *	コンストラクタ
		 *	ScanFrontが渡されるパターン
		 */
		public ProcessForm(ScanFront scanfront, ProcessInstruction instruction)
		{
			this._Manager = null;				//データ受け渡し
			this._ScanFront = scanfront;		//データ受け渡し
			this._Instruction = instruction;	//データ受け渡し

			this.InitializeComponent();			//部品の初期化
			this.InitializeLabels();			//
			this.InitializeButtons();			//
			// For this instruction name the Abort button is hidden, so the run cannot be
			// interrupted from the dialog.
			if (instruction.Name == "Delete Selected User")
				button_Abort.Visible = false;
			this.InitializeProgressBar();		//
			this.InitializeForm();				//

			//右から左に書く言語ならフォームのレイアウトも変更
			if (Utility.isLayoutRightToLeftEnv())
			{
				this.RightToLeft = RightToLeft.Yes;
				this.RightToLeftLayout = true;
			}
		}

		/**
		 *	コンストラクタ
		 *	SFManagerが渡されるインポートのときのパターン
		 */
		public ProcessForm(SFDataManager manager, SFDataManager importdata, ProcessInstruction instruction)
		{
			this._Manager = manager;		//データ受け渡し
			// _ImportData must be set before InitializeLabels, since an "Import Data" instruction
			// makes SetProcessingText and InitializeProgressBar read its ScanFrontCount.
			this._ImportData = importdata;	//データ受け渡し
			this._ScanFront = null;			//データ受け渡し
			this._Instruction = instruction;//データ受け渡し

			this.InitializeComponent();		//部品の初期化
			this.InitializeLabels();		//
			this.InitializeButtons();		//
			this.InitializeProgressBar();	//
			this.InitializeForm();			//

			//右から左に書く言語ならフォームのレイアウトも変更
			if (Utility.isLayoutRightToLeftEnv())
			{
				this.RightToLeft = RightToLeft.Yes;
				this.RightToLeftLayout = true;
			}
		}

		private void button_Abort_Click(object sender, EventArgs e)
		{
			// Only raises the flag; the running loop notices it before its next item, marks what
			// remains and still closes the dialog normally.
			this.Abort = true;
		}
		/**
		 *	_Disposeメソッド
		 *	処理終了用のメソッド
		 */
		protected void _DisposeDialog()
		{
			// Invoked at the end of each worker method so that Close runs on the UI thread.
			this.Close();
		}

		/**
		 *	_PerformStepメソッド
		 *	プログレスバー更新用のメソッド
		 */
		protected void _PerformStep()
		{
			// Advances by Step, which InitializeProgressBar sets to 1, so one call per finished
			// item fills the bar when the last counted item is done.
			this.progressBar.PerformStep();
		}
		/**
		 *	DoProcessメソッド
		 *	装置を操作するクラスを使って有効な装置すべてに処理を行います
		 */
		protected void DoProcess()
		{
			// Walks every device in _Manager: inactive ones are skipped with no progress step, and
			// each active one gets a text update, one SingleProc call and one step. Any exception
			// ends the loop and is only logged; the dialog still closes.
			TraceLog.GetTrace().Trace("Processform DoProcess working");
			DisposeDialogDelegate DisposeDelegate = new DisposeDialogDelegate(_DisposeDialog);		//デリゲート(処理終了用)
			PerformStepDelegate PerformStepDelegate = new PerformStepDelegate(_PerformStep);		//デリゲート(プログレスバー更新用)
			SetProcessingTextDelegate SetProcessingTextDelegate = new SetProcessingTextDelegate(SetProcessingText);		//現在の処理内容更新用
			SetCurrentItemTextDelegate SetCurrentItemTextDelegate = new SetCurrentItemTextDelegate(SetCurrentItemText);	//現在の処理対象を更新用

			try
			{
				//何を処理するかに応じて装置操作クラスを取得
				SFWebProcess _Process = _Processor.CreateProcessClass(this._Instruction);

				//全体に対してその処理を処理
				int j = 0;
				for (int i = 0; i < this._Manager.ScanFrontCount; i++)
				{
					// After an abort the loop keeps running so that every remaining active device
					// is marked with error 13 and Abort status instead of being processed.
					if (this.Abort)
					{
						TraceLog.GetTrace().Trace("Abort flag on");
						if (this._Manager.GetScanFront(i).Active == true)
						{
							this._Manager.GetScanFront(i).LastError = 13;
							this._Manager.GetScanFront(i).LastErrorString = AdminToolException.ErrorNo2String(13);
							this._Manager.GetScanFront(i).Status = CurrentStatus.Abort;
						}
					}
					else
					{
						//操作対象は有効にされている場合
						ScanFront _Input = this._Manager.GetScanFront(i);
						if (_Input.Active == true)
						{
							// Invoke blocks until the UI thread has updated the label, so the text
							// names the device SingleProc is about to handle; j counts only active
							// devices.
							this.Invoke(SetProcessingTextDelegate, new object[] { j++ });
							this.Invoke(SetCurrentItemTextDelegate, new object[] { _Input.HostName });
							//処理している装置について処理
							_Process.SingleProc(_Input, this._Instruction);
							//プログレスバーを更新
							this.Invoke(PerformStepDelegate);
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				//発生した例外をロギング
				TraceLog.GetTrace().Trace(string.Format("Exception Name : {0} , Message : {1}", ex.GetType().ToString(), ex.Message));
			}
			TraceLog.GetTrace().Trace("Processform DoProcess now on closing");
			//処理を終了する
			this.Invoke(DisposeDelegate);
		}

		/**
		 *	DoDetailProcessメソッド
		 *	個人に対する処理をここで行う
		 */
		protected void DoDetailProcess()
		{
			// Works inside one device: a user backup loops over the device's users, while delete
			// or batch backup of selected users makes one call for the whole device. Any other
			// instruction type processes nothing and only closes the dialog.
			TraceLog.GetTrace().Trace("Processform DoDetailProcess working");
			DisposeDialogDelegate DisposeDelegate = new DisposeDialogDelegate(_DisposeDialog);		//デリゲート(処理終了用)
			PerformStepDelegate PerformStepDelegate = new PerformStepDelegate(_PerformStep);		//デリゲート(プログレスバー更新用)
			SetProcessingTextDelegate SetProcessingTextDelegate = new SetProcessingTextDelegate(SetProcessingText);		//現在の処理内容更新用
			SetCurrentItemTextDelegate SetCurrentItemTextDelegate = new SetCurrentItemTextDelegate(SetCurrentItemText);	//現在の処理対象を更新用
			Type _InstructionType = this._Instruction.GetType();
			try
			{
				//何を処理するかに応じて装置操作クラスを取得
				SFWebProcess _Process = _Processor.CreateProcessClass(this._Instruction);

				//全体に対してその処理を処理
				if (_InstructionType == typeof(BackUpUsersInstruction))
				{
					int j = 0;		//現在の人数
					for (int i = 0; i < this._ScanFront.User.Count; i++)
					{
						if (this.Abort)
						{
							TraceLog.GetTrace().Trace("Abort flag on");
							// Same abort handling as DoProcess, applied to each remaining active
							// user.
							if (this._ScanFront.User[i].Active == true)
							{
								this._ScanFront.User[i].LastError = 13;
								this._ScanFront.User[i].LastErrorString = AdminToolException.ErrorNo2String(13);
								this._ScanFront.User[i].Status = CurrentStatus.Abort;
							}
						}
						else
						{
							//操作対象は有効にされている場合
							SFUser _Input = this._ScanFront.User[i];
							if (_Input.Active == true)
							{
								this.Invoke(SetProcessingTextDelegate, new object[] { j++ });
								this.Invoke(SetCurrentItemTextDelegate, new object[] { _Input.Name });
								//処理している装置について処理
								this._ScanFront.TargetUserIndex = i;
								_Process.SingleProc(this._ScanFront, this._Instruction);
								//プログレスバーを更新
								this.Invoke(PerformStepDelegate);
							}
						}
					}
				}
				//個人に対してという選択肢を持てない処理である場合
				else if (_InstructionType == typeof(DeleteUsersInstruction) || _InstructionType == typeof(BatchBackUpSelectedUsersDataInstruction))
				{

					// One call for the whole device, so the text shows 0 and the bar takes a
					// single step even though its Maximum is the active user count.
					this.Invoke(SetProcessingTextDelegate, new object[] { 0 });
					this.Invoke(SetCurrentItemTextDelegate, new object[] { this._ScanFront.HostName });
					//処理している装置について処理
					_Process.SingleProc(this._ScanFront, this._Instruction);
					//プログレスバーを更新
					this.Invoke(PerformStepDelegate);
				}
			}
			catch (System.Exception ex)
			{
				//発生した例外をロギング
				TraceLog.GetTrace().Trace(string.Format("Exception Name : {0} , Message : {1}", ex.GetType().ToString(), ex.Message));
			}
			TraceLog.GetTrace().Trace("Processform DoDetailProcess now on closing");
			this.Invoke(DisposeDelegate);
		}

		/**
		 *	DoMoveProcessメソッド
		 *	対象の装置1台に対して処理を行います
		 */
		protected void DoMoveProcess()
		{
			// Runs the instruction once on _ScanFront with one text update and one progress step;
			// this method never reads Abort.
			TraceLog.GetTrace().Trace("Processform DoMoveProcess working");
			DisposeDialogDelegate DisposeDelegate = new DisposeDialogDelegate(_DisposeDialog);		//デリゲート(処理終了用)
			PerformStepDelegate PerformStepDelegate = new PerformStepDelegate(_PerformStep);		//デリゲート(プログレスバー更新用)
			SetProcessingTextDelegate SetProcessingTextDelegate = new SetProcessingTextDelegate(SetProcessingText);		//現在の処理内容更新用
			SetCurrentItemTextDelegate SetCurrentItemTextDelegate = new SetCurrentItemTextDelegate(SetCurrentItemText);	//現在の処理対象を更新用
			Type _InstructionType = this._Instruction.GetType();
			try
			{
				BatchBackUpSelectedUsersDataInstruction result_BackupInstruction = new BatchBackUpSelectedUsersDataInstruction(string.Empty);
				//何を処理するかに応じて装置操作クラスを取得
				SFWebProcess _Process = _Processor.CreateProcessClass(this._Instruction);

				//定番構文
				this.Invoke(SetProcessingTextDelegate, new object[] { 0 });
				this.Invoke(SetCurrentItemTextDelegate, new object[] { this._ScanFront.HostName });
				//処理している装置について処理
				_Process.SingleProc(this._ScanFront, this._Instruction);
				//プログレスバーを更新
				this.Invoke(PerformStepDelegate);
			}
			catch (System.Exception ex)
			{
				//発生した例外をロギング
				TraceLog.GetTrace().Trace(string.Format("Exception Name : {0} , Message : {1}", ex.GetType().ToString(), ex.Message));
			}
			TraceLog.GetTrace().Trace("Processform DoDetailProcess now on closing");
			this.Invoke(DisposeDelegate);
		}


		/**
		 *	DoItemImportProcessメソッド
		 *	インポート処理を行う場所
		 */
		protected void DoItemImportProcess()
		{
			// Merges each entry of _ImportData into _Manager. A host name already present is
			// resolved by asking the user through ConfirmConflictForm, new names are added until
			// _Manager.MaxCount is reached, and each entry not added gets an error number and
			// RegistFailed status.
			TraceLog.GetTrace().Trace("Processform DoItemImport working");
			DisposeDialogDelegate DisposeDelegate = new DisposeDialogDelegate(_DisposeDialog);		//デリゲート(処理終了用)
			PerformStepDelegate PerformStepDelegate = new PerformStepDelegate(_PerformStep);		//デリゲート(プログレスバー更新用)
			SetProcessingTextDelegate SetProcessingTextDelegate = new SetProcessingTextDelegate(SetProcessingText);		//現在の処理内容更新用
			SetCurrentItemTextDelegate SetCurrentItemTextDelegate = new SetCurrentItemTextDelegate(SetCurrentItemText);	//現在の処理対象を更新用
			Type _InstructionType = this._Instruction.GetType();
			try
            {
                // bFlg holds the conflict form's _bDoThisAllCheck value; while it is true, later
                // conflicts reuse the previous result instead of showing the form again.
                bool bFlg = false;
                // Set the first time capacity is reached; after that every remaining entry is
                // rejected with error 15 at the top of the loop without any name check.
                bool bMaximumDataFlg = false;
                int iSameNameCount = 0;
                int iTagetNameCount = 0;

                DialogResult result = DialogResult.OK;

                // Starts at 1, so the first counted entry shows (1/N) and, with nothing skipped,
                // the last shows (N/N).
                int progress = 1;

                for (int i = 0; i < this._ImportData.ScanFrontCount; i++)
                {
                    // After an abort every remaining entry is marked with error 13 and
                    // RegistFailed, whether or not it would have conflicted.
                    if (this.Abort)
                    {
                        TraceLog.GetTrace().Trace("Abort flag on");
                        this._ImportData.GetScanFront(i).LastError = 13;
                        this._ImportData.GetScanFront(i).LastErrorString = AdminToolException.ErrorNo2String(13);
                        this._ImportData.GetScanFront(i).Status = CurrentStatus.RegistFailed;
                        continue;
                    }
                    else if (bMaximumDataFlg)
                    {
                        TraceLog.GetTrace().Trace("Abort flag on");
                        this._ImportData.GetScanFront(i).LastError = 15;
                        this._ImportData.GetScanFront(i).LastErrorString = AdminToolException.ErrorNo2String(15);
                        this._ImportData.GetScanFront(i).Status = CurrentStatus.RegistFailed;
                        continue;
                    }

                    ScanFront ImportDataItem = this._ImportData.GetScanFront(i);
                    // Still true after the inner loop means a same-name entry exists and was kept,
                    // so this import entry is not added.
                    bool bReplaceflg = false;

                    iTagetNameCount++;

                    this.Invoke(SetCurrentItemTextDelegate, new object[] { ImportDataItem.HostName });
                    for (int j = 0; j < _Manager.ScanFrontCount; j++)
                    {
                        ScanFront ExistScanFrontItem = this._Manager.GetScanFront(j);

                        if (ExistScanFrontItem.HostName == ImportDataItem.HostName)
                        {
                            bReplaceflg = true;
                            iSameNameCount++;
                            // The first conflict always asks, and later ones ask again unless the
                            // box was ticked. For example, tick it and choose OK on the first
                            // conflict, and every later duplicate replaces its existing entry
                            // without a prompt.
                            if (iSameNameCount == 1 || !bFlg)
                            {
                                // The question is shown on the UI thread, modal to this dialog.
                                result = (DialogResult)this.Invoke(new Func<DialogResult>(() =>
                                {
                                    // The worker blocks in Invoke until the user answers; bFlg is
                                    // written inside the lambda, on the UI thread, before the
                                    // answer is returned.
                                    using (ConfirmConflictForm ConflictForm = new ConfirmConflictForm(ImportDataItem))
                                    {
                                        DialogResult answer = ConflictForm.ShowDialog(this);
                                        bFlg = ConflictForm._bDoThisAllCheck;
                                        return answer;
                                    }
                                }));
                            }
                            if (result == DialogResult.OK)
                            {
                                // Replace: the existing entry is deleted and bReplaceflg cleared,
                                // so this entry goes on to the capacity check and AddScanFront
                                // below; the deletion comes before that check.
                                this._Manager.DeleteScanFront(j);
                                bReplaceflg = false;
                                break;
                            }
                            else if (result == DialogResult.No)
                            {
                                // Keep the existing entry: error 16 marks this import entry as not
                                // added, bReplaceflg stays true so it is skipped, and it still
                                // takes one progress step.
                                _ImportData.GetScanFront(i).LastError = 16;
                                _ImportData.GetScanFront(i).LastErrorString = AdminToolException.ErrorNo2String(16);
                                _ImportData.GetScanFront(i).Status = CurrentStatus.RegistFailed;
                                break;
                            }
                            else
                            {
                                TraceLog.GetTrace().Trace("Processform DoItemImportProcess now on closing");
                                // Any other answer aborts the whole import: this entry gets error
                                // 13 and the outer loop marks every later entry the same way.
                                Abort = true;
                                _ImportData.GetScanFront(i).LastError = 13;
                                _ImportData.GetScanFront(i).LastErrorString = AdminToolException.ErrorNo2String(13);
                                _ImportData.GetScanFront(i).Status = CurrentStatus.RegistFailed;
                                break;
                            }
                        }
                    }
                    if (!Abort)
                    {
                        if(!bReplaceflg)
                        {
                            // Compared with the current count, which grows with each AddScanFront;
                            // with MaxCount 100 and 98 existing entries, two new names are added
                            // and the third reaches the limit.
                            if (this._Manager.MaxCount <= this._Manager.ScanFrontCount)
                            {
                                if(!bMaximumDataFlg)
                                {
                                    // The message box appears only once; bMaximumDataFlg sends
                                    // later entries to the rejection at the top of the loop.
                                    result = (DialogResult)this.Invoke(new Func<DialogResult>(() => MessageBox.Show(this, TorvidexLoc.GetLoc().Loc("Maximum data has been registered.") + TorvidexLoc.GetLoc().Loc("You can't register any more.") + TorvidexLoc.GetLoc().Loc("\r\n"), string.Empty, MessageBoxButtons.OK)));
                                    bMaximumDataFlg = true;
                                    if(result == DialogResult.Cancel)
                                    {
                                        TraceLog.GetTrace().Trace("Processform DoItemImportProcess now on closing");
                                        Abort = true;
                                    }
                                }
                                if (!Abort)
                                {
                                    // This first entry over the limit is rejected with error 15
                                    // and still advances the progress below, unlike the entries
                                    // after it.
                                    _ImportData.GetScanFront(i).LastError = 15;
                                    _ImportData.GetScanFront(i).LastErrorString = AdminToolException.ErrorNo2String(15);
                                    _ImportData.GetScanFront(i).Status = CurrentStatus.RegistFailed;
                                        
                                }
                                else
                                {
                                    _ImportData.GetScanFront(i).LastError = 13;
                                    _ImportData.GetScanFront(i).LastErrorString = AdminToolException.ErrorNo2String(13);
                                    _ImportData.GetScanFront(i).Status = CurrentStatus.RegistFailed;
                                    // continue skips the progress step for an aborted entry.
                                    continue;
                                }
                            }
                            else
                            {
                                _Manager.AddScanFront(ImportDataItem);
                            }
                        }
                        if(!Abort)
                        {
                            // Only entries that get here advance the progress, so after an abort
                            // or once the limit is reached the bar can stop short of its Maximum.
                            this.Invoke(SetProcessingTextDelegate, new object[] { progress++ });
                            //プログレスバーを更新
                            this.Invoke(PerformStepDelegate);
                        }
                    }

                }
			}
			catch (System.Exception ex)
			{
				//発生した例外をロギング
				TraceLog.GetTrace().Trace(string.Format("Exception Name : {0} , Message : {1}", ex.GetType().ToString(), ex.Message));
			}
			TraceLog.GetTrace().Trace("Processform DoItemImportProcess now on closing");
			// Close is invoked even after an exception, so the dialog does not stay open once the
			// worker ends.
			this.Invoke(DisposeDelegate);
		}
        /// <summary>
        /// Work starts on Shown, when the form's handle exists and the form is visible, because the
        /// worker calls Invoke at once and Invoke needs that handle. The name test comes first
        /// because an import also has _Manager set and would otherwise start DoProcess.
        /// </summary>
        private void ProcessForm_Shown(object sender, EventArgs e)
        {
			//定義されている命令に応じて処理を選びます
			if (this._Instruction.Name == "Import Data")
            {
				//装置の操作は別スレッドで処理
				System.Threading.Thread _thread = new System.Threading.Thread(DoItemImportProcess);
                _thread.Start();
            }
            else if (this._Manager != null)
			{
				//装置の操作は別スレッドで処理
				System.Threading.Thread _thread = new System.Threading.Thread(DoProcess);
                _thread.Start();
			}
			else if (this._ScanFront != null)
			{
				//装置の操作は別スレッドで処理
				System.Threading.Thread _thread = new System.Threading.Thread(DoDetailProcess);
                _thread.Start();
			}
        }
    }
}
