/*
 * A typed DataSet holding the error log kept in errlog.xml as one table, "tblerror", with four
 * columns: time, place, message and exception type name. The table class overrides GetRowType and
 * NewRowFromBuilder, so rows made by NewRow, Rows.Add or ReadXml are tblerrorRow objects. That is
 * what lets the indexer and the typed getters cast them.
 */
using System;
using System.Data;

namespace Elbelor.Libs
{
	/// <summary>
	/// エラーログ(errlog.xml)を格納するデータセットです。
	/// </summary>
	public class Dataset1 : System.Data.DataSet
	{
		public Dataset1()
		{
			this.DataSetName = "Dataset1";
			// The tblerror property finds this table by the name given in base("tblerror"), so the
			// two strings must stay equal.
			this.Tables.Add(new tblerrorDataTable());
		}

		/// <summary> エラーログのテーブル </summary>
		public tblerrorDataTable tblerror
		{
			get
			{
				return (tblerrorDataTable)this.Tables["tblerror"];
			}
		}

		#region tblerror テーブル

		public class tblerrorDataTable : System.Data.DataTable
		{
			public tblerrorDataTable() : base("tblerror")
			{
				// 日時、場所、メッセージ、例外
				this.Columns.Add("hiduke", typeof(System.DateTime));
				this.Columns.Add("basyo", typeof(string));
				this.Columns.Add("msg", typeof(string));
				this.Columns.Add("extype", typeof(string));
			}

			public tblerrorRow this[int index]
			{
				get
				{
					return (tblerrorRow)this.Rows[index];
				}
			}

			protected override Type GetRowType()
			{
				return typeof(tblerrorRow);
			}

			/// <summary>
			/// Without this override, rows would be plain DataRow objects and the cast in the
			/// indexer would throw InvalidCastException.
			/// </summary>
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new tblerrorRow(builder);
			}
		}

		public class tblerrorRow : System.Data.DataRow
		{
			internal tblerrorRow(DataRowBuilder rb) : base(rb)
			{
			}

			public System.DateTime hiduke
			{
				get
				{
					// A row added with null for a column holds DBNull there, and these casts then
					// throw InvalidCastException.
					return (System.DateTime)this["hiduke"];
				}
			}
			public string basyo
			{
				get
				{
					return (string)this["basyo"];
				}
			}
			public string msg
			{
				get
				{
					return (string)this["msg"];
				}
			}
			public string extype
			{
				get
				{
					return (string)this["extype"];
				}
			}
		}
		#endregion
	}
}
