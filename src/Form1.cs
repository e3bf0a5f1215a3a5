/*
 * Builds QR code images from the text box using the chosen settings and shows the result in the
 * picture box. ExeButton_Click checks the input, asks for an output file unless "no file" is
 * checked, and then creates a fresh QR_Encode. It calls EncodeData on it with the combo, spinner
 * and colour settings. Paint and clipboard code read QR.GetBMP only while bBitmap is true, and
 * bBitmap is set only after a successful encode. The colour buttons update frontColor and
 * backColor, which apply from the next encode onward.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using QR_Encode_Class;

namespace DLLTest
{
	/// <summary>
	/// Form1 の概要の説明です。
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox QRTextBox;
		private System.Windows.Forms.Button ExeButton;
		private System.Windows.Forms.Button ExitButton;
		private System.Windows.Forms.PictureBox QRImage;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox VersionCombo;
		private System.Windows.Forms.CheckBox AutoCheckBox;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ComboBox ErrorLevelCombo;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.ComboBox MaskingCombo;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.NumericUpDown ScalingUpDown;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// QR_Encode オブジェクト
		/// </summary>
		private QR_Encode QR;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.GroupBox groupBox6;

		/// <summary>
		/// Bmpイメージ有無
		/// </summary>
		private bool bBitmap = false;
		/// <summary>
		/// クリップボードコピー
		/// </summary>
		private System.Windows.Forms.Button ClipbordButton;
		/// <summary>
		/// ２値画像
		/// </summary>
		private System.Windows.Forms.CheckBox onbitCheckBox;
		private System.Windows.Forms.GroupBox groupBox7;
		private System.Windows.Forms.NumericUpDown fgAlphaUpDown;
		private System.Windows.Forms.NumericUpDown bgAlphaUpDown;
		private System.Windows.Forms.Label FrontColorView;
		private System.Windows.Forms.Label BackColorView;
		private System.Windows.Forms.Button FrontColorButton;
		private System.Windows.Forms.Button BackColorButton;
		private System.Windows.Forms.CheckBox NoFileCheck;

		/// <summary>
		/// カラーボックス
		/// </summary>
		private Color[] color = {Color.Black ,Color.Sienna ,Color.Green ,Color.Olive ,Color.Navy ,Color.Violet ,Color.BlueViolet 
			,Color.Gray ,Color.Silver ,Color.Red ,Color.YellowGreen ,Color.Yellow ,Color.Blue ,Color.Purple ,Color.SkyBlue ,Color.White};
		/// <summary>
		/// 前景色
		/// </summary>
		private Color frontColor = Color.Black;
		/// <summary>
		/// 背景色
		/// </summary>
		private Color backColor = Color.White;

		public Form1()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			//version
			this.Text = "QRコード作成　QRImage Ver " + Application.ProductVersion;
			// Index 0 is the automatic entry. Changing the selection from its initial -1 raises
			// VersionCombo_SelectedIndexChanged, which also hides AutoCheckBox.
			VersionCombo.SelectedIndex = 0;
			AutoCheckBox.Checked = false;
			AutoCheckBox.Visible = false;
			onbitCheckBox.Checked = false;
			MaskingCombo.SelectedIndex = 0;
			// Index 1 is "M(15%)", and the index itself is passed to EncodeData as the error
			// level.
			ErrorLevelCombo.SelectedIndex = 1;
			// This overrides the designer value of 1 and stays within the spinner's 1 to 20 range.
			ScalingUpDown.Value = 4;

			FrontColorView.BackColor = frontColor;
			BackColorView.BackColor = backColor;
			// The spinners hold transparency, so 0 here means opaque: ExeButton_Click sends 255
			// minus this value as the alpha byte.
			fgAlphaUpDown.Value = 0;
			bgAlphaUpDown.Value = 0;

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

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.QRTextBox = new System.Windows.Forms.TextBox();
			this.ExeButton = new System.Windows.Forms.Button();
			this.ExitButton = new System.Windows.Forms.Button();
			this.QRImage = new System.Windows.Forms.PictureBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.AutoCheckBox = new System.Windows.Forms.CheckBox();
			this.VersionCombo = new System.Windows.Forms.ComboBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.ErrorLevelCombo = new System.Windows.Forms.ComboBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.MaskingCombo = new System.Windows.Forms.ComboBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.ScalingUpDown = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.ClipbordButton = new System.Windows.Forms.Button();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.FrontColorButton = new System.Windows.Forms.Button();
			this.FrontColorView = new System.Windows.Forms.Label();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.BackColorButton = new System.Windows.Forms.Button();
			this.BackColorView = new System.Windows.Forms.Label();
			this.onbitCheckBox = new System.Windows.Forms.CheckBox();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.bgAlphaUpDown = new System.Windows.Forms.NumericUpDown();
			this.fgAlphaUpDown = new System.Windows.Forms.NumericUpDown();
			this.NoFileCheck = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.QRImage)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ScalingUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.groupBox5.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.groupBox7.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.bgAlphaUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.fgAlphaUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// QRTextBox
			// 
			this.QRTextBox.Location = new System.Drawing.Point(24, 28);
			this.QRTextBox.Multiline = true;
			this.QRTextBox.Name = "QRTextBox";
			this.QRTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.QRTextBox.Size = new System.Drawing.Size(476, 128);
			this.QRTextBox.TabIndex = 0;
			// 
			// ExeButton
			// 
			this.ExeButton.Location = new System.Drawing.Point(380, 370);
			this.ExeButton.Name = "ExeButton";
			this.ExeButton.Size = new System.Drawing.Size(116, 24);
			this.ExeButton.TabIndex = 1;
			this.ExeButton.Text = "QRイメージ作成";
			this.ExeButton.Click += new System.EventHandler(this.ExeButton_Click);
			// 
			// ExitButton
			// 
			this.ExitButton.Location = new System.Drawing.Point(236, 400);
			this.ExitButton.Name = "ExitButton";
			this.ExitButton.Size = new System.Drawing.Size(132, 24);
			this.ExitButton.TabIndex = 2;
			this.ExitButton.Text = "終　了";
			this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
			// 
			// QRImage
			// 
			this.QRImage.BackColor = System.Drawing.Color.White;
			this.QRImage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.QRImage.Location = new System.Drawing.Point(28, 188);
			this.QRImage.Name = "QRImage";
			this.QRImage.Size = new System.Drawing.Size(200, 200);
			this.QRImage.TabIndex = 3;
			this.QRImage.TabStop = false;
			this.QRImage.Paint += new System.Windows.Forms.PaintEventHandler(this.QRImage_Paint);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.AutoCheckBox,
																					this.VersionCombo});
			this.groupBox1.Location = new System.Drawing.Point(236, 168);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(132, 64);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "型番";
			// 
			// AutoCheckBox
			// 
			this.AutoCheckBox.Location = new System.Drawing.Point(48, 40);
			this.AutoCheckBox.Name = "AutoCheckBox";
			this.AutoCheckBox.Size = new System.Drawing.Size(76, 20);
			this.AutoCheckBox.TabIndex = 1;
			this.AutoCheckBox.Text = "自動拡張";
			// 
			// VersionCombo
			// 
			this.VersionCombo.Items.AddRange(new object[] {
															  "自動",
															  "1",
															  "2",
															  "3",
															  "4",
															  "5",
															  "6",
															  "7",
															  "8",
															  "9",
															  "10",
															  "11",
															  "12",
															  "13",
															  "14",
															  "15",
															  "16",
															  "17",
															  "18",
															  "19",
															  "20",
															  "21",
															  "22",
															  "23",
															  "24",
															  "25",
															  "26",
															  "27",
															  "28",
															  "29",
															  "30",
															  "31",
															  "32",
															  "33",
															  "34",
															  "35",
															  "36",
															  "37",
															  "38",
															  "39",
															  "40"});
			this.VersionCombo.Location = new System.Drawing.Point(28, 16);
			this.VersionCombo.Name = "VersionCombo";
			this.VersionCombo.Size = new System.Drawing.Size(88, 20);
			this.VersionCombo.TabIndex = 0;
			this.VersionCombo.DisplayMember = "0";
			this.VersionCombo.SelectedIndexChanged += new System.EventHandler(this.VersionCombo_SelectedIndexChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.ErrorLevelCombo});
			this.groupBox2.Location = new System.Drawing.Point(236, 236);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(132, 48);
			this.groupBox2.TabIndex = 5;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "誤り訂正レベル";
			// 
			// ErrorLevelCombo
			// 
			this.ErrorLevelCombo.Items.AddRange(new object[] {
																 "L(7%)",
																 "M(15%)",
																 "Q(25%)",
																 "H(30%)"});
			this.ErrorLevelCombo.Location = new System.Drawing.Point(28, 20);
			this.ErrorLevelCombo.Name = "ErrorLevelCombo";
			this.ErrorLevelCombo.Size = new System.Drawing.Size(80, 20);
			this.ErrorLevelCombo.TabIndex = 0;
			this.ErrorLevelCombo.Text = "L(5%)";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.MaskingCombo});
			this.groupBox3.Location = new System.Drawing.Point(236, 292);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(132, 48);
			this.groupBox3.TabIndex = 6;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "マスキングパターン";
			// 
			// MaskingCombo
			// 
			this.MaskingCombo.Items.AddRange(new object[] {
															  "自動",
															  "0",
															  "1",
															  "2",
															  "3",
															  "4",
															  "5",
															  "6",
															  "7"});
			this.MaskingCombo.Location = new System.Drawing.Point(24, 20);
			this.MaskingCombo.Name = "MaskingCombo";
			this.MaskingCombo.Size = new System.Drawing.Size(92, 20);
			this.MaskingCombo.TabIndex = 0;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.ScalingUpDown});
			this.groupBox4.Location = new System.Drawing.Point(236, 344);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(132, 44);
			this.groupBox4.TabIndex = 7;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "スケーリング";
			// 
			// ScalingUpDown
			// 
			this.ScalingUpDown.Location = new System.Drawing.Point(24, 20);
			this.ScalingUpDown.Maximum = new System.Decimal(new int[] {
																		  20,
																		  0,
																		  0,
																		  0});
			this.ScalingUpDown.Minimum = new System.Decimal(new int[] {
																		  1,
																		  0,
																		  0,
																		  0});
			this.ScalingUpDown.Name = "ScalingUpDown";
			this.ScalingUpDown.Size = new System.Drawing.Size(40, 19);
			this.ScalingUpDown.TabIndex = 0;
			this.ScalingUpDown.Value = new System.Decimal(new int[] {
																		1,
																		0,
																		0,
																		0});
			// 
			// label1
			// 
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label1.Location = new System.Drawing.Point(24, 4);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(464, 24);
			this.label1.TabIndex = 8;
			this.label1.Text = "入力文字";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label2
			// 
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label2.Location = new System.Drawing.Point(28, 164);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(200, 20);
			this.label2.TabIndex = 9;
			this.label2.Text = "QRコードイメージ";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// pictureBox1
			// 
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(32, 396);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(112, 32);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 10;
			this.pictureBox1.TabStop = false;
			// 
			// ClipbordButton
			// 
			this.ClipbordButton.Location = new System.Drawing.Point(380, 400);
			this.ClipbordButton.Name = "ClipbordButton";
			this.ClipbordButton.Size = new System.Drawing.Size(116, 24);
			this.ClipbordButton.TabIndex = 13;
			this.ClipbordButton.Text = "クリップボードコピー";
			this.ClipbordButton.Click += new System.EventHandler(this.ClipbordButton_Click);
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.FrontColorButton,
																					this.FrontColorView});
			this.groupBox5.Location = new System.Drawing.Point(368, 168);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(128, 44);
			this.groupBox5.TabIndex = 14;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "描画色";
			// 
			// FrontColorButton
			// 
			this.FrontColorButton.Location = new System.Drawing.Point(68, 16);
			this.FrontColorButton.Name = "FrontColorButton";
			this.FrontColorButton.Size = new System.Drawing.Size(52, 20);
			this.FrontColorButton.TabIndex = 2;
			this.FrontColorButton.Text = "色設定";
			this.FrontColorButton.Click += new System.EventHandler(this.FrontColorButton_Click);
			// 
			// FrontColorView
			// 
			this.FrontColorView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.FrontColorView.Location = new System.Drawing.Point(8, 16);
			this.FrontColorView.Name = "FrontColorView";
			this.FrontColorView.Size = new System.Drawing.Size(52, 20);
			this.FrontColorView.TabIndex = 1;
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.BackColorButton,
																					this.BackColorView});
			this.groupBox6.Location = new System.Drawing.Point(368, 212);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(128, 48);
			this.groupBox6.TabIndex = 15;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "背景色";
			// 
			// BackColorButton
			// 
			this.BackColorButton.Location = new System.Drawing.Point(68, 20);
			this.BackColorButton.Name = "BackColorButton";
			this.BackColorButton.Size = new System.Drawing.Size(52, 20);
			this.BackColorButton.TabIndex = 3;
			this.BackColorButton.Text = "色設定";
			this.BackColorButton.Click += new System.EventHandler(this.BackColorButton_Click);
			// 
			// BackColorView
			// 
			this.BackColorView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.BackColorView.Location = new System.Drawing.Point(8, 20);
			this.BackColorView.Name = "BackColorView";
			this.BackColorView.Size = new System.Drawing.Size(52, 20);
			this.BackColorView.TabIndex = 2;
			// 
			// onbitCheckBox
			// 
			this.onbitCheckBox.Location = new System.Drawing.Point(380, 340);
			this.onbitCheckBox.Name = "onbitCheckBox";
			this.onbitCheckBox.Size = new System.Drawing.Size(116, 24);
			this.onbitCheckBox.TabIndex = 16;
			this.onbitCheckBox.Text = "２値画像モード";
			// 
			// groupBox7
			// 
			this.groupBox7.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.bgAlphaUpDown,
																					this.fgAlphaUpDown});
			this.groupBox7.Location = new System.Drawing.Point(372, 264);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(124, 54);
			this.groupBox7.TabIndex = 17;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = "透明度(描、背)";
			// 
			// bgAlphaUpDown
			// 
			this.bgAlphaUpDown.Location = new System.Drawing.Point(72, 28);
			this.bgAlphaUpDown.Maximum = new System.Decimal(new int[] {
																		  255,
																		  0,
																		  0,
																		  0});
			this.bgAlphaUpDown.Name = "bgAlphaUpDown";
			this.bgAlphaUpDown.Size = new System.Drawing.Size(44, 19);
			this.bgAlphaUpDown.TabIndex = 1;
			// 
			// fgAlphaUpDown
			// 
			this.fgAlphaUpDown.Location = new System.Drawing.Point(12, 28);
			this.fgAlphaUpDown.Maximum = new System.Decimal(new int[] {
																		  255,
																		  0,
																		  0,
																		  0});
			this.fgAlphaUpDown.Name = "fgAlphaUpDown";
			this.fgAlphaUpDown.Size = new System.Drawing.Size(44, 19);
			this.fgAlphaUpDown.TabIndex = 0;
			// 
			// NoFileCheck
			// 
			this.NoFileCheck.Location = new System.Drawing.Point(380, 316);
			this.NoFileCheck.Name = "NoFileCheck";
			this.NoFileCheck.Size = new System.Drawing.Size(116, 24);
			this.NoFileCheck.TabIndex = 18;
			this.NoFileCheck.Text = "ファイル作成なし";
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(524, 440);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.NoFileCheck,
																		  this.groupBox7,
																		  this.onbitCheckBox,
																		  this.groupBox6,
																		  this.groupBox5,
																		  this.ClipbordButton,
																		  this.pictureBox1,
																		  this.label2,
																		  this.label1,
																		  this.groupBox4,
																		  this.groupBox3,
																		  this.groupBox2,
																		  this.groupBox1,
																		  this.QRImage,
																		  this.ExitButton,
																		  this.ExeButton,
																		  this.QRTextBox});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "Form1";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "QRコード作成　Ver1.2";
			((System.ComponentModel.ISupportInitialize)(this.QRImage)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ScalingUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.groupBox5.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.groupBox7.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.bgAlphaUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.fgAlphaUpDown)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.EnableVisualStyles();
			Application.Run(new Form1());
		}

		/// <summary>
		/// 終　了
		/// </summary>
		private void ExitButton_Click(object sender, System.EventArgs e)
		{
			//終了
			Application.Exit();
		}

		/// <summary>
		/// イメージ作成
		/// </summary>
		private void ExeButton_Click(object sender, System.EventArgs e)
		{
			// With empty input, no dialog opens and no encode runs, so any earlier image stays.
			if( QRTextBox.Text == string.Empty )
			{
				MessageBox.Show("入力データがありません。");
				return;
			}

			string filename = "";
			// The filename stays empty when the user opts out of file output, and EncodeData
			// receives that empty string.
			if(NoFileCheck.Checked == false)
			{
				//出力ファイル選択
				SaveFileDialog saveFileDialog = new SaveFileDialog();

				saveFileDialog.Title = "出力ファイルの選択";

				// In two-value mode the filter list offers BMP, TIFF and GIF only, without PNG or
				// JPEG.
				if( onbitCheckBox.Checked == true )
				{
					saveFileDialog.Filter = "BMPファイル(*.bmp)|*.bmp|TIFFファイル(*.tif)|*.tif|GIFファイル(*.gif)|*.gif";
				}
				else
				{
					saveFileDialog.Filter = "BMPファイル(*.bmp)|*.bmp|PNGファイル(*.png)|*.png|TIFFファイル(*.tif)|*.tif|JPEGファイル(*.jpg)|*.jpg|GIFファイル(*.gif)|*.gif";
				}
				saveFileDialog.DefaultExt = ".bmp";				//bmp
				// Choosing an existing file does not ask for confirmation.
				saveFileDialog.OverwritePrompt = false;

				if( saveFileDialog.ShowDialog() == DialogResult.OK)
				{
					filename = saveFileDialog.FileName;
				}
				else
				{
					// Cancelling returns before QR or bBitmap change, so the previous image keeps
					// showing.
					return;
				}
			}

			//QRコードデータ作成
			int ret = -1;
			// Every run uses a new encoder, so the previous bitmap is dropped even if this encode
			// fails.
			if(QR != null)
				QR = null;
			QR = new QR_Encode();
			//背景色、前景色指定
			QR.BackColor = backColor;
			QR.ForeColor = frontColor;
			// Arguments are the error index (0 to 3), the version index (0 is automatic), and the
			// masking index minus 1 (automatic becomes -1 and "0" to "7" stay 0 to 7). Next come
			// scale, text, file name and binary flag. The last two are alpha bytes: a transparency
			// of 0 gives 255 and 255 gives 0.
			ret = QR.EncodeData(
				ErrorLevelCombo.SelectedIndex,
				VersionCombo.SelectedIndex,
				AutoCheckBox.Checked,
				MaskingCombo.SelectedIndex - 1,
				(int)ScalingUpDown.Value,
				QRTextBox.Text,
				filename,
				onbitCheckBox.Checked,
				Convert.ToByte(255 - fgAlphaUpDown.Value),
				Convert.ToByte(255 - bgAlphaUpDown.Value)
				);

			// A negative result is shown as an error code. Clearing bBitmap stops paint and
			// clipboard code from using the new encoder's bitmap.
			if(ret < 0)
			{
				bBitmap = false;
				MessageBox.Show("処理中エラーが発生しました。　エラーコード：　" + ret);
				return;
			}

			// The picture box and the clipboard button only use the bitmap when this flag is set.
			// It is set whether or not a file was written.
			bBitmap = true;
			// This repaints immediately so QRImage_Paint draws the new bitmap.
			QRImage.Refresh();
			MessageBox.Show("処理を終了しました。");
		}

		/// <summary>
		/// コンボボックス　バージョン
		/// </summary>
		private void VersionCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// In automatic mode the checkbox is unchecked as well as hidden, so EncodeData
			// receives false.
			if( VersionCombo.SelectedIndex == 0 )//自動
			{
				AutoCheckBox.Checked = false;
				AutoCheckBox.Visible = false;
				return;
			}
			AutoCheckBox.Visible = true;
		}

		/// <summary>
		/// QRコードイメージ表示
		/// </summary>
		private void QRImage_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			if( g != null )
			{
				if( QR != null )
				{
					// The bitmap is stretched to the box's size whatever scaling was chosen, and
					// the box is cleared to white when there is nothing to draw.
					if( bBitmap == true && QR.GetBMP != null )//作成済　Bitmap
						g.DrawImage( QR.GetBMP , 0 , 0 , QRImage.Width , QRImage.Height );
					else
						g.Clear(Color.White);
				}
				else
					g.Clear(Color.White);
			}
		}

		/// <summary>
		/// クリップボードコピー
		/// </summary>
		private void ClipbordButton_Click(object sender, System.EventArgs e)
		{
			if( QR != null &&
				bBitmap == true &&
				QR.GetBMP != null)
			{
				// The second argument keeps the image on the clipboard after the application
				// exits.
				Clipboard.SetDataObject( QR.GetBMP , true ) ;
				MessageBox.Show("クリップボードにコピーしました。");
			}
			else
				MessageBox.Show("QRイメージが作成されていません。");
		}

		/// <summary>
		/// 描画色選択
		/// </summary>
		private void FrontColorButton_Click(object sender, System.EventArgs e)
		{
			ColorDialog dlg = new ColorDialog();
			dlg.AllowFullOpen = true;
			dlg.Color = frontColor;
			dlg.AnyColor = true;
			// The chained assignment updates both the field and the preview label. The current
			// image is not redrawn; the colour applies from the next encode.
			if( dlg.ShowDialog() == DialogResult.OK )
				FrontColorView.BackColor = frontColor = dlg.Color;
		}

		/// <summary>
		/// 背景色選択
		/// </summary>
		private void BackColorButton_Click(object sender, System.EventArgs e)
		{
			ColorDialog dlg = new ColorDialog();
			dlg.AllowFullOpen = true;
			dlg.Color = backColor;
			dlg.AnyColor = true;
			// As with the front colour, the new background only takes effect when the next image
			// is created.
			if( dlg.ShowDialog() == DialogResult.OK )
				BackColorView.BackColor = backColor = dlg.Color;
		}

	}//end class

}//end namespace
