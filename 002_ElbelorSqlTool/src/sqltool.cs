namespace Elbelor.SqlTool
{
	/// <summary>
	/// SQLツール 共通の接続情報(LoginForm.csで入力された情報)
	/// </summary>
	public static class sqltool
	{
		/// <summary> 接続するデータベースの種類 </summary>
		public enum Database
		{
			Oracle,
			PostgreSQL,
			Access
		}

		/// <summary> 選択されたデータベースの種類 </summary>
		public static Database dbType;
		/// <summary> データベース名 </summary>
		public static string strDbName;
		/// <summary> ユーザ名 </summary>
		public static string strDbUser;
		/// <summary> パスワード </summary>
		public static string strDbPasswd;
		/// <summary> ホスト名 </summary>
		public static string strHost;
		/// <summary> ポート番号 </summary>
		public static string strPort;
		/// <summary> 開いたSQL入力フォームの数 </summary>
		public static int iForms;
	}
}
