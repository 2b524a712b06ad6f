/*
 * Implements IConnection for an .mdb file through the Jet 4.0 OLE DB provider. Create_Connection
 * puts StrDbName in as Data Source, along with the user name and password, then opens and closes
 * OleCon to prove the settings work, leaving it closed. Any exception is logged through
 * liboraoledb.WriteErrLog and turned into false.
 */
using System;
using System.Data.OleDb;

namespace Elbelor.Libs
{
	public class libolemdb : IConnection
	{
		#region このクラスの説明

		// このクラスはMicrosoft Accessデータベース(.mdb)へ接続するためのクラスです。

		#endregion

		#region プロパティの定義

		private string _strDbName = null;
		private string _strUserName = null;
		private string _strPasswd = null;
		public System.Data.OleDb.OleDbConnection OleCon = null;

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

		public bool Create_Connection()
		{
			// OleConを生成する
			liboraoledb libOra = new liboraoledb();
			try
			{
				OleCon = new System.Data.OleDb.OleDbConnection();
				string strCon = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + _strDbName;
				strCon += ";User ID=" + _strUserName;
				strCon += ";Password=" +_strPasswd;
				OleCon.ConnectionString = strCon;
				OleCon.Open();
				OleCon.Close();
				return true;
			}
			catch (System.Data.OleDb.OleDbException e)
			{
				libOra.WriteErrLog("Create_Connection OleDb Error",e.Message, e.GetType());
				return false;
			}
			catch (System.Exception e)
			{
				libOra.WriteErrLog("Create_Connection",e.Message, e.GetType());
				return false;
			}
		}
		#endregion
	}
}
