/*
 * Runs the client window of a networked ladder lottery: it fetches the ladder from a server, lets
 * the user claim one line, shows the results and animates the path down the ladder. Each command
 * goes through SendCommand, which opens a new TCP connection, waits on events until the connect,
 * send and single receive finish, closes it, and leaves the trimmed reply in ReceiveData for the
 * caller to parse at once. The usual order is: connect dialog (enables menus via SetOnConnect),
 * lots request (SaveLots, PaintLots, ShowControls), a select button (Select, SetSelectStatus), the
 * self-draw menu (DrawEvent, ShowGoButton), and finally Go, which walks alLots row by row.
 * Separately, Load starts a background thread that listens on a local port and closes every
 * connection it accepts. All ladder drawing goes through one Graphics from the panel, so Activated
 * repaints the ladder after the window is covered.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;

namespace Client
{
	public class frmCMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Listening socket that StartServer binds and Round posts accepts on; SetSock overwrites
		/// it from outside.
		/// </summary>
		private System.Net.Sockets.Socket Sock = null;//接続用ソケット
		/// <summary>
		/// SendCommand replaces this with a fresh event before each BeginSend, and SendCallback
		/// sets it.
		/// </summary>
		private System.Threading.ManualResetEvent sendDone = null;//送信識別用イベント
		/// <summary>
		/// SendCommand replaces this with a fresh event before each BeginReceive, and ReadCallback
		/// sets it.
		/// </summary>
		private System.Threading.ManualResetEvent receiveDone = null;//受信識別用イベント
		/// <summary>
		/// Round resets this before each BeginAccept and OnConnectRequest sets it, so only one
		/// accept is pending at a time.
		/// </summary>
		private ManualResetEvent SocketEvent = new ManualResetEvent( false );//接続識別用イベント
		/// <summary>
		/// Reused across commands: it is reset before each BeginConnect and ConnectCallback sets it
		/// even when the connect fails.
		/// </summary>
		private ManualResetEvent connectDone = new ManualResetEvent( false );//接続完了イベント
		/// <summary>
		/// Each SendCommand overwrites this, so every caller parses it straight after the call
		/// returns true.
		/// </summary>
		private string ReceiveData = "";//受信データ
		/// <summary>
		/// Parsed with IPAddress.Parse before every use, so it must hold a literal address rather
		/// than a host name.
		/// </summary>
		private string ServerAddress = "";//サーバIPアドレス
		/// <summary>
		/// Index i of this list, and of the two lists below, holds control number i + 1; Load fills
		/// all three in that order.
		/// </summary>
		private ArrayList SelectButtons = new ArrayList();//選択ボタンのArrayList
		private ArrayList EventLabels = new ArrayList();//結果ラベルのArrayList
		private ArrayList BackLabels = new ArrayList();//選択ラベルのArrayList
		/// <summary>
		/// Taken from the first field of the lots reply; it bounds every loop over lines, buttons
		/// and labels, and the lists hold only 20 controls.
		/// </summary>
		private int UserCount = 0;//参加人数
		private string UserName = "";//ユーザ名
		/// <summary>
		/// One ArrayList of HBar per column between adjacent lines; it stays null until the first
		/// lots reply is saved.
		/// </summary>
		private ArrayList alLots = null;//作成したあみだくじのデータ
		/// <summary>
		/// Created once in Load; lines drawn through it are not kept by the panel, which is why
		/// Activated repaints.
		/// </summary>
		private Graphics g = null;//あみだくじのGraphics
		private Pen PenSlim = new Pen(Color.Black,1);//垂直線用Pen
		private Pen PenWide = new Pen(Color.Black,2);//水平線用Pen
		/// <summary>
		/// Changed only through SetOnConnect and read only after the connect dialog closes.
		/// </summary>
		private bool OnConnect = false;//サーバ接続済みか
		/// <summary>
		/// 1-based number of the line this client claimed; ShowGoButton and btnGo_Click subtract 1
		/// to index lists and columns.
		/// </summary>
		private int Selected = 0;//選択したくじ
		/// <summary>
		/// Milliseconds of pause per pixel during the path animation.
		/// </summary>
		private int SleepTime = 0;//クジ描画スピード
		





		#region フォーム デザイナ関連
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.MenuItem menuItem12;
		private System.Windows.Forms.MenuItem menuItem13;
		private System.Windows.Forms.MenuItem menuItem14;
		private System.Windows.Forms.MenuItem menuItem15;
		private System.Windows.Forms.Button btnSel01;
		private System.Windows.Forms.Button btnSel02;
		private System.Windows.Forms.Button btnSel03;
		private System.Windows.Forms.Button btnSel04;
		private System.Windows.Forms.Button btnSel05;
		private System.Windows.Forms.Button btnSel06;
		private System.Windows.Forms.Button btnSel07;
		private System.Windows.Forms.Button btnSel08;
		private System.Windows.Forms.Button btnSel12;
		private System.Windows.Forms.Button btnSel11;
		private System.Windows.Forms.Button btnSel10;
		private System.Windows.Forms.Button btnSel09;
		private System.Windows.Forms.Button btnSel16;
		private System.Windows.Forms.Button btnSel15;
		private System.Windows.Forms.Button btnSel14;
		private System.Windows.Forms.Button btnSel13;
		private System.Windows.Forms.Button btnSel20;
		private System.Windows.Forms.Button btnSel19;
		private System.Windows.Forms.Button btnSel18;
		private System.Windows.Forms.Button btnSel17;
		private System.Windows.Forms.Label lblEvent01;
		private System.Windows.Forms.Label lblEvent02;
		private System.Windows.Forms.Label lblEvent03;
		private System.Windows.Forms.Label lblEvent04;
		private System.Windows.Forms.Label lblEvent08;
		private System.Windows.Forms.Label lblEvent07;
		private System.Windows.Forms.Label lblEvent06;
		private System.Windows.Forms.Label lblEvent05;
		private System.Windows.Forms.Label lblEvent12;
		private System.Windows.Forms.Label lblEvent11;
		private System.Windows.Forms.Label lblEvent10;
		private System.Windows.Forms.Label lblEvent09;
		private System.Windows.Forms.Label lblEvent16;
		private System.Windows.Forms.Label lblEvent15;
		private System.Windows.Forms.Label lblEvent14;
		private System.Windows.Forms.Label lblEvent13;
		private System.Windows.Forms.Label lblEvent20;
		private System.Windows.Forms.Label lblEvent19;
		private System.Windows.Forms.Label lblEvent18;
		private System.Windows.Forms.Label lblEvent17;
		private System.Windows.Forms.Panel pnl;
		private System.Windows.Forms.Label lblBack01;
		private System.Windows.Forms.Label lblBack02;
		private System.Windows.Forms.Label lblBack03;
		private System.Windows.Forms.Label lblBack04;
		private System.Windows.Forms.Label lblBack05;
		private System.Windows.Forms.Label lblBack06;
		private System.Windows.Forms.Label lblBack07;
		private System.Windows.Forms.Label lblBack08;
		private System.Windows.Forms.Label lblBack09;
		private System.Windows.Forms.Label lblBack10;
		private System.Windows.Forms.Label lblBack11;
		private System.Windows.Forms.Label lblBack12;
		private System.Windows.Forms.Label lblBack13;
		private System.Windows.Forms.Label lblBack14;
		private System.Windows.Forms.Label lblBack15;
		private System.Windows.Forms.Label lblBack16;
		private System.Windows.Forms.Label lblBack17;
		private System.Windows.Forms.Label lblBack18;
		private System.Windows.Forms.Label lblBack19;
		private System.Windows.Forms.Label lblBack20;
		private System.Windows.Forms.Button btnGo;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem menuItem16;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion フォーム デザイナ関連





		#region 初期化メソッド群
		/// <summary>
		/// Only builds the controls; the control lists, the Graphics and the listener are set up
		/// later, in the Load handler.
		/// </summary>
		public frmCMain()
		{
			InitializeComponent();
		}


		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The component container is released only on an explicit Dispose, not when called
			// from the finalizer.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmCMain));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.menuItem12 = new System.Windows.Forms.MenuItem();
			this.menuItem13 = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.menuItem14 = new System.Windows.Forms.MenuItem();
			this.menuItem15 = new System.Windows.Forms.MenuItem();
			this.menuItem16 = new System.Windows.Forms.MenuItem();
			this.pnl = new System.Windows.Forms.Panel();
			this.btnSel20 = new System.Windows.Forms.Button();
			this.btnSel19 = new System.Windows.Forms.Button();
			this.btnSel18 = new System.Windows.Forms.Button();
			this.btnSel17 = new System.Windows.Forms.Button();
			this.btnSel16 = new System.Windows.Forms.Button();
			this.btnSel15 = new System.Windows.Forms.Button();
			this.btnSel14 = new System.Windows.Forms.Button();
			this.btnSel13 = new System.Windows.Forms.Button();
			this.btnSel12 = new System.Windows.Forms.Button();
			this.btnSel11 = new System.Windows.Forms.Button();
			this.btnSel10 = new System.Windows.Forms.Button();
			this.btnSel09 = new System.Windows.Forms.Button();
			this.btnSel08 = new System.Windows.Forms.Button();
			this.btnSel07 = new System.Windows.Forms.Button();
			this.btnSel06 = new System.Windows.Forms.Button();
			this.btnSel05 = new System.Windows.Forms.Button();
			this.btnSel04 = new System.Windows.Forms.Button();
			this.btnSel03 = new System.Windows.Forms.Button();
			this.btnSel02 = new System.Windows.Forms.Button();
			this.btnSel01 = new System.Windows.Forms.Button();
			this.lblBack20 = new System.Windows.Forms.Label();
			this.lblBack19 = new System.Windows.Forms.Label();
			this.lblBack18 = new System.Windows.Forms.Label();
			this.lblBack17 = new System.Windows.Forms.Label();
			this.lblBack16 = new System.Windows.Forms.Label();
			this.lblBack15 = new System.Windows.Forms.Label();
			this.lblBack14 = new System.Windows.Forms.Label();
			this.lblBack13 = new System.Windows.Forms.Label();
			this.lblBack12 = new System.Windows.Forms.Label();
			this.lblBack11 = new System.Windows.Forms.Label();
			this.lblBack10 = new System.Windows.Forms.Label();
			this.lblBack09 = new System.Windows.Forms.Label();
			this.lblBack08 = new System.Windows.Forms.Label();
			this.lblBack07 = new System.Windows.Forms.Label();
			this.lblBack06 = new System.Windows.Forms.Label();
			this.lblBack05 = new System.Windows.Forms.Label();
			this.lblBack04 = new System.Windows.Forms.Label();
			this.lblBack03 = new System.Windows.Forms.Label();
			this.lblBack02 = new System.Windows.Forms.Label();
			this.lblBack01 = new System.Windows.Forms.Label();
			this.lblEvent20 = new System.Windows.Forms.Label();
			this.lblEvent19 = new System.Windows.Forms.Label();
			this.lblEvent18 = new System.Windows.Forms.Label();
			this.lblEvent17 = new System.Windows.Forms.Label();
			this.lblEvent16 = new System.Windows.Forms.Label();
			this.lblEvent15 = new System.Windows.Forms.Label();
			this.lblEvent14 = new System.Windows.Forms.Label();
			this.lblEvent13 = new System.Windows.Forms.Label();
			this.lblEvent12 = new System.Windows.Forms.Label();
			this.lblEvent11 = new System.Windows.Forms.Label();
			this.lblEvent10 = new System.Windows.Forms.Label();
			this.lblEvent09 = new System.Windows.Forms.Label();
			this.lblEvent08 = new System.Windows.Forms.Label();
			this.lblEvent07 = new System.Windows.Forms.Label();
			this.lblEvent06 = new System.Windows.Forms.Label();
			this.lblEvent05 = new System.Windows.Forms.Label();
			this.lblEvent04 = new System.Windows.Forms.Label();
			this.lblEvent03 = new System.Windows.Forms.Label();
			this.lblEvent02 = new System.Windows.Forms.Label();
			this.lblEvent01 = new System.Windows.Forms.Label();
			this.btnGo = new System.Windows.Forms.Button();
			this.pnl.SuspendLayout();
			this.SuspendLayout();
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem1,
																					  this.menuItem6,
																					  this.menuItem10,
																					  this.menuItem14});
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem3,
																					  this.menuItem5,
																					  this.menuItem4});
			this.menuItem1.Text = "ファイル(&F)";
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 0;
			this.menuItem3.Text = "オプション(&O)...";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 1;
			this.menuItem5.Text = "-";
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 2;
			this.menuItem4.Text = "終了(&X)";
			this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 1;
			this.menuItem6.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem7,
																					  this.menuItem8});
			this.menuItem6.Text = "接続(&C)";
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 0;
			this.menuItem7.Text = "サーバに接続(&C)...";
			this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Enabled = false;
			this.menuItem8.Index = 1;
			this.menuItem8.Text = "くじ取得要求(&R)";
			this.menuItem8.Click += new System.EventHandler(this.menuItem8_Click);
			// 
			// menuItem10
			// 
			this.menuItem10.Index = 2;
			this.menuItem10.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.menuItem11,
																					   this.menuItem12,
																					   this.menuItem13,
																					   this.menuItem9});
			this.menuItem10.Text = "表示(&V)";
			// 
			// menuItem11
			// 
			this.menuItem11.Enabled = false;
			this.menuItem11.Index = 0;
			this.menuItem11.Text = "接続情報(&I)...";
			this.menuItem11.Click += new System.EventHandler(this.menuItem11_Click);
			// 
			// menuItem12
			// 
			this.menuItem12.Enabled = false;
			this.menuItem12.Index = 1;
			this.menuItem12.Text = "イベント一覧(&E)...";
			this.menuItem12.Click += new System.EventHandler(this.menuItem12_Click);
			// 
			// menuItem13
			// 
			this.menuItem13.Enabled = false;
			this.menuItem13.Index = 2;
			this.menuItem13.Text = "自分でくじを引く(&D)";
			this.menuItem13.Click += new System.EventHandler(this.menuItem13_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Enabled = false;
			this.menuItem9.Index = 3;
			this.menuItem9.Text = "結果を見る(&S)...";
			this.menuItem9.Click += new System.EventHandler(this.menuItem9_Click);
			// 
			// menuItem14
			// 
			this.menuItem14.Index = 3;
			this.menuItem14.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.menuItem15,
																					   this.menuItem16});
			this.menuItem14.Text = "ヘルプ(&H)";
			// 
			// menuItem15
			// 
			this.menuItem15.Index = 0;
			this.menuItem15.Text = "あみだくんV3 ヘルプ(&H)";
			this.menuItem15.Click += new System.EventHandler(this.menuItem15_Click);
			// 
			// menuItem16
			// 
			this.menuItem16.Index = 1;
			this.menuItem16.Text = "バージョン情報(&A)";
			this.menuItem16.Click += new System.EventHandler(this.menuItem16_Click);
			// 
			// pnl
			// 
			this.pnl.Controls.AddRange(new System.Windows.Forms.Control[] {
																			  this.btnSel20,
																			  this.btnSel19,
																			  this.btnSel18,
																			  this.btnSel17,
																			  this.btnSel16,
																			  this.btnSel15,
																			  this.btnSel14,
																			  this.btnSel13,
																			  this.btnSel12,
																			  this.btnSel11,
																			  this.btnSel10,
																			  this.btnSel09,
																			  this.btnSel08,
																			  this.btnSel07,
																			  this.btnSel06,
																			  this.btnSel05,
																			  this.btnSel04,
																			  this.btnSel03,
																			  this.btnSel02,
																			  this.btnSel01,
																			  this.lblBack20,
																			  this.lblBack19,
																			  this.lblBack18,
																			  this.lblBack17,
																			  this.lblBack16,
																			  this.lblBack15,
																			  this.lblBack14,
																			  this.lblBack13,
																			  this.lblBack12,
																			  this.lblBack11,
																			  this.lblBack10,
																			  this.lblBack09,
																			  this.lblBack08,
																			  this.lblBack07,
																			  this.lblBack06,
																			  this.lblBack05,
																			  this.lblBack04,
																			  this.lblBack03,
																			  this.lblBack02,
																			  this.lblBack01,
																			  this.lblEvent20,
																			  this.lblEvent19,
																			  this.lblEvent18,
																			  this.lblEvent17,
																			  this.lblEvent16,
																			  this.lblEvent15,
																			  this.lblEvent14,
																			  this.lblEvent13,
																			  this.lblEvent12,
																			  this.lblEvent11,
																			  this.lblEvent10,
																			  this.lblEvent09,
																			  this.lblEvent08,
																			  this.lblEvent07,
																			  this.lblEvent06,
																			  this.lblEvent05,
																			  this.lblEvent04,
																			  this.lblEvent03,
																			  this.lblEvent02,
																			  this.lblEvent01,
																			  this.btnGo});
			this.pnl.Location = new System.Drawing.Point(0, 0);
			this.pnl.Name = "pnl";
			this.pnl.Size = new System.Drawing.Size(610, 410);
			this.pnl.TabIndex = 2;
			// 
			// btnSel20
			// 
			this.btnSel20.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnSel20.Location = new System.Drawing.Point(575, 10);
			this.btnSel20.Name = "btnSel20";
			this.btnSel20.Size = new System.Drawing.Size(30, 20);
			this.btnSel20.TabIndex = 19;
			this.btnSel20.Text = "20";
			this.btnSel20.Visible = false;
			this.btnSel20.Click += new System.EventHandler(this.btnSel20_Click);
			// 
			// btnSel19
			// 
			this.btnSel19.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnSel19.Location = new System.Drawing.Point(545, 10);
			this.btnSel19.Name = "btnSel19";
			this.btnSel19.Size = new System.Drawing.Size(30, 20);
			this.btnSel19.TabIndex = 18;
			this.btnSel19.Text = "19";
			this.btnSel19.Visible = false;
			this.btnSel19.Click += new System.EventHandler(this.btnSel19_Click);
			// 
			// btnSel18
			// 
			this.btnSel18.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnSel18.Location = new System.Drawing.Point(515, 10);
			this.btnSel18.Name = "btnSel18";
			this.btnSel18.Size = new System.Drawing.Size(30, 20);
			this.btnSel18.TabIndex = 17;
			this.btnSel18.Text = "18";
			this.btnSel18.Visible = false;
			this.btnSel18.Click += new System.EventHandler(this.btnSel18_Click);
			// 
			// btnSel17
			// 
			this.btnSel17.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnSel17.Location = new System.Drawing.Point(485, 10);
			this.btnSel17.Name = "btnSel17";
			this.btnSel17.Size = new System.Drawing.Size(30, 20);
			this.btnSel17.TabIndex = 16;
			this.btnSel17.Text = "17";
			this.btnSel17.Visible = false;
			this.btnSel17.Click += new System.EventHandler(this.btnSel17_Click);
			// 
			// btnSel16
			// 
			this.btnSel16.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnSel16.Location = new System.Drawing.Point(455, 10);
			this.btnSel16.Name = "btnSel16";
			this.btnSel16.Size = new System.Drawing.Size(30, 20);
			this.btnSel16.TabIndex = 15;
			this.btnSel16.Text = "16";
			this.btnSel16.Visible = false;
			this.btnSel16.Click += new System.EventHandler(this.btnSel16_Click);
			// 
			// btnSel15
			// 
			this.btnSel15.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnSel15.Location = new System.Drawing.Point(425, 10);
			this.btnSel15.Name = "btnSel15";
			this.btnSel15.Size = new System.Drawing.Size(30, 20);
			this.btnSel15.TabIndex = 14;
			this.btnSel15.Text = "15";
			this.btnSel15.Visible = false;
			this.btnSel15.Click += new System.EventHandler(this.btnSel15_Click);
			// 
			// btnSel14
			// 
			this.btnSel14.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnSel14.Location = new System.Drawing.Point(395, 10);
			this.btnSel14.Name = "btnSel14";
			this.btnSel14.Size = new System.Drawing.Size(30, 20);
			this.btnSel14.TabIndex = 13;
			this.btnSel14.Text = "14";
			this.btnSel14.Visible = false;
			this.btnSel14.Click += new System.EventHandler(this.btnSel14_Click);
			// 
			// btnSel13
			// 
			this.btnSel13.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnSel13.Location = new System.Drawing.Point(365, 10);
			this.btnSel13.Name = "btnSel13";
			this.btnSel13.Size = new System.Drawing.Size(30, 20);
			this.btnSel13.TabIndex = 12;
			this.btnSel13.Text = "13";
			this.btnSel13.Visible = false;
			this.btnSel13.Click += new System.EventHandler(this.btnSel13_Click);
			// 
			// btnSel12
			// 
			this.btnSel12.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnSel12.Location = new System.Drawing.Point(335, 10);
			this.btnSel12.Name = "btnSel12";
			this.btnSel12.Size = new System.Drawing.Size(30, 20);
			this.btnSel12.TabIndex = 11;
			this.btnSel12.Text = "12";
			this.btnSel12.Visible = false;
			this.btnSel12.Click += new System.EventHandler(this.btnSel12_Click);
			// 
			// btnSel11
			// 
			this.btnSel11.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnSel11.Location = new System.Drawing.Point(305, 10);
			this.btnSel11.Name = "btnSel11";
			this.btnSel11.Size = new System.Drawing.Size(30, 20);
			this.btnSel11.TabIndex = 10;
			this.btnSel11.Text = "11";
			this.btnSel11.Visible = false;
			this.btnSel11.Click += new System.EventHandler(this.btnSel11_Click);
			// 
			// btnSel10
			// 
			this.btnSel10.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnSel10.Location = new System.Drawing.Point(275, 10);
			this.btnSel10.Name = "btnSel10";
			this.btnSel10.Size = new System.Drawing.Size(30, 20);
			this.btnSel10.TabIndex = 9;
			this.btnSel10.Text = "10";
			this.btnSel10.Visible = false;
			this.btnSel10.Click += new System.EventHandler(this.btnSel10_Click);
			// 
			// btnSel09
			// 
			this.btnSel09.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnSel09.Location = new System.Drawing.Point(245, 10);
			this.btnSel09.Name = "btnSel09";
			this.btnSel09.Size = new System.Drawing.Size(30, 20);
			this.btnSel09.TabIndex = 8;
			this.btnSel09.Text = "09";
			this.btnSel09.Visible = false;
			this.btnSel09.Click += new System.EventHandler(this.btnSel09_Click);
			// 
			// btnSel08
			// 
			this.btnSel08.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnSel08.Location = new System.Drawing.Point(215, 10);
			this.btnSel08.Name = "btnSel08";
			this.btnSel08.Size = new System.Drawing.Size(30, 20);
			this.btnSel08.TabIndex = 7;
			this.btnSel08.Text = "08";
			this.btnSel08.Visible = false;
			this.btnSel08.Click += new System.EventHandler(this.btnSel08_Click);
			// 
			// btnSel07
			// 
			this.btnSel07.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnSel07.Location = new System.Drawing.Point(185, 10);
			this.btnSel07.Name = "btnSel07";
			this.btnSel07.Size = new System.Drawing.Size(30, 20);
			this.btnSel07.TabIndex = 6;
			this.btnSel07.Text = "07";
			this.btnSel07.Visible = false;
			this.btnSel07.Click += new System.EventHandler(this.btnSel07_Click);
			// 
			// btnSel06
			// 
			this.btnSel06.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnSel06.Location = new System.Drawing.Point(155, 10);
			this.btnSel06.Name = "btnSel06";
			this.btnSel06.Size = new System.Drawing.Size(30, 20);
			this.btnSel06.TabIndex = 5;
			this.btnSel06.Text = "06";
			this.btnSel06.Visible = false;
			this.btnSel06.Click += new System.EventHandler(this.btnSel06_Click);
			// 
			// btnSel05
			// 
			this.btnSel05.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnSel05.Location = new System.Drawing.Point(125, 10);
			this.btnSel05.Name = "btnSel05";
			this.btnSel05.Size = new System.Drawing.Size(30, 20);
			this.btnSel05.TabIndex = 4;
			this.btnSel05.Text = "05";
			this.btnSel05.Visible = false;
			this.btnSel05.Click += new System.EventHandler(this.btnSel05_Click);
			// 
			// btnSel04
			// 
			this.btnSel04.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnSel04.Location = new System.Drawing.Point(95, 10);
			this.btnSel04.Name = "btnSel04";
			this.btnSel04.Size = new System.Drawing.Size(30, 20);
			this.btnSel04.TabIndex = 3;
			this.btnSel04.Text = "04";
			this.btnSel04.Visible = false;
			this.btnSel04.Click += new System.EventHandler(this.btnSel04_Click);
			// 
			// btnSel03
			// 
			this.btnSel03.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnSel03.Location = new System.Drawing.Point(65, 10);
			this.btnSel03.Name = "btnSel03";
			this.btnSel03.Size = new System.Drawing.Size(30, 20);
			this.btnSel03.TabIndex = 2;
			this.btnSel03.Text = "03";
			this.btnSel03.Visible = false;
			this.btnSel03.Click += new System.EventHandler(this.btnSel03_Click);
			// 
			// btnSel02
			// 
			this.btnSel02.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnSel02.Location = new System.Drawing.Point(35, 10);
			this.btnSel02.Name = "btnSel02";
			this.btnSel02.Size = new System.Drawing.Size(30, 20);
			this.btnSel02.TabIndex = 1;
			this.btnSel02.Text = "02";
			this.btnSel02.Visible = false;
			this.btnSel02.Click += new System.EventHandler(this.btnSel02_Click);
			// 
			// btnSel01
			// 
			this.btnSel01.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnSel01.Location = new System.Drawing.Point(5, 10);
			this.btnSel01.Name = "btnSel01";
			this.btnSel01.Size = new System.Drawing.Size(30, 20);
			this.btnSel01.TabIndex = 0;
			this.btnSel01.Text = "01";
			this.btnSel01.Visible = false;
			this.btnSel01.Click += new System.EventHandler(this.btnSel01_Click);
			// 
			// lblBack20
			// 
			this.lblBack20.Location = new System.Drawing.Point(580, 0);
			this.lblBack20.Name = "lblBack20";
			this.lblBack20.Size = new System.Drawing.Size(20, 10);
			this.lblBack20.TabIndex = 84;
			// 
			// lblBack19
			// 
			this.lblBack19.Location = new System.Drawing.Point(550, 0);
			this.lblBack19.Name = "lblBack19";
			this.lblBack19.Size = new System.Drawing.Size(20, 10);
			this.lblBack19.TabIndex = 83;
			// 
			// lblBack18
			// 
			this.lblBack18.Location = new System.Drawing.Point(520, 0);
			this.lblBack18.Name = "lblBack18";
			this.lblBack18.Size = new System.Drawing.Size(20, 10);
			this.lblBack18.TabIndex = 82;
			// 
			// lblBack17
			// 
			this.lblBack17.Location = new System.Drawing.Point(490, 0);
			this.lblBack17.Name = "lblBack17";
			this.lblBack17.Size = new System.Drawing.Size(20, 10);
			this.lblBack17.TabIndex = 81;
			// 
			// lblBack16
			// 
			this.lblBack16.Location = new System.Drawing.Point(460, 0);
			this.lblBack16.Name = "lblBack16";
			this.lblBack16.Size = new System.Drawing.Size(20, 10);
			this.lblBack16.TabIndex = 80;
			// 
			// lblBack15
			// 
			this.lblBack15.Location = new System.Drawing.Point(430, 0);
			this.lblBack15.Name = "lblBack15";
			this.lblBack15.Size = new System.Drawing.Size(20, 10);
			this.lblBack15.TabIndex = 79;
			// 
			// lblBack14
			// 
			this.lblBack14.Location = new System.Drawing.Point(400, 0);
			this.lblBack14.Name = "lblBack14";
			this.lblBack14.Size = new System.Drawing.Size(20, 10);
			this.lblBack14.TabIndex = 78;
			// 
			// lblBack13
			// 
			this.lblBack13.Location = new System.Drawing.Point(370, 0);
			this.lblBack13.Name = "lblBack13";
			this.lblBack13.Size = new System.Drawing.Size(20, 10);
			this.lblBack13.TabIndex = 77;
			// 
			// lblBack12
			// 
			this.lblBack12.Location = new System.Drawing.Point(340, 0);
			this.lblBack12.Name = "lblBack12";
			this.lblBack12.Size = new System.Drawing.Size(20, 10);
			this.lblBack12.TabIndex = 76;
			// 
			// lblBack11
			// 
			this.lblBack11.Location = new System.Drawing.Point(310, 0);
			this.lblBack11.Name = "lblBack11";
			this.lblBack11.Size = new System.Drawing.Size(20, 10);
			this.lblBack11.TabIndex = 75;
			// 
			// lblBack10
			// 
			this.lblBack10.Location = new System.Drawing.Point(280, 0);
			this.lblBack10.Name = "lblBack10";
			this.lblBack10.Size = new System.Drawing.Size(20, 10);
			this.lblBack10.TabIndex = 74;
			// 
			// lblBack09
			// 
			this.lblBack09.Location = new System.Drawing.Point(250, 0);
			this.lblBack09.Name = "lblBack09";
			this.lblBack09.Size = new System.Drawing.Size(20, 10);
			this.lblBack09.TabIndex = 73;
			// 
			// lblBack08
			// 
			this.lblBack08.Location = new System.Drawing.Point(220, 0);
			this.lblBack08.Name = "lblBack08";
			this.lblBack08.Size = new System.Drawing.Size(20, 10);
			this.lblBack08.TabIndex = 72;
			// 
			// lblBack07
			// 
			this.lblBack07.Location = new System.Drawing.Point(190, 0);
			this.lblBack07.Name = "lblBack07";
			this.lblBack07.Size = new System.Drawing.Size(20, 10);
			this.lblBack07.TabIndex = 71;
			// 
			// lblBack06
			// 
			this.lblBack06.Location = new System.Drawing.Point(160, 0);
			this.lblBack06.Name = "lblBack06";
			this.lblBack06.Size = new System.Drawing.Size(20, 10);
			this.lblBack06.TabIndex = 70;
			// 
			// lblBack05
			// 
			this.lblBack05.Location = new System.Drawing.Point(130, 0);
			this.lblBack05.Name = "lblBack05";
			this.lblBack05.Size = new System.Drawing.Size(20, 10);
			this.lblBack05.TabIndex = 69;
			// 
			// lblBack04
			// 
			this.lblBack04.Location = new System.Drawing.Point(100, 0);
			this.lblBack04.Name = "lblBack04";
			this.lblBack04.Size = new System.Drawing.Size(20, 10);
			this.lblBack04.TabIndex = 68;
			// 
			// lblBack03
			// 
			this.lblBack03.Location = new System.Drawing.Point(70, 0);
			this.lblBack03.Name = "lblBack03";
			this.lblBack03.Size = new System.Drawing.Size(20, 10);
			this.lblBack03.TabIndex = 67;
			// 
			// lblBack02
			// 
			this.lblBack02.Location = new System.Drawing.Point(40, 0);
			this.lblBack02.Name = "lblBack02";
			this.lblBack02.Size = new System.Drawing.Size(20, 10);
			this.lblBack02.TabIndex = 66;
			// 
			// lblBack01
			// 
			this.lblBack01.Location = new System.Drawing.Point(10, 0);
			this.lblBack01.Name = "lblBack01";
			this.lblBack01.Size = new System.Drawing.Size(20, 10);
			this.lblBack01.TabIndex = 65;
			// 
			// lblEvent20
			// 
			this.lblEvent20.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblEvent20.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblEvent20.Location = new System.Drawing.Point(575, 385);
			this.lblEvent20.Name = "lblEvent20";
			this.lblEvent20.Size = new System.Drawing.Size(30, 20);
			this.lblEvent20.TabIndex = 64;
			this.lblEvent20.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblEvent20.Visible = false;
			// 
			// lblEvent19
			// 
			this.lblEvent19.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblEvent19.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblEvent19.Location = new System.Drawing.Point(545, 385);
			this.lblEvent19.Name = "lblEvent19";
			this.lblEvent19.Size = new System.Drawing.Size(30, 20);
			this.lblEvent19.TabIndex = 63;
			this.lblEvent19.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblEvent19.Visible = false;
			// 
			// lblEvent18
			// 
			this.lblEvent18.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblEvent18.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblEvent18.Location = new System.Drawing.Point(515, 385);
			this.lblEvent18.Name = "lblEvent18";
			this.lblEvent18.Size = new System.Drawing.Size(30, 20);
			this.lblEvent18.TabIndex = 62;
			this.lblEvent18.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblEvent18.Visible = false;
			// 
			// lblEvent17
			// 
			this.lblEvent17.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblEvent17.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblEvent17.Location = new System.Drawing.Point(485, 385);
			this.lblEvent17.Name = "lblEvent17";
			this.lblEvent17.Size = new System.Drawing.Size(30, 20);
			this.lblEvent17.TabIndex = 61;
			this.lblEvent17.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblEvent17.Visible = false;
			// 
			// lblEvent16
			// 
			this.lblEvent16.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblEvent16.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblEvent16.Location = new System.Drawing.Point(455, 385);
			this.lblEvent16.Name = "lblEvent16";
			this.lblEvent16.Size = new System.Drawing.Size(30, 20);
			this.lblEvent16.TabIndex = 60;
			this.lblEvent16.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblEvent16.Visible = false;
			// 
			// lblEvent15
			// 
			this.lblEvent15.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblEvent15.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblEvent15.Location = new System.Drawing.Point(425, 385);
			this.lblEvent15.Name = "lblEvent15";
			this.lblEvent15.Size = new System.Drawing.Size(30, 20);
			this.lblEvent15.TabIndex = 59;
			this.lblEvent15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblEvent15.Visible = false;
			// 
			// lblEvent14
			// 
			this.lblEvent14.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblEvent14.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblEvent14.Location = new System.Drawing.Point(395, 385);
			this.lblEvent14.Name = "lblEvent14";
			this.lblEvent14.Size = new System.Drawing.Size(30, 20);
			this.lblEvent14.TabIndex = 58;
			this.lblEvent14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblEvent14.Visible = false;
			// 
			// lblEvent13
			// 
			this.lblEvent13.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblEvent13.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblEvent13.Location = new System.Drawing.Point(365, 385);
			this.lblEvent13.Name = "lblEvent13";
			this.lblEvent13.Size = new System.Drawing.Size(30, 20);
			this.lblEvent13.TabIndex = 57;
			this.lblEvent13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblEvent13.Visible = false;
			// 
			// lblEvent12
			// 
			this.lblEvent12.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblEvent12.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblEvent12.Location = new System.Drawing.Point(335, 385);
			this.lblEvent12.Name = "lblEvent12";
			this.lblEvent12.Size = new System.Drawing.Size(30, 20);
			this.lblEvent12.TabIndex = 56;
			this.lblEvent12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblEvent12.Visible = false;
			// 
			// lblEvent11
			// 
			this.lblEvent11.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblEvent11.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblEvent11.Location = new System.Drawing.Point(305, 385);
			this.lblEvent11.Name = "lblEvent11";
			this.lblEvent11.Size = new System.Drawing.Size(30, 20);
			this.lblEvent11.TabIndex = 55;
			this.lblEvent11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblEvent11.Visible = false;
			// 
			// lblEvent10
			// 
			this.lblEvent10.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblEvent10.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblEvent10.Location = new System.Drawing.Point(275, 385);
			this.lblEvent10.Name = "lblEvent10";
			this.lblEvent10.Size = new System.Drawing.Size(30, 20);
			this.lblEvent10.TabIndex = 54;
			this.lblEvent10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblEvent10.Visible = false;
			// 
			// lblEvent09
			// 
			this.lblEvent09.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblEvent09.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblEvent09.Location = new System.Drawing.Point(245, 385);
			this.lblEvent09.Name = "lblEvent09";
			this.lblEvent09.Size = new System.Drawing.Size(30, 20);
			this.lblEvent09.TabIndex = 53;
			this.lblEvent09.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblEvent09.Visible = false;
			// 
			// lblEvent08
			// 
			this.lblEvent08.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblEvent08.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblEvent08.Location = new System.Drawing.Point(215, 385);
			this.lblEvent08.Name = "lblEvent08";
			this.lblEvent08.Size = new System.Drawing.Size(30, 20);
			this.lblEvent08.TabIndex = 52;
			this.lblEvent08.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblEvent08.Visible = false;
			// 
			// lblEvent07
			// 
			this.lblEvent07.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblEvent07.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblEvent07.Location = new System.Drawing.Point(185, 385);
			this.lblEvent07.Name = "lblEvent07";
			this.lblEvent07.Size = new System.Drawing.Size(30, 20);
			this.lblEvent07.TabIndex = 51;
			this.lblEvent07.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblEvent07.Visible = false;
			// 
			// lblEvent06
			// 
			this.lblEvent06.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblEvent06.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblEvent06.Location = new System.Drawing.Point(155, 385);
			this.lblEvent06.Name = "lblEvent06";
			this.lblEvent06.Size = new System.Drawing.Size(30, 20);
			this.lblEvent06.TabIndex = 50;
			this.lblEvent06.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblEvent06.Visible = false;
			// 
			// lblEvent05
			// 
			this.lblEvent05.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblEvent05.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblEvent05.Location = new System.Drawing.Point(125, 385);
			this.lblEvent05.Name = "lblEvent05";
			this.lblEvent05.Size = new System.Drawing.Size(30, 20);
			this.lblEvent05.TabIndex = 49;
			this.lblEvent05.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblEvent05.Visible = false;
			// 
			// lblEvent04
			// 
			this.lblEvent04.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblEvent04.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblEvent04.Location = new System.Drawing.Point(95, 385);
			this.lblEvent04.Name = "lblEvent04";
			this.lblEvent04.Size = new System.Drawing.Size(30, 20);
			this.lblEvent04.TabIndex = 48;
			this.lblEvent04.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblEvent04.Visible = false;
			// 
			// lblEvent03
			// 
			this.lblEvent03.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblEvent03.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblEvent03.Location = new System.Drawing.Point(65, 385);
			this.lblEvent03.Name = "lblEvent03";
			this.lblEvent03.Size = new System.Drawing.Size(30, 20);
			this.lblEvent03.TabIndex = 47;
			this.lblEvent03.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblEvent03.Visible = false;
			// 
			// lblEvent02
			// 
			this.lblEvent02.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblEvent02.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblEvent02.Location = new System.Drawing.Point(35, 385);
			this.lblEvent02.Name = "lblEvent02";
			this.lblEvent02.Size = new System.Drawing.Size(30, 20);
			this.lblEvent02.TabIndex = 46;
			this.lblEvent02.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblEvent02.Visible = false;
			// 
			// lblEvent01
			// 
			this.lblEvent01.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblEvent01.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblEvent01.Location = new System.Drawing.Point(5, 385);
			this.lblEvent01.Name = "lblEvent01";
			this.lblEvent01.Size = new System.Drawing.Size(30, 20);
			this.lblEvent01.TabIndex = 45;
			this.lblEvent01.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblEvent01.Visible = false;
			// 
			// btnGo
			// 
			this.btnGo.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.btnGo.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnGo.ForeColor = System.Drawing.Color.Navy;
			this.btnGo.Location = new System.Drawing.Point(310, 150);
			this.btnGo.Name = "btnGo";
			this.btnGo.Size = new System.Drawing.Size(30, 20);
			this.btnGo.TabIndex = 85;
			this.btnGo.Text = "Go";
			this.btnGo.Visible = false;
			this.btnGo.Click += new System.EventHandler(this.btnGo_Click);
			// 
			// frmCMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CausesValidation = false;
			this.ClientSize = new System.Drawing.Size(609, 410);
			this.Controls.Add(this.pnl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Menu = this.mainMenu1;
			this.Name = "frmCMain";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "あみだくん　V3";
			this.Load += new System.EventHandler(this.frmCMain_Load);
			this.Activated += new System.EventHandler(this.frmCMain_Activated);
			this.pnl.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion



		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Windows Forms needs the STA thread set by the attribute; Run blocks until this form
			// closes.
			Application.Run(new frmCMain());
		}

		#region 起動時の初期設定メソッド
		//起動時の初期化メソッド
		private void frmCMain_Load(object sender, System.EventArgs e)
		{
			//スリープ時間の初期設定
			SleepTime = 7;

			//選択ボタン格納用Array
			SelectButtons.Add(btnSel01);
			// The order matters: Select, ShowControls, SetSelectStatus and btnGo_Click all reach a
			// control by line number minus one.
			SelectButtons.Add(btnSel02);
			SelectButtons.Add(btnSel03);
			SelectButtons.Add(btnSel04);
			SelectButtons.Add(btnSel05);
			SelectButtons.Add(btnSel06);	
			SelectButtons.Add(btnSel07);	
			SelectButtons.Add(btnSel08);	
			SelectButtons.Add(btnSel09);	
			SelectButtons.Add(btnSel10);	
			SelectButtons.Add(btnSel11);	
			SelectButtons.Add(btnSel12);	
			SelectButtons.Add(btnSel13);	
			SelectButtons.Add(btnSel14);	
			SelectButtons.Add(btnSel15);	
			SelectButtons.Add(btnSel16);	
			SelectButtons.Add(btnSel17);	
			SelectButtons.Add(btnSel18);	
			SelectButtons.Add(btnSel19);	
			SelectButtons.Add(btnSel20);	

			//ラベル格納用Array
			EventLabels.Add(lblEvent01);	
			EventLabels.Add(lblEvent02);	
			EventLabels.Add(lblEvent03);	
			EventLabels.Add(lblEvent04);	
			EventLabels.Add(lblEvent05);	
			EventLabels.Add(lblEvent06);	
			EventLabels.Add(lblEvent07);
			EventLabels.Add(lblEvent08);	
			EventLabels.Add(lblEvent09);	
			EventLabels.Add(lblEvent10);	
			EventLabels.Add(lblEvent11);	
			EventLabels.Add(lblEvent12);	
			EventLabels.Add(lblEvent13);	
			EventLabels.Add(lblEvent14);	
			EventLabels.Add(lblEvent15);	
			EventLabels.Add(lblEvent16);	
			EventLabels.Add(lblEvent17);	
			EventLabels.Add(lblEvent18);	
			EventLabels.Add(lblEvent19);	
			EventLabels.Add(lblEvent20);	

			//ボタンのラベル格納用Array
			BackLabels.Add(lblBack01);	
			BackLabels.Add(lblBack02);	
			BackLabels.Add(lblBack03);	
			BackLabels.Add(lblBack04);	
			BackLabels.Add(lblBack05);	
			BackLabels.Add(lblBack06);	
			BackLabels.Add(lblBack07);	
			BackLabels.Add(lblBack08);	
			BackLabels.Add(lblBack09);	
			BackLabels.Add(lblBack10);	
			BackLabels.Add(lblBack11);	
			BackLabels.Add(lblBack12);	
			BackLabels.Add(lblBack13);	
			BackLabels.Add(lblBack14);	
			BackLabels.Add(lblBack15);	
			BackLabels.Add(lblBack16);	
			BackLabels.Add(lblBack17);	
			BackLabels.Add(lblBack18);	
			BackLabels.Add(lblBack19);	
			BackLabels.Add(lblBack20);	

			//Graphicsの生成
			g = this.pnl.CreateGraphics();

			//サーバ用スレッドの生成＆処理開始
			StartServer();
		}



		//サーバ用スレッドの生成＆処理開始
		private void StartServer()
		{
			//自ホストのIPアドレスを取得
			IPAddress IpHost = Dns.GetHostByName(Dns.GetHostName()).AddressList[ 0 ];
			//ソケット生成
			Sock = new Socket( AddressFamily.InterNetwork,
				SocketType.Stream,
				ProtocolType.Tcp );


			//サーバのエンドポイント
			IPEndPoint listenerEndPoint = new IPEndPoint( IpHost, AmidaConst.ACCEPT_PORT );

			//接続設定
			try
			{
				// If Bind or Listen throws, the error is shown and the thread is still started;
				// its first BeginAccept then throws into Round's empty catch and the loop ends.
				Sock.Bind( listenerEndPoint );
				Sock.Listen( 1 );
			}
			catch(Exception ex)
			{
				MessageBox.Show( ex.Message ,"エラー"
					,MessageBoxButtons.OK, MessageBoxIcon.Error );
			}

			//接続用スレッド
			Thread ListenThread = new Thread( new ThreadStart(Round));
			// As a background thread it does not keep the process alive once the form closes.
			ListenThread.IsBackground = true;
			ListenThread.Start();
		}


		//接続用スレッドのメイン処理
		private void Round()
		{
			// Any exception, such as one from a closed socket, ends the loop without a message.
			try
			{
				// Each pass posts a single accept and blocks until OnConnectRequest signals, then
				// resets and posts the next.
				while( true )
				{
					//接続識別用イベントの初期化
					SocketEvent.Reset();

					//受信待ちで停止
					Sock.BeginAccept(new
						AsyncCallback( OnConnectRequest ), Sock );

					//イベントが入るまで停止
					SocketEvent.WaitOne();
				}
			}
			catch{}
		}


		//接続処理用コールバック
		private void OnConnectRequest(IAsyncResult ar)
		{
			//接続待ちを動作させる
			SocketEvent.Set();

			//接続待ちのソケット取得
			Socket ListenSock = (Socket)ar.AsyncState;
			// SocketEvent is set before EndAccept, so an accept failure swallowed here still lets
			// Round post the next accept.
			try
			{
				//接続処理（受け付けた接続は使わないので閉じる）
				ListenSock.EndAccept( ar ).Close();
			}
			catch{}
		}
		#endregion





		#region データ処理メソッド

		#region フォームアクセッサ

		//ファイルメニューのサーバアドレスを参照
		public string GetServerAddress()
		{
			return ServerAddress;
		}


		//システムメニューのユーザ名を参照
		public string GetUserName()
		{
			return UserName;
		}


		//ファイルメニューのサーバアドレスをセット
		public void SetServerAddress(string _ServerAddress)
		{
			ServerAddress =  _ServerAddress;
		}


	
		//システムメニューのユーザ名をセット
		public void SetUserName(string _UserName)
		{
			UserName = _UserName;
		}


		//ソケットをセット
		public void SetSock(Socket _Sock)
		{
			// Round reads this field on every pass, so the next accept is posted on whatever
			// socket was set here.
			Sock = _Sock;
		}

		//Connect済みかをチェック
		public void SetOnConnect(bool _connect)
		{
			// Checked by menuItem7_Click once the modal connect dialog has closed, to decide
			// whether to enable the server menus.
			OnConnect = _connect;
		}


		//サーバからの受信データを参照
		public string GetReceiveData()
		{
			// Code outside this form that calls SendCommand reads the reply here, since the same
			// field holds every reply.
			return ReceiveData;
		}
		#endregion

		//描画スピード参照
		public int GetSleepTime()
		{
			return SleepTime;
		}


		//描画スピードをセット
		public void SetSleepTime(int _SleepTime)
		{
			// Stored without a range check and passed straight to Thread.Sleep for every pixel
			// drawn; 0 gives no pause.
			SleepTime = _SleepTime;
		}


		//終了メニュー
		private void menuItem4_Click(object sender, System.EventArgs e)
		{
			// The listener thread is a background thread, so it does not hold the process open
			// here.
			Application.Exit();
		}

		//サーバに接続メニュー
		private void menuItem7_Click(object sender, System.EventArgs e)
		{
			// The dialog is modal, so OnConnect is checked only after it closes.
			frmConnect frmCon = new frmConnect();
			frmCon.ShowDialog(this);

			//サーバに接続されていたら各種設定
			if(OnConnect)
			{
				// The self-draw and result menus stay disabled until SetSelectStatus accepts a
				// choice.
				menuItem11.Enabled = true;
				menuItem12.Enabled = true;
				menuItem8.Enabled = true;
			}
		}


		//接続情報メニュー
		private void menuItem11_Click(object sender, System.EventArgs e)
		{
			//IPアドレスを取得
			IPAddress srvAddress = IPAddress.Parse(ServerAddress);

			//サーバにつながるかチェック
			if(!Util.CheckConnectable(srvAddress)) return;

			// When CheckConnectable returns false the handler returns without opening the dialog;
			// the same check guards the other view menus.
			frmConInfo frmInfo = new frmConInfo();
			frmInfo.ShowDialog(this);
		}


		//イベント一覧メニュー
		private void menuItem12_Click(object sender, System.EventArgs e)
		{
			//IPアドレスを取得
			IPAddress srvAddress = IPAddress.Parse(ServerAddress);

			//サーバにつながるかチェック
			if(!Util.CheckConnectable(srvAddress)) return;
			
			frmEventInfo frmInfo = new frmEventInfo();
			frmInfo.ShowDialog(this);

		}

		
		//くじ表示要求メニュー
		private void menuItem8_Click(object sender, System.EventArgs e)
		{
			//送信文字列の生成
			string sendString = AmidaConst.COMMAND_LOTS;

			//送信メソッド
			if(SendCommand(sendString))
			{
				//返り値によって処理を振り分け
				if(ReceiveData.Equals("NotFound"))
				{
					// The menu stays enabled so the request can be retried. On any other reply
					// SaveLots must run first, because PaintLots and ShowControls read the
					// UserCount and alLots it sets.
					MessageBox.Show("まだメンバーが確定していません。"
						,"お知らせ",MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
				else
				{
					//帰ってきたくじを保存
					SaveLots();
					//くじの生成
					PaintLots();
					//選択ボタンの表示
					ShowControls();
					//連続してボタンを押されないように
					menuItem8.Enabled = false;
				}
			}
		}


		//自分でくじを引くメニュー
		private void menuItem13_Click(object sender, System.EventArgs e)
		{
			//送信文字列の作成
			string sendString = AmidaConst.COMMAND_RESULT;

			//送信メソッド
			if(SendCommand(sendString))
			{
				//くじの当たりを表示
				DrawEvent(ReceiveData);
				//くじの描画
				PaintLots();
				//結果の表示
				ShowGoButton();
			}
		}



		//結果参照メニュー
		private void menuItem9_Click(object sender, System.EventArgs e)
		{
			//IPアドレスを取得
			IPAddress srvAddress = IPAddress.Parse(ServerAddress);

			//サーバにつながるかチェック
			if(!Util.CheckConnectable(srvAddress)) return;

			// The modal dialog can cover the panel, so the ladder is repainted once it closes.
			frmResult frmRes = new frmResult();
			frmRes.ShowDialog(this); 

			//くじの再描画
			PaintLots();
		}


		//Helpアプリケーション起動メニュー
		private void menuItem15_Click(object sender, System.EventArgs e)
		{
			Help.ShowHelp(this,"AmidaV3.chm");		
		}



		//バージョン情報メニュー
		private void menuItem16_Click(object sender, System.EventArgs e)
		{
			frmVersion frmVer = new frmVersion();
			frmVer.ShowDialog(this);
		}

		
		//オプションメニュー
		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			frmOption frmOpt = new frmOption();
			frmOpt.ShowDialog(this);
		}




		//クジの結果表示用ボタンを表示し、クジの残りボタンを非表示にする
		private void ShowGoButton()
		{
			// This lines the Go button up with the chosen select button, which sits at x = 5 + 30
			// * index. For example, Selected 4 gives Left = 95.
			btnGo.Left = (Selected - 1)  * AmidaConst.BAR_INTERVAL_X + 5;
			// Same row as the select buttons, so Go takes the place of the chosen button, which is
			// hidden next.
			btnGo.Top = 10 ;
			btnGo.Visible = true;
			((Button)SelectButtons[Selected - 1]).Visible = false;
		}



		//選択したくじを連絡する
		private void Select(int SelectNumber)
		{
			//送信文字列の作成
			string sendString = AmidaConst.COMMAND_SELECT + "|" + SelectNumber.ToString();
			
			//送信メソッド
			if(SendCommand(sendString))
			{
				//選択情報をセットするメソッド
				SetSelectStatus(SelectNumber);
				//くじを再描画
				PaintLots();
				//選択したくじ番号をセット
				Selected = SelectNumber;
			}
		}
		#endregion







		#region ネットワーク関連メソッド
		//送信用メソッド（ダイアログからも使う）
		public bool SendCommand(string Command)
		{
			//IPアドレスを取得
			IPAddress ServerIP = System.Net.IPAddress.Parse(ServerAddress);
			//サーバにつながるかチェック
			if(!Util.CheckConnectable(ServerIP)) return false;

			//サーバのエンドポイント
			IPEndPoint serverEndPoint = new IPEndPoint(ServerIP, AmidaConst.CONNECT_PORT);

			//ソケット生成
			Socket commandSock =new Socket( AddressFamily.InterNetwork,
				SocketType.Stream,
				ProtocolType.Tcp );

			// Every command gets its own connection: connect, one send, one receive, then close in
			// finally. The three waits make the asynchronous calls block the calling thread until
			// each step completes.
			try
			{
				//接続完了イベントの初期化
				connectDone.Reset();

				//接続要求
				commandSock.BeginConnect(serverEndPoint, new AsyncCallback(ConnectCallback) ,commandSock);
				
				//接続完了まで待機
				connectDone.WaitOne();

				//送信完了用イベントの生成
				sendDone = new ManualResetEvent(false);

				//渡された文字列を送信
				byte[] byteData =Encoding.UTF8.GetBytes( Command );

				//非同期送信
				commandSock.BeginSend( byteData, 0, byteData.Length, 0,
					new AsyncCallback(SendCallback), commandSock);
			
				//送信完了まで待機
				sendDone.WaitOne();


				//受信完了イベントの生成
				receiveDone = new ManualResetEvent(false);
			
				//非同期受信準備の準備
				StateObject state = new StateObject();
				// Only one read of up to 2048 bytes is made; whatever arrives in it is taken as
				// the whole reply.
				state.workSocket = commandSock;
			
				//非同期受信
				commandSock.BeginReceive(state.buffer, 0, 2048, 0,
					new AsyncCallback(ReadCallback), state);
			
				//受信完了（文字を受け取る）まで待機
				receiveDone.WaitOne();
			}
			catch(Exception ex)
			{
				// This covers, for example, a send on a socket whose connect failed. ReceiveData
				// then keeps the previous reply.
				MessageBox.Show("ネットワーク接続に問題がありました。再実行してください。\r\n" + ex.Message ,"エラー"
					,MessageBoxButtons.OK, MessageBoxIcon.Error );
				return false;
			}
			finally
			{
				//コマンドごとの接続を閉じる
				commandSock.Close();
			}
			return true;
		}


		//接続用コールバック
		private void ConnectCallback(IAsyncResult ar)
		{
			// ソケットを取り出す
			Socket socket = (Socket)ar.AsyncState;
			// 接続を完了する（失敗しても待機は終え、未接続のまま送信させてエラーを表示させる）
			try
			{
				socket.EndConnect(ar);
			}
			catch(SocketException){}
			// 接続完了イベントを通知・送信メソッドの再開
			connectDone.Set();
		}


		//受信用コールバック
		private void ReadCallback(IAsyncResult ar)
		{
			//ビッファ格納用Object
			StateObject state = (StateObject) ar.AsyncState;
			//ソケットの取り出し
			Socket socket = state.workSocket;
			//受信バイト数の取得
			int read = socket.EndReceive(ar);
			
			// Only the bytes actually read are decoded, so leftover bytes in the buffer do not
			// leak into ReceiveData.
			byte[] tmpByteData = new byte[read];
			// If the server closes without sending, read is 0 and ReceiveData becomes empty.
			Array.Copy(state.buffer, tmpByteData,read);
			
			//受信文字を格納
			ReceiveData =Encoding.UTF8.GetString( tmpByteData ).Trim();

			//受信完了イベントを通知・受信メソッドの再開
			receiveDone.Set();
		}


		//送信用コールバック
		private void SendCallback(IAsyncResult ar)
		{
			// ソケットを取り出す
			Socket socket = (Socket) ar.AsyncState;
			// 送信を完了する
			socket.EndSend(ar);
			// 送信完了イベントを通知・送信メソッドの再開
			sendDone.Set();
		}
		#endregion


		#region あみだくじ作成系メソッド
		//くじの初期化メソッド
		private void SaveLots()
		{
			//くじデータの取得
			string[] sendData = ReceiveData.Split('?');
			// The reply is split on '?': field 0 is the user count and each later field is one
			// column, split on '|' into per-row values that go to HBar unchanged. For example
			// "3?x|y?z|w" gives UserCount 3 and two columns of two HBar each. int.Parse throws if
			// field 0 is not an integer, and nothing here catches that.
			string[] lineData;
			HBar temp = null;
			ArrayList alTemp = null;

			//ユーザの人数取得
			UserCount = int.Parse(sendData[0]);
			//くじの本数取得
			alLots = new ArrayList(UserCount);

			//くじデータを格納
			for(int i = 1;i < sendData.Length;i++)
			{
				alTemp = new ArrayList();
				lineData = sendData[i].Split('|');

				for(int j = 0;j < lineData.Length;j++)
				{
					// The column index is i - 1 because sendData[0] holds the count, not a column.
					temp = new HBar(i-1,j,lineData[j]);
					alTemp.Add(temp);
				}
				// Columns are appended in reply order, so alLots[k] holds the rungs between line k
				// + 1 and line k + 2, which is the order PaintLots and btnGo_Click index by.
				alLots.Add(alTemp);
			}
		}


		//くじの描画メソッド
		private void PaintLots()
		{
			//垂直線を描画
			for(int i = 0;i < UserCount;i++)
			{
				// The vertical lines are 30 px apart, starting at x = 20, and run from y = 30 to y
				// = 385. These match the button and label columns placed 30 px apart in the
				// designer.
				g.DrawLine(PenSlim,(AmidaConst.BAR_START_X+AmidaConst.BAR_INTERVAL_X * i),AmidaConst.BAR_START_Y,(AmidaConst.BAR_START_X+AmidaConst.BAR_INTERVAL_X * i),AmidaConst.BAR_END_Y);
			}


			//水平線を描画
			ArrayList alTemp = null;
			// The panel is not cleared first, so repeated calls redraw the same lines over the
			// existing image.
			HBar temp = null;
			for(int i = 0;i < alLots.Count;i++)
			{
				//くじの列数が格納されたArrayの取得
				alTemp = (ArrayList)alLots[i];

				//水平線の描画
				for(int j = 0;j < alTemp.Count;j++)
				{
					temp = (HBar)alTemp[j];
					//水平線が引いてあるか否解
					if(temp.HasBar())
					{
						// A rung in column i spans from line i to line i + 1, which is 30 px to
						// the right. Row j is drawn at y = 40 + 10 * j. For example, column 1, row
						// 0 goes from (50, 40) to (80, 40).
						g.DrawLine(PenSlim,(AmidaConst.BAR_START_X+AmidaConst.BAR_INTERVAL_X * i),(AmidaConst.BAR_START_Y + AmidaConst.BAR_INTERVAL_Y + AmidaConst.BAR_INTERVAL_Y * j),(AmidaConst.BAR_START_X + AmidaConst.BAR_INTERVAL_X + AmidaConst.BAR_INTERVAL_X *i),(AmidaConst.BAR_START_Y + AmidaConst.BAR_INTERVAL_Y + AmidaConst.BAR_INTERVAL_Y * j));
					}
				}
			}
		}
		#endregion


		#region コントロールの表示
		//コントロールの表示メソッド
		private void ShowControls()
		{

			// UserCount above 20 would index past the lists of buttons and labels.
			for(int i = 0;i < UserCount;i++)
			{
				((Button)SelectButtons[i]).Visible = true;
				((Label)EventLabels[i]).Visible = true;
			}
		}


		//ボタンクリックイベント
		private void btnSel01_Click(object sender, System.EventArgs e)
		{Select(1);}

		/// <summary>
		/// Each handler passes its 1-based line number, matching the number shown on the button.
		/// </summary>
		private void btnSel02_Click(object sender, System.EventArgs e)
		{Select(2);}

		private void btnSel03_Click(object sender, System.EventArgs e)
		{Select(3);}

		private void btnSel04_Click(object sender, System.EventArgs e)
		{Select(4);}

		private void btnSel05_Click(object sender, System.EventArgs e)
		{Select(5);}

		private void btnSel06_Click(object sender, System.EventArgs e)
		{Select(6);}

		private void btnSel07_Click(object sender, System.EventArgs e)
		{Select(7);}

		private void btnSel08_Click(object sender, System.EventArgs e)
		{Select(8);}

		private void btnSel09_Click(object sender, System.EventArgs e)
		{Select(9);}

		private void btnSel10_Click(object sender, System.EventArgs e)
		{Select(10);}

		private void btnSel11_Click(object sender, System.EventArgs e)
		{Select(11);}

		private void btnSel12_Click(object sender, System.EventArgs e)
		{Select(12);}

		private void btnSel13_Click(object sender, System.EventArgs e)
		{Select(13);}

		private void btnSel14_Click(object sender, System.EventArgs e)
		{Select(14);}

		private void btnSel15_Click(object sender, System.EventArgs e)
		{Select(15);}

		private void btnSel16_Click(object sender, System.EventArgs e)
		{Select(16);}

		private void btnSel17_Click(object sender, System.EventArgs e)
		{Select(17);}

		private void btnSel18_Click(object sender, System.EventArgs e)
		{Select(18);}

		private void btnSel19_Click(object sender, System.EventArgs e)
		{Select(19);}

		private void btnSel20_Click(object sender, System.EventArgs e)
		{Select(20);}
		#endregion


		#region 選択の設定
		//ユーザの選択状況をセットする
		private void SetSelectStatus(int SelectNumber)
		{
			// An "NG" reply continues with one flag per user. A flag of "F" marks a line that can
			// no longer be chosen. Any other first field means this client's choice was accepted.
			string[] sendData = ReceiveData.Split('|');
			//選択できなかった時の処理
			if(sendData[0].Equals("NG"))
			{
				// Only the message differs here; the loop below decides which buttons stay usable.
				MessageBox.Show("既に他ユーザに選択されていました。再度選択してください。"
					,"お知らせ",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
			else
			{
				//選択ボタンの色を変える
				((Label)BackLabels[SelectNumber-1]).BackColor = Color.Red;			
			}

			//ボタンを使用不可能にする
			for(int i = 0; i < UserCount;i++)
			{
				//選択できなかった時の処理
				if(sendData[0].Equals("NG"))
				{
					// Only "F" flags disable a button, so lines that are still free stay clickable
					// for another try. The reply must carry at least UserCount flags, or the index
					// goes out of range.
					if(sendData[i+1].Equals("F"))
					{
						((Button)SelectButtons[i]).Enabled = false;
					}
				}
				else
				{
					((Button)SelectButtons[i]).Enabled = false;
					// These are set inside the loop, so with UserCount 0 the two menus are not
					// enabled.
					menuItem9.Enabled = true;
					menuItem13.Enabled = true;
				}
			}
		}
		#endregion


		#region 結果の描画＆アニメーション
		//結果表示
		private void DrawEvent(string ReceiveData)
		{
			// The result reply is "NG" if the draw has not happened yet. Otherwise it is a header
			// followed by one label text per user, in line order.
			string[] sendData = ReceiveData.Split('|');
			//選択できなかった時の処理
			if(sendData[0].Equals("NG"))
			{
				// The parameter hides the ReceiveData field, and the only caller passes that
				// field.
				MessageBox.Show("まだくじ引きが実施されていません。"
					,"お知らせ",MessageBoxButtons.OK,MessageBoxIcon.Information);
				// This leaves only DrawEvent; menuItem13_Click still goes on to PaintLots and
				// ShowGoButton.
				return;
			}

			//クジの表示
			if(!sendData[0].Equals("NotFound"))
			{
				// Label i gets field i + 1, so the reply needs at least UserCount + 1 fields. A
				// "NotFound" header leaves the labels unchanged.
				for(int i = 0; i < UserCount;i++)
				{
					((Label)EventLabels[i]).Text = sendData[i+1];				}
			}
		}


		//くじのアニメーション用メソッド
		private void btnGo_Click(object sender, System.EventArgs e)
		{
			//縦線の数
			int LineCount = UserCount-1;
			//選択した縦線
			int SelectNumber = Selected - 1;
			//水平線のカウント
			int i = 0;
			//縦線の座標
			int FrmX=0,FrmY=0,ToX=0,ToY=0;


			//最初の縦線の描画
			FrmX = AmidaConst.BAR_START_X + AmidaConst.BAR_INTERVAL_X * SelectNumber;
			// First segment runs from the top of the chosen line to row 0. For example, with
			// Selected 2, SelectNumber is 1, x is 50, and y goes from 30 to 40.
			FrmY = AmidaConst.BAR_START_Y;
			ToX = AmidaConst.BAR_START_X + AmidaConst.BAR_INTERVAL_X * SelectNumber;
			ToY = AmidaConst.BAR_START_Y + AmidaConst.BAR_INTERVAL_Y * (i + 1);
			// LineCount is the index of the rightmost line, so no rung to the right is checked
			// from it.
			PaintVLine(FrmX,FrmY,ToY);

			// The walk goes down a fixed 33 rows, so every column list in alLots must hold at
			// least 33 HBar entries, or the index lookups below throw. Row i sits at y = 40 + 10 *
			// i, the same spacing PaintLots uses.
			while(i < AmidaConst.HBAR_COUNT)
			{
				//右への水平線
				if(SelectNumber != LineCount && ((HBar)((ArrayList)alLots[SelectNumber])[i]).HasBar())
				{
					// After crossing a rung, i is advanced before the next vertical segment. Each
					// rung therefore uses up its row, and a path cannot cross two rungs in the
					// same row.
					SelectNumber += 1;
					// Traced example: on line index 1 at row 0 with a rung in column 1, the
					// horizontal goes from (50,40) to (80,40), then i becomes 1 and the vertical
					// runs at x = 80 from 40 to 50.
					FrmX = ToX;
					FrmY = ToY;
					ToX = AmidaConst.BAR_START_X + AmidaConst.BAR_INTERVAL_X * SelectNumber;
					ToY = AmidaConst.BAR_START_Y + AmidaConst.BAR_INTERVAL_Y * (i+1);
					PaintHLine(FrmX,ToX,FrmY);

					i++;
					FrmX = ToX;
					FrmY = ToY;
					ToX = AmidaConst.BAR_START_X + AmidaConst.BAR_INTERVAL_X * SelectNumber;
					ToY = AmidaConst.BAR_START_Y + AmidaConst.BAR_INTERVAL_Y * (i + 1);
					PaintVLine(FrmX,FrmY,ToY);
				}

					//左への水平線
				else if(SelectNumber != 0 && ((HBar)((ArrayList)alLots[SelectNumber-1])[i]).HasBar())
				{
					// The left rung sits in column SelectNumber - 1. The right branch is tested
					// first, so if both sides have a rung in the same row the path goes right.
					SelectNumber -= 1;
					FrmX = ToX;
					FrmY = ToY;
					ToX = AmidaConst.BAR_START_X + AmidaConst.BAR_INTERVAL_X * SelectNumber;
					ToY = AmidaConst.BAR_START_Y + AmidaConst.BAR_INTERVAL_Y * (i+1);
					PaintHReverse(FrmX,ToX,FrmY);

					i++;
					FrmX = ToX;
					FrmY = ToY;
					ToX = AmidaConst.BAR_START_X + AmidaConst.BAR_INTERVAL_X * SelectNumber;
					ToY = AmidaConst.BAR_START_Y + AmidaConst.BAR_INTERVAL_Y * (i+1);
					PaintVLine(FrmX,FrmY,ToY);
				}
					
					//縦線のみ
				else
				{
					// No rung on either side: the path moves down one row on the same line.
					i++;
					FrmX = ToX;
					FrmY = ToY;
					ToX = AmidaConst.BAR_START_X + AmidaConst.BAR_INTERVAL_X * SelectNumber;
					ToY = AmidaConst.BAR_START_Y + AmidaConst.BAR_INTERVAL_Y * (i+1);
					PaintVLine(FrmX,FrmY,ToY);
				}
			}

			//残りの描画
			FrmX = ToX;
			// Last drop from the final row to the bottom; SelectNumber then indexes the result
			// label under the line where the path ended.
			FrmY = ToY;
			ToX = AmidaConst.BAR_START_X + AmidaConst.BAR_INTERVAL_X * SelectNumber;
			ToY = AmidaConst.BAR_END_Y;
			PaintVLine(FrmX,FrmY,ToY);

			//結果の色を変更
			((Label)EventLabels[SelectNumber]).BackColor = Color.Yellow;
		}


		//縦線の描画メソッド
		private void PaintVLine(int x,int y1,int y2)
		{
			// One pixel is drawn per step, with a pause of SleepTime ms after each. With the
			// default of 7, a 355 px drop takes about 2.5 s. This runs on the UI thread, so the
			// form does not respond until the animation finishes.
			for(int i = y1;i < y2;i++)
			{
				// Each step draws a 1 px piece with the wide pen, so the path builds up slowly
				// over the thinner ladder lines.
				g.DrawLine(PenWide,x,i,x,i+1);
				Thread.Sleep(SleepTime);
			}
		}


		//水平線の描画メソッド
		private void PaintHLine(int x1,int x2,int y)
		{
			for(int i = x1;i < x2;i++)
			{
				// A rung is 30 px wide, so with SleepTime 7 each crossing takes about 210 ms.
				g.DrawLine(PenWide,i,y,i+1,y);
				Thread.Sleep(SleepTime);
			}
		}


		//水平線の逆描画メソッド
		private void PaintHReverse(int x1,int x2,int y)
		{
			// This steps leftward from x1 down to x2, for a path moving from a higher line to a
			// lower one.
			for(int i = x1;i > x2;i--)
			{
				g.DrawLine(PenWide,i,y,i-1,y);
				Thread.Sleep(SleepTime);
			}
		}
		#endregion

		//画面のアクティブ化
		private void frmCMain_Activated(object sender, System.EventArgs e)
		{
			// Drawing through CreateGraphics is not kept when the window is covered. The ladder is
			// redrawn on activation once it exists. The animated path itself is not redrawn.
			if(alLots != null && alLots.Count > 0)
			{
				// Activated also fires when a modal dialog closes back to this form, so the ladder
				// is redrawn after each dialog.
				PaintLots();
			}
		}

	}
}
