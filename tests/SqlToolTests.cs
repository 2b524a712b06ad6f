/*
 * End-to-end tests against a live PostgreSQL server, using the PG* environment variables or
 * Helper's defaults. They drive the forms through private fields and handlers found by reflection,
 * covering login, logged connection failures, running SQL, saving and reading scripts, CSV export
 * and new windows. The status box puts the newest line first.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Elbelor.Libs;
using Elbelor.SqlTool;
using Xunit;

public class SqlToolTests
{
	[Fact]
	public void LoginOpensConnectedWindow()
	{
		using (frmLogin login = new frmLogin())
		{
			login.Show();
			// Mono draws no caption in a label lower than its line
			foreach (string lbl in new[] { "lblDatabase", "lblDbName", "lblUser", "lblPasswd", "lblHost", "lblPort" })
			{
				Label l = Helper.Get<Label>(login, lbl);
				Assert.True(l.Height >= l.PreferredHeight, lbl);
			}
			Helper.Get<TextBox>(login, "txtDbName").Text = Helper.DbName;
			Helper.Get<TextBox>(login, "txtUser").Text = Helper.User;
			Helper.Get<TextBox>(login, "txtPasswd").Text = Helper.Passwd;
			Helper.Get<TextBox>(login, "txtHost").Text = Helper.Host;
			Helper.Get<TextBox>(login, "txtPort").Text = Helper.Port;
			// The handler only opens the window; Helper.Newest pumps messages so that it connects
			// before its status is read.
			Helper.Call(login, "btnOK_Click", null, EventArgs.Empty);
			using (frmSql f = Helper.Newest())
			{
				// Combo index 1, the designer default, maps to PostgreSQL.
				Assert.Equal(sqltool.Database.PostgreSQL, sqltool.dbType);
				Assert.Matches(new Regex(@"^PostgreSQL \d+\.\d+"), Helper.Status(f));
			}
		}
	}

	[Fact]
	public void WrongPasswordFailsAndIsLogged()
	{
		int before = Helper.Log().Rows.Count;
		libnpgsql n = new libnpgsql();
		n.StrDbName = Helper.DbName;
		n.StrDbUser = Helper.User;
		n.StrDbPasswd = Helper.Passwd + "-wrong";
		n.StrDbHost = Helper.Host;
		n.StrDbPort = Helper.Port;
		Assert.False(n.Create_Connection());
		Dataset1.tblerrorDataTable log = Helper.Log();
		Assert.Equal(before + 1, log.Rows.Count);
		// Log rows are appended in order, so the new row sits at index "before".
		Assert.Equal("Create_Connection Npgsql Error", log[before].basyo);
	}

	[Fact]
	public void RunSelectFillsGridAndCountsRows()
	{
		using (frmSql f = Helper.OpenSql())
		{
			// The ';' inside the quoted literal must reach the server as part of the query: the
			// grid gets 3 rows and the cell keeps "a;b".
			string line = Helper.Run(f, "select g, 'a;b' as s from generate_series(1, 3) g;");
			Assert.EndsWith(" 抽出結果 3 件", line);
			DataGridView grid = Helper.Get<DataGridView>(f, "dataGridView1");
			Assert.Equal(3, grid.Rows.Count);
			Assert.Equal("a;b", grid.Rows[0].Cells[1].Value);
			// 入力欄はそのまま残り、20文字を超えるキャプションは切り詰められる
			Assert.Equal("select g, 'a;b' as s from generate_series(1, 3) g;", Helper.Get<TextBox>(f, "textBox1").Text);
			// "select g, 'a;b' as s" is exactly 20 characters, so the caption is those characters
			// plus " ・・・".
			Assert.Equal("select g, 'a;b' as s ・・・", f.Text);
		}
	}

	[Fact]
	public void RunStatementsShowTimeOnly()
	{
		using (frmSql f = Helper.OpenSql())
		{
			// The Ticks suffix gives each run its own table name, so a table left over from an
			// earlier run does not clash.
			string table = "elbelor_t" + DateTime.Now.Ticks;
			foreach (string sql in new[] { "create table " + table + " (a int)", "insert into " + table + " values (1)", "drop table " + table })
			{
				string line = Helper.Run(f, sql);
				Assert.Matches(new Regex(" 処理時間 [0-9.]+ 秒$"), line);
			}
			// Statements that return no rows leave the grid unbound.
			Assert.Null(Helper.Get<DataGridView>(f, "dataGridView1").DataSource);
		}
	}

	[Fact]
	public void BadSqlIsOneFailureLineAndLogged()
	{
		using (frmSql f = Helper.OpenSql())
		{
			int before = Helper.Log().Rows.Count;
			string status = Helper.Status(f);
			// The C# literal sends E'a\nb', so the value and the server's error text hold a
			// newline. The status line must show it as "ab", keeping the failure on one line above
			// the earlier status.
			string line = Helper.Run(f, "select E'a\\nb'::int");
			Assert.Contains(" 失敗 ", line);
			Assert.Contains("\"ab\"", line);
			Assert.Equal(line + "\r\n" + status, Helper.Status(f));
			Assert.Equal(before + 1, Helper.Log().Rows.Count);
			Assert.Equal("frmSql DoEnter", Helper.Log()[before].basyo);
		}
	}

	[Fact]
	public void EmptyTextDoesNothing()
	{
		using (frmSql f = Helper.OpenSql())
		{
			string status = Helper.Status(f), caption = f.Text;
			Helper.Run(f, string.Empty);
			Assert.Equal(status, Helper.Status(f));
			Assert.Equal(caption, f.Text);
		}
	}

	[Fact]
	public void SaveThenReadGivesSameScript()
	{
		using (frmSql f = Helper.OpenSql())
		{
			string file = Path.GetTempFileName();
			TextBox text = Helper.Get<TextBox>(f, "textBox1");
			text.Text = "select 1\r\n-- 日本語";
			// The file methods are called with a path directly, skipping the dialogs. The Japanese
			// comment checks that writing and reading use the same encoding.
			Helper.Call(f, "DoSave", file);
			text.Text = "x";
			Helper.Call(f, "DoRead", file);
			Assert.Equal("select 1\r\n-- 日本語", text.Text);
			// 新規作成で、使用中のファイルへの保存に失敗したら入力欄は消さない
			// (保存する、保存先、上書きする、エラー)
			text.Modified = true;
			Helper.Get<SaveFileDialog>(f, "saveFileDialog1").FileName = file;
			// Holding the file open with FileShare.None makes the save fail. Answer must be set up
			// before tbnNew_Click, because the modal dialogs block that call.
			using (new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.None))
			{
				Helper.Answer(DialogResult.Yes, DialogResult.OK, DialogResult.Yes, DialogResult.OK);
				Helper.Call(f, "tbnNew_Click", null, EventArgs.Empty);
			}
			Assert.Equal("select 1\r\n-- 日本語", text.Text);
			Dataset1.tblerrorDataTable log = Helper.Log();
			Assert.Equal("frmSql DoSave", log[log.Rows.Count - 1].basyo);
			File.Delete(file);
		}
	}

	[Fact]
	public void ExportResultAsCsv()
	{
		using (frmSql f = Helper.OpenSql())
		{
			Helper.Run(f, "select 1 as a, 'x' as b union all select 2, 'y\"z'");
			DataTable dt = Helper.Get<DataSet>(f, "_ds").Tables[0];
			string file = Path.GetTempFileName();
			Assert.True(new libnpgsql().ExportCsvForm(new DataView(dt), file, true, true));
			// With header and quoting on, inner quotes are doubled: y"z becomes "y""z".
			Assert.Equal(new[] { "\"a\",\"b\"", "\"1\",\"x\"", "\"2\",\"y\"\"z\"" }, File.ReadAllLines(file));
			Assert.True(new liboraoledb().ExportCsvForm(dt, file, false, false));
			// A DataTable works as well as a DataView, and with quoting off y"z is written
			// unchanged.
			Assert.Equal(new[] { "1,x", "2,y\"z" }, File.ReadAllLines(file));
			// 型付きデータセットのテーブルも出力される
			Dataset1 ds = new Dataset1();
			ds.tblerror.Rows.Add(DateTime.Now, "basyo1", "say \"hi\"", "System.Exception");
			Assert.True(new liboraoledb().ExportCsvForm(ds.tblerror, file, false, true));
			Assert.EndsWith("\",\"basyo1\",\"say \"\"hi\"\"\",\"System.Exception\"", File.ReadAllText(file).TrimEnd());
			File.Delete(file);
		}
	}

	[Fact]
	public void NewWindowConnectsWithNextNumber()
	{
		using (frmSql f = Helper.OpenSql())
		{
			// Read before the click: the new window's caption number must be one more than iForms
			// was beforehand.
			int next = sqltool.iForms + 1;
			Helper.Call(f, "tbnNewWindow_Click", null, EventArgs.Empty);
			using (frmSql g = Helper.Newest())
			{
				Assert.NotSame(f, g);
				Assert.Equal("新規ウインドウ_" + next, g.Text);
				Assert.StartsWith("PostgreSQL ", Helper.Status(g));
			}
		}
	}
}
