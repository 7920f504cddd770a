/*
 * Builds a modal OK/Cancel dialog that shows a pending process's name, its data path and an item
 * count before the caller starts the process. Each constructor runs InitializeComponent first,
 * fills the labels from either a device list or a single device, sets the button and title text,
 * and then mirrors the layout for right-to-left locales. The clicked button's DialogResult, wired
 * in InitializeComponent, is what ShowDialog returns; Escape maps to Cancel through CancelButton,
 * while the system close command is swallowed in WndProc.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SFAdministrationTool.Process;
using SFAdministrationTool.Data;
using SFAdministrationTool.UI;

namespace SFAdministrationTool.UI
{
	public class ConfirmationForm :Form
	{
		private IContainer components;							/** フォーム部品です（デザイナ管理）*/
		private System.Windows.Forms.Button button_OK;			/** OKボタンです */
		private System.Windows.Forms.Button button_Cancel;		/** キャンセルボタンです */
		private System.Windows.Forms.Label label_ProcessDetail;	/** 処理内容表示部です */
		private System.Windows.Forms.Label label_ItemCount;		/** 処理対象数表示部です */
		private System.Windows.Forms.Label label_Data;			/** 選択したファイル表示部です */
		private System.Windows.Forms.Label label_ConfirmMessage;		/** 間違いはありませんね、と確認する部分です */
		private System.Windows.Forms.Label label_ConfirmMessage2;		/** 元に戻せないことを伝える部分です */

		/**
		 *	InitializeLabelsメソッド
		 *	ラベルを初期化します
		 */
		protected void InitializeLabels(ProcessInstruction instruction, SFDataManager manager)
		{
			// Both the prefix and the process name go through Loc, so the user sees a localized
			// name while the comparisons below still test the untranslated Name.
			label_ProcessDetail.Text = TorvidexLoc.GetLoc().Loc("Process Name : ");
			label_ProcessDetail.Text += TorvidexLoc.GetLoc().Loc(instruction.Name);
			//ProcessPath はパスが選ばれない時は""ですね
			if (instruction.ProcessPath == String.Empty || instruction.ProcessPath == "")
			{
				// With no path chosen the data line is hidden rather than shown empty; a null path
				// matches neither test, so the label stays visible with only its prefix.
				label_Data.Visible = false;
			}
			else
			{
				// These three processes write to the path, so it is labelled as a destination;
				// every other process gets the plain data prefix.
				if (instruction.Name == "Backup All Settings" || instruction.Name == "Export User Data" || instruction.Name == "Export Data")
				{
					label_Data.Text = TorvidexLoc.GetLoc().Loc("Save to:") + " ";
				}
				else
				{
					label_Data.Text = TorvidexLoc.GetLoc().Loc("Data : ");
				}
				label_Data.Text += instruction.ProcessPath;
			}
			if (instruction.Name == "Import Data" || instruction.Name == "Export Data")
			{
				// Import and export count every entry through ScanFrontCount, while the other
				// branches count only active entries; with 10 entries of which 4 are active, this
				// line shows 10 and any other branch shows 4.
				label_ItemCount.Text = TorvidexLoc.GetLoc().Loc("Item count in the Data") + TorvidexLoc.GetLoc().Loc(": ");
				label_ItemCount.Text += manager.ScanFrontCount.ToString();
			}
			else if (instruction.Name == "Backup All Settings" || instruction.Name == "Export User Data")
			{
				// Same active count as the fallback branch, labelled as source or destination
				// depending on which way the process moves data.
				label_ItemCount.Text = TorvidexLoc.GetLoc().Loc("Source Device Count : ");
				label_ItemCount.Text += manager.ActiveScanFrontCount.ToString();
			}
			else if (instruction.Name == "Restore All Settings" || instruction.Name == "Import User Data" || instruction.Name == "Version Up")
			{
				label_ItemCount.Text = TorvidexLoc.GetLoc().Loc("Destination Device Count : ");
				label_ItemCount.Text += manager.ActiveScanFrontCount.ToString();
			}
			else
			{
				label_ItemCount.Text = TorvidexLoc.GetLoc().Loc("Item count : ");
				label_ItemCount.Text += manager.ActiveScanFrontCount.ToString();
			}
			this.label_ConfirmMessage2.Text = TorvidexLoc.GetLoc().Loc("This process cannot be reverted.");
			this.label_ConfirmMessage.Text = TorvidexLoc.GetLoc().Loc("Are you sure to execute?");
		}

		/**
		 *	InitializeLabelsメソッド
		 *	ラベルを初期化します
		 */
		protected void InitializeLabels(ProcessInstruction instruction, ScanFront scanfront)
		{
			// The single-device variant ignores the process name when choosing wording, and its
			// count is the device's active users rather than devices.
			label_ProcessDetail.Text = TorvidexLoc.GetLoc().Loc("Process Name : ");
			label_ProcessDetail.Text += TorvidexLoc.GetLoc().Loc(instruction.Name);
			//ProcessPath はパスが選ばれない時は""ですね
			if (instruction.ProcessPath == String.Empty || instruction.ProcessPath == "")
			{
				label_Data.Visible = false;
			}
			else
			{
				label_Data.Text = TorvidexLoc.GetLoc().Loc("Data : ");
				label_Data.Text += instruction.ProcessPath;
			}
			label_ItemCount.Text = TorvidexLoc.GetLoc().Loc("Item count : ");
			label_ItemCount.Text += scanfront.ActiveUserCount.ToString();
			this.label_ConfirmMessage2.Text = TorvidexLoc.GetLoc().Loc("This process cannot be reverted.");
			this.label_ConfirmMessage.Text = TorvidexLoc.GetLoc().Loc("Are you sure to execute?");
		}

		/**
		 *	InitializeButtonメソッド
		 *	ボタンを初期化します
		 */
		protected void InitializeButton()
		{
			button_Cancel.Text = TorvidexLoc.GetLoc().Loc("Cancel");
			button_OK.Text = TorvidexLoc.GetLoc().Loc("OK");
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
					// Returning without calling the base handler drops the close command, so
					// Alt+F4 and the system menu cannot dismiss the dialog; Close() called from
					// code does not use this message and still works.
					return;
				}
			}
			base.WndProc(ref m);
		}

		/**
		 *	InitializeFormメソッド
		 *	タイトルバーを初期化します
		 */
		protected void InitializeForm()
		{
			this.Text = TorvidexLoc.GetLoc().Loc("Please confirm process details");
		}

		/**
		 *	コンストラクタ
		 *	SFManagerが渡されるパターン
		 */
		public ConfirmationForm(ProcessInstruction instruction, SFDataManager manager)
		{
			// Must run first, because the label, button and form helpers set text on the controls
			// it creates.
			this.InitializeComponent();		//部品の初期化
			this.InitializeLabels(instruction, manager);
			this.InitializeButton();		//
			this.InitializeForm();			//

			//右から左に書く言語ならフォームのレイアウトも変更
			if (Utility.isLayoutRightToLeftEnv())
			{
				// RightToLeftLayout mirrors the form only while RightToLeft is Yes, so both are
				// set together.
				this.RightToLeft = RightToLeft.Yes;
				this.RightToLeftLayout = true;
			}
		}

		/**
		 *	コンストラクタ
		 *	ScanFrontが渡されるパターン
		 */
		public ConfirmationForm(ProcessInstruction instruction, ScanFront scanfront)
		{
			this.InitializeComponent();		//部品の初期化
			this.InitializeLabels(instruction, scanfront);
			this.InitializeButton();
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
		 *	インポートするデータが渡されるパターン
		 */
		public ConfirmationForm(ProcessInstruction instruction, SFDataManager manager, SFDataManager importdata)
		{
			this.InitializeComponent();		//部品の初期化
			this.InitializeLabels(instruction, importdata);
			this.InitializeButton();		//
			this.InitializeForm();			//

			//右から左に書く言語ならフォームのレイアウトも変更
			if (Utility.isLayoutRightToLeftEnv())
			{
				this.RightToLeft = RightToLeft.Yes;
				this.RightToLeftLayout = true;
			}
		}
		private void button_Cancel_Click(object sender, EventArgs e)
		{
			// Close is enough here; the form's DialogResult is already set from the button's
			// DialogResult property.
			this.Close();
		}

		private void button_OK_Click(object sender, EventArgs e)
		{
			this.Close();
		}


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
		 *	Label / Button についてです
		 */
		private void InitializeComponent()
		{
			this.button_OK = new System.Windows.Forms.Button();
			this.button_Cancel = new System.Windows.Forms.Button();
			this.label_ProcessDetail = new System.Windows.Forms.Label();
			this.label_ItemCount = new System.Windows.Forms.Label();
			this.label_Data = new System.Windows.Forms.Label();
			this.label_ConfirmMessage = new System.Windows.Forms.Label();
			this.label_ConfirmMessage2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// button_OK
			// 
			this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button_OK.Location = new System.Drawing.Point(302, 204);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(87, 27);
			this.button_OK.TabIndex = 5;
			this.button_OK.Text = "OK";
			this.button_OK.UseVisualStyleBackColor = true;
			this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
			// 
			// button_Cancel
			// 
			this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_Cancel.Location = new System.Drawing.Point(397, 204);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new System.Drawing.Size(87, 27);
			this.button_Cancel.TabIndex = 6;
			this.button_Cancel.Text = "Cancel";
			this.button_Cancel.UseVisualStyleBackColor = true;
			this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
			// 
			// label_ProcessDetail
			// 
			this.label_ProcessDetail.AutoSize = true;
			this.label_ProcessDetail.Location = new System.Drawing.Point(14, 10);
			this.label_ProcessDetail.Name = "label_ProcessDetail";
			this.label_ProcessDetail.Size = new System.Drawing.Size(78, 14);
			this.label_ProcessDetail.TabIndex = 0;
			this.label_ProcessDetail.Text = "ProcessDetail";
			// 
			// label_ItemCount
			// 
			this.label_ItemCount.AutoSize = true;
			this.label_ItemCount.Location = new System.Drawing.Point(14, 43);
			this.label_ItemCount.Name = "label_ItemCount";
			this.label_ItemCount.Size = new System.Drawing.Size(66, 14);
			this.label_ItemCount.TabIndex = 1;
			this.label_ItemCount.Text = "ItemCount";
			// 
			// label_Data
			// 
			this.label_Data.AutoEllipsis = true;
			this.label_Data.Location = new System.Drawing.Point(14, 79);
			this.label_Data.MaximumSize = new System.Drawing.Size(467, 56);
			this.label_Data.Name = "label_Data";
			this.label_Data.Size = new System.Drawing.Size(467, 56);
			this.label_Data.TabIndex = 2;
			this.label_Data.Text = "Data";
			// 
			// label_ConfirmMessage
			// 
			this.label_ConfirmMessage.AutoSize = true;
			this.label_ConfirmMessage.Location = new System.Drawing.Point(14, 170);
			this.label_ConfirmMessage.Name = "label_ConfirmMessage";
			this.label_ConfirmMessage.Size = new System.Drawing.Size(98, 14);
			this.label_ConfirmMessage.TabIndex = 4;
			this.label_ConfirmMessage.Text = "confirm mesasge";
			// 
			// label_ConfirmMessage2
			// 
			this.label_ConfirmMessage2.AutoSize = true;
			this.label_ConfirmMessage2.Location = new System.Drawing.Point(14, 144);
			this.label_ConfirmMessage2.Name = "label_ConfirmMessage2";
			this.label_ConfirmMessage2.Size = new System.Drawing.Size(38, 14);
			this.label_ConfirmMessage2.TabIndex = 3;
			this.label_ConfirmMessage2.Text = "label1";
			// 
			// ConfirmationForm
			// 
			this.AcceptButton = this.button_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.button_Cancel;
			this.ClientSize = new System.Drawing.Size(498, 245);
			this.ControlBox = false;
			this.Controls.Add(this.label_ConfirmMessage2);
			this.Controls.Add(this.label_ConfirmMessage);
			this.Controls.Add(this.label_Data);
			this.Controls.Add(this.label_ItemCount);
			this.Controls.Add(this.label_ProcessDetail);
			this.Controls.Add(this.button_Cancel);
			this.Controls.Add(this.button_OK);
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConfirmationForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "ConfirmationForm";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
