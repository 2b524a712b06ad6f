using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Elbelor.Libs;
using Elbelor.SqlTool;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Shared by the tests: PostgreSQL settings from the environment, private members, the error log.
static class Helper
{
	public static string Env(string name, string dflt)
	{
		return Environment.GetEnvironmentVariable(name) ?? dflt;
	}
	public static string Host { get { return Env("PGHOST", "localhost"); } }
	public static string Port { get { return Env("PGPORT", "5432"); } }
	public static string User { get { return Env("PGUSER", "postgres"); } }
	public static string Passwd { get { return Env("PGPASSWORD", "postgres"); } }
	public static string DbName { get { return Env("PGDATABASE", "postgres"); } }

	public static T Get<T>(object o, string name)
	{
		return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
	}
	public static void Call(object o, string name, params object[] args)
	{
		o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
	}

	// The path liboraoledb.WriteErrLog and both viewers use.
	public static string LogPath { get { return Application.StartupPath + @"\errlog.xml"; } }
	public static Dataset1.tblerrorDataTable Log()
	{
		Dataset1 ds = new Dataset1();
		if (File.Exists(LogPath)) ds.ReadXml(LogPath);
		return ds.tblerror;
	}

	// As frmLogin does: the settings into sqltool, then a new frmSql that connects when shown.
	public static frmSql OpenSql()
	{
		sqltool.dbType = sqltool.Database.PostgreSQL;
		sqltool.strDbName = DbName;
		sqltool.strDbUser = User;
		sqltool.strDbPasswd = Passwd;
		sqltool.strHost = Host;
		sqltool.strPort = Port;
		frmSql f = new frmSql();
		f.Show();
		Application.DoEvents();
		return f;
	}
	public static frmSql Newest()
	{
		Application.DoEvents();
		return Application.OpenForms.OfType<frmSql>().Last();
	}
	public static string Status(frmSql f)
	{
		return Get<TextBox>(f, "txtStatus").Text;
	}
	// Answers the next modal windows (message boxes, file dialogs) in turn, as the user would:
	// OK presses a dialog's accept button, other answers close it with that result.
	public static void Answer(params DialogResult[] answers)
	{
		Queue<DialogResult> queue = new Queue<DialogResult>(answers);
		HashSet<Form> done = new HashSet<Form>();
		Timer timer = new Timer();
		timer.Interval = 200;
		timer.Tick += delegate
		{
			Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && !done.Contains(x));
			if (modal == null) return;
			done.Add(modal);
			DialogResult answer = queue.Dequeue();
			if (queue.Count == 0) timer.Dispose();
			// outside the tick, so that a window it opens is answered too
			modal.BeginInvoke((MethodInvoker)delegate
			{
				if (answer == DialogResult.OK && modal.AcceptButton != null) modal.AcceptButton.PerformClick();
				else modal.DialogResult = answer;
			});
		};
		timer.Start();
	}
	// Types the SQL and presses the run button.
	public static string Run(frmSql f, string sql)
	{
		Get<TextBox>(f, "textBox1").Text = sql;
		Call(f, "tbnEnter_Click", null, EventArgs.Empty);
		return Status(f).Split(new[] { "\r\n" }, StringSplitOptions.None)[0];
	}
}
