/*
 * Dialog that registers the user with a server. Load fills both fields from the owning main
 * window. The connect button checks the input, sends an entry command through that window and, on
 * a True reply, stores the name and marks the window connected. The owner must be a frmCMain,
 * since both handlers cast it. On any failure the owner's previous server address is put back and
 * the dialog stays open.
 */
using System;
using System.Net;
using System.Windows.Forms;

namespace Client
{
	/// <summary>
	/// サーバに接続（参加登録）するダイアログ
	/// </summary>
	public class frmConnect : System.Windows.Forms.Form
	{
		#region フォーム デザイナ関連
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtServerAddress;
		private System.Windows.Forms.TextBox txtUserName;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion フォーム デザイナ関連



		public frmConnect()
		{
			InitializeComponent();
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
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.txtServerAddress = new System.Windows.Forms.TextBox();
			this.txtUserName = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "サーバアドレス";
			// 
			// txtServerAddress
			// 
			this.txtServerAddress.Location = new System.Drawing.Point(112, 16);
			this.txtServerAddress.Name = "txtServerAddress";
			this.txtServerAddress.Size = new System.Drawing.Size(152, 19);
			this.txtServerAddress.TabIndex = 1;
			this.txtServerAddress.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 52);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "ユーザ名";
			// 
			// txtUserName
			// 
			this.txtUserName.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
			this.txtUserName.Location = new System.Drawing.Point(112, 48);
			this.txtUserName.Name = "txtUserName";
			this.txtUserName.Size = new System.Drawing.Size(152, 19);
			this.txtUserName.TabIndex = 3;
			this.txtUserName.Text = "";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(112, 88);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "接続";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(192, 88);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "キャンセル";
			// 
			// frmConnect
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(282, 127);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnCancel,
																		  this.btnOK,
																		  this.txtUserName,
																		  this.label2,
																		  this.txtServerAddress,
																		  this.label1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmConnect";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "サーバに接続";
			this.Load += new System.EventHandler(this.frmConnect_Load);
			this.ResumeLayout(false);

		}



		//前回の接続先とユーザ名を表示
		private void frmConnect_Load(object sender, System.EventArgs e)
		{
			frmCMain frmMain = (frmCMain)this.Owner;
			this.txtServerAddress.Text = frmMain.GetServerAddress();
			this.txtUserName.Text = frmMain.GetUserName();
		}


		//接続ボタン
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			frmCMain frmMain = (frmCMain)this.Owner;
			string serverAddress = this.txtServerAddress.Text.Trim();
			string userName = this.txtUserName.Text.Trim();
			IPAddress address;

			//入力チェック
			if(serverAddress.Equals("") || userName.Equals(""))
			{
				MessageBox.Show("サーバアドレスとユーザ名を入力してください。"
					,"入力エラー",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			// TryParse accepts only a literal IP address, so a host name such as server is refused
			// here.
			if(!IPAddress.TryParse(serverAddress, out address))
			{
				MessageBox.Show("サーバアドレスにはIPアドレスを入力してください。"
					,"入力エラー",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}

			//送信先を入力したサーバにして参加登録を送信（失敗したら元の接続先に戻す）
			string oldAddress = frmMain.GetServerAddress();
			// The owner's address is switched before sending and restored below when the send
			// fails or the entry is refused, so a failed attempt leaves the earlier destination in
			// place.
			frmMain.SetServerAddress(serverAddress);
			if(!frmMain.SendCommand(AmidaConst.COMMAND_ENTRY + "|" + userName))
			{
				frmMain.SetServerAddress(oldAddress);
				return;
			}

			//参加登録の結果
			if(frmMain.GetReceiveData().Equals("True"))
			{
				frmMain.SetUserName(userName);
				frmMain.SetOnConnect(true);
				this.Close();
			}
			else
			{
				frmMain.SetServerAddress(oldAddress);
				MessageBox.Show("参加者が確定しているため、参加登録は締め切られました。"
					,"お知らせ",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
		}
	}
}
