/*
 * Keeps PostgreSQL connection settings as strings and builds NpCon from them in Create_Connection.
 * That method opens the connection and closes it straight away as a check, so NpCon is left closed
 * for the caller to open. Failures are not thrown: they are written to the error log and reported
 * as false. Error logging and CSV export are handed to a new liboraoledb object on each call.
 */
using System;
using Npgsql;

namespace Elbelor.Libs
{
	public class libnpgsql
	{
		#region このクラスの説明

		// このクラスはPostgreSQLデータベースへ接続するためのクラスです。
		// エラーログとCSV出力は liboraoledb のものを使います。

		#endregion

		#region プロパティの定義

		private string _strDbName = null;
		private string _strDbUser = null;
		private string _strDbPasswd = null;
		private string _strDbHost = null;
		private string _strDbPort = null;
		public Npgsql.NpgsqlConnection NpCon = null;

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
		public string StrDbUser
		{
			set
			{
				_strDbUser = value;
			}
			get
			{
				return _strDbUser;
			}
		}
		public string StrDbPasswd
		{
			set
			{
				_strDbPasswd = value;
			}
			get
			{
				return _strDbPasswd;
			}
		}
		public string StrDbHost
		{
			set
			{
				_strDbHost = value;
			}
			get
			{
				return _strDbHost;
			}
		}
		public string StrDbPort
		{
			set
			{
				_strDbPort = value;
			}
			get
			{
				return _strDbPort;
			}
		}

		#endregion

		#region リスティング：create_connection

		public bool Create_Connection()
		{
			// NpConを生成する
			try
			{
				NpgsqlConnectionStringBuilder csb = new NpgsqlConnectionStringBuilder();
				csb.Host = _strDbHost;
				// A null or non-numeric port makes int.Parse throw, which is not an
				// NpgsqlException. The general catch below logs it under "Create_Connection"
				// alone, so StrDbPort must be set first.
				csb.Port = int.Parse(_strDbPort);
				csb.Database = _strDbName;
				csb.Username = _strDbUser;
				csb.Password = _strDbPasswd;
				NpCon = new Npgsql.NpgsqlConnection(csb.ConnectionString);
				NpCon.Open();
				NpCon.Close();
				return true;
			}
			catch (Npgsql.NpgsqlException e)
			{
				// Server and driver errors, such as a wrong password, are logged under this
				// distinct place text; WrongPasswordFailsAndIsLogged checks for it.
				this.WriteErrLog("Create_Connection Npgsql Error",e.Message, e.GetType());
				return false;
			}
			catch (System.Exception e)
			{
				this.WriteErrLog("Create_Connection",e.Message, e.GetType());
				return false;
			}
		}
		#endregion

		#region エラーログ・CSV出力

		public bool WriteErrLog(string strCName, string strMsg, Type ex)
		{
			return new liboraoledb().WriteErrLog(strCName, strMsg, ex);
		}

		public bool ExportCsvForm(
			object sender,
			string strFile,
			bool addCols,
			bool addQuotation)
		{
			return new liboraoledb().ExportCsvForm(sender, strFile, addCols, addQuotation);
		}
		#endregion
	}
}
