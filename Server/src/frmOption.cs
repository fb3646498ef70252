/*
 * A modal settings dialog with a trackbar from 0 to 5, which reads and stores a ratio on its owner
 * through GetHBarRatio and SetHBarRatio. Owner must be a frmSMain, or the casts throw.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Server
{
	public class frmOption : Form
	{
		private Button btnOK;

		private Button btnCancel;

		private Label label2;

		private Label label3;

		private GroupBox groupBox1;

		private TrackBar tbRatio;

		private Container components = null;

		public frmOption()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			btnOK = new Button();
			btnCancel = new Button();
			tbRatio = new TrackBar();
			label2 = new Label();
			label3 = new Label();
			groupBox1 = new GroupBox();
			((ISupportInitialize)tbRatio).BeginInit();
			groupBox1.SuspendLayout();
			SuspendLayout();
			btnOK.Location = new Point(136, 120);
			btnOK.Name = "btnOK";
			btnOK.TabIndex = 4;
			btnOK.Text = "OK";
			btnOK.Click += new EventHandler(btnOK_Click);
			btnCancel.Location = new Point(216, 120);
			btnCancel.Name = "btnCancel";
			btnCancel.TabIndex = 5;
			btnCancel.Text = "キャンセル";
			btnCancel.Click += new EventHandler(btnCancel_Click);
			tbRatio.LargeChange = 2;
			tbRatio.Location = new Point(8, 24);
			tbRatio.Maximum = 5;
			tbRatio.Name = "tbRatio";
			tbRatio.Size = new Size(256, 42);
			tbRatio.TabIndex = 6;
			tbRatio.Value = 1;
			label2.Location = new Point(8, 64);
			label2.Name = "label2";
			label2.Size = new Size(48, 16);
			label2.TabIndex = 8;
			label2.Text = "スカスカ";
			label2.TextAlign = ContentAlignment.MiddleLeft;
			label3.Location = new Point(232, 64);
			label3.Name = "label3";
			label3.Size = new Size(32, 16);
			label3.TabIndex = 9;
			label3.Text = "密集";
			label3.TextAlign = ContentAlignment.MiddleCenter;
			groupBox1.Controls.Add(label3);
			groupBox1.Controls.Add(label2);
			groupBox1.Controls.Add(tbRatio);
			groupBox1.Location = new Point(16, 16);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new Size(272, 88);
			groupBox1.TabIndex = 10;
			groupBox1.TabStop = false;
			groupBox1.Text = "横棒の基礎密度";
			AcceptButton = btnOK;
			AutoScaleBaseSize = new Size(5, 12);
			ClientSize = new Size(306, 151);
			ControlBox = false;
			Controls.Add(groupBox1);
			Controls.Add(btnCancel);
			Controls.Add(btnOK);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "frmOption";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "設定";
			Load += new EventHandler(frmOption_Load);
			((ISupportInitialize)tbRatio).EndInit();
			groupBox1.ResumeLayout(false);
			ResumeLayout(false);
		}

		private void btnCancel_Click(System.Object sender, System.EventArgs e)
		{
			Close();
		}

		private void btnOK_Click(System.Object sender, System.EventArgs e)
		{
			((frmSMain)Owner).SetHBarRatio(tbRatio.Value + 1);
			Close();
		}

		private void frmOption_Load(System.Object sender, System.EventArgs e)
		{
			int ratio = ((frmSMain)Owner).GetHBarRatio();
			// The stored ratio is the trackbar position plus one, so ratio 3 shows position 2. A
			// stored value outside 1–6 makes this assignment throw ArgumentOutOfRangeException.
			tbRatio.Value = ratio - 1;
		}
	}
}
