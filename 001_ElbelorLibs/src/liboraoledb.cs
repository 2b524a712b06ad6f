/*
 * Wraps an OLE DB connection to an Oracle database, plus public command, reader, adapter and
 * builder fields that callers fill step by step. Create_Connection builds the connection string
 * and test-opens it. The Create_Cmd* methods bind new commands to that connection, Create_Adapter
 * gathers the four commands, and Create_Cb attaches a builder. ExecuteSQL, Create_Catalog and
 * InsertScript open and close OleCon themselves. Failures mostly become false or -1 after a row is
 * appended to errlog.xml. WriteErLog writes a separate comma-separated log to ErrPath.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.IO;

namespace Elbelor.Libs
{
	public class liboraoledb
	{
		#region このクラスの説明
  
		// このクラスはOracleデータベースへ接続するためのクラスです。

		#endregion

		#region プロパティの定義

		public const string STR_ERMSG_TITLE = "Oracle クラスライブラリエラー";
		/// <summary>
		/// Holds the string last built by Create_Connection; StrCon exposes it read-only, so it
		/// stays null until that method runs.
		/// </summary>
		private string _strCon = null;
		private string _strDbName = null;
		private string _strUserName = null;
		private string _strPasswd = null;
		/// <summary>
		/// These public fields are filled by the Create_* methods, and callers read or configure
		/// them directly between those calls.
		/// </summary>
		public System.Data.OleDb.OleDbDataAdapter OleDa;
		public System.Data.OleDb.OleDbConnection OleCon = null;
		public System.Data.OleDb.OleDbCommand OleCmd = null;
		public System.Data.OleDb.OleDbDataReader OleRs = null;
		public System.Data.OleDb.OleDbCommand OleCmdSelect = null;
		public System.Data.OleDb.OleDbCommand OleCmdInsert = null;
		public System.Data.OleDb.OleDbCommand OleCmdDelete = null;
		public System.Data.OleDb.OleDbCommand OleCmdUpdate = null;
		public System.Data.OleDb.OleDbCommandBuilder OleCb = null;
		public System.Data.DataSet dsCatalog = null;

		public string StrCon
		{
			get
			{
				return _strCon;
			}
		}
		public string StrUserName
		{
			set
			{
				_strUserName = value;
			}
			get
			{
				return _strUserName;
			}
		}
		public string StrPasswd
		{
			set
			{
				_strPasswd = value;
			}
			get
			{
				return _strPasswd;
			}
		}
		public string StrDbName
		{
			set
			{
				_strDbName = value;
			}
			get
			{
				return _strDbName;
			}
		}

		#endregion

		#region リスティング：create_connection

		/// <summary>
		/// Builds the string as Provider, Data Source, User ID and Password from the three
		/// properties, then opens and closes the connection to prove it works. OleCon is left
		/// closed for methods that open it themselves. On failure it logs and returns false, with
		/// OleCon still replaced by the new connection.
		/// </summary>
		public bool Create_Connection()
		{
			// OleConを生成する
			try
			{
				OleCon = new System.Data.OleDb.OleDbConnection();
				_strCon = "Provider=MSDAORA.1;Data Source=" + _strDbName;
				_strCon += ";User ID=" + _strUserName;
				_strCon += ";Password=" +_strPasswd;
				OleCon.ConnectionString = _strCon;
				OleCon.Open();
				OleCon.Close();
				return true; 
			}
			catch (System.Data.OleDb.OleDbException e)
			{
				this.WriteErrLog("Create_Connection OleDb Error",e.Message, e.GetType());
				return false;
			}
			catch (System.Exception e)
			{
				this.WriteErrLog("Create_Connection",e.Message, e.GetType());
				return false;
			}
		}
		#endregion

		#region リスティング：create_cmd

		/// <summary>
		/// Replaces OleCmd with a new command bound to OleCon, so Create_Connection must run first.
		/// If OleCon is null it logs and returns false, but OleCmd has already been swapped for an
		/// unbound command. The Select, Delete, Update and Insert variants below follow the same
		/// steps for their own fields.
		/// </summary>
		public bool Create_Cmd()
		{
			// OleConを生成する
			try
			{
				OleCmd = new System.Data.OleDb.OleDbCommand();
				if (OleCon!=null)
				{
					OleCmd.Connection = OleCon;
					return true;
				}
				else
				{
					throw new System.Exception("OleDbConnection OleCon が Null です。");
				}

			}
			catch (System.Exception e)
			{
				this.WriteErrLog("Create_Cmd",e.Message,e.GetType());
				return false;
			}
		
		}
		public bool Create_Cmd_Select()
		{
			// OleConを生成する
			try
			{
				OleCmdSelect = new System.Data.OleDb.OleDbCommand();
				if (OleCon!=null)
				{
					OleCmdSelect.Connection = OleCon;
					return true;
				}
				else
				{
					throw new System.Exception("OleDbConnection OleCon が Null です。");
				}

			}
			catch (System.Exception e)
			{
				this.WriteErrLog("Create_Cmd_Select",e.Message,e.GetType());
				return false;
			}

		}
		public bool Create_Cmd_Delete()
		{
			// OleConを生成する
			try
			{
				OleCmdDelete = new System.Data.OleDb.OleDbCommand();
				if (OleCon!=null)
				{
					OleCmdDelete.Connection = OleCon;
					return true;
				}
				else
				{
					throw new System.Exception("OleDbConnection OleCon が Null です。");
				}

			}
			catch (System.Exception e)
			{
				this.WriteErrLog("Create_Cmd_Delete",e.Message,e.GetType());
				return false;
			}

		}
		public bool Create_Cmd_Update()
		{
			// OleConを生成する
			try
			{
				OleCmdUpdate = new System.Data.OleDb.OleDbCommand();
				if (OleCon!=null)
				{
					OleCmdUpdate.Connection = OleCon;
					return true;
				}
				else
				{
					throw new System.Exception("OleDbConnection OleCon が Null です。");
				}

			}
			catch (System.Exception e)
			{
				this.WriteErrLog("Create_Cmd_Update",e.Message,e.GetType());
				return false;
			}

		}
		public bool Create_Cmd_Insert()
		{
			// OleConを生成する
			try
			{
				OleCmdInsert = new System.Data.OleDb.OleDbCommand();
				if (OleCon!=null)
				{
					OleCmdInsert.Connection = OleCon;
					return true;
				}
				else
				{
					throw new System.Exception("OleDbConnection OleCon が Null です。");
				}

			}
			catch (System.Exception e)
			{
				this.WriteErrLog("Create_Cmd_Insert",e.Message,e.GetType());
				return false;
			}

		}
		#endregion

		#region リスティング：create_reader

		/// <summary>
		/// Runs OleCmd and keeps the reader in OleRs. OleCmd needs command text and an open
		/// connection, and the caller must close OleRs afterwards.
		/// </summary>
		public bool Create_Reader()
		{
			try
			{
				OleRs = OleCmd.ExecuteReader();
				return true;
			}
			catch (System.Exception e)
			{
				this.WriteErrLog("Create_Reader",e.Message,e.GetType());
				return false;
			}
		}
		#endregion
		#region リスティング：create_adapter

		/// <summary>
		/// Copies whatever the Create_Cmd_* methods left in the four fields into a new adapter; any
		/// field never created stays null on it.
		/// </summary>
		public bool Create_Adapter()
		{
			try
			{
				OleDa = new System.Data.OleDb.OleDbDataAdapter();
				OleDa.SelectCommand = OleCmdSelect;
				OleDa.DeleteCommand = OleCmdDelete;
				OleDa.UpdateCommand = OleCmdUpdate;
				OleDa.InsertCommand = OleCmdInsert;
				return true;
			}
			catch (System.Exception e)
			{
				this.WriteErrLog("Create_Adapter",e.Message,e.GetType());
				return false;
			}
		}
		#endregion

		#region リスティング：create_cb

		/// <summary>
		/// Needs Create_Adapter first, because the builder takes the adapter and derives insert,
		/// update and delete statements from its select command.
		/// </summary>
		public bool Create_Cb()
		{
			try
			{
				OleCb = new System.Data.OleDb.OleDbCommandBuilder(OleDa);
				if (OleCb!=null)
				{
					OleCb.RefreshSchema();
				}
				return true;
			}
			catch (System.Exception e)
			{
				this.WriteErrLog("Create_Cb",e.Message,e.GetType());
				return false;
			}

		}
		#endregion

		#region リスティング：エラーログ

		private string _strErrLogPath = string.Empty;
		public string ErrPath
		{
			set
			{
				_strErrLogPath = value;
			}
			get
			{
				return _strErrLogPath;
			}
		}
		/// <summary>
		/// Appends one row (current time, place, message, exception type name) to errlog.xml next
		/// to the executable. Each call loads the whole file, adds the row and rewrites it. Any
		/// failure is swallowed and reported only as false, so callers logging from their own catch
		/// blocks get no second exception.
		/// </summary>
		public bool WriteErrLog(string strCName, string strMsg,Type ex)
		{
			// エラーログを出力する処理

			// 第一引数：エラーが発生した場所
			// 第二引数：エラーメッセージ
			// 第三引数：例外の型

			Dataset1 dsErrLog = new Dataset1();
			String strFile = String.Empty;
			// When the program runs from a drive root, StartupPath already ends in a backslash, so
			// only the file name is appended.
			if (System.Windows.Forms.Application.StartupPath.EndsWith(@"\")==true)
			{
				// ルートパスの場合
				strFile = System.Windows.Forms.Application.StartupPath + @"errlog.xml";
			}
			else
			{
				strFile = System.Windows.Forms.Application.StartupPath + @"\errlog.xml";
			}
			try
			{
				// ファイルの存在
				if (System.IO.File.Exists(strFile) == false)
				{
					// An empty dataset is written first when the file is absent, so that ReadXml
					// below always has a file to load.
					dsErrLog.WriteXml(strFile);
				}
				// ファイルの読み込み
				dsErrLog.ReadXml(strFile);

				// 新しい行を追加する
				DataRow dr;
				dr = dsErrLog.tblerror.NewRow();
				dr["hiduke"] = System.DateTime.Now;
				dr["basyo"] = strCName;
				dr["msg"] = strMsg;
				dr["extype"] = ex.ToString();
				dsErrLog.tblerror.Rows.Add(dr);

				// 直列化を保存
				dsErrLog.WriteXml(strFile);
				return true;
			}
			catch
			{
				return false;
			}
			finally
			{
				dsErrLog.Dispose();		//解放
			}
		}
		#endregion

		#region その他のメソッド

		/// <summary>
		/// Runs one non-query statement in a transaction and returns the affected row count, or -1
		/// after logging. OleCon must exist and be closed on entry. Open and BeginTransaction sit
		/// outside the try blocks, so their exceptions reach the caller instead of becoming -1.
		/// </summary>
		public int ExecuteSQL(string strSQL)
		{
			// コネクションを作成済みなのでSQLを実行していくだけ
			try
			{
				if (OleCon == null)
				{
					throw new Exception("コネクションが作成されていません。");
				}
			}
			catch (System.Exception e)
			{
				this.WriteErrLog("ExecuteSQL OleDb Error",e.Message, e.GetType());
				return -1;
			}

			OleCon.Open();	// 接続を開く
			OleDbCommand oleDbC = new OleDbCommand(strSQL, OleCon);
			OleDbTransaction oleDbT = OleCon.BeginTransaction();
			oleDbC.Transaction = oleDbT;		//コマンドにトランザクションを結び付け

			try
			{
				int c = oleDbC.ExecuteNonQuery();
				oleDbT.Commit();			//トランザクションをコミット
				return c;
			}
			catch (System.Data.OleDb.OleDbException e)
			{
				// An OleDbException is logged and returns -1 without calling Rollback; other
				// exceptions take the branch below, which rolls back explicitly.
				this.WriteErrLog("ExecuteSQL OleDb Error",e.Message, e.GetType());
				return -1;
			}
			catch (System.Exception ex)
			{
				try
				{
					oleDbT.Rollback();		//エラーならロールバック
					this.WriteErrLog("ExecuteSQL エラーが発生したためロールバックしました。"
						,ex.Message, ex.GetType());
					return -1;
				}
				catch (System.Exception exc)
				{
					this.WriteErrLog("ExecuteSQL エラーが発生したためトランザクションが失敗しました。"
						,exc.Message, exc.GetType());
					return -1;
				}
			}
			finally
			{
				if (OleCon != null)
				{
					OleCon.Close();
				}
			}
		}
		#endregion

		#region 自動的にカタログを作成するメソッド

		/// <summary>
		/// Fills dsCatalog with a one-row DATABASE table of connection facts, then TABLES, VIEWS,
		/// INDEXES, PKEYS and TYPES from the provider's schema rowsets. dsCatalog is replaced
		/// before the connection opens, and the tables are added only at the end, so a failure
		/// leaves it empty and returns false.
		/// </summary>
		public bool Create_Catalog()
		{
			// データベースのスキーマ情報を取得します。
			try
			{
				if (OleCon==null)
				{
					throw new Exception("OleDbConnection OleCon が作成されていません。");
				}

				//カタログを扱うデータセットを作成
				dsCatalog = new DataSet();		//カタログ情報のデータセットを作成

				// 接続を開いて
				OleCon.Open();

				// データベースの情報を作成する
				DataTable dtD = new DataTable("DATABASE");
				dtD.Columns.Add(new DataColumn("DATABASE_NAME"));
				dtD.Columns.Add(new DataColumn("DATASOURCE"));
				dtD.Columns.Add(new DataColumn("PROVIDER"));
				dtD.Columns.Add(new DataColumn("SERVER_VERSION"));
				dtD.Columns.Add(new DataColumn("OleConNECTION_TXT"));
				DataRow dr = dtD.NewRow();
				dr["DATABASE_NAME"] = OleCon.Database.ToString();
				dr["DATASOURCE"] = OleCon.DataSource.ToString();
				dr["PROVIDER"] = OleCon.Provider.ToString();
				dr["SERVER_VERSION"] = OleCon.ServerVersion.ToString();
				dr["OleConNECTION_TXT"] = OleCon.ConnectionString.ToString();
				dtD.Rows.Add(dr);

				//テーブル情報を取得
				DataTable dtT = OleCon.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables,new object[]{null,null,null,"TABLE"});
				// The TABLE value in the fourth restriction, which is the table type, limits the
				// call above to base tables, and VIEW does the same below. The null restrictions
				// leave catalog, schema and name unfiltered.
				dtT.TableName = "TABLES";


				//ビュー情報を取得
				DataTable dtV = OleCon.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables,new object[]{null,null,null,"VIEW"});
				dtV.TableName = "VIEWS";

				//インデックス情報を取得
				DataTable dtI = OleCon.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Indexes, new object[]{null,null,null});
				dtI.TableName = "INDEXES";

				//プライマリキー情報を取得
				DataTable dtK = OleCon.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Primary_Keys, new object[]{null,null,null});
				dtK.TableName = "PKEYS";

				//データ型情報を取得
				DataTable dtY = OleCon.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Provider_Types, new object[]{});
				dtY.TableName = "TYPES";

	 
				//作成した各スキーマテーブルをデータセットに格納
				dsCatalog.Tables.Add(dtD);
				dsCatalog.Tables.Add(dtT);
				dsCatalog.Tables.Add(dtV);
				dsCatalog.Tables.Add(dtI);
				dsCatalog.Tables.Add(dtK);
				dsCatalog.Tables.Add(dtY);

				return true;
			}
			catch (System.Exception e)
			{
				this.WriteErrLog("CreateCatalog",e.Message, e.GetType());
				return false;
			}
			finally
			{
				if (OleCon != null)
				{
					OleCon.Close();// 接続を閉じる
				}
			}

		}
		#endregion

		#region 自動的にデータ交換スクリプトを作成するメソッド

		/// <summary>
		/// Writes one INSERT statement per selected row to strFileName and returns how many were
		/// written, or -1 on failure or when nothing is selected. It builds and test-opens its own
		/// connection from the current properties and replaces OleCmd and OleRs.
		/// </summary>
		public int InsertScript (string strTableName, string strFileName,string strFilter)
		{
			// データベースから、指定フィルタリングで指定
			// テーブル名とファイル名を指定
			StreamWriter OleSw = null;		// スクリプト書き込み用

			string strIns = string.Empty;
			int intCnt = 0;

			// OLEDBのインスタンスを作成する
			if (Create_Connection()==false)
			{
				return -1;
			}
			if (Create_Cmd()==false)
			{
				return -1;
			}

			OleCmd.CommandText = "SELECT * FROM "+strTableName;
			// An empty filter selects the whole table; otherwise the filter text is appended
			// verbatim after WHERE.
			if (strFilter != string.Empty)
			{
				OleCmd.CommandText += " WHERE "+strFilter;
			}

			// Opened outside the try, so a failure here reaches the caller and the finally below
			// does not run.
			OleCon.Open();

			try
			{
				// データが存在するかを見て
				object obj = this.OleCmd.ExecuteScalar();

				// データがない場合には終了する
				if (obj==null)
				{
					// ExecuteScalar gives null only when the query returns no rows, so an empty
					// selection ends here before any file is created.
					return -1;
				}
				// データ抽出していって
				if (Create_Reader()==false)
				{
					return -1;
				}

				// スクリプト書き込みを開始する
				OleSw = new StreamWriter(strFileName,false,System.Text.Encoding.Default);
				while (this.OleRs.Read())
				{
					// The column list is rebuilt for each row from the reader's field names, and
					// the trailing comma is then cut: NAME,QTY, becomes NAME,QTY) VALUES(.
					strIns = "INSERT INTO "+strTableName+"(";
					for (int i=0; i<OleRs.FieldCount; i++)
					{
						// フィールドの名称のこと
						strIns += OleRs.GetName(i)+",";
					}
					strIns = strIns.Substring(0,strIns.Length-1)+") VALUES(";

					// 値を作成する
					for (int i=0; i<OleRs.FieldCount; i++)
					{
						// 型に応じて書き込む
						switch(OleRs.GetFieldType(i).ToString())
						{
							case "System.String":
							// Single quotes are doubled, so O'Hara becomes 'O''Hara'. A null
							// string reads as empty text and is written as '' rather than null.
							strIns+="'"+OleRs[i].ToString().Replace("'","''")+"',";
							break;
							case "System.DateTime":
							if (OleRs.IsDBNull(i))
							{
								strIns+="null,";
							}
							else
							{
								// Non-null dates become quoted text in yyyy/MM/dd HH:mm:ss form,
								// and null dates become the keyword null.
								strIns+="'"+OleRs.GetDateTime(i).ToString("yyyy/MM/dd HH:mm:ss")+"',";
							}
							break;
							default:
							// Other types are written unquoted as their ToString text, so a number
							// 5 gives 5. A null has empty text and becomes null.
							if (OleRs[i].ToString()==string.Empty)
							{
								strIns+="null,";
							}
							else
							{
								strIns+=OleRs[i].ToString()+",";
							}
							break;
						}
					}
					strIns = strIns.Substring(0,strIns.Length-1)+");";
					OleSw.WriteLine(strIns);
					strIns = String.Empty;		// 消去する
					intCnt ++;
				}
				return intCnt;
			}
			catch (System.Exception e)
			{
				this.WriteErrLog("InsertScript",e.Message, e.GetType());
				return -1;
			}
			finally
			{
				if (OleSw!=null)
				{
					OleSw.Close();
				}
				if (OleRs != null)
				{
					OleRs.Close();
				}
				OleCon.Close();
			}
			
		}
		#endregion

		#region Export Cvsファイル
		/// <summary>
		/// Writes a DataTable or DataView to strFile as CSV, one line per row, while a progress
		/// form counts rows. addCols adds a header of column names, and addQuotation wraps every
		/// field in double quotes. Returns false after logging on error. Another sender type writes
		/// an empty file yet returns true, and a null sender fails at GetType and returns false.
		/// </summary>
		public bool ExportCsvForm(
			object sender,
			string strFile,
			bool addCols,
			bool addQuotation)
		{
			// データテーブル、データビューのどちらからも出力できるように

			StreamWriter sw = null;
			string strTemp = null;
			int intCnt = 0;
			frmProgressBar fpb = new frmProgressBar();
		
			try
			{
				fpb.StartPosition = FormStartPosition.CenterParent;
				// The progress form is shown modeless, and DoEvents lets it paint before writing
				// starts and again after each row.
				fpb.Show();
				Application.DoEvents();

				sw = new StreamWriter(strFile,false,System.Text.Encoding.Default);

				fpb.MinValue = 0;
			
				if (sender is DataTable)
				{
					DataTable dt = (DataTable)sender;
				
					fpb.MaxValue = dt.Rows.Count;
					fpb.InitialValueSet();

					if (addCols == true)
					{
						// 列タイトルの出力
						foreach (DataColumn dc in dt.Columns)
						{
							if (addQuotation == false)
							{
								strTemp += dc.ColumnName.ToString()+",";
							}
							else
							{
								strTemp += "\""+dc.ColumnName.ToString()+"\",";
							}
						}

						strTemp = strTemp.Substring(0,strTemp.Length-1);
						sw.WriteLine(strTemp);
						strTemp = string.Empty;
					}

					foreach (DataRow dr in dt.Rows)
					{
						foreach (DataColumn dc in dt.Columns)
						{
							if (addQuotation == false)
							{
								strTemp += dr[dc].ToString()+",";
							}
								else
							{
								// Inner double quotes are doubled, so He said "hi" is written as
								// "He said ""hi""", and each line's trailing comma is removed
								// before writing.
								strTemp += "\""+dr[dc].ToString().Replace("\"","\"\"")+"\",";
							}
						}
						strTemp = strTemp.Substring(0,strTemp.Length-1);
						sw.WriteLine(strTemp);
						strTemp = string.Empty;

						intCnt ++;		// プログレスバーのカウント

						fpb.PresentValue = intCnt;
						fpb.PresentLocationSet();

						fpb.ShowCounter();
						Application.DoEvents();
					}

				}
				else if (sender.GetType() == typeof(DataView))
				{
					// Only an exact DataView reaches here. Rows are read by view index, so the
					// view's filter and sort decide which rows appear and in what order, while
					// every column of the underlying table is written.
					DataView dv = (DataView)sender;
				
					fpb.MaxValue = dv.Count;
					fpb.InitialValueSet();

					if (addCols == true)
					{
						// 列タイトルの出力
						foreach (DataColumn dc in dv.Table.Columns)
						{
							if (addQuotation == false)
							{
								strTemp += dc.ColumnName.ToString()+",";
							}
							else
							{
								strTemp += "\""+dc.ColumnName.ToString()+"\",";
							}
						}
						strTemp = strTemp.Substring(0,strTemp.Length-1);
						sw.WriteLine(strTemp);
						strTemp = string.Empty;
					}

					for (int i = 0 ; i < dv.Count ; i++)
					{
						foreach (DataColumn dc in dv.Table.Columns)
						{
							if (addQuotation == false)
							{
								strTemp += dv[i].Row[dc].ToString()+",";
							}
							else
							{
								strTemp += "\""+dv[i].Row[dc].ToString().Replace("\"","\"\"")+"\",";
							}
						}
						strTemp = strTemp.Substring(0,strTemp.Length-1);
						sw.WriteLine(strTemp);
						strTemp = string.Empty;

						intCnt ++;		// プログレスバーのカウント

						fpb.PresentValue = intCnt;
						fpb.PresentLocationSet();
						fpb.ShowCounter();
						Application.DoEvents();

					}
				}
			
				return true;
			}
			catch (System.Exception e)
			{
				this.WriteErrLog("ExportCsvForm",e.Message, e.GetType());
				return false;
			}
			finally
			{
				if (sw != null)
				{
					sw.Close();
					sw = null;
				}
				fpb.Close();
				fpb.Dispose();
			}
		}
		#endregion

		#region 表示例外メソッド

		/// <summary>
		/// Appends a line with component, control name, exception type, current time and message to
		/// the file at ErrPath. Failures are shown in a message box rather than thrown. CR and LF
		/// are stripped from the message so each entry stays on one line. An empty ErrPath raises
		/// the exception caught below.
		/// </summary>
		public void WriteErLog(
			string strComp,
			string strCtrlName,
			Type exType,
			string strMsg)
		{
			StreamWriter sw = null;
			try
			{
				if (_strErrLogPath == string.Empty)
				{
					throw new System.Exception(
						"エラーログのパスが指定されていません。");
				}
			
			
			
				sw = new StreamWriter(_strErrLogPath,true,System.Text.Encoding.Default);

				sw.Write(strComp+",");
				sw.Write(strCtrlName+",");
				sw.Write(exType.ToString()+",");
				sw.Write(System.DateTime.Now.ToString()+",");

				strMsg = strMsg.Replace("\r","");
				strMsg = strMsg.Replace("\n","");
				sw.WriteLine(strMsg);
				sw.Close();
			}
			catch(DirectoryNotFoundException)
			{
				MessageBox.Show(
					"エラーログを書き込むフォルダが見つからないか権限がありません。"
					,STR_ERMSG_TITLE
					,System.Windows.Forms.MessageBoxButtons.OK
					,MessageBoxIcon.Error);
			}
			catch(FileNotFoundException)
			{
				MessageBox.Show(
					"エラーログを書き込む権限がありません。"
					,STR_ERMSG_TITLE
					,System.Windows.Forms.MessageBoxButtons.OK
					,MessageBoxIcon.Error);
			}
			catch(System.Exception ex)
			{
				MessageBox.Show(ex.Message
					,STR_ERMSG_TITLE
					,System.Windows.Forms.MessageBoxButtons.OK
					,MessageBoxIcon.Error);
			}
			finally
			{
				if (sw != null)
				{
					sw.Close();
				}
			}
		}
		#endregion

	}
}
