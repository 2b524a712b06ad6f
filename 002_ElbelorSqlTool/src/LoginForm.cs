/*
 * A login dialog. OK copies the chosen database and the text boxes into the static fields of
 * sqltool, then opens a new SQL window. The combo box index is cast straight to sqltool.Database,
 * so the item order must match the enum: 0 Oracle, 1 PostgreSQL, 2 Access. The defaults are
 * PostgreSQL, localhost and 5432. The port stays text here.
 */
namespace Elbelor.SqlTool
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// SQLツール ログインフォーム
	/// 閉じるとアプリケーションが終了します。
	/// </summary>
	public class frmLogin : System.Windows.Forms.Form
	{
		#region SQLツール ログインフォーム

		/// <summary>
		/// frmLogin 初期化
		/// </summary>
		public frmLogin()
		{
			//
			// Windows フォーム デザイナ サポートに必要です
			//
			InitializeComponent();
		}
		#endregion

		#region OKボタンクリック

		/// <summary>
		/// 入力された接続情報をセットし、SQL入力フォームを開く
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// 接続情報をセット(接続は frmSql_Shown で行う)
			sqltool.dbType = (sqltool.Database)cmbDatabase.SelectedIndex;
			sqltool.strDbName = txtDbName.Text;
			sqltool.strDbUser = txtUser.Text;
			sqltool.strDbPasswd = txtPasswd.Text;
			sqltool.strHost = txtHost.Text;
			sqltool.strPort = txtPort.Text;

			// SQLツール SQL入力フォーム
			frmSql frmsql = new frmSql();
			// Show is modeless, so the login form stays open and each OK press opens one more
			// frmSql. Because the settings are static, each press overwrites the values the
			// previous one stored.
			frmsql.Show();
		}
		#endregion

		#region クラス内変数定義

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lblDatabase;
		private System.Windows.Forms.ComboBox cmbDatabase;
		private System.Windows.Forms.Label lblDbName;
		private System.Windows.Forms.TextBox txtDbName;
		private System.Windows.Forms.Label lblUser;
		private System.Windows.Forms.TextBox txtUser;
		private System.Windows.Forms.Label lblPasswd;
		private System.Windows.Forms.TextBox txtPasswd;
		private System.Windows.Forms.Label lblHost;
		private System.Windows.Forms.TextBox txtHost;
		private System.Windows.Forms.Label lblPort;
		private System.Windows.Forms.TextBox txtPort;
		private System.Windows.Forms.Button btnOK;
		#endregion

		#region フォームを解放後の処理

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// 使用しているコンポーネントを解放
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region IDE オートコンポーネントを格納
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.lblDatabase = new System.Windows.Forms.Label();
			this.cmbDatabase = new System.Windows.Forms.ComboBox();
			this.lblDbName = new System.Windows.Forms.Label();
			this.txtDbName = new System.Windows.Forms.TextBox();
			this.lblUser = new System.Windows.Forms.Label();
			this.txtUser = new System.Windows.Forms.TextBox();
			this.lblPasswd = new System.Windows.Forms.Label();
			this.txtPasswd = new System.Windows.Forms.TextBox();
			this.lblHost = new System.Windows.Forms.Label();
			this.txtHost = new System.Windows.Forms.TextBox();
			this.lblPort = new System.Windows.Forms.Label();
			this.txtPort = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblDatabase
			// 
			this.lblDatabase.AutoSize = true;
			this.lblDatabase.Location = new System.Drawing.Point(12, 15);
			this.lblDatabase.Name = "lblDatabase";
			this.lblDatabase.Size = new System.Drawing.Size(100, 12);
			this.lblDatabase.Text = "データベース";
			// 
			// cmbDatabase
			// 
			this.cmbDatabase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbDatabase.Items.AddRange(new object[] {
            "Oracle",
            "PostgreSQL",
            "Microsoft Access"});
			this.cmbDatabase.Location = new System.Drawing.Point(118, 12);
			this.cmbDatabase.Name = "cmbDatabase";
			this.cmbDatabase.Size = new System.Drawing.Size(180, 20);
			this.cmbDatabase.SelectedIndex = 1;
			this.cmbDatabase.TabIndex = 0;
			// 
			// lblDbName
			// 
			this.lblDbName.AutoSize = true;
			this.lblDbName.Location = new System.Drawing.Point(12, 42);
			this.lblDbName.Name = "lblDbName";
			this.lblDbName.Size = new System.Drawing.Size(100, 12);
			this.lblDbName.Text = "データベース名";
			// 
			// txtDbName
			// 
			this.txtDbName.Location = new System.Drawing.Point(118, 39);
			this.txtDbName.Name = "txtDbName";
			this.txtDbName.Size = new System.Drawing.Size(180, 19);
			this.txtDbName.TabIndex = 1;
			// 
			// lblUser
			// 
			this.lblUser.AutoSize = true;
			this.lblUser.Location = new System.Drawing.Point(12, 67);
			this.lblUser.Name = "lblUser";
			this.lblUser.Size = new System.Drawing.Size(100, 12);
			this.lblUser.Text = "ユーザ名";
			// 
			// txtUser
			// 
			this.txtUser.Location = new System.Drawing.Point(118, 64);
			this.txtUser.Name = "txtUser";
			this.txtUser.Size = new System.Drawing.Size(180, 19);
			this.txtUser.TabIndex = 2;
			// 
			// lblPasswd
			// 
			this.lblPasswd.AutoSize = true;
			this.lblPasswd.Location = new System.Drawing.Point(12, 92);
			this.lblPasswd.Name = "lblPasswd";
			this.lblPasswd.Size = new System.Drawing.Size(100, 12);
			this.lblPasswd.Text = "パスワード";
			// 
			// txtPasswd
			// 
			this.txtPasswd.Location = new System.Drawing.Point(118, 89);
			this.txtPasswd.Name = "txtPasswd";
			this.txtPasswd.PasswordChar = '*';
			this.txtPasswd.Size = new System.Drawing.Size(180, 19);
			this.txtPasswd.TabIndex = 3;
			// 
			// lblHost
			// 
			this.lblHost.AutoSize = true;
			this.lblHost.Location = new System.Drawing.Point(12, 117);
			this.lblHost.Name = "lblHost";
			this.lblHost.Size = new System.Drawing.Size(100, 12);
			this.lblHost.Text = "ホスト";
			// 
			// txtHost
			// 
			this.txtHost.Location = new System.Drawing.Point(118, 114);
			this.txtHost.Name = "txtHost";
			this.txtHost.Size = new System.Drawing.Size(180, 19);
			this.txtHost.TabIndex = 4;
			this.txtHost.Text = "localhost";
			// 
			// lblPort
			// 
			this.lblPort.AutoSize = true;
			this.lblPort.Location = new System.Drawing.Point(12, 142);
			this.lblPort.Name = "lblPort";
			this.lblPort.Size = new System.Drawing.Size(100, 12);
			this.lblPort.Text = "ポート";
			// 
			// txtPort
			// 
			this.txtPort.Location = new System.Drawing.Point(118, 139);
			this.txtPort.Name = "txtPort";
			this.txtPort.Size = new System.Drawing.Size(180, 19);
			this.txtPort.TabIndex = 5;
			this.txtPort.Text = "5432";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(223, 170);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 6;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// frmLogin
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(310, 205);
			this.Controls.Add(this.lblDatabase);
			this.Controls.Add(this.cmbDatabase);
			this.Controls.Add(this.lblDbName);
			this.Controls.Add(this.txtDbName);
			this.Controls.Add(this.lblUser);
			this.Controls.Add(this.txtUser);
			this.Controls.Add(this.lblPasswd);
			this.Controls.Add(this.txtPasswd);
			this.Controls.Add(this.lblHost);
			this.Controls.Add(this.txtHost);
			this.Controls.Add(this.lblPort);
			this.Controls.Add(this.txtPort);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "frmLogin";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "SQLツール ログイン";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
