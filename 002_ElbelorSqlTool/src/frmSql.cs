/*
 * Runs as an MDI child window in which SQL is typed or loaded from a file, then run against the
 * database type chosen in the static sqltool settings, with the result shown in a grid and
 * optionally exported. When the form is first shown, frmSql_Shown builds three objects for the
 * selected type only: a connection library, a command bound to its connection, and a data adapter
 * whose SelectCommand is that command. DoEnter then only changes the command text and calls Fill,
 * so it depends on that setup having succeeded. Results go into the shared DataSet _ds, which the
 * export handler reads back. The catch blocks all log through libNpg, which is created with the
 * form and so exists whatever database type is chosen.
 */
namespace Elbelor.SqlTool
{
	using System;
	using System.Text;
	using System.IO;
	using System.Drawing;
	using System.Data;
	using System.Data.OleDb;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Elbelor.Libs;
	using Npgsql;

	/// <summary>
	/// SQLツール SQL入力フォーム
	/// </summary>
	public class frmSql : System.Windows.Forms.Form
	{
		#region クラス内定数定義

		/// <summary>
		/// 開くダイアログでのファイル種別・一覧表示でのファイル種別
		/// (フィルタ)ALLファイル
		/// </summary>
		private const string	STR_FILTER_ALLFILES = "すべてのファイル(*.*)|*.*";

		/// <summary>
		/// 開くダイアログでのファイル種別・一覧表示でのファイル種別
		/// (フィルタ)CSV
		/// </summary>
		private const string	STR_FILTER_CSV = "カンマ区切りテキストファイル(*.csv)|*.csv|すべてのファイル(*.*)|*.*";

		/// <summary>
		/// 開くダイアログでのファイル種別・一覧表示でのファイル種別
		/// (フィルタ)XML
		/// </summary>
		private const string	STR_FILTER_XML = "XMLファイル(*.xml)|*.xml|すべてのファイル(*.*)|*.*";

		/// <summary>
		/// ステータス欄で表示するSQLコマンドの文字数
		/// </summary>
		private const int	INT_COMMAND_SUBSTR	= 20;
		
		#endregion

		#region ローカル変数定義

		/// <summary> Oracle用のコネクションライブラリ				</summary>
		private liboraoledb	libOra;
		/// <summary>
		/// Connection library for the Access case; it stays null unless frmSql_Shown takes the
		/// Access branch.
		/// </summary>
		private libolemdb	libMs;
		
		/// <summary> Oracle用 DataSetに格納するデータアダプタ 		</summary>
		private OleDbDataAdapter	daOra;

		/// <summary> PostgreSQL用のコネクションライブラリ			</summary>
		private libnpgsql	libNpg = new libnpgsql();

		/// <summary> MS Access用 DataSetに格納するデータアダプタ 		</summary>
		private OleDbDataAdapter	daMs;

		/// <summary> PostgreSQL用 DataSetに格納するデータアダプタ		</summary>
		private NpgsqlDataAdapter	daNpg;

		/// <summary> 各DB用 SQLステートメント実行用コマンド	</summary>
		private OleDbCommand		cmdOra;
		/// <summary>
		/// Command for Access; frmSql_Shown binds it to libMs.OleCon and makes it the SelectCommand
		/// of daMs.
		/// </summary>
		private OleDbCommand		cmdMs;
		/// <summary>
		/// Command for PostgreSQL, bound the same way to libNpg.NpCon and to daNpg.
		/// </summary>
		private NpgsqlCommand		cmdNpg;

		/// <summary> 実行結果を格納する DataSet.Table[0] の格納先となる DataSet </summary>
		private Dataset1	_ds = new Dataset1();

		#endregion

		#region SQLツール SQL入力フォーム

		/// <summary>
		/// frmSql 初期化
		/// </summary>
		public frmSql()
		{
			//
			// Windows フォーム デザイナ サポートに必要です
			//
			InitializeComponent();
		}
		#endregion

		#region フォーム ロード

		/// <summary>
		/// frmSql_Load 
		/// </summary>
		private void frmSql_Load(object sender, System.EventArgs e)
		{
			// 開いたフォームの数を数える
			sqltool.iForms++;
			// Captionに開いた順の通し番号
			this.Text = "新規ウインドウ_" + sqltool.iForms.ToString();
		}
		#endregion

		#region フォーム 表示後

		/// <summary>
		/// frmSql_Shown
		/// </summary>
		private void frmSql_Shown(object sender, System.EventArgs e)
		{
			// フォーム表示後
			try
			{
				// DB接続 v1.0
				if (sqltool.dbType == sqltool.Database.Oracle)
				{
					// Oracleに接続
					libOra = new liboraoledb();
					// v0.7 プロパティにLoginForm.csで入力された情報をセット
					libOra.StrDbName = sqltool.strDbName;
					// These are assigned before Create_Connection is called below.
					libOra.StrUserName = sqltool.strDbUser;
					libOra.StrPasswd = sqltool.strDbPasswd;

					// v0.9 コネクション作成失敗したら
					if (! libOra.Create_Connection())
					{
						// v0.81 メッセージ調整
						throw new Exception("データベースに接続できませんでした\r\nユーザ名やパスワードに誤りがないか確認してください");
					}

					// 接続に成功したらバージョン情報をステータス欄に表示
					libOra.OleCon.Open();
					// ServerVersion is read while the connection is open, and the connection is
					// closed again at once. Between statements it therefore stays closed, and
					// DataAdapter.Fill opens and closes it around each run.
					txtStatus.Text = libOra.OleCon.ServerVersion + "\r\n";
					libOra.OleCon.Close();

					// v0.8
					cmdOra = new OleDbCommand();
					// The command shares the library's connection object, so every later Fill goes
					// through the connection built here.
					cmdOra.Connection = libOra.OleCon;

					// OleDbDataAdapterを作成する
					daOra = new OleDbDataAdapter();
					
					// v0.8
					daOra.SelectCommand = cmdOra;
				}
				// DB接続 v1.0
				else if (sqltool.dbType == sqltool.Database.PostgreSQL)
				{
					// v0.7 プロパティにLoginForm.csで入力された情報をセット
					libNpg.StrDbName = sqltool.strDbName;
					// Unlike the Oracle and Access branches, PostgreSQL also takes a host and
					// port.
					libNpg.StrDbUser = sqltool.strDbUser;
					libNpg.StrDbPasswd = sqltool.strDbPasswd;
					libNpg.StrDbHost = sqltool.strHost;
					libNpg.StrDbPort = sqltool.strPort;

					// v0.9 コネクション作成失敗したら
					if (! libNpg.Create_Connection())
					{
						// v0.81 メッセージ調整
						throw new Exception("データベースに接続できませんでした\r\nユーザ名やパスワードに誤りがないか確認してください");
					}

					// 接続に成功したらバージョン情報をステータス欄に表示
					libNpg.NpCon.Open();
					// The "PostgreSQL " prefix is added because ServerVersion here carries only
					// the version number.
					txtStatus.Text = "PostgreSQL " + libNpg.NpCon.ServerVersion + " \r\n";
					libNpg.NpCon.Close();

					// v0.8
					cmdNpg = new NpgsqlCommand();
					// Same pattern as Oracle: the command uses the library's connection and
					// becomes the adapter's SelectCommand below.
					cmdNpg.Connection = libNpg.NpCon;

					// NpgsqlDataAdapterを作成する
					daNpg = new NpgsqlDataAdapter();

					// v0.8
					daNpg.SelectCommand = cmdNpg;
				}
				// DB接続 v1.0
				else if (sqltool.dbType == sqltool.Database.Access)
				{
					// Microsoft Accessに接続
					libMs = new libolemdb();
					// v0.7 プロパティにLoginForm.csで入力された情報をセット
					libMs.StrDbName = sqltool.strDbName;
					// The Access branch takes the same three values as Oracle, with no host or
					// port.
					libMs.StrUserName = sqltool.strDbUser;
					libMs.StrPasswd = sqltool.strDbPasswd;

					// v0.9 コネクション作成失敗したら
					if (! libMs.Create_Connection())
					{
						// v0.81 メッセージ調整
						throw new Exception("データベースに接続できませんでした\r\nユーザ名やパスワードに誤りがないか確認してください");
					}

					// 接続に成功したらバージョン情報をステータス欄に表示
					libMs.OleCon.Open();
					// This becomes the first status line, and later results are prepended above
					// it.
					txtStatus.Text = "Microsoft Access " + libMs.OleCon.ServerVersion + " \r\n";
					libMs.OleCon.Close();

					// v0.9
					cmdMs = new OleDbCommand();
					// Access reuses the OleDb types, with its own command and adapter kept apart
					// from the Oracle ones.
					cmdMs.Connection = libMs.OleCon;

					// v0.9 OleDbDataAdapterを作成する
					daMs = new OleDbDataAdapter();
					
					// v0.9
					daMs.SelectCommand = cmdMs;
				}

				// v0.8 既存カラムのみ表示させる(INSERT処理対応のため
				dataGridView1.AllowUserToAddRows = false;
			}
			catch(Exception iex)
			{
				// エラー処理
				// v0.9 エラーログファイル出力
				libNpg.WriteErrLog(this.Name, iex.Message, iex.GetType());
				// v0.8 メッセージ調整
				MessageBox.Show(iex.Message, "SQLツール エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// 情報をセットできなかったらフォームを閉じる
				Close();
			}
		}
		#endregion

		#region 新規作成ボタンクリック
		/// <summary>
		/// Clears the script, first offering to save unsaved edits. Cancel, closing the save
		/// dialog without choosing a file, or a failed save leaves the text untouched.
		/// </summary>
		private void tbnNew_Click(object sender, System.EventArgs e)
		{
			// 入力欄変更確認
			if (textBox1.Modified)
			{
				// The prompt appears only when the text has been edited since it was last set.
				DialogResult dlgRtn = MessageBox.Show("テキストは変更されています。\r\n変更を保存しますか？", "確認", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				switch (dlgRtn)
				{
					// Unlike Open and Save, FileName is not cleared here, so the dialog suggests
					// whatever name it held before.
					case DialogResult.Yes:
						// カーソルを砂時計にする
						Cursor.Current = Cursors.WaitCursor;
						// 保存ダイアログでファイル名を指定をする際の絞込み条件
						saveFileDialog1.Filter = STR_FILTER_ALLFILES;
						// ファイル保存ダイアログ表示
						if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
						{
							// 保存実行、保存後は入力欄を消す
							if (DoSave(saveFileDialog1.FileName))
							{
								// The box is cleared only after a successful save, so a failed
								// write keeps the text.
								textBox1.Clear();
							}
						}
						// The cursor is restored whether the dialog was accepted or not.
						Cursor.Current = Cursors.Default;
						break;
					// Edits are discarded without saving.
					case DialogResult.No:
						// 入力欄を消す
						textBox1.Clear();
						break;
					// Cancel leaves both the text and its Modified flag as they were.
					case DialogResult.Cancel:
						break;
				}
			}
			else
			{
				// 入力欄を消す
				textBox1.Clear();
			}
		}
		#endregion

		#region 開くボタンクリック
		/// <summary>
		/// With unsaved edits, Yes saves and then opens, No opens without saving, and Cancel does
		/// nothing. If the save dialog is dismissed or the save fails, no file is opened.
		/// </summary>
		private void tbnOpen_Click(object sender, System.EventArgs e)
		{
			// 入力欄変更確認
			if (textBox1.Modified)
			{
				// Same confirmation as New, but the follow-up action here is opening a file.
				DialogResult dlgRtn = MessageBox.Show("テキストは変更されています。\r\n変更を保存しますか？", "確認", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				switch (dlgRtn)
				{
					case DialogResult.Yes:
						// カーソルを砂時計にする
						Cursor.Current = Cursors.WaitCursor;
						// 保存ダイアログのファイル名をクリア
						saveFileDialog1.FileName = string.Empty;
						// 保存ダイアログでファイル名を指定をする際の絞込み条件
						saveFileDialog1.Filter = STR_FILTER_ALLFILES;
						// ファイル保存ダイアログ表示
						if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
						{
							// 保存実行
							bool blnSaved = DoSave(saveFileDialog1.FileName);
							// 保存後はファイル選択ダイアログ表示
							openFileDialog1.Filter = STR_FILTER_ALLFILES;
							// Short-circuit: the open dialog appears only if the save succeeded,
							// so a failed save never replaces the unsaved text.
							if (blnSaved && openFileDialog1.ShowDialog(this) == DialogResult.OK)
							{
								// 読込実行
								DoRead(openFileDialog1.FileName);
							}
						}
						// The wait cursor covers the save and any read, and is reset once both are
						// done.
						Cursor.Current = Cursors.Default;
						break;
					// Opens a file and discards the edits without saving.
					case DialogResult.No:
						// ファイル選択ダイアログ表示
						openFileDialog1.Filter = STR_FILTER_ALLFILES;
						if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
						{
							// The wait cursor is set only after the dialog closes, so it does not
							// show while the user is choosing a file.
							Cursor.Current = Cursors.WaitCursor;
							// 読込実行
							DoRead(openFileDialog1.FileName);
							Cursor.Current = Cursors.Default;
						}
						break;
					case DialogResult.Cancel:
						break;
				}
			}
			else
			{
				// ファイル選択ダイアログ表示
				openFileDialog1.Filter = STR_FILTER_ALLFILES;
				// Unmodified text is replaced directly with no prompt.
				if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
				{
					Cursor.Current = Cursors.WaitCursor;
					// 読込実行
					DoRead(openFileDialog1.FileName);
					Cursor.Current = Cursors.Default;
				}
			}
		}
		#endregion

		#region 保存ボタンクリック
		/// <summary>
		/// Always asks for a new file name, because FileName is cleared first. The bool from DoSave
		/// is ignored, since DoSave already shows its own error.
		/// </summary>
		private void tbnSave_Click(object sender, System.EventArgs e)
		{
			// カーソルを砂時計にする
			Cursor.Current = Cursors.WaitCursor;
			// 保存ダイアログのファイル名をクリア
			saveFileDialog1.FileName = string.Empty;
			// 保存ダイアログでファイル名を指定をする際の絞込み条件
			saveFileDialog1.Filter = STR_FILTER_ALLFILES;
			// ファイル保存ダイアログ表示
			if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
			{
				// 保存実行
				DoSave(saveFileDialog1.FileName);
			}
			// カーソルをもとに戻す
			Cursor.Current = Cursors.Default;
		}
		#endregion

		#region フォント変更ボタンクリック
		/// <summary>
		/// fontDialog1.ShowColor is set in InitializeComponent, so the Color chosen here is applied
		/// as the text colour too.
		/// </summary>
		private void tbnFont_Click(object sender, System.EventArgs e)
		{
			// フォント変更ダイアログ表示
			if (fontDialog1.ShowDialog(this) == DialogResult.OK)
			{
				// フォント・色をSQL入力欄に反映する
				textBox1.Font = new Font(fontDialog1.Font, fontDialog1.Font.Style);
				// Font and colour apply to the SQL box only; the status box keeps its designer
				// font.
				textBox1.ForeColor = fontDialog1.Color;
			}
		}
		#endregion

		#region 実行ボタンクリック
		/// <summary>
		/// Only a completely empty box is skipped. Text made of spaces alone still reaches DoEnter,
		/// which trims it to an empty statement.
		/// </summary>
		private void tbnEnter_Click(object sender, System.EventArgs e)
		{
			// 何か入力されているか
			if (textBox1.Text != string.Empty)
			{
				// カーソルを砂時計にする
				Cursor.Current = Cursors.WaitCursor;

				// 実行
				DoEnter();

				// カーソルをもとに戻す
				Cursor.Current = Cursors.Default;
			}
		}
		#endregion

		#region 出力ボタンクリック
		/// <summary>
		/// Export needs a chosen format and a result table with at least one column; without them
		/// the click does nothing and shows no message. Any item text containing "CSV" selects CSV
		/// and anything else selects XML, so of the two designer items index 0 gives CSV and index
		/// 1 gives XML.
		/// </summary>
		private void tbnExport_Click(object sender, System.EventArgs e)
		{
			// 実行ボタンクリック後なら
			if (tcmbExport.SelectedIndex > -1 && _ds.Tables.Count > 0 && _ds.Tables[0].Columns.Count > 0)
			{
				// 出力形式がCSVであれば
				if (tcmbExport.Text.IndexOf("CSV") > -1)
				{
					// 格納先ファイル名決定のため、保存ダイアログ表示
					saveFileDialog1.FileName = string.Empty;
					// The CSV filter lists *.csv first, so that is the default type in the dialog.
					saveFileDialog1.Filter = STR_FILTER_CSV;
					// The wait cursor starts only after a file is chosen.
					if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
					{
						// カーソルを砂時計にする
						Cursor.Current = Cursors.WaitCursor;

						// 一時的に DataViewとして受ける
						DataView tmpDvw = new DataView(_ds.Tables[0]);

						// CSV出力実行
						libNpg.ExportCsvForm(tmpDvw, saveFileDialog1.FileName, true, true);

						// 一時的に使用したDataViewを破棄
						tmpDvw.Dispose();

						// カーソルをもとに戻す
						Cursor.Current = Cursors.Default;

						// 出力後の確認
						MessageBox.Show(saveFileDialog1.FileName + " に保存しました。");
					}
				}
				// 出力形式がXMLであれば
				else
				{
					// 格納先ファイル名決定のため、保存ダイアログ表示
					saveFileDialog1.FileName = string.Empty;
					// Same dialog flow as CSV, with the XML filter.
					saveFileDialog1.Filter = STR_FILTER_XML;
					// Cancelling writes nothing.
					if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
					{
						// Only Tables[0] is written, through DataTable.WriteXml.
						Cursor.Current = Cursors.WaitCursor;

						// 格納先ファイル名で保存
						_ds.Tables[0].WriteXml(saveFileDialog1.FileName);

						// Restored before the confirmation box so the cursor is normal while the
						// message is shown.
						Cursor.Current = Cursors.Default;

						// 出力後の確認
						MessageBox.Show(saveFileDialog1.FileName + " に保存しました。");
					}
				}
			}
		}
		#endregion

		#region エラーログボタンクリック
		/// <summary>
		/// Shows the error log viewer modally.
		/// </summary>
		private void tbnErrlog_Click(object sender, System.EventArgs e)
		{
			// The wait cursor covers construction of the viewer.
			Cursor.Current = Cursors.WaitCursor;
			// The using block disposes the viewer once its modal dialog closes.
			using (frmErrLogViewer obj = new frmErrLogViewer())
			{
				// モーダルダイアログとして表示
				obj.ShowDialog(this);
			}
			Cursor.Current = Cursors.Default;
		}
		#endregion
		#region SQL入力欄にドラッグされたら

		/// <summary>
		/// Copy is accepted for every drag, so a drop fires even for non-file data, which DragDrop
		/// then ignores.
		/// </summary>
		private void textBox1_DragEnter(object sender, DragEventArgs e)
		{
			// 全データ形式ドラッグ受付
			e.Effect = DragDropEffects.Copy;
		}
		#endregion

		#region SQL入力欄フォームにドロップ

		/// <summary>
		/// Loads the first dropped file in place of the current text.
		/// </summary>
		private void textBox1_DragDrop(object sender, DragEventArgs e)
		{
			// 入力欄変更確認
			if (textBox1.Modified)
			{
				// The confirmation comes before the data format is checked, so a drop that is not
				// a file can still prompt and then change nothing.
				if (MessageBox.Show("変更を破棄してもよろしいですか？", "確認", 
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					// Answering No keeps the edits and reads nothing.
					return;
				}
			}

			// ドロップされたデータ取得
			string[] strFiles = null;

			// ファイルがドロップされたら先頭のファイルを読み込む
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				// Only strFiles[0] is read; any other dropped files are ignored.
				strFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
				
				// カーソルを砂時計にする
				Cursor.Current = Cursors.WaitCursor;

				// 読込実行
				DoRead(strFiles[0]);

				// カーソルをもとに戻す
				Cursor.Current = Cursors.Default;
			}
		}
		#endregion

		#region 新しいウインドウ

		/// <summary>
		/// Opens a sibling window under the same MDI parent. Its own Load and Shown run, so it
		/// bumps the shared sqltool.iForms counter and builds its own connection, command and
		/// adapter.
		/// </summary>
		private void tbnNewWindow_Click(object sender, System.EventArgs e)
		{
			// カーソルを砂時計にする
			Cursor.Current = Cursors.WaitCursor;

			// SQLツール SQL入力フォーム
			frmSql frmsql = new frmSql();
			// 同じ親MDIフォームの子として表示
			frmsql.MdiParent = this.MdiParent;
			// Show is non-modal, so this handler returns while the new window stays open.
			frmsql.Show();

			// カーソルをもとに戻す
			Cursor.Current = Cursors.Default;
		}
		#endregion

		#region SQL入力フォーム FormClosing

		/// <summary>
		/// Asks before discarding edits when the form is closing.
		/// </summary>
		private void frmSql_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Only closes with CloseReason.UserClosing prompt; other reasons, such as the MDI
			// parent closing, skip the question.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				// 入力欄変更確認
				if (textBox1.Modified)
				{
					// Only No cancels the close; Yes closes and the edits are lost.
					if (MessageBox.Show("変更を破棄してもよろしいですか？", 
						this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					{
						// フォームを閉じない
						e.Cancel = true;
					}
				}
			}
		}
		#endregion

		#region 指定の形式で読込

		/// <summary>
		/// 指定の形式で読込を行う
		/// </summary>
		/// <param name="strFileName">読込元ファイル名</param>
		private void DoRead(string strFileName)
		{
			// The box is cleared before reading, so if ReadAllText throws, the box stays empty.
			// Encoding.Default is the same encoding DoSave writes with.
			try
			{
				// SQL入力欄を初期化
				textBox1.Clear();

				// ファイル内すべてのデータを、SQL入力欄に入力する
				textBox1.Text = File.ReadAllText(strFileName, Encoding.Default);
			}
			catch(Exception iex)
			{
				// エラー処理
				libNpg.WriteErrLog(this.Name + " DoRead", iex.Message, iex.GetType());
				// Errors are logged and shown, and the method returns normally; callers get no
				// result.
				MessageBox.Show(iex.Message, "SQLツール エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion

		#region 指定の形式で保存

		/// <summary>
		/// 指定の形式で保存を行う
		/// </summary>
		/// <param name="strFileName">格納先ファイル名</param>
		/// <returns>保存できたか</returns>
		private bool DoSave(string strFileName)
		{
			// Writes the whole box, overwriting any existing file, using the same encoding that
			// DoRead reads with.
			try
			{
				// 指定の形式で保存
				File.WriteAllText(strFileName, textBox1.Text, Encoding.Default);
				// True tells tbnNew_Click and tbnOpen_Click that they may go on to clear the box
				// or open a file.
				return true;
			}
			catch(Exception iex)
			{
				// エラー処理
				libNpg.WriteErrLog(this.Name + " DoSave", iex.Message, iex.GetType());
				// The message is shown here so callers only need the bool.
				MessageBox.Show(iex.Message, "SQLツール エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// False stops the caller's follow-up step.
				return false;
			}
		}
		#endregion

		#region 実行

		/// <summary>
		/// 実行を行う
		/// </summary>
		private void DoEnter()
		{
			// 開始時刻
			DateTime dt1 = DateTime.Now;

			// 末尾のセミコロンは除去 (入力欄はそのままにする)
			string strSql = textBox1.Text.TrimEnd().TrimEnd(';');

			// The trailing semicolons were already removed above, so the caption shows the text as
			// it will be sent. Example: a 35-character statement shows its first 20 characters
			// followed by " ・・・", while one of 20 characters or fewer is shown whole.
			if (strSql.Length > INT_COMMAND_SUBSTR)
			{
				// SQL入力欄の一部をキャプションに表示
				this.Text = strSql.Substring(0, INT_COMMAND_SUBSTR) + " ・・・";
			}
			else 
			{
				// SQL文字列をキャプションに表示
				this.Text = strSql;
			}

			// Fillを初期化
			_ds.Tables.Clear();

			// Only the branch matching sqltool.dbType runs. If none matches, _ds stays empty and
			// the grid is unbound below. Trimming example: "SELECT 1; " becomes "SELECT 1",
			// because whitespace is trimmed first and then semicolons.
			try
			{
				// DBへの接続形態！
				if (sqltool.dbType == sqltool.Database.Oracle)
				{
					// v0.9 
					cmdOra.CommandText = strSql;

					// Oracle SQL入力欄内容を実行して DataSetにFill
					daOra.Fill(_ds, "tbl");
			
					// 処理時間を計測
					TimeSpan ts = DateTime.Now - dt1;
					
					// 結果をステータス欄に表示
					if (cmdOra.CommandText.ToUpper().StartsWith("SELECT"))
					{
						// The row count is shown only when the text starts with SELECT, compared
						// in upper case. A statement with leading spaces or starting with WITH
						// gets the shorter line instead. The new line is prepended, so the latest
						// result sits at the top.
						txtStatus.Text = DateTime.Now.ToLongTimeString() + " 処理時間 " + ts.TotalSeconds.ToString() + " 秒  抽出結果 " + 
							_ds.Tables[0].Rows.Count + " 件\r\n" + txtStatus.Text;
					}
					else
					{
						// Non-SELECT statements report only the elapsed time, which covers Fill
						// and the caption update.
						txtStatus.Text = DateTime.Now.ToLongTimeString() + " 処理時間 " + ts.TotalSeconds.ToString() + " 秒\r\n" + 
							txtStatus.Text;
					}
				}
				// DBへの接続形態！
				else if (sqltool.dbType == sqltool.Database.PostgreSQL)
				{
					// v0.9
					cmdNpg.CommandText = strSql;

					// PostgreSQL SQL入力欄内容を実行して DataSetにFill
					daNpg.Fill(_ds, "tbl");
			
					// 処理時間を計測
					TimeSpan ts = DateTime.Now - dt1;
					
					// 結果をステータス欄に表示
					if (cmdNpg.CommandText.ToUpper().StartsWith("SELECT"))
					{
						// Same status format as Oracle.
						txtStatus.Text = DateTime.Now.ToLongTimeString() + " 処理時間 " + ts.TotalSeconds.ToString() + " 秒  抽出結果 " + 
							_ds.Tables[0].Rows.Count + " 件\r\n" + txtStatus.Text;
					}
					else
					{
						// The elapsed time only; no affected-row count is shown.
						txtStatus.Text = DateTime.Now.ToLongTimeString() + " 処理時間 " + ts.TotalSeconds.ToString() + " 秒\r\n" + 
							txtStatus.Text;
					}
				}
				// MicrosoftAccessに接続
				else if (sqltool.dbType == sqltool.Database.Access)
				{
					// v0.9
					cmdMs.CommandText = strSql;

					// v0.9
					daMs.Fill(_ds, "tbl");

					// 処理時間を計測
					TimeSpan ts = DateTime.Now - dt1;
					
					// 結果をステータス欄に表示
					if (cmdMs.CommandText.ToUpper().StartsWith("SELECT"))
					{
						// Same status format for Access.
						txtStatus.Text = DateTime.Now.ToLongTimeString() + " 処理時間 " + ts.TotalSeconds.ToString() + " 秒  抽出結果 " + 
							_ds.Tables[0].Rows.Count + " 件\r\n" + txtStatus.Text;
					}
					else
					{
						// The elapsed time only, newest line first.
						txtStatus.Text = DateTime.Now.ToLongTimeString() + " 処理時間 " + ts.TotalSeconds.ToString() + " 秒\r\n" + 
							txtStatus.Text;
					}
				}

				// DataGridにDataSetの0番目のテーブル Table[0] の全ての項目と全ての行を格納！
				// (CREATE や INSERT など結果のない文ではテーブルができないので、グリッドを空にする)
				dataGridView1.DataSource = (_ds.Tables.Count > 0) ? _ds.Tables[0] : null;
			}
			catch(Exception iex)
			{
				// エラー処理
				libNpg.WriteErrLog(this.Name + " DoEnter", iex.Message, iex.GetType());
				// Line breaks are removed so each failure takes a single status line. The grid is
				// not rebound here, so it still shows the previous table, while _ds has already
				// been cleared and Export therefore does nothing.
				txtStatus.Text = DateTime.Now.ToLongTimeString() + " 失敗 " + iex.Message.Replace("\r", "").Replace("\n", "") + "\r\n" + txtStatus.Text;
			}
		}
		#endregion

		#region クラス内変数定義

		/// <summary>
		/// Disposed in Dispose when it is not null.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#region IDE関連

		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.Splitter splitter1;
		/// <summary>
		/// Read-only status log built by prepending lines, so the newest entry is first.
		/// </summary>
		private System.Windows.Forms.TextBox txtStatus;
		/// <summary>
		/// Read-only grid bound to _ds.Tables[0] after each run.
		/// </summary>
		private System.Windows.Forms.DataGridView dataGridView1;

		// ツールボタン
		private System.Windows.Forms.ToolStripButton tbnNew;
		private System.Windows.Forms.ToolStripButton tbnOpen;
		private System.Windows.Forms.ToolStripButton tbnSave;
		private System.Windows.Forms.ToolStripButton tbnFont;
		private System.Windows.Forms.ToolStripButton tbnExport;
		/// <summary>
		/// DropDownList style allows only the two designer items to be chosen.
		/// </summary>
		private System.Windows.Forms.ToolStripComboBox tcmbExport;
		private System.Windows.Forms.ToolStripButton tbnEnter;

		// ダイアログボックス
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.ToolStripButton tbnErrlog;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.FontDialog fontDialog1;
		/// <summary>
		/// The SQL input; AllowDrop is set so files can be dropped onto it.
		/// </summary>
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.ToolStripButton tbnNewWindow;
		#endregion
		
		#endregion

		#region フォームを解放後の処理
		
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not from a finalizer.
			if( disposing )
			{
				// 使用しているコンポーネントを解放
				if (components != null) 
				{
					// Releases the components registered in this container.
					components.Dispose();
				}
			}
			// The base Form then releases its own controls and handle.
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSql));
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.tbnNewWindow = new System.Windows.Forms.ToolStripButton();
			this.tbnNew = new System.Windows.Forms.ToolStripButton();
			this.tbnOpen = new System.Windows.Forms.ToolStripButton();
			this.tbnSave = new System.Windows.Forms.ToolStripButton();
			this.tbnFont = new System.Windows.Forms.ToolStripButton();
			this.tbnEnter = new System.Windows.Forms.ToolStripButton();
			this.tbnExport = new System.Windows.Forms.ToolStripButton();
			this.tcmbExport = new System.Windows.Forms.ToolStripComboBox();
			this.tbnErrlog = new System.Windows.Forms.ToolStripButton();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.txtStatus = new System.Windows.Forms.TextBox();
			this.dataGridView1 = new System.Windows.Forms.DataGridView();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.fontDialog1 = new System.Windows.Forms.FontDialog();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.toolStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
			this.SuspendLayout();
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbnNewWindow,
            this.tbnNew,
            this.tbnOpen,
            this.tbnSave,
            this.tbnFont,
            this.tbnEnter,
            this.tbnExport,
            this.tcmbExport,
            this.tbnErrlog});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(792, 25);
			this.toolStrip1.TabIndex = 1;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// tbnNewWindow
			// 
			this.tbnNewWindow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbnNewWindow.Image = ((System.Drawing.Image)(resources.GetObject("tbnNewWindow.Image")));
			this.tbnNewWindow.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbnNewWindow.Name = "tbnNewWindow";
			this.tbnNewWindow.Size = new System.Drawing.Size(23, 22);
			this.tbnNewWindow.Text = "新しいウィンドウ";
			this.tbnNewWindow.Click += new System.EventHandler(this.tbnNewWindow_Click);
			// 
			// tbnNew
			// 
			this.tbnNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbnNew.Image = ((System.Drawing.Image)(resources.GetObject("tbnNew.Image")));
			this.tbnNew.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbnNew.Name = "tbnNew";
			this.tbnNew.Size = new System.Drawing.Size(23, 22);
			this.tbnNew.Text = "SQLスクリプトを新規作成";
			this.tbnNew.Click += new System.EventHandler(this.tbnNew_Click);
			// 
			// tbnOpen
			// 
			this.tbnOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbnOpen.Image = ((System.Drawing.Image)(resources.GetObject("tbnOpen.Image")));
			this.tbnOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbnOpen.Name = "tbnOpen";
			this.tbnOpen.Size = new System.Drawing.Size(23, 22);
			this.tbnOpen.Text = "SQLスクリプトを開く";
			this.tbnOpen.Click += new System.EventHandler(this.tbnOpen_Click);
			// 
			// tbnSave
			// 
			this.tbnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbnSave.Image = ((System.Drawing.Image)(resources.GetObject("tbnSave.Image")));
			this.tbnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbnSave.Name = "tbnSave";
			this.tbnSave.Size = new System.Drawing.Size(23, 22);
			this.tbnSave.Text = "SQLスクリプトを保存";
			this.tbnSave.Click += new System.EventHandler(this.tbnSave_Click);
			// 
			// tbnFont
			// 
			this.tbnFont.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbnFont.Image = ((System.Drawing.Image)(resources.GetObject("tbnFont.Image")));
			this.tbnFont.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbnFont.Name = "tbnFont";
			this.tbnFont.Size = new System.Drawing.Size(23, 22);
			this.tbnFont.Text = "フォントを変更";
			this.tbnFont.Click += new System.EventHandler(this.tbnFont_Click);
			// 
			// tbnEnter
			// 
			this.tbnEnter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbnEnter.Image = ((System.Drawing.Image)(resources.GetObject("tbnEnter.Image")));
			this.tbnEnter.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbnEnter.Name = "tbnEnter";
			this.tbnEnter.Size = new System.Drawing.Size(23, 22);
			this.tbnEnter.Text = "SQLコマンドを実行";
			this.tbnEnter.Click += new System.EventHandler(this.tbnEnter_Click);
			// 
			// tbnExport
			// 
			this.tbnExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbnExport.Image = ((System.Drawing.Image)(resources.GetObject("tbnExport.Image")));
			this.tbnExport.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbnExport.Name = "tbnExport";
			this.tbnExport.Size = new System.Drawing.Size(23, 22);
			this.tbnExport.Text = "指定の形式で実行結果をファイル出力";
			this.tbnExport.Click += new System.EventHandler(this.tbnExport_Click);
			// 
			// tcmbExport
			// 
			this.tcmbExport.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tcmbExport.Items.AddRange(new object[] {
            "CSV形式で出力",
            "XML形式で出力"});
			this.tcmbExport.Name = "tcmbExport";
			this.tcmbExport.Size = new System.Drawing.Size(121, 25);
			// 
			// tbnErrlog
			// 
			this.tbnErrlog.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbnErrlog.Image = ((System.Drawing.Image)(resources.GetObject("tbnErrlog.Image")));
			this.tbnErrlog.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbnErrlog.Name = "tbnErrlog";
			this.tbnErrlog.Size = new System.Drawing.Size(23, 22);
			this.tbnErrlog.Text = "エラーログを表示";
			this.tbnErrlog.Click += new System.EventHandler(this.tbnErrlog_Click);
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 275);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(792, 3);
			this.splitter1.TabIndex = 2;
			this.splitter1.TabStop = false;
			// 
			// txtStatus
			// 
			this.txtStatus.BackColor = System.Drawing.SystemColors.Window;
			this.txtStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.txtStatus.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.txtStatus.ForeColor = System.Drawing.Color.MidnightBlue;
			this.txtStatus.Location = new System.Drawing.Point(0, 518);
			this.txtStatus.Multiline = true;
			this.txtStatus.Name = "txtStatus";
			this.txtStatus.ReadOnly = true;
			this.txtStatus.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtStatus.Size = new System.Drawing.Size(792, 55);
			this.txtStatus.TabIndex = 3;
			// 
			// dataGridView1
			// 
			this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridView1.Location = new System.Drawing.Point(0, 278);
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.ReadOnly = true;
			this.dataGridView1.RowTemplate.Height = 21;
			this.dataGridView1.Size = new System.Drawing.Size(792, 237);
			this.dataGridView1.TabIndex = 2;
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			this.openFileDialog1.Title = "ファイルを開く";
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.Title = "ファイルを保存";
			// 
			// splitter2
			// 
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter2.Location = new System.Drawing.Point(0, 515);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(792, 3);
			this.splitter2.TabIndex = 4;
			this.splitter2.TabStop = false;
			// 
			// fontDialog1
			// 
			this.fontDialog1.ShowColor = true;
			// 
			// textBox1
			// 
			this.textBox1.AllowDrop = true;
			this.textBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.textBox1.Font = new System.Drawing.Font("ＭＳ ゴシック", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.textBox1.Location = new System.Drawing.Point(0, 25);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBox1.Size = new System.Drawing.Size(792, 250);
			this.textBox1.TabIndex = 0;
			this.textBox1.DragDrop += new System.Windows.Forms.DragEventHandler(this.textBox1_DragDrop);
			this.textBox1.DragEnter += new System.Windows.Forms.DragEventHandler(this.textBox1_DragEnter);
			// 
			// frmSql
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(792, 573);
			this.Controls.Add(this.dataGridView1);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.splitter2);
			this.Controls.Add(this.txtStatus);
			this.Controls.Add(this.toolStrip1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "frmSql";
			this.Shown += new System.EventHandler(this.frmSql_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSql_FormClosing);
			this.Load += new System.EventHandler(this.frmSql_Load);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
