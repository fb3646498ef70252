/*
 * Dialog for the drawing speed. Load copies the owner's current value onto the track bar, OK
 * writes the bar's value back and closes, and Cancel closes through its DialogResult without
 * saving.
 */
using System;
using System.Windows.Forms;

namespace Client
{
	/// <summary>
	/// オプション（くじを引く時の描画スピード）
	/// </summary>
	public class frmOption : System.Windows.Forms.Form
	{
		#region フォーム デザイナ関連
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TrackBar tbSpeed;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion フォーム デザイナ関連



		public frmOption()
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tbSpeed = new System.Windows.Forms.TrackBar();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.tbSpeed)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.label2,
																					this.label1,
																					this.tbSpeed});
			this.groupBox1.Location = new System.Drawing.Point(16, 16);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(272, 88);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "描画スピード";
			// 
			// tbSpeed（値は１ピクセル描くごとの待ち時間 ミリ秒）
			// 
			this.tbSpeed.LargeChange = 2;
			this.tbSpeed.Location = new System.Drawing.Point(8, 24);
			this.tbSpeed.Maximum = 14;
			this.tbSpeed.Name = "tbSpeed";
			this.tbSpeed.Size = new System.Drawing.Size(256, 42);
			this.tbSpeed.TabIndex = 1;
			this.tbSpeed.Value = 7;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 64);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(32, 16);
			this.label1.TabIndex = 2;
			this.label1.Text = "速い";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(232, 64);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(32, 16);
			this.label2.TabIndex = 3;
			this.label2.Text = "遅い";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(136, 120);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(216, 120);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "キャンセル";
			// 
			// frmOption
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(306, 151);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnCancel,
																		  this.btnOK,
																		  this.groupBox1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmOption";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "設定";
			this.Load += new System.EventHandler(this.frmOption_Load);
			((System.ComponentModel.ISupportInitialize)(this.tbSpeed)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}



		//現在の描画スピードを表示
		private void frmOption_Load(object sender, System.EventArgs e)
		{
			// The bar runs from 0 to 14; a stored value outside that range makes TrackBar throw
			// here.
			this.tbSpeed.Value = ((frmCMain)this.Owner).GetSleepTime();
		}


		//OKボタン（描画スピードを保存）
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			((frmCMain)this.Owner).SetSleepTime(this.tbSpeed.Value);
			// Saving happens before Close; btnOK sets no DialogResult, so a modal caller sees
			// Cancel either way.
			this.Close();
		}
	}
}
