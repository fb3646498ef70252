/*
 * Base dialog for the read-only list windows. A subclass passes a caption, a heading, a command,
 * and a no-data reply with its message. Load sends the command through the owning frmCMain and
 * fills the list from the reply.
 */
using System;
using System.Windows.Forms;

namespace Client
{
	/// <summary>
	/// サーバに命令を送り、返事（「|」区切り）を一覧表示するダイアログの共通部分
	/// （frmConInfo・frmEventInfo・frmResult）
	/// </summary>
	public class frmInfo : System.Windows.Forms.Form
	{
		private string Command;//送信する命令
		private string NoneAnswer;//該当なしの返事
		private string NoneMessage;//該当なしの時の表示

		#region フォーム デザイナ関連
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.ListBox lbInfo;
		private System.Windows.Forms.Button btnOK;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion フォーム デザイナ関連



		public frmInfo(string _Text, string _Title, string _Command, string _NoneAnswer, string _NoneMessage)
		{
			InitializeComponent();

			this.Text = _Text;
			this.lblTitle.Text = _Title;
			Command = _Command;
			NoneAnswer = _NoneAnswer;
			NoneMessage = _NoneMessage;
		}


		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.lblTitle = new System.Windows.Forms.Label();
			this.lbInfo = new System.Windows.Forms.ListBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(128)));
			this.lblTitle.Location = new System.Drawing.Point(16, 12);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(224, 20);
			this.lblTitle.TabIndex = 0;
			// 
			// lbInfo
			// 
			this.lbInfo.ItemHeight = 12;
			this.lbInfo.Location = new System.Drawing.Point(16, 36);
			this.lbInfo.Name = "lbInfo";
			this.lbInfo.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.lbInfo.Size = new System.Drawing.Size(224, 184);
			this.lbInfo.TabIndex = 1;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(165, 232);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			// 
			// frmInfo
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnOK;
			this.ClientSize = new System.Drawing.Size(256, 267);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnOK,
																		  this.lbInfo,
																		  this.lblTitle});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmInfo";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Load += new System.EventHandler(this.frmInfo_Load);
			this.ResumeLayout(false);

		}



		//サーバに命令を送り、返事を一覧に表示する
		private void frmInfo_Load(object sender, System.EventArgs e)
		{
			frmCMain frmMain = (frmCMain)this.Owner;
			// If the send fails the list stays empty and nothing more is shown here.
			if(!frmMain.SendCommand(Command)) return;

			string answer = frmMain.GetReceiveData();
			// A null NoneAnswer never equals the reply, so every answer is split; for example a|b
			// shows two rows.
			if(answer.Equals(NoneAnswer))
			{
				this.lbInfo.Items.Add(NoneMessage);
			}
			else
			{
				// An empty reply still yields one empty row.
				this.lbInfo.Items.AddRange(answer.Split('|'));
			}
		}
	}
}
