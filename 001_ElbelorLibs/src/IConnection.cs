/*
 * Declares the user name, password and database name properties for connection settings.
 */
namespace Elbelor.Libs
{
	// 接続情報のインターフェース
	public interface IConnection
	{
		string StrUserName
		{
			get;
			set;
		}
		string StrPasswd
		{
			get;
			set;
		}
		string StrDbName
		{
			get;
			set;
		}

	}
}
