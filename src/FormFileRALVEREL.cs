/*
 * A Windows Forms tool that joins the checked files in a list into one output file, copying their
 * bytes in list order. Files are added one by one or by whole folder; each becomes a row in a
 * DataTable bound to the grid, and the output name is built from the first grid row unless typed.
 * A second tab stores the extension filter in the application settings, and a third shows version
 * data and a license panel backed by a RegistryClass instance. While LabelMsg holds a trial
 * message, tab switching is blocked until buttonCONT clears it. Load must run before any handler,
 * since it builds the table they all use.
 */
using System;
using System.Data;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using Microsoft.Win32;
using System.Security;

namespace FileRALVEREL
{
	/// <summary>
	/// FormFileRALVEREL の概要の説明です。
	/// </summary>
	public class FormFileRALVEREL : System.Windows.Forms.Form
	{
		//-----------------------------------------------------------------------
		// Windows フォーム デザイナ 生成のメソッド
		//-----------------------------------------------------------------------
		#region Windows フォーム デザイナで生成されたコード

      #region "Declare......"
      private System.Windows.Forms.TabControl tabControl1;
      private System.Windows.Forms.TabPage tabPage1;
      private System.Windows.Forms.TabPage tabPage2;
      private System.Windows.Forms.SplitContainer splitContainer1;
      private System.Windows.Forms.SplitContainer splitContainer2;
      private System.Windows.Forms.SplitContainer splitContainer3;

      private System.Windows.Forms.Button buttonFILE;
      private System.Windows.Forms.Button buttonFOLDER; 
      private System.Windows.Forms.Button buttonCLEAR;
      private System.Windows.Forms.Button buttonRUN;

      private System.Windows.Forms.TextBox textBoxOutFile;
      private System.Windows.Forms.DataGridView dataGridView1;
      private System.Windows.Forms.Button buttonEND;
      internal System.Windows.Forms.GroupBox GroupBox1;
      internal System.Windows.Forms.Label LabelCopyright;
      internal System.Windows.Forms.Label LabelCompanyName;
      internal System.Windows.Forms.Label LabelURL;
      internal System.Windows.Forms.Label LabelSerialNumber;
      internal System.Windows.Forms.Label LabelProductVersion;
      internal System.Windows.Forms.Label LabelMsg3;
      internal System.Windows.Forms.Label LabelProductName;
      internal System.Windows.Forms.GroupBox GroupBox2;
      internal System.Windows.Forms.Label LabelMsg;
      internal System.Windows.Forms.Label LabelMsg2;
      internal System.Windows.Forms.Button buttonCONT;
      internal System.Windows.Forms.TextBox TextBoxKey;
      private System.Windows.Forms.Panel panel1;
      private System.Windows.Forms.TextBox textBoxEXT;
      private System.Windows.Forms.Label label1;
      private System.Windows.Forms.Button buttonSET;
      private System.Windows.Forms.Button buttonRESET;

      /// <summary>
      /// Both data fields stay null until the Load handler creates them, so clear, additem and the
      /// Run handler depend on Load having run first.
      /// </summary>
      private System.Data.DataSet  data_set;
      private System.Data.DataTable data_table;
      private System.Windows.Forms.ProgressBar progressBar1;
      private System.Windows.Forms.TabPage tabPage3;
      #endregion


		/// <summary>
		/// 必要なデザイナ変数。
		/// </summary>
          private System.ComponentModel.IContainer components = null;
        #endregion

        /// <summary>
        /// Only builds the controls; data binding, license checks and settings are applied later in
        /// the Load handler.
        /// </summary>
        public FormFileRALVEREL()
        {
            //
            // Windows フォーム デザイン サポートに必要です。
            //
            InitializeComponent();
        }

		//-----------------------------------------------------------------------
		// 使用されているリソースに後処理を実行します。
		//-----------------------------------------------------------------------
		protected override void Dispose( bool disposing )
        {
            // components is null when the designer added no container-owned components, so the
            // check avoids a null dereference on dispose.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



		//-----------------------------------------------------------------------
		// デザイナ サポートに必要なメソッドです。
		//-----------------------------------------------------------------------
		#region Windows フォーム デザイナ 生成

            /// <summary>
            /// デザイナ サポートに必要なメソッドです。コード エディタで修正
            /// しないでください。
            /// </summary>
            private void InitializeComponent()
            {
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFileRALVEREL));
                this.tabControl1 = new System.Windows.Forms.TabControl();
                this.tabPage1 = new System.Windows.Forms.TabPage();
                this.splitContainer1 = new System.Windows.Forms.SplitContainer();
                this.splitContainer2 = new System.Windows.Forms.SplitContainer();
                this.textBoxOutFile = new System.Windows.Forms.TextBox();
                this.buttonRUN = new System.Windows.Forms.Button();
                this.splitContainer3 = new System.Windows.Forms.SplitContainer();
                this.progressBar1 = new System.Windows.Forms.ProgressBar();
                this.dataGridView1 = new System.Windows.Forms.DataGridView();
                this.buttonEND = new System.Windows.Forms.Button();
                this.buttonCLEAR = new System.Windows.Forms.Button();
                this.buttonFILE = new System.Windows.Forms.Button();
                this.buttonFOLDER = new System.Windows.Forms.Button();
                this.tabPage2 = new System.Windows.Forms.TabPage();
                this.panel1 = new System.Windows.Forms.Panel();
                this.buttonSET = new System.Windows.Forms.Button();
                this.buttonRESET = new System.Windows.Forms.Button();
                this.textBoxEXT = new System.Windows.Forms.TextBox();
                this.label1 = new System.Windows.Forms.Label();
                this.tabPage3 = new System.Windows.Forms.TabPage();
                this.GroupBox1 = new System.Windows.Forms.GroupBox();
                this.LabelCopyright = new System.Windows.Forms.Label();
                this.LabelCompanyName = new System.Windows.Forms.Label();
                this.LabelURL = new System.Windows.Forms.Label();
                this.LabelSerialNumber = new System.Windows.Forms.Label();
                this.LabelProductVersion = new System.Windows.Forms.Label();
                this.LabelMsg3 = new System.Windows.Forms.Label();
                this.LabelProductName = new System.Windows.Forms.Label();
                this.GroupBox2 = new System.Windows.Forms.GroupBox();
                this.LabelMsg = new System.Windows.Forms.Label();
                this.LabelMsg2 = new System.Windows.Forms.Label();
                this.buttonCONT = new System.Windows.Forms.Button();
                this.TextBoxKey = new System.Windows.Forms.TextBox();
                this.tabControl1.SuspendLayout();
                this.tabPage1.SuspendLayout();
                this.splitContainer1.Panel1.SuspendLayout();
                this.splitContainer1.Panel2.SuspendLayout();
                this.splitContainer1.SuspendLayout();
                this.splitContainer2.Panel1.SuspendLayout();
                this.splitContainer2.Panel2.SuspendLayout();
                this.splitContainer2.SuspendLayout();
                this.splitContainer3.Panel1.SuspendLayout();
                this.splitContainer3.Panel2.SuspendLayout();
                this.splitContainer3.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
                this.tabPage2.SuspendLayout();
                this.panel1.SuspendLayout();
                this.tabPage3.SuspendLayout();
                this.GroupBox1.SuspendLayout();
                this.GroupBox2.SuspendLayout();
                this.SuspendLayout();
                // 
                // tabControl1
                // 
                this.tabControl1.Controls.Add(this.tabPage1);
                this.tabControl1.Controls.Add(this.tabPage2);
                this.tabControl1.Controls.Add(this.tabPage3);
                this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
                this.tabControl1.Location = new System.Drawing.Point(0, 0);
                this.tabControl1.Name = "tabControl1";
                this.tabControl1.SelectedIndex = 0;
                this.tabControl1.Size = new System.Drawing.Size(792, 415);
                this.tabControl1.TabIndex = 0;
                this.tabControl1.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl1_Selecting);
                // 
                // tabPage1
                // 
                this.tabPage1.Controls.Add(this.splitContainer1);
                this.tabPage1.Location = new System.Drawing.Point(4, 21);
                this.tabPage1.Name = "tabPage1";
                this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
                this.tabPage1.Size = new System.Drawing.Size(784, 390);
                this.tabPage1.TabIndex = 0;
                this.tabPage1.Text = "ファイル結合";
                this.tabPage1.UseVisualStyleBackColor = true;
                // 
                // splitContainer1
                // 
                this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
                this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
                this.splitContainer1.Location = new System.Drawing.Point(3, 3);
                this.splitContainer1.Name = "splitContainer1";
                this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
                // 
                // splitContainer1.Panel1
                // 
                this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
                // 
                // splitContainer1.Panel2
                // 
                this.splitContainer1.Panel2.Controls.Add(this.splitContainer3);
                this.splitContainer1.Size = new System.Drawing.Size(778, 384);
                this.splitContainer1.SplitterDistance = 27;
                this.splitContainer1.TabIndex = 0;
                // 
                // splitContainer2
                // 
                this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
                this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
                this.splitContainer2.Location = new System.Drawing.Point(0, 0);
                this.splitContainer2.Name = "splitContainer2";
                // 
                // splitContainer2.Panel1
                // 
                this.splitContainer2.Panel1.Controls.Add(this.textBoxOutFile);
                // 
                // splitContainer2.Panel2
                // 
                this.splitContainer2.Panel2.Controls.Add(this.buttonRUN);
                this.splitContainer2.Size = new System.Drawing.Size(778, 27);
                this.splitContainer2.SplitterDistance = 651;
                this.splitContainer2.TabIndex = 0;
                // 
                // textBoxOutFile
                // 
                this.textBoxOutFile.Dock = System.Windows.Forms.DockStyle.Fill;
                this.textBoxOutFile.Location = new System.Drawing.Point(0, 0);
                this.textBoxOutFile.Name = "textBoxOutFile";
                this.textBoxOutFile.Size = new System.Drawing.Size(651, 19);
                this.textBoxOutFile.TabIndex = 0;
                // 
                // buttonRUN
                // 
                this.buttonRUN.Location = new System.Drawing.Point(1, 0);
                this.buttonRUN.Name = "buttonRUN";
                this.buttonRUN.Size = new System.Drawing.Size(122, 24);
                this.buttonRUN.TabIndex = 0;
                this.buttonRUN.Text = "結合";
                this.buttonRUN.UseVisualStyleBackColor = true;
                this.buttonRUN.Click += new System.EventHandler(this.buttonRUN_Click);
                // 
                // splitContainer3
                // 
                this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
                this.splitContainer3.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
                this.splitContainer3.Location = new System.Drawing.Point(0, 0);
                this.splitContainer3.Name = "splitContainer3";
                // 
                // splitContainer3.Panel1
                // 
                this.splitContainer3.Panel1.Controls.Add(this.progressBar1);
                this.splitContainer3.Panel1.Controls.Add(this.dataGridView1);
                // 
                // splitContainer3.Panel2
                // 
                this.splitContainer3.Panel2.Controls.Add(this.buttonEND);
                this.splitContainer3.Panel2.Controls.Add(this.buttonCLEAR);
                this.splitContainer3.Panel2.Controls.Add(this.buttonFILE);
                this.splitContainer3.Panel2.Controls.Add(this.buttonFOLDER);
                this.splitContainer3.Size = new System.Drawing.Size(778, 353);
                this.splitContainer3.SplitterDistance = 652;
                this.splitContainer3.TabIndex = 0;
                // 
                // progressBar1
                // 
                this.progressBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
                this.progressBar1.Location = new System.Drawing.Point(0, 328);
                this.progressBar1.Name = "progressBar1";
                this.progressBar1.Size = new System.Drawing.Size(652, 25);
                this.progressBar1.TabIndex = 1;
                // 
                // dataGridView1
                // 
                this.dataGridView1.AllowUserToAddRows = false;
                this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
                this.dataGridView1.Location = new System.Drawing.Point(0, 0);
                this.dataGridView1.Name = "dataGridView1";
                this.dataGridView1.RowTemplate.Height = 21;
                this.dataGridView1.Size = new System.Drawing.Size(652, 353);
                this.dataGridView1.TabIndex = 0;
                this.dataGridView1.Sorted += new System.EventHandler(this.dataGridView1_Sorted);
                this.dataGridView1.Resize += new System.EventHandler(this.dataGridView1_Resize);
                // 
                // buttonEND
                // 
                this.buttonEND.Dock = System.Windows.Forms.DockStyle.Bottom;
                this.buttonEND.Location = new System.Drawing.Point(0, 329);
                this.buttonEND.Name = "buttonEND";
                this.buttonEND.Size = new System.Drawing.Size(122, 24);
                this.buttonEND.TabIndex = 3;
                this.buttonEND.Text = "終了";
                this.buttonEND.UseVisualStyleBackColor = true;
                this.buttonEND.Click += new System.EventHandler(this.buttonEND_Click);
                // 
                // buttonCLEAR
                // 
                this.buttonCLEAR.Location = new System.Drawing.Point(0, 12);
                this.buttonCLEAR.Name = "buttonCLEAR";
                this.buttonCLEAR.Size = new System.Drawing.Size(122, 24);
                this.buttonCLEAR.TabIndex = 0;
                this.buttonCLEAR.Text = "クリア";
                this.buttonCLEAR.UseVisualStyleBackColor = true;
                this.buttonCLEAR.Click += new System.EventHandler(this.buttonCLEAR_Click);
                // 
                // buttonFILE
                // 
                this.buttonFILE.Location = new System.Drawing.Point(0, 72);
                this.buttonFILE.Name = "buttonFILE";
                this.buttonFILE.Size = new System.Drawing.Size(122, 24);
                this.buttonFILE.TabIndex = 2;
                this.buttonFILE.Text = "ファイル指定追加";
                this.buttonFILE.UseVisualStyleBackColor = true;
                this.buttonFILE.Click += new System.EventHandler(this.buttonFILE_Click);
                // 
                // buttonFOLDER
                // 
                this.buttonFOLDER.Location = new System.Drawing.Point(0, 42);
                this.buttonFOLDER.Name = "buttonFOLDER";
                this.buttonFOLDER.Size = new System.Drawing.Size(122, 24);
                this.buttonFOLDER.TabIndex = 1;
                this.buttonFOLDER.Text = "フォルダ指定追加";
                this.buttonFOLDER.UseVisualStyleBackColor = true;
                this.buttonFOLDER.Click += new System.EventHandler(this.buttonFOLDER_Click);
                // 
                // tabPage2
                // 
                this.tabPage2.Controls.Add(this.panel1);
                this.tabPage2.Location = new System.Drawing.Point(4, 21);
                this.tabPage2.Name = "tabPage2";
                this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
                this.tabPage2.Size = new System.Drawing.Size(784, 390);
                this.tabPage2.TabIndex = 1;
                this.tabPage2.Text = "ユーザ設定";
                this.tabPage2.UseVisualStyleBackColor = true;
                // 
                // panel1
                // 
                this.panel1.Controls.Add(this.buttonSET);
                this.panel1.Controls.Add(this.buttonRESET);
                this.panel1.Controls.Add(this.textBoxEXT);
                this.panel1.Controls.Add(this.label1);
                this.panel1.Location = new System.Drawing.Point(8, 6);
                this.panel1.Name = "panel1";
                this.panel1.Size = new System.Drawing.Size(224, 75);
                this.panel1.TabIndex = 0;
                // 
                // buttonSET
                // 
                this.buttonSET.Location = new System.Drawing.Point(103, 35);
                this.buttonSET.Name = "buttonSET";
                this.buttonSET.Size = new System.Drawing.Size(69, 20);
                this.buttonSET.TabIndex = 3;
                this.buttonSET.Text = "変更";
                this.buttonSET.UseVisualStyleBackColor = true;
                this.buttonSET.Click += new System.EventHandler(this.buttonSET_Click);
                // 
                // buttonRESET
                // 
                this.buttonRESET.Location = new System.Drawing.Point(20, 35);
                this.buttonRESET.Name = "buttonRESET";
                this.buttonRESET.Size = new System.Drawing.Size(69, 20);
                this.buttonRESET.TabIndex = 2;
                this.buttonRESET.Text = "戻す";
                this.buttonRESET.UseVisualStyleBackColor = true;
                this.buttonRESET.Click += new System.EventHandler(this.buttonRESET_Click);
                // 
                // textBoxEXT
                // 
                this.textBoxEXT.Location = new System.Drawing.Point(123, 10);
                this.textBoxEXT.Name = "textBoxEXT";
                this.textBoxEXT.Size = new System.Drawing.Size(48, 19);
                this.textBoxEXT.TabIndex = 1;
                this.textBoxEXT.TextChanged += new System.EventHandler(this.textBoxEXT_TextChanged);
                // 
                // label1
                // 
                this.label1.AutoSize = true;
                this.label1.Location = new System.Drawing.Point(18, 13);
                this.label1.Name = "label1";
                this.label1.Size = new System.Drawing.Size(99, 12);
                this.label1.TabIndex = 0;
                this.label1.Text = "選択ファイル拡張子";
                // 
                // tabPage3
                // 
                this.tabPage3.Controls.Add(this.GroupBox1);
                this.tabPage3.Controls.Add(this.GroupBox2);
                this.tabPage3.Location = new System.Drawing.Point(4, 21);
                this.tabPage3.Name = "tabPage3";
                this.tabPage3.Size = new System.Drawing.Size(784, 390);
                this.tabPage3.TabIndex = 2;
                this.tabPage3.Text = "バージョン情報";
                this.tabPage3.UseVisualStyleBackColor = true;
                // 
                // GroupBox1
                // 
                this.GroupBox1.Controls.Add(this.LabelCopyright);
                this.GroupBox1.Controls.Add(this.LabelCompanyName);
                this.GroupBox1.Controls.Add(this.LabelURL);
                this.GroupBox1.Controls.Add(this.LabelSerialNumber);
                this.GroupBox1.Controls.Add(this.LabelProductVersion);
                this.GroupBox1.Controls.Add(this.LabelMsg3);
                this.GroupBox1.Controls.Add(this.LabelProductName);
                this.GroupBox1.Location = new System.Drawing.Point(8, 13);
                this.GroupBox1.Name = "GroupBox1";
                this.GroupBox1.Size = new System.Drawing.Size(528, 187);
                this.GroupBox1.TabIndex = 7;
                this.GroupBox1.TabStop = false;
                this.GroupBox1.Text = "Information";
                // 
                // LabelCopyright
                // 
                this.LabelCopyright.Location = new System.Drawing.Point(9, 159);
                this.LabelCopyright.Name = "LabelCopyright";
                this.LabelCopyright.Size = new System.Drawing.Size(361, 13);
                this.LabelCopyright.TabIndex = 6;
                this.LabelCopyright.Text = "Copyright";
                // 
                // LabelCompanyName
                // 
                this.LabelCompanyName.Location = new System.Drawing.Point(9, 21);
                this.LabelCompanyName.Name = "LabelCompanyName";
                this.LabelCompanyName.Size = new System.Drawing.Size(236, 13);
                this.LabelCompanyName.TabIndex = 0;
                this.LabelCompanyName.Text = "CompanyName";
                // 
                // LabelURL
                // 
                this.LabelURL.Location = new System.Drawing.Point(9, 136);
                this.LabelURL.Name = "LabelURL";
                this.LabelURL.Size = new System.Drawing.Size(236, 13);
                this.LabelURL.TabIndex = 5;
                this.LabelURL.Text = "http://www";
                // 
                // LabelSerialNumber
                // 
                this.LabelSerialNumber.Location = new System.Drawing.Point(9, 113);
                this.LabelSerialNumber.Name = "LabelSerialNumber";
                this.LabelSerialNumber.Size = new System.Drawing.Size(150, 13);
                this.LabelSerialNumber.TabIndex = 4;
                this.LabelSerialNumber.Text = "SerialNumber：1234567";
                // 
                // LabelProductVersion
                // 
                this.LabelProductVersion.Location = new System.Drawing.Point(9, 67);
                this.LabelProductVersion.Name = "LabelProductVersion";
                this.LabelProductVersion.Size = new System.Drawing.Size(236, 13);
                this.LabelProductVersion.TabIndex = 2;
                this.LabelProductVersion.Text = "ProductVersion";
                // 
                // LabelMsg3
                // 
                this.LabelMsg3.ForeColor = System.Drawing.Color.Blue;
                this.LabelMsg3.Location = new System.Drawing.Point(9, 90);
                this.LabelMsg3.Name = "LabelMsg3";
                this.LabelMsg3.Size = new System.Drawing.Size(361, 13);
                this.LabelMsg3.TabIndex = 3;
                this.LabelMsg3.Text = "ライセンスキー取得申し込み時には下記シリアルナンバーをご連絡ください。";
                // 
                // LabelProductName
                // 
                this.LabelProductName.Location = new System.Drawing.Point(9, 44);
                this.LabelProductName.Name = "LabelProductName";
                this.LabelProductName.Size = new System.Drawing.Size(236, 13);
                this.LabelProductName.TabIndex = 1;
                this.LabelProductName.Text = "ProductName";
                // 
                // GroupBox2
                // 
                this.GroupBox2.Controls.Add(this.LabelMsg);
                this.GroupBox2.Controls.Add(this.LabelMsg2);
                this.GroupBox2.Controls.Add(this.buttonCONT);
                this.GroupBox2.Controls.Add(this.TextBoxKey);
                this.GroupBox2.Location = new System.Drawing.Point(8, 206);
                this.GroupBox2.Name = "GroupBox2";
                this.GroupBox2.Size = new System.Drawing.Size(528, 142);
                this.GroupBox2.TabIndex = 6;
                this.GroupBox2.TabStop = false;
                this.GroupBox2.Text = "ライセンス";
                // 
                // LabelMsg
                // 
                this.LabelMsg.Location = new System.Drawing.Point(16, 24);
                this.LabelMsg.Name = "LabelMsg";
                this.LabelMsg.Size = new System.Drawing.Size(494, 12);
                this.LabelMsg.TabIndex = 0;
                this.LabelMsg.Text = "メッセージ";
                // 
                // LabelMsg2
                // 
                this.LabelMsg2.AutoSize = true;
                this.LabelMsg2.Location = new System.Drawing.Point(16, 49);
                this.LabelMsg2.Name = "LabelMsg2";
                this.LabelMsg2.Size = new System.Drawing.Size(236, 12);
                this.LabelMsg2.TabIndex = 1;
                this.LabelMsg2.Text = "ライセンスキーを取得し、下記に入力してください。";
                // 
                // buttonCONT
                // 
                this.buttonCONT.Location = new System.Drawing.Point(18, 106);
                this.buttonCONT.Name = "buttonCONT";
                this.buttonCONT.Size = new System.Drawing.Size(234, 19);
                this.buttonCONT.TabIndex = 3;
                this.buttonCONT.Text = "継続使用";
                this.buttonCONT.UseVisualStyleBackColor = true;
                this.buttonCONT.Click += new System.EventHandler(this.buttonCONT_Click);
                // 
                // TextBoxKey
                // 
                this.TextBoxKey.Location = new System.Drawing.Point(18, 74);
                this.TextBoxKey.Name = "TextBoxKey";
                this.TextBoxKey.Size = new System.Drawing.Size(234, 19);
                this.TextBoxKey.TabIndex = 2;
                // 
                // FormFileRALVEREL
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.ClientSize = new System.Drawing.Size(792, 415);
                this.Controls.Add(this.tabControl1);
                this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
                this.Name = "FormFileRALVEREL";
                this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                this.Text = "FileRALVEREL";
                this.Load += new System.EventHandler(this.FormFileRALVEREL_Load);
                this.tabControl1.ResumeLayout(false);
                this.tabPage1.ResumeLayout(false);
                this.splitContainer1.Panel1.ResumeLayout(false);
                this.splitContainer1.Panel2.ResumeLayout(false);
                this.splitContainer1.ResumeLayout(false);
                this.splitContainer2.Panel1.ResumeLayout(false);
                this.splitContainer2.Panel1.PerformLayout();
                this.splitContainer2.Panel2.ResumeLayout(false);
                this.splitContainer2.ResumeLayout(false);
                this.splitContainer3.Panel1.ResumeLayout(false);
                this.splitContainer3.Panel2.ResumeLayout(false);
                this.splitContainer3.ResumeLayout(false);
                ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
                this.tabPage2.ResumeLayout(false);
                this.panel1.ResumeLayout(false);
                this.panel1.PerformLayout();
                this.tabPage3.ResumeLayout(false);
                this.GroupBox1.ResumeLayout(false);
                this.GroupBox2.ResumeLayout(false);
                this.GroupBox2.PerformLayout();
                this.ResumeLayout(false);

            }

        #endregion

        //
        //-----------------------------------------------------------------------
        // 登録関係
        //-----------------------------------------------------------------------

        bool loadFlag = false;

        /// <summary>
        /// One instance is shared by reg, the Load handler and buttonCONT_Click, so all license
        /// checks and key reads go through the same object.
        /// </summary>
        RegistryClass Registry = new RegistryClass();

        //-----------------------------------------------------------------------
        // [LicenseKey]
        //-----------------------------------------------------------------------
        private void reg()
        {
            //
            // シリアルナンバーの取得
            //
            Registry.Check_SerialNumber();
            // The message must be empty before the tab change below, because tabControl1_Selecting
            // cancels any switch while LabelMsg has text; the trial message is set only after the
            // switch.
            LabelMsg.Text = "";
            //
            // ライセンス継続キーの取得
            //
            TextBoxKey.Text = Registry.Get_contKey();
            // On failure the form jumps to the version tab and then sets LabelMsg, which locks the
            // tabs there until buttonCONT clears the message.
            if (Registry.Check_ExpirationDate() == false)
            {
                // タブカードコントロールの「バージョン情報」の選択
                tabControl1.SelectedIndex = 2;
                // Groupbox表示
                GroupBox2.Visible = true;
                // メッセージ
                LabelMsg.Text = "試用期間切れです。継続使用される場合は、ライセンスキーを取得してして下さい。";
            }

        }

		//-----------------------------------------------------------------------
		//  画面が初めてフォームに表示される前に発生するイベントです
		//-----------------------------------------------------------------------
        private void FormFileRALVEREL_Load(object sender, System.EventArgs e)
        {
            //------------------------------------------
            // ライセンスキーのチェック
            //------------------------------------------
            reg();
            //
            // タイトルにバージョン表示
            //
            FileVersionInfo ver = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            // Appends the assembly file version to the designer title.
            this.Text = this.Text + " Version : [" + ver.FileVersion + "]";
            //
            GroupBox2.Visible = true;
            //
            LabelCompanyName.Text   = "CompanyName ： " + ver.CompanyName;
            LabelProductName.Text   = "ProductName ： " + ver.ProductName;
            LabelProductVersion.Text= "ProductVersion ： " + ver.ProductVersion;
            // GroupBox2 was made visible just above; it is hidden again only when a license key is
            // already stored, so the key panel shows during the trial.
            if (Registry.Get_LicenseKey() == null)
            {
                LabelMsg3.Text = "試用期間中です。";
            }
            else
            {
                LabelMsg3.Text = "ライセンスキー取得済です。";
                GroupBox2.Visible = false;
            }
            // Check_SerialNumber is called a second time here, and its return value is what the
            // label shows.
            LabelSerialNumber.Text = "SerialNumber : " + Registry.Check_SerialNumber();
            LabelURL.Text      = "URL : http://www.tools.example/";
            LabelCopyright.Text= "Copyright (C) 2011 RALVEREL All rights Reserved.";


            //--------------------------------------------------
            // Set.....
            //--------------------------------------------------
            buttonCLEAR.Enabled = true;
            buttonEND.Enabled = true;
            buttonFILE.Enabled = true;
            buttonFOLDER.Enabled = true;
            // Run stays disabled until at least one add action enables it.
            buttonRUN.Enabled = false;

            //--------------------------------------------------
            // データ
            //--------------------------------------------------
            data_set = new DataSet("set");
            // All four columns are filled by additem; "no" is a string, so sorting is text order,
            // which the zero padding in additem keeps equal to numeric order.
            data_table = new DataTable("file_table");
            data_set.Tables.Add(data_table);
            data_table.Columns.Add("no", Type.GetType("System.String"));
            data_table.Columns.Add("name", Type.GetType("System.String"));
            data_table.Columns.Add("date", Type.GetType("System.String"));
            data_table.Columns.Add("check", Type.GetType("System.Boolean"));
            // Binding to the DataSet with DataMember set to the table name makes the grid create
            // one column per table column in the same order, which the index-based header settings
            // below rely on.
            dataGridView1.DataSource = data_set;
            dataGridView1.DataMember = data_set.Tables[0].TableName;

            dataGridView1.Columns[0].HeaderText = "番号";
            dataGridView1.Columns[1].HeaderText = "ファイル名";
            dataGridView1.Columns[2].HeaderText = "最終更新日時";
            dataGridView1.Columns[3].HeaderText = "結合対象";

            // loadFlag is set only now, because the grid Resize event can fire during
            // InitializeComponent, before these columns exist, and resize would then index missing
            // columns.
            loadFlag = true;
            resize();
            // Name and date are read-only so only the check column can be edited; the number
            // column stays editable and controls the default sort.
            dataGridView1.Columns[1].ReadOnly = true;
            dataGridView1.Columns[2].ReadOnly = true;

            // Sorting the view by "no" keeps rows in insertion order, and the glyph shows that
            // order in the header.
            data_table.DefaultView.Sort = "no ASC";
            dataGridView1.Columns["no"].HeaderCell.SortGlyphDirection = SortOrder.Ascending;

            clear();

            // Setting the text raises textBoxEXT_TextChanged, which enables Set and Reset, so the
            // two lines after it must follow this assignment to disable them again.
            textBoxEXT.Text = FileRALVEREL.Properties.Settings.Default.Extension;
            buttonSET.Enabled = false;
            buttonRESET.Enabled = false;
            //
            progressBar1.Visible = false;
        }

      //----------------------------------------------------------------------
      // [クリア]
      //----------------------------------------------------------------------
      private void clear()
        {
            // Emptying the output name lets the next additem call derive a new name from the new
            // first row.
            textBoxOutFile.Text = "";
            // Clearing the table also restarts numbering at 00001, since additem counts existing
            // rows.
            data_table.Clear();
            buttonRUN.Enabled = false;
        }


        private void buttonCLEAR_Click(object sender, EventArgs e)
        {
            clear();
        }

        //----------------------------------------------------------------------
        // [ファイル追加]
        //----------------------------------------------------------------------
        private void buttonFILE_Click(object sender, EventArgs e)
        {
            // The dialog opens in the current directory, which each successful add moves to the
            // folder last used.
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "結合するファイルを選択してください。(複数指定可能)";
            ofd.InitialDirectory = System.Environment.CurrentDirectory;
            ofd.FileName = "";
            String  fil = "";
            // With the extension "*" only the all-files filter is offered; with e.g. "txt" the
            // filter becomes "選択ファイル(*.txt;)|*.txt;|すべてのファイル(*.*)|*.*", two entries with the
            // chosen type first.
            if (FileRALVEREL.Properties.Settings.Default.Extension != "*")
            {
                fil = "選択ファイル(*." + FileRALVEREL.Properties.Settings.Default.Extension + ";)|*." + FileRALVEREL.Properties.Settings.Default.Extension + ";|";
            }
            fil = fil + "すべてのファイル(*.*)|*.*";
            ofd.Filter = fil;

            ofd.RestoreDirectory = false;
            ofd.Multiselect = true;


            // Rows are appended in the order FileNames returns them, each with its last write
            // time.
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                String[] files = ofd.FileNames;
                foreach (String fn in files)
                {
                    additem(fn,File.GetLastWriteTime(fn));
                }

                // ofd.FileName is the first selected file, so the next dialog starts in this
                // folder.
                System.Environment.CurrentDirectory = Path.GetDirectoryName(ofd.FileName);
                buttonRUN.Enabled = true;
            }
        }


        //-------------------------------------------------------------
      // データテーブルに追加
      //-------------------------------------------------------------
        private void additem(String fn, DateTime dt)
        {
                    // The number is the current row count plus one, padded to five digits: with
                    // two rows present the new row gets "00003".
                    DataRow row = data_table.NewRow();
                    int no = data_table.Rows.Count + 1;
                    row["no"] = no.ToString("00000");
                    row["name"] = fn;
                    row["date"] = dt.ToString();
                    // New rows start checked, so every added file is joined unless unticked.
                    row["check"] = true;
                    data_table.Rows.Add(row);
                    // Only the first add after a clear fills the output name; later adds keep
                    // whatever name is there.
                    if (textBoxOutFile.Text == "")
                    {
                        setOutfile();
                    }
        }

        //----------------------------------------------------------------------
        // [フォルダ追加]
        //----------------------------------------------------------------------
        private void buttonFOLDER_Click(object sender, EventArgs e)
        {
            // Only files directly inside the chosen folder are added; subfolders are skipped, not
            // searched.
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.ShowNewFolderButton = false;

            fbd.Description = "結合するファイルが存在するフォルダを選択してください。";
            
            fbd.SelectedPath = System.Environment.CurrentDirectory;

            DialogResult openResult = fbd.ShowDialog();

            if (openResult == DialogResult.OK)
            {
                //ディレクトリ情報(SelectedPath) の取得  

                System.IO.DirectoryInfo di =
                    new System.IO.DirectoryInfo(fbd.SelectedPath);

                // フォルダとファイル情報をすべて取り出す  
                System.IO.FileSystemInfo[] infos =

                    di.GetFileSystemInfos();

                foreach (System.IO.FileSystemInfo info in infos)
                {
                    //フォルダの場合はスキップ  
                    if ((info.Attributes &
                        System.IO.FileAttributes.Directory) ==

                        System.IO.FileAttributes.Directory)
                    {
                        continue;
                    }
                    bool w = false;
                    // "*" accepts every file; otherwise the extension must equal "." plus the
                    // setting exactly, so with "txt" a file "a.txt" matches but "a.TXT" and
                    // "a.txt.bak" do not.
                    if (FileRALVEREL.Properties.Settings.Default.Extension == "*")
                    {
                        w = true;
                    }
                    else
                    {
                        if (Path.GetExtension(info.FullName) == "." + FileRALVEREL.Properties.Settings.Default.Extension)
                        {
                            w = true;
                        }
                    }
                    if (w == true)
                    {
                        // Folder rows use the creation time, unlike the file dialog path, which
                        // uses the last write time.
                        additem(info.FullName, info.CreationTime);
                    }
                }
                // Any entry's parent is the selected folder, so the first one sets the current
                // directory to that folder; an empty folder leaves it unchanged.
                if (infos.Length > 0)
                {
                    System.Environment.CurrentDirectory = Path.GetDirectoryName(infos[0].FullName);
                }
            }
            // This runs whether or not the dialog was confirmed or any file was added.
            buttonRUN.Enabled = true;
        }



      //----------------------------------------------------------------------
      // [終了]
      //----------------------------------------------------------------------
      private void buttonEND_Click(object sender, EventArgs e)
        {
            Close();
        }

        //----------------------------------------------------------------------
        // [設定]
        //----------------------------------------------------------------------
        private void textBoxEXT_TextChanged(object sender, EventArgs e)
        {
            // Any edit, including the programmatic ones in Load and Reset, enables both buttons.
            buttonSET.Enabled = true;
            buttonRESET.Enabled = true;
        }

      //----------------------------------------------------------------------
      // 戻す
      //----------------------------------------------------------------------
      private void buttonRESET_Click(object sender, EventArgs e)
        {
            // Restores the saved value, which raises TextChanged, so the buttons are disabled
            // after the assignment.
            textBoxEXT.Text = FileRALVEREL.Properties.Settings.Default.Extension;
            buttonSET.Enabled = false;
            buttonRESET.Enabled = false;
        }

        private void buttonSET_Click(object sender, EventArgs e)
        {
            // The saved value is read fresh by both add handlers, so a change takes effect on the
            // next add; the text is stored as typed.
            FileRALVEREL.Properties.Settings.Default.Extension = textBoxEXT.Text;
            FileRALVEREL.Properties.Settings.Default.Save();
            buttonSET.Enabled = false;
            buttonRESET.Enabled = false;
        }

        //-------------------------------------------------------
        // 結合
        //-------------------------------------------------------
        private void buttonRUN_Click(object sender, EventArgs e)
        {
            // Files are copied through this 2048-byte buffer, one chunk at a time.
            byte[] buf = new byte[2048];
            int read;
            // An empty name is rejected before any file is opened.
            if (textBoxOutFile.Text == "")
            {
                MessageBox.Show("結合後のファイル名を入力して下さい", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Declining the overwrite returns before the progress bar is shown, so no cleanup is
            // needed.
            if (System.IO.File.Exists(textBoxOutFile.Text))
            {
                if (MessageBox.Show("ファイルが存在します。\r\n上書きしてよろしいですか？","上書確認",MessageBoxButtons.YesNo,MessageBoxIcon.Question )==DialogResult.No)
                {
                    return;
                }
            }

            //--------------------------------------
            // プログレスバー表示
            //--------------------------------------
            progressBar1.Visible = true;

            //--------------------------------------
            // 書き込みファイルOPEN
            //--------------------------------------
            try
            {
                // FileMode.Create truncates an existing file; on any later error the partly
                // written output stays on disk after the using block closes it.
                using (System.IO.FileStream wfs = new System.IO.FileStream(textBoxOutFile.Text, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                {

                    //----------------------------------
                    // DataGridの行番号
                    //----------------------------------
                    int i = 0;

                    //----------------------------------
                    // 各行処理
                    //----------------------------------
                    foreach (DataGridViewRow row in dataGridView1.Rows)
                    {
                        //----------------------------------
                        // プログレスバー
                        //----------------------------------
                        i++;
                        // Progress counts every grid row, checked or not: with four rows it goes
                        // 25, 50, 75, 100. With no rows the loop never runs, so the division is
                        // never reached.
                        progressBar1.Value = i * 100 / dataGridView1.Rows.Count;

                        //----------------------------------
                        // チェックされている？
                        //----------------------------------
                        if ((bool)row.Cells[3].Value == true)
                        {
                            //----------------------------------
                            // 読み込みファイルOPEN
                            //----------------------------------
                            String fn = row.Cells[1].Value.ToString();
                            // A row naming the output file itself is skipped, so the file is never
                            // read while it is being written.
                            if (fn == textBoxOutFile.Text)
                            {
                                continue;
                            }
                            // Files are appended in the grid's displayed order, so sorting the
                            // grid changes the join order.
                            using (System.IO.FileStream rfs = new System.IO.FileStream(fn, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                            {
                                //----------------------------------
                                // 読み込んで保存
                                //----------------------------------
                                while (true)
                                {
                                    // Read may return fewer bytes than asked; only the count
                                    // returned is written, and zero marks end of file.
                                    read = rfs.Read(buf, 0, buf.Length);
                                    if (read == 0)
                                    {
                                        break;
                                    }
                                    wfs.Write(buf, 0, read);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, whether opening, reading or writing, stops the whole join and shows
                // the exception message.
                MessageBox.Show("ファイル入出力エラー\r\n" + ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            //
            // プログレスバー非表示
            //
            progressBar1.Visible = false;
        }

        //---------------------------------------------------------------------
        // DataGridView横幅調整
        //---------------------------------------------------------------------
        void resize()
        {
            // Guards against the Resize event firing before Load has bound the columns.
            if (loadFlag)
            {
                dataGridView1.Columns[0].Width = 60;
                // The three fixed columns take 240 pixels and 60 more are left for the row header,
                // so a 652-pixel grid gives the name column 352.
                dataGridView1.Columns[1].Width = dataGridView1.Width - 300;
                dataGridView1.Columns[2].Width = 120;
                dataGridView1.Columns[3].Width = 60;
            }
        }
        private void dataGridView1_Resize(object sender, EventArgs e)
        {
            resize();
        }

        void setOutfile()
        {
            // With no rows there is nothing to name the output from, so the box is left as is.
            if (dataGridView1.Rows.Count == 0)
            {
                return;
            }
            // Uses the first row as displayed, so after a sort it is the new top row:
            // "C:\work\a.txt" yields "C:\work\a-Combination.txt".
            string firstFN = dataGridView1.Rows[0].Cells[1].Value.ToString();
            string path = System.IO.Path.GetDirectoryName(firstFN);
            string fname = System.IO.Path.GetFileNameWithoutExtension(firstFN);
            string ext = System.IO.Path.GetExtension(firstFN);
            textBoxOutFile.Text = System.IO.Path.Combine(path, fname + "-Combination" + ext);
        }

        private void dataGridView1_Sorted(object sender, EventArgs e)
        {
            // Re-derives the name after every sort, replacing any name typed by hand.
            setOutfile();
        }

        private void tabControl1_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // Blocks every tab change, user or programmatic, while a trial message is shown;
            // callers clear LabelMsg before changing tabs.
            if (LabelMsg.Text != "")
            {
                e.Cancel = true;
            }

        }

		//-----------------------------------------------------------------------
		// [継続使用]
		//-----------------------------------------------------------------------
		private void buttonCONT_Click(object sender, System.EventArgs e)
		{
			// reg fills TextBoxKey with Get_contKey at load, so pressing the button without
			// editing the box takes this branch.
			if (TextBoxKey.Text == Registry.Get_contKey())
			{
					// 継続使用
					// 使用開始日付を更新する
					Registry.Reset_ExpirationDate();
					// Cleared before the tab change so tabControl1_Selecting does not cancel it.
					LabelMsg.Text = "";
					tabControl1.SelectedIndex = 0;
			}
			else
			{
				// A key that matches neither check changes nothing, leaving the message and the
				// tab lock in place.
				if (Registry.Check_LicenseKey(TextBoxKey.Text) != null)
				{
					// The same four steps the Load handler applies for a stored key, done here
					// without restarting.
					GroupBox2.Visible = false;
					LabelMsg.Text = "";
					LabelMsg3.Text = "ライセンスキー取得済です。";
					tabControl1.SelectedIndex = 0;
				}
			}

		}


	}
}
