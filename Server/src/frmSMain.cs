/*
 * Runs a ladder-lottery server as a Windows form. A background thread accepts TCP connections, and
 * each connection is read once; the first '|'-separated field picks a handler, which runs on the
 * form's thread, sends one reply and then the socket is closed. The operator adds events, fixes
 * the participant list (which saves the events, builds the ladder and closes entry), waits for
 * every participant to claim a start position, then draws. The draw puts events at random bottom
 * positions and traces each start down the ladder into each participant's EventNum. The network
 * handlers and the buttons share the datasets, hash tables and flags below.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Text;
using System.Data;
using Client;

namespace Server
{
	/// <summary>
	/// frmSMain の概要の説明です。
	/// </summary>
	public class frmSMain: System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu3;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem9;
		/// <summary>
		/// Event names typed by the operator; SaveEvents numbers them 1, 2, 3... in the order they
		/// appear here.
		/// </summary>
		private System.Windows.Forms.ListBox lbEvent;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DataGrid dgParticipants;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.DataGridTableStyle dgcSelected;
		private System.Windows.Forms.Button btnDisconnect;
		private System.Windows.Forms.Label lblParticipantsCount;
		private System.Windows.Forms.Button btnFix;
		private System.Windows.Forms.Button btnGo;
		private System.Windows.Forms.StatusBar sts;
		private System.Windows.Forms.StatusBarPanel sbp1;
		private System.Windows.Forms.TextBox txtEvent;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.Button btnReload;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem10;
		//
		//保存用変数
		//
		protected dsParticipants dsP;
		/// <summary>
		/// Events table, keyed on EventNum once the form loads; it stays empty until the
		/// participant list is fixed.
		/// </summary>
		protected dsEvents dsE;
		/// <summary>
		/// Reset before each BeginAccept and set when the accept completes, so Round only starts
		/// the next accept after the previous one has finished.
		/// </summary>
		private ManualResetEvent SocketEvent = new ManualResetEvent(false);
		/// <summary>
		/// True while new entries are accepted. CheckEntry sends it to the client as "True" or
		/// "False", and SendLotsInfo refuses to send the ladder while it is true.
		/// </summary>
		private bool swEntryOK;
		/// <summary>
		/// Set only after the draw; SendResult and SendResultAll reply "NG" until then.
		/// </summary>
		private bool swDrawLots = false;
		/// <summary>
		/// Horizontal-bar density in tenths: 4 means the first gap gets 0.4 × HBAR_COUNT random
		/// placement attempts.
		/// </summary>
		private int HBarRatio;
		/// <summary>
		/// One ArrayList per gap between neighbouring vertical lines (participants − 1 entries),
		/// each holding HBAR_COUNT HBar objects, one per row.
		/// </summary>
		private ArrayList alLots = null;
		private Socket Sock;
		private Thread tMain;					//接続受付用のスレッド
		/// <summary>
		/// Keys 1..N (selection number) map to "T" while free and "F" once taken.
		/// </summary>
		private Hashtable htSelect = null;		//選択番号の保存用
		/// <summary>
		/// Keys 0..N−1 (selection number − 1) map to the IP address that claimed that number, or ""
		/// while unclaimed.
		/// </summary>
		private Hashtable htUserSel = null;		//選択番号と参加者の関連付け用
		/// <summary>
		/// Indexed by bottom position; each value is the EventNum placed there, or 0 when that
		/// position has no event.
		/// </summary>
		private ArrayList alEvents = null;

		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Recreated before every BeginSend and set by SendCallback. Each send method waits on it,
		/// and because those methods run inside Invoke, the form thread is blocked until the send
		/// completes.
		/// </summary>
		private ManualResetEvent sendDone;

		public frmSMain()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmSMain));
			this.mainMenu3 = new System.Windows.Forms.MainMenu();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.lbEvent = new System.Windows.Forms.ListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.dgParticipants = new System.Windows.Forms.DataGrid();
			this.dgcSelected = new System.Windows.Forms.DataGridTableStyle();
			this.label2 = new System.Windows.Forms.Label();
			this.btnDisconnect = new System.Windows.Forms.Button();
			this.btnFix = new System.Windows.Forms.Button();
			this.btnGo = new System.Windows.Forms.Button();
			this.lblParticipantsCount = new System.Windows.Forms.Label();
			this.sts = new System.Windows.Forms.StatusBar();
			this.sbp1 = new System.Windows.Forms.StatusBarPanel();
			this.txtEvent = new System.Windows.Forms.TextBox();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnRemove = new System.Windows.Forms.Button();
			this.btnReload = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dgParticipants)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sbp1)).BeginInit();
			this.SuspendLayout();
			// 
			// mainMenu3
			// 
			this.mainMenu3.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem2,
																					  this.menuItem4});
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 0;
			this.menuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem7,
																					  this.menuItem1,
																					  this.menuItem10,
																					  this.menuItem9});
			this.menuItem2.Text = "ファイル(&F)";
			// 
			// menuItem7
			// 
			this.menuItem7.Enabled = false;
			this.menuItem7.Index = 0;
			this.menuItem7.Text = "くじ結果を保存(&S)";
			this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 1;
			this.menuItem1.Text = "オプション(O)...";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem10
			// 
			this.menuItem10.Index = 2;
			this.menuItem10.Text = "-";
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 3;
			this.menuItem9.Text = "終了(&X)";
			this.menuItem9.Click += new System.EventHandler(this.menuItem9_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 1;
			this.menuItem4.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem5,
																					  this.menuItem6});
			this.menuItem4.Text = "ヘルプ(&H)";
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 0;
			this.menuItem5.Text = "あみだくんV3 ヘルプ(&H)";
			this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 1;
			this.menuItem6.Text = "バージョン情報(&A)";
			this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
			// 
			// lbEvent
			// 
			this.lbEvent.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(128)));
			this.lbEvent.ItemHeight = 16;
			this.lbEvent.Location = new System.Drawing.Point(16, 40);
			this.lbEvent.Name = "lbEvent";
			this.lbEvent.Size = new System.Drawing.Size(160, 164);
			this.lbEvent.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(128)));
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 23);
			this.label1.TabIndex = 1;
			this.label1.Text = "【イベント】";
			// 
			// dgParticipants
			// 
			this.dgParticipants.AllowNavigation = false;
			this.dgParticipants.AllowSorting = false;
			this.dgParticipants.AlternatingBackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(224)), ((System.Byte)(192)));
			this.dgParticipants.BackColor = System.Drawing.Color.White;
			this.dgParticipants.BackgroundColor = System.Drawing.Color.White;
			this.dgParticipants.CaptionVisible = false;
			this.dgParticipants.CausesValidation = false;
			this.dgParticipants.ColumnHeadersVisible = false;
			this.dgParticipants.DataMember = "";
			this.dgParticipants.FlatMode = true;
			this.dgParticipants.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(128)));
			this.dgParticipants.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			this.dgParticipants.HeaderBackColor = System.Drawing.Color.Navy;
			this.dgParticipants.HeaderForeColor = System.Drawing.Color.White;
			this.dgParticipants.Location = new System.Drawing.Point(192, 40);
			this.dgParticipants.Name = "dgParticipants";
			this.dgParticipants.ParentRowsVisible = false;
			this.dgParticipants.ReadOnly = true;
			this.dgParticipants.RowHeadersVisible = false;
			this.dgParticipants.Size = new System.Drawing.Size(340, 168);
			this.dgParticipants.TabIndex = 2;
			this.dgParticipants.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																									   this.dgcSelected});
			this.dgParticipants.TabStop = false;
			// 
			// dgcSelected
			// 
			this.dgcSelected.AllowSorting = false;
			this.dgcSelected.ColumnHeadersVisible = false;
			this.dgcSelected.DataGrid = this.dgParticipants;
			this.dgcSelected.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgcSelected.MappingName = "";
			this.dgcSelected.ReadOnly = true;
			this.dgcSelected.RowHeadersVisible = false;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(128)));
			this.label2.Location = new System.Drawing.Point(192, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(112, 23);
			this.label2.TabIndex = 3;
			this.label2.Text = "【参加者情報】";
			// 
			// btnDisconnect
			// 
			this.btnDisconnect.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(128)));
			this.btnDisconnect.Location = new System.Drawing.Point(488, 12);
			this.btnDisconnect.Name = "btnDisconnect";
			this.btnDisconnect.Size = new System.Drawing.Size(40, 24);
			this.btnDisconnect.TabIndex = 4;
			this.btnDisconnect.Text = "クリア";
			this.btnDisconnect.Click += new System.EventHandler(this.btnDisconnect_Click);
			// 
			// btnFix
			// 
			this.btnFix.Enabled = false;
			this.btnFix.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(128)));
			this.btnFix.Location = new System.Drawing.Point(424, 224);
			this.btnFix.Name = "btnFix";
			this.btnFix.Size = new System.Drawing.Size(104, 32);
			this.btnFix.TabIndex = 5;
			this.btnFix.Text = "参加者確定";
			this.btnFix.Click += new System.EventHandler(this.btnFix_Click);
			// 
			// btnGo
			// 
			this.btnGo.Enabled = false;
			this.btnGo.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(128)));
			this.btnGo.Location = new System.Drawing.Point(312, 224);
			this.btnGo.Name = "btnGo";
			this.btnGo.Size = new System.Drawing.Size(104, 32);
			this.btnGo.TabIndex = 6;
			this.btnGo.Text = "くじ引き";
			this.btnGo.Click += new System.EventHandler(this.btnGo_Click);
			// 
			// lblParticipantsCount
			// 
			this.lblParticipantsCount.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(128)));
			this.lblParticipantsCount.Location = new System.Drawing.Point(296, 16);
			this.lblParticipantsCount.Name = "lblParticipantsCount";
			this.lblParticipantsCount.Size = new System.Drawing.Size(128, 16);
			this.lblParticipantsCount.TabIndex = 7;
			this.lblParticipantsCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// sts
			// 
			this.sts.Location = new System.Drawing.Point(0, 269);
			this.sts.Name = "sts";
			this.sts.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																				   this.sbp1});
			this.sts.ShowPanels = true;
			this.sts.Size = new System.Drawing.Size(546, 22);
			this.sts.SizingGrip = false;
			this.sts.TabIndex = 9;
			// 
			// sbp1
			// 
			this.sbp1.MinWidth = 100;
			this.sbp1.Width = 550;
			// 
			// txtEvent
			// 
			this.txtEvent.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(128)));
			this.txtEvent.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
			this.txtEvent.Location = new System.Drawing.Point(16, 216);
			this.txtEvent.MaxLength = 10;
			this.txtEvent.Name = "txtEvent";
			this.txtEvent.Size = new System.Drawing.Size(128, 20);
			this.txtEvent.TabIndex = 10;
			this.txtEvent.Text = "";
			// 
			// btnAdd
			// 
			this.btnAdd.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(128)));
			this.btnAdd.Location = new System.Drawing.Point(152, 216);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(40, 24);
			this.btnAdd.TabIndex = 11;
			this.btnAdd.Text = "追加";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnRemove
			// 
			this.btnRemove.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(128)));
			this.btnRemove.Location = new System.Drawing.Point(136, 12);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(40, 24);
			this.btnRemove.TabIndex = 12;
			this.btnRemove.Text = "削除";
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// btnReload
			// 
			this.btnReload.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(128)));
			this.btnReload.Location = new System.Drawing.Point(448, 12);
			this.btnReload.Name = "btnReload";
			this.btnReload.Size = new System.Drawing.Size(40, 24);
			this.btnReload.TabIndex = 13;
			this.btnReload.Text = "最新";
			this.btnReload.Click += new System.EventHandler(this.btnReload_Click);
			// 
			// frmSMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(546, 291);
			this.Controls.Add(this.btnReload);
			this.Controls.Add(this.btnRemove);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.txtEvent);
			this.Controls.Add(this.dgParticipants);
			this.Controls.Add(this.sts);
			this.Controls.Add(this.lblParticipantsCount);
			this.Controls.Add(this.btnGo);
			this.Controls.Add(this.btnFix);
			this.Controls.Add(this.btnDisconnect);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lbEvent);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Menu = this.mainMenu3;
			this.Name = "frmSMain";
			this.Text = "あみだくん　V3　サーバ";
			this.Load += new System.EventHandler(this.frmSMain_Load);
			((System.ComponentModel.ISupportInitialize)(this.dgParticipants)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sbp1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// The form's Load handler starts the server, so the listener lives exactly as long as
			// this message loop.
			Application.Run(new frmSMain());
		}

		/// <summary>
		/// Builds the empty datasets and selection tables, starts listening and sets up the grid.
		/// </summary>
		private void frmSMain_Load(object sender, System.EventArgs e)
		{
			//初期化
			swEntryOK = true;
			HBarRatio = 4;
			

			dsP = new dsParticipants();
			// Keying on IPAddress gives one row per remote address; Rows.Find and Rows.Contains
			// elsewhere depend on this key.
			dsP.PARTICIPANT.PrimaryKey = new DataColumn[] {dsP.PARTICIPANT.Columns["IPAddress"]};

			dsE = new dsEvents();
			// EventNum key lets results look up an event name with Rows.Find.
			dsE.EVENTS.PrimaryKey = new DataColumn[] {dsE.EVENTS.Columns["EventNum"]};

			htSelect = new Hashtable();
			htUserSel = new Hashtable();
			
			//接続受付開始
			StartServer();
			
			//画面初期化
			SetParticipantsView();
			// Bound after SetParticipantsView so the table style, whose MappingName is the table
			// name, applies to this binding.
			dgParticipants.SetDataBinding(dsP, dsP.PARTICIPANT.TableName);
		}

		/// <summary>
		/// 「上横線率」を返します。
		/// </summary>
		/// <returns>上横線率</returns>
		public int GetHBarRatio()
		{
			// Read by AddHBar, so a new value only affects ladders built by later fixes.
			return this.HBarRatio;
		}
		/// <summary>
		/// 上横線率を設定する。
		/// </summary>
		/// <param name="_HBarRatio">上横線率</param>
		public void SetHBarRatio(int _HBarRatio)
		{
			// No range check; a value of 0 gives no placement attempts, so the ladder has no bars.
			this.HBarRatio = _HBarRatio;
		}

		/// <summary>
		/// サーバを起動する
		/// </summary>
		private void StartServer()
		{
			//ローカルホストのIPアドレスを取得する
			IPAddress myAddress = Dns.GetHostByName(Dns.GetHostName()).AddressList[0];
			
			//ソケットの作成
			Sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			// Bind must come before Listen; the backlog of 30 caps pending connections not yet
			// accepted.
			try
			{
				//指定したローカルのIPアドレス、ポートとソケットを紐付ける
				Sock.Bind(new IPEndPoint(myAddress, AmidaConst.CONNECT_PORT));
				//接続の受付
				Sock.Listen(30);

				// Reached only when Bind and Listen both succeed; on failure the message box is
				// shown instead.
				sbp1.Text = "サーバ起動しました。";
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
			
			
			//スレッドを立て、利用者からの受付処理を開始する
			tMain = new Thread(new ThreadStart(Round));
			// Background thread so it does not keep the process alive after the form closes.
			tMain.IsBackground = true;
			tMain.Start();
		}


		/// <summary>
		/// 利用者からの接続を受け付ける
		/// </summary>
		private void Round()
		{
			// Any exception from BeginAccept or WaitOne ends the loop silently, and no further
			// connections are accepted.
			try
			{
				while(true)
				{
					//「非シグナル」状態に設定する
					SocketEvent.Reset();
					
					//利用者からの接続が利用できるまで待機。
					//利用できた場合はクライアントの状態出力に続く。
					Sock.BeginAccept(new AsyncCallback(OnConnectRequest), Sock);
					
					// Blocks until OnConnectRequest signals that this accept has completed.
					SocketEvent.WaitOne();
				}
			}
			catch{}
		}



		/// <summary>
		/// 利用者からの接続が利用できたときにシグナル状態にして、
		/// 利用者情報を受信する
		/// </summary>
		/// <param name="ar">接続要求の非同期結果</param>
		private void OnConnectRequest(IAsyncResult ar)
		{
			//「受信終了」シグナルを伝える
			SocketEvent.Set();
			// The listening socket, passed as the state argument by Round.
			Socket listener = (Socket)ar.AsyncState;
			try 
			{
				//IPアドレス等の情報
				Socket handler = listener.EndAccept(ar);
				// The status bar belongs to the form thread, so the update goes through Invoke.
				this.Invoke(new MethodInvoker(delegate { sbp1.Text = ((IPEndPoint)handler.RemoteEndPoint).Address.ToString() + "から接続されました。"; }));
				//利用者情報の受信
				StateObject state = new StateObject();
				state.workSocket = handler;
				// Only one receive of up to 2048 bytes is made per connection, so a command has to
				// arrive in that single read.
				handler.BeginReceive(state.buffer, 0, 2048, 0,new AsyncCallback(ReadCallback), state);
			}
			catch{}
			
		}

		/// <summary>
		/// 受信仕分け
		/// </summary>
		/// <param name="ar">受信情報</param>
		private void ReadCallback(IAsyncResult ar)
		{
			//実際に受信されたバイト数
			int bytesRead;
			//String変数
			string content = string.Empty;

			// Carries the accepted socket and the buffer filled by the receive.
			StateObject state = (StateObject)ar.AsyncState;
			Socket handler = state.workSocket;
			//受信前に切断（リセット）された場合は受信なしとして扱う
			try
			{
				// A reset before any data arrives raises SocketException, which is treated like a
				// clean zero-byte close.
				bytesRead = handler.EndReceive(ar);
			}
			catch(SocketException)
			{
				bytesRead = 0;
			}

			// Zero bytes means the peer closed without sending a command; nothing is replied.
			if (bytesRead <= 0)
			{
				handler.Close();
				return;
			}

			// Copies only the bytes actually received so unused buffer bytes are not decoded.
			byte[] byteData = new byte[bytesRead];
			Array.Copy(state.buffer, byteData, bytesRead);
			
			//文字列に変換する
			content = Encoding.UTF8.GetString(byteData).Trim();

			// For example "CMD|Taro" splits into ["CMD","Taro"]; the first element selects the
			// handler and the second is its argument.
			string[] strCnt = content.Split('|');
			//先頭の命令で処理を仕分ける（画面を変更するのでフォームのスレッドで）
			this.Invoke(new MethodInvoker(delegate {
			switch(strCnt[0])
			{
				// CheckEntry always sends the entry flag; the name is stored only if entry is
				// still open.
				case AmidaConst.COMMAND_ENTRY:
					//期間中にまだ接続していなければ続行
					if(CheckEntry(handler))
					{
						//参加者情報を設定する
						SetParticipantsInfo(((IPEndPoint)handler.RemoteEndPoint).Address.ToString(), strCnt[1]);
					}
					break;
				case AmidaConst.COMMAND_LOTS:
					//くじ情報の送信
					SendLotsInfo(handler);
					break;
				case AmidaConst.COMMAND_EVENT:
					SendEventInfo(handler);
					break;
				// A missing or non-numeric number produces no reply at all; the socket is simply
				// closed.
				case AmidaConst.COMMAND_SELECT:
					//選択番号の確認
					int selectedNumber;
					if(strCnt.Length > 1 && int.TryParse(strCnt[1], out selectedNumber))
					{
						CheckSelectable(handler, selectedNumber);
					}
					break;
				case AmidaConst.COMMAND_RESULT:
					SendResult(handler);
					break;
				case AmidaConst.COMMAND_RESULTALL:
					SendResultAll(handler);
					break;
				case AmidaConst.COMMAND_CONINFO:
					SendConInfo(handler);
					break;
			}
			}));
			//返事を送り終えたので接続を閉じる
			handler.Close();
		}

		/// <summary>
		/// 参加者情報を一時格納する
		/// </summary>
		/// <param name="_IPAddress">IPアドレス</param>
		/// <param name="_UserName">参加者氏名</param>
		private void SetParticipantsInfo(string _IPAddress, string _UserName)
		{
			// An existing row keeps its Selected and SelectedNumber and only gets the new name; a
			// new row starts as "未選択".
			dsParticipants.PARTICIPANTRow dr = null;
			//対象行取得
			if(dsP.PARTICIPANT.Rows.Contains(_IPAddress))
			{
				dr = (dsParticipants.PARTICIPANTRow)dsP.PARTICIPANT.Rows.Find(_IPAddress);
				dr.UserName = _UserName;
			}
			else
			{
				dr = dsP.PARTICIPANT.NewPARTICIPANTRow();
				dr.IPAddress = _IPAddress;
				dr.UserName = _UserName;
				dr.Selected = "未選択";
				dsP.PARTICIPANT.AddPARTICIPANTRow(dr);
			}
			// The count is refreshed on every call, and the fix button needs at least two
			// participants.
			lblParticipantsCount.Text = "現在の参加者＝ " + dsP.PARTICIPANT.Rows.Count + " 人";
			//参加者が２人未満の場合
			if(dsP.PARTICIPANT.Rows.Count < 2)
			{
				//参加者確定ボタンを非アクティブにする
				btnFix.Enabled = false;
			}
			else
			{
				//参加者確定ボタンをアクティブにする
				btnFix.Enabled = true;
			}
		}

		
		/// <summary>
		/// 参加者情報のグリッドを設定する
		/// </summary>
		private void SetParticipantsView()
		{
			//グリッドのスタイル
			System.Windows.Forms.DataGridTableStyle dgStyle = new DataGridTableStyle();
			// Must equal the bound table's name, otherwise the grid ignores this style.
			dgStyle.MappingName = dsP.PARTICIPANT.TableName;
			dgStyle.AlternatingBackColor = System.Drawing.Color.PaleGoldenrod;
			dgStyle.RowHeadersVisible = false;
			//グリッドに追加する
			dgParticipants.TableStyles.Add(dgStyle);

			//カラムのスタイル
			System.Windows.Forms.DataGridTextBoxColumn dgColStyle01 = new DataGridTextBoxColumn();
			System.Windows.Forms.DataGridTextBoxColumn dgColStyle02 = new DataGridTextBoxColumn();
			System.Windows.Forms.DataGridTextBoxColumn dgColStyle03 = new DataGridTextBoxColumn();
			System.Windows.Forms.DataGridTextBoxColumn dgColStyle04 = new DataGridTextBoxColumn();
			// Column order on screen is Selected, IPAddress, UserName, EventNum.
			dgColStyle01.MappingName = "Selected";
			dgColStyle02.MappingName = "IPAddress";
			dgColStyle03.MappingName = "UserName";
			dgColStyle04.MappingName = "EventNum";
			// Shows EventNum as blank until DrawLots assigns it.
			dgColStyle04.NullText = "";
			dgColStyle01.Width = 65;
			dgColStyle01.Alignment = HorizontalAlignment.Center;
			dgColStyle02.Width = 110;
			dgColStyle02.Alignment = HorizontalAlignment.Center;
			dgColStyle03.Width = 120;
			dgColStyle03.Alignment = HorizontalAlignment.Left;
			dgColStyle04.Width = 20;
			dgColStyle04.Alignment = HorizontalAlignment.Center;
			//グリッドに追加する
			dgStyle.GridColumnStyles.Add(dgColStyle01);
			dgStyle.GridColumnStyles.Add(dgColStyle02);
			dgStyle.GridColumnStyles.Add(dgColStyle03);
			dgStyle.GridColumnStyles.Add(dgColStyle04);
		}


		/// <summary>
		/// 期間中に参加者情報を送信していないことを確認する（その参加者が結果が出るまで１回しか参加できないようにするため）
		/// </summary>
		/// <param name="handler">ソケット</param>
		/// <returns>true=送信O.K. false=NG</returns>
		private bool CheckEntry(Socket handler)
		{
			// A fresh event for this send; SendCallback sets it when the send finishes.
			this.sendDone = new ManualResetEvent(false);

			// bool.ToString gives "True" or "False", which is what the client receives.
			byte[] byteData = Encoding.UTF8.GetBytes(swEntryOK.ToString());
			handler.BeginSend(byteData, 0, byteData.Length, 0,new AsyncCallback(SendCallback), handler);
			sendDone.WaitOne();

			// The caller records the entry only when this is true.
			return swEntryOK;
		}


		/// <summary>
		/// 指定された行が選択可能かを判定し、送る
		/// </summary>
		/// <param name="handler">ソケット</param>
		private void CheckSelectable(Socket handler, int SelectedNumber)
		{
			//返事用文字列
			string back = "";
			//選択状況保存用文字列（「|」区切りで送る）
			StringBuilder currentSelect = new StringBuilder();

			dsParticipants.PARTICIPANTRow dr = null;

			//参加者で行が選択済でないならば
			//対象行取得
			//（相手先IPアドレス）
			string RemoteAddress = ((IPEndPoint)handler.RemoteEndPoint).Address.ToString();
			// The requester is found by remote IP, so an address that never entered gets null.
			dr = (dsParticipants.PARTICIPANTRow)dsP.PARTICIPANT.Rows.Find(RemoteAddress);
			
			// NG when the address is not a participant, has already chosen, asks for a number
			// outside 1..N (or anything before the fix, while htSelect is empty), or asks for a
			// number already taken.
			if(dr == null || !dr.IsSelectedNumberNull() || !htSelect.ContainsKey(SelectedNumber) || ((string)htSelect[SelectedNumber]).Equals("F"))
			{
				//NGを送信
				back = "NG";
			}
			else
			{
				//OKを送信
				back = "OK";
				
				//選択し終えた人は２度と選択できないようにする処理
				//選択し終えたというフラグをたて，
				//その人は他人の選択結果を見ることができないようにする。
				dr.SelectedNumber = SelectedNumber;
				dr.Selected = "選択済";
				htSelect[SelectedNumber] = "F";
				htUserSel[SelectedNumber - 1] = RemoteAddress;
			}

			//現在の選択状況を送る
			for(int i = 0; i < htSelect.Count; i++)
			{
				currentSelect.Append((string)htSelect[i + 1] + "|");
			}

			//返事用と現在の選択状況を結合し送信する
			//返事用|選択状況1|選択状況2|.....
			string strCnt = back;
			// Before the fix htSelect is empty, and the reply is just the bare "OK"/"NG" word.
			if(currentSelect.Length > 0)
			{
				strCnt = back + "|" + currentSelect.ToString().Substring(0, currentSelect.Length - 1);
			}
			this.sendDone = new ManualResetEvent(false);

			byte[] byteData = Encoding.UTF8.GetBytes(strCnt);
			handler.BeginSend(byteData, 0, byteData.Length, 0,new AsyncCallback(SendCallback), handler);
			sendDone.WaitOne();
		}


		/// <summary>
		/// 参加者名のみ取得し送信
		/// </summary>
		/// <param name="handler">ソケット</param>
		private void SendConInfo(Socket handler)
		{
			//参加者情報保存文字列
			StringBuilder UserInfo = new StringBuilder();

			// Names are sent in table row order, joined by '|'; with no participants an empty
			// string is sent.
			foreach (dsParticipants.PARTICIPANTRow dr in dsP.PARTICIPANT)
			{
				UserInfo.Append(dr.UserName);
				UserInfo.Append("|");
			}
			
			//末尾の区切り文字を除去しておく
			string strCnt = string.Empty;
			if(UserInfo.Length > 0)
			{
				strCnt = UserInfo.ToString().Substring(0, UserInfo.Length - 1);
			}

			this.sendDone = new ManualResetEvent(false);
			byte[] byteData = Encoding.UTF8.GetBytes(strCnt);
			handler.BeginSend(byteData, 0, byteData.Length, 0,new AsyncCallback(SendCallback), handler);
			sendDone.WaitOne();
		}


		/// <summary>
		/// イベント名のみを取得し送信
		/// </summary>
		/// <param name="handler">ソケット</param>
		private void SendEventInfo(Socket handler)
		{
			//イベント情報格納
			StringBuilder currentEvents = new StringBuilder();
			string strCnt = string.Empty;

			// Each event is sent as "number-name", for example "1-Prize|2-Gift".
			foreach (dsEvents.EVENTSRow dr in dsE.EVENTS)
			{
				currentEvents.Append(dr.EventNum + "-" + dr.EventName);
				currentEvents.Append("|");
			}

			// Events exist only after the fix, so earlier requests get "NotFound".
			if(currentEvents.Length == 0)
			{
				strCnt = "NotFound";
			}
			else
			{
				strCnt = currentEvents.ToString().Substring(0, currentEvents.Length - 1);
			}

			//送信
			this.sendDone = new ManualResetEvent(false);
			byte[] byteData = Encoding.UTF8.GetBytes(strCnt);
			handler.BeginSend(byteData, 0, byteData.Length, 0,new AsyncCallback(SendCallback), handler);
			sendDone.WaitOne();
		}


		/// <summary>
		/// 個人の結果を送信
		/// </summary>
		/// <param name="handler">ソケット</param>
		private void SendResult(Socket handler)
		{
			string strCnt = string.Empty;

			if(swDrawLots)
			{
				//データ格納
				StringBuilder lots = new StringBuilder();
				//参加者でなければ「NotFound」を先頭に付ける
				dsParticipants.PARTICIPANTRow dr = (dsParticipants.PARTICIPANTRow)dsP.PARTICIPANT.Rows.Find(((IPEndPoint)handler.RemoteEndPoint).Address.ToString());
				// The first field is the requester's EventNum, or "NotFound" when the address is
				// not a participant.
				lots.Append(dr == null ? "NotFound" : dr.EventNum.ToString());
				lots.Append("|");
				// Then one field per bottom position, e.g. alEvents [0,2,1] with requester
				// EventNum 2 gives "2|0|2|1".
				for(int i = 0; i < alEvents.Count; i++)
				{
					lots.Append(alEvents[i]);
					lots.Append("|");
				}

				strCnt = lots.ToString().Substring(0, lots.Length - 1);
			}
			else
			{
				strCnt = "NG";
			}

			this.sendDone = new ManualResetEvent(false);
			byte[] byteData = Encoding.UTF8.GetBytes(strCnt);
			handler.BeginSend(byteData, 0, byteData.Length, 0,new AsyncCallback(SendCallback), handler);
			sendDone.WaitOne();
		}


		/// <summary>
		/// 全員の結果を送信
		/// </summary>
		/// <param name="handler">ソケット</param>
		private void SendResultAll(Socket handler)
		{
			string strCnt = "";

			if(swDrawLots)
			{
				//データ格納
				StringBuilder lots = new StringBuilder();
				dsParticipants.PARTICIPANTRow dr = null;
				// Only participants with a nonzero EventNum, meaning they won an event, are
				// listed, as "event -> name 様".
				for(int i = 0; i < dsP.PARTICIPANT.Rows.Count; i++)
				{
					dr = (dsParticipants.PARTICIPANTRow)dsP.PARTICIPANT.Rows[i];
					if(dr.EventNum != 0)
					{
						lots.Append(((dsEvents.EVENTSRow)dsE.EVENTS.Rows.Find(dr.EventNum)).EventName);
						lots.Append(" -> ");
						lots.Append(dr.UserName + " 様");
						lots.Append("|");
					}
				}
				
				// If no participant won an event the reply is an empty string rather than "NG".
				if(lots.Length > 0)
				{
					strCnt = lots.ToString().Substring(0, lots.Length - 1);
				}

			}
			else
			{
				strCnt = "NG";
			}

			this.sendDone = new ManualResetEvent(false);
			byte[] byteData = Encoding.UTF8.GetBytes(strCnt);
			handler.BeginSend(byteData, 0, byteData.Length, 0,new AsyncCallback(SendCallback), handler);
			sendDone.WaitOne();
		}


		/// <summary>
		/// 線情報送信
		/// </summary>
		/// <param name="handler">ソケット</param>
		private void SendLotsInfo(Socket handler)
		{
			//くじ情報保存文字列
			StringBuilder strInfo = new StringBuilder();
			//送る文字列をここに
			string strCnt = string.Empty;

			// まだ参加者が確定していないなら，
			if(swEntryOK)
			{
				//NotFoundを送信
				strCnt = "NotFound";
			}
			else
			{
				//それ以外なら線情報を送信
				//参加者数，の後に線情報が付く
				strInfo.Append(dsP.PARTICIPANT.Rows.Count + "?");
				
				// Sends the participant count and then, for each gap, one T/F flag per row. With
				// two gaps and two rows the text grows "3?" → "3?T|F?" → "3?T|F?F|T?" and then
				// loses its final '?': "3?T|F?F|T".
				for(int i = 0; i < alLots.Count; i++)
				{
					ArrayList hBars = (ArrayList)alLots[i];

					for(int j = 0; j < AmidaConst.HBAR_COUNT; j++)
					{
						// Keeps the first letter of "True"/"False", so each row is "T" or "F".
						strInfo.Append(((HBar)hBars[j]).HasBar().ToString().Substring(0, 1) + "|");
					}
					
					//取り出した１本分の上横線は，「|」ではなく「?」で区切る。
					strInfo.Replace('|', '?', strInfo.Length - 1, 1);
				}
				//末尾の区切り文字を除去しておく
				strCnt = strInfo.ToString().Substring(0, strInfo.Length - 1);
			}
			this.sendDone = new ManualResetEvent(false);
			byte[] byteData = Encoding.UTF8.GetBytes(strCnt);
			handler.BeginSend(byteData, 0, byteData.Length, 0,new AsyncCallback(SendCallback), handler);
			sendDone.WaitOne();
		}


		/// <summary>
		/// 送信完了をシグナル状態にする
		/// </summary>
		/// <param name="ar">送信完了通知</param>
		private void SendCallback(IAsyncResult ar)
		{
			// The socket passed as state by the BeginSend calls.
			Socket handler = (Socket) ar.AsyncState;
			//相手が切断していても送信待ちは終える
			try
			{
				// Errors from a peer that has disconnected are swallowed so the waiting send
				// method is still released.
				handler.EndSend(ar);
			}
			catch(SocketException){}
			
			// Releases the send method that is waiting on the current sendDone.
			sendDone.Set();
		}


		/// <summary>
		/// メニューの終了を選択した場合の処理
		/// </summary>
		private void menuItem9_Click(object sender, System.EventArgs e)
		{
			//閉じる
			Application.Exit();
		}


		/// <summary>
		/// 結果保存
		/// </summary>
		private void menuItem7_Click(object sender, System.EventArgs e)
		{
			// Writes the same "event -> name 様" lines as SendResultAll, one per line, followed by
			// a rule and the current date and time.
			StringBuilder lots = new StringBuilder();
			dsParticipants.PARTICIPANTRow dr = null;
			//行作成
			for(int i = 0; i < dsP.PARTICIPANT.Rows.Count; i++)
			{
				dr = (dsParticipants.PARTICIPANTRow)dsP.PARTICIPANT.Rows[i];
				if(dr.EventNum != 0)
				{
					lots.Append(((dsEvents.EVENTSRow)dsE.EVENTS.Rows.Find(dr.EventNum)).EventName);
					lots.Append(" -> ");
					lots.Append(dr.UserName + " 様");
					lots.Append("\r\n");
				}
			}

			lots.Append("------------------");
			lots.Append("\r\n");
			lots.Append(DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToLongTimeString());
		

			//ファイル保存場所
			SaveFileDialog dlg = new SaveFileDialog();
			// Defaults to the desktop; the file is overwritten and encoded as Shift_JIS.
			dlg.FileName = "AmidaResult.txt";
			dlg.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
			if(dlg.ShowDialog(this) == DialogResult.OK)
			{
				StreamWriter writer = new StreamWriter(dlg.FileName, false, Encoding.GetEncoding("Shift_JIS"));
				writer.WriteLine(lots.ToString());
				writer.Close();
			}
			
		}


		/// <summary>
		/// ヘルプ表示
		/// </summary>
		private void menuItem5_Click(object sender, System.EventArgs e)
		{
			// The help file name is relative, so it is looked up from the working directory.
			Help.ShowHelp(this, "AmidaV3.chm");
		}


		/// <summary>
		/// バージョン情報表示
		/// </summary>
		private void menuItem6_Click(object sender, System.EventArgs e)
		{
			// Modal, so the main form is inactive until it closes.
			frmVersion frm = new frmVersion();
			frm.ShowDialog(this);
		}


		/// <summary>
		/// オプション表示
		/// </summary>
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			// Modal options dialog, opened with this form as owner.
			frmOption frm = new frmOption();
			frm.ShowDialog(this);
		}


		/// <summary>
		/// イベント確認と参加者確定ボタン
		/// </summary>
		private void btnFix_Click(object sender, System.EventArgs e)
		{
			//入力チェック
			if(CheckEvents())
			{
				//イベント保存
				SaveEvents();

				//くじ引き
				CreateLots();
				
				//イベント追加できないように
				swEntryOK = false;
				// Locks the event list and participant controls so the saved events and ladder
				// stay consistent with the participant count used to build them.
				txtEvent.Enabled = false;
				btnAdd.Enabled = false;
				btnRemove.Enabled = false;
				lbEvent.SelectionMode = SelectionMode.None;
				btnFix.Enabled = false;
				btnGo.Enabled = true;
				btnDisconnect.Enabled = false;
				btnReload.Enabled = false;
			}
		}


		/// <summary>
		/// くじ引きを作成する
		/// </summary>
		private void CreateLots()
		{
			// The ladder and the selection tables are sized from the participant count at the
			// moment of fixing.
			int UserCount = dsP.PARTICIPANT.Rows.Count;

			//アミダくじを初期化（オブジェクト配列は，線を表す右から左へ順に格納されている）
			this.InitializeLots(UserCount);

			//上横線を加える
			AddHBar();

			// Every number 1..N starts free and every start position starts unclaimed.
			htSelect.Clear();
			htUserSel.Clear();
			for(int i = 0; i < UserCount; i++)
			{
				htSelect.Add(i + 1 , "T");
				htUserSel.Add(i, "");
			}
		}


		/// <summary>
		/// アミダくじを初期化
		/// </summary>
		/// <param name="UserCount">人数</param>
		public void InitializeLots(int UserCount)
		{
			// Reuses the list on later fixes; its capacity is only a hint.
			if(alLots == null)
				alLots = new ArrayList(UserCount);
			else
				alLots.Clear();
			ArrayList HBars = null;
			HBar newHBar = null;
			
			// （ログイン人数を取得し，それを基に）配列を作成する
			for(int j = 1; j < UserCount; j++)
			{
				HBars = new ArrayList(AmidaConst.HBAR_COUNT);
				for(int i = 0; i < AmidaConst.HBAR_COUNT; i++)
				{
					newHBar = new HBar(j, i);
					HBars.Add(newHBar);
				}
				alLots.Add(HBars);
			}
		}


		/// <summary>
		/// 上横線を加える
		/// </summary>
		public void AddHBar()
		{
			// Seeded from the clock; two calls within the same tick would give the same ladder.
			Random rnd = new Random((int)DateTime.Now.Ticks);
			//乱数で選んだ行番号
			int r;
			//一番左の線の場合全体に上横線を引く
			//2番目以降の線の場合，左隣の線と重ならない行にだけ上横線を引ける
			for(int i = 0; i < alLots.Count; i++)
			{
				ArrayList hBars = (ArrayList)alLots[i];
				if(i == 0)
				{
					// Repeated random rows can be picked, so the first gap gets at most HBAR_COUNT
					// × HBarRatio / 10 bars.
					for(int j = 0; j < (AmidaConst.HBAR_COUNT * (HBarRatio / 10.0)); j++)
					{
						r = rnd.Next(AmidaConst.HBAR_COUNT);
						((HBar)hBars[r]).SetBar("T");
					}
				}
				else
				{
					// Later gaps get 1.5 times as many attempts because some attempts are refused.
					for(int j = 0; j < (AmidaConst.HBAR_COUNT * (HBarRatio / 10.0) * 1.5); j++)
					{
						r = rnd.Next(AmidaConst.HBAR_COUNT);
						// A row is refused when the gap to the left already has a bar there, so no
						// line ever has bars on both sides in the same row. DrawLots relies on
						// this when it checks the right gap before the left.
						if(!((HBar)((ArrayList)alLots[i - 1])[r]).HasBar())
						{
							((HBar)hBars[r]).SetBar("T");
						}
					}
				}
			}
		}


		/// <summary>
		/// イベント確認
		/// </summary>
		/// <returns>true=確定可能 false=確定不可</returns>
		private bool CheckEvents()
		{
			// With no events the operator must confirm; everyone would then draw an empty result.
			if(lbEvent.Items.Count == 0)
			{
				if(MessageBox.Show("イベントが設定されていませんが、確定しても良いですか？", "警告", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return false;
				}
			}
			else if(lbEvent.Items.Count > dsP.PARTICIPANT.Rows.Count)
			{
				// Each event needs its own bottom position, and LotsEvent keeps retrying until it
				// finds a free one, so more events than participants must be rejected here.
				MessageBox.Show("イベントの設定が参加者数をオーバーしています。", "確定エラー",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return false;
			}
			return true;
		}


		/// <summary>
		/// イベントを保存
		/// </summary>
		private void SaveEvents()
		{
			// Numbering starts at 1 so that 0 can mean "no event" in alEvents and EventNum.
			int cnt = 1;
			dsEvents.EVENTSRow dr = null;
			foreach( var item in lbEvent.Items)
			{
				dr = dsE.EVENTS.NewEVENTSRow();
				dr.EventNum = cnt;
				dr.EventName = item.ToString();
				dsE.EVENTS.AddEVENTSRow(dr);
				cnt++;
			}
		}


		/// <summary>
		/// クリアボタンにて参加者情報をクリアする
		/// </summary>
		private void btnDisconnect_Click(object sender, System.EventArgs e)
		{
			// Clears every participant and reopens entry after the operator confirms.
			DialogResult answer = MessageBox.Show("参加者情報をクリアします。よろしいですか？", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			//「いいえ」の場合は終了。
			if(answer == DialogResult.No)
			{
				return;
			}

			dsP.PARTICIPANT.Clear();
			lblParticipantsCount.Text = "現在の参加者＝ " + dsP.PARTICIPANT.Rows.Count + " 人";			
			swEntryOK = true;
			btnFix.Enabled = false;
			btnGo.Enabled = false;
		}


		/// <summary>
		/// イベントを追加
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			// Blank or whitespace-only text is ignored; the text box already limits input to 10
			// characters.
			if(!txtEvent.Text.Trim().Equals(""))
			{
				lbEvent.Items.Add(txtEvent.Text.Trim());
				txtEvent.Text = "";
				txtEvent.Focus();
			}
		}


		/// <summary>
		/// イベントを削除
		/// </summary>
		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			// SelectedIndex is −1 when nothing is selected, so removal needs an actual selection.
			if(lbEvent.Items.Count != 0 && lbEvent.SelectedIndex != -1)
			{
				lbEvent.Items.RemoveAt(lbEvent.SelectedIndex);
			}
		}


		/// <summary>
		/// くじ引きボタン
		/// </summary>
		private void btnGo_Click(object sender, System.EventArgs e)
		{
			//選択チェック
			if(CheckSelect())
			{
				//くじ引き結果表示
				LotsEvent();
				// LotsEvent must run first, because DrawLots reads the bottom positions it fills.
				DrawLots();
				// Set only after every participant has an EventNum, so result requests never see a
				// half-finished draw.
				swDrawLots = true;
				btnGo.Enabled = false;
				MessageBox.Show("くじ引きが終わりました。", "お知らせ", MessageBoxButtons.OK, MessageBoxIcon.Information);
				menuItem7.Enabled = true;
			}
		}

		/// <summary>
		/// 選択した参加者にイベントを付ける
		/// </summary>
		private void LotsEvent()
		{
			// The clock-based seed makes the placement differ from run to run.
			Random rnd = new Random((int)DateTime.Now.Ticks);
			int r;
			int userCount = dsP.PARTICIPANT.Rows.Count;

			//くじ情報保存用
			alEvents = new ArrayList(userCount);

			//EventNumで一致するものは無いので0を入れています。
			for(int i = 0; i < userCount; i++)
			{
				// Every bottom position starts with no event.
				alEvents.Add(0);
			}

			//くじにイベントを付ける
			dsEvents.EVENTSRow dr = null;
			int cnt = 0;
			// Places events in table order, each on a random free position, retrying on occupied
			// ones. This ends because CheckEvents keeps the event count at or below userCount.
			while(true)
			{
				//dsE.EVENTS.Rows.Countはイベント数
				if(cnt == dsE.EVENTS.Rows.Count)
					break;
				dr = (dsEvents.EVENTSRow)dsE.EVENTS.Rows[cnt];
				r = rnd.Next(userCount);
				if((int)alEvents[r] == 0)
				{
					//空いている位置にイベントNoを割り当てる
					alEvents[r] = dr.EventNum;
					//その位置を選択した参加者のIPアドレスをイベントに記録する
					dr.IPAddress = htUserSel[r].ToString();
					cnt++;
				}
			}
		}

		
		/// <summary>
		/// くじを引く
		/// </summary>
		private void DrawLots()
		{
			int row = 0;
			string remoteAddress = "";
			// The index of the last vertical line, which has no gap to its right.
			int count = dsP.PARTICIPANT.Count - 1;
			//Indexより参加者の回数だけ回る
			for(int i = 0; i <= count; i++)
			{
				// Starts at the top of line i, which is the line for selection number i + 1.
				row = i;
				//アミダくじの行を縦に回る
				for(int j = 0; j < AmidaConst.HBAR_COUNT; j++)
				{
					//一番最後の線にうまくいかない時は、無限ループ処理の原因となるので対処
					if(row != count && ((HBar)((ArrayList)alLots[row])[j]).HasBar())
					{
						// A bar in the gap to the right moves the path one line right; row !=
						// count prevents reading past the last gap.
						row++;
					}
					else if(row != 0 && ((HBar)((ArrayList)alLots[row - 1])[j]).HasBar())
					{
						// Otherwise a bar in the gap to the left moves it one line left. Since
						// neighbouring gaps never share a row, at most one of the two applies.
						row--;
					}
				}

				//参加者情報を一時格納
				if(alEvents != null && alEvents.Count > 0)
				{
					// Every participant claimed a different number from 1..N, so each start
					// position maps to exactly one IP address. That participant gets the EventNum
					// at the bottom where the path ends (0 = nothing won).
					remoteAddress = (string)htUserSel[i];
					((dsParticipants.PARTICIPANTRow)dsP.PARTICIPANT.Rows.Find(remoteAddress)).EventNum = (int)alEvents[row];
				}
			}
		}


		/// <summary>
		/// 選択の確認
		/// </summary>
		/// <returns>T=参加者全員が引き終わっている。F=未選択の参加者がいる。</returns>
		private bool CheckSelect()
		{
			// Returns false at the first participant without a SelectedNumber, and the warning is
			// shown once.
			bool sw = true;
			foreach  (dsParticipants.PARTICIPANTRow dr in dsP.PARTICIPANT)
			{
				if(dr.IsSelectedNumberNull())
				{
					sw = false;
					MessageBox.Show("全ての参加者が選択するまで、くじ引きは実行できません。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					break;
				}
			}
			return sw;
		}


		/// <summary>
		/// 更新ボタン
		/// </summary>
		private void btnReload_Click(object sender, System.EventArgs e)
		{
			// Reset first so the label and button are correct even if no participant is re-added
			// below.
			this.lblParticipantsCount.Text = "現在の参加者＝ 0 人";
			this.btnFix.Enabled = false;

			//臨時保存
			dsParticipants.PARTICIPANTDataTable dbParticipants = (dsParticipants.PARTICIPANTDataTable)dsP.PARTICIPANT.Copy();
			// Clearing then re-adding rebuilds the rows, so survivors return as "未選択" with no
			// selection number.
			dsP.PARTICIPANT.Clear();

			IPAddress RemoteIP;
			foreach(dsParticipants.PARTICIPANTRow row in dbParticipants)
			{
				// Each saved participant is re-added only if Util.CheckConnectable succeeds for
				// its address.
				RemoteIP = IPAddress.Parse(row.IPAddress);
				//接続状況のチェック
				if(Util.CheckConnectable(RemoteIP))
					//接続できる参加者のみ再設定する
					this.SetParticipantsInfo(row.IPAddress, row.UserName);
			}
		}
		
	}
}
