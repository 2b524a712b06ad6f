/*
 * Tests the liboraoledb error-log writers and both error-log viewers. Most of them work on the
 * shared errlog.xml at Helper.LogPath, which is why Helper turns off parallel test runs.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Elbelor.Libs;
using Xunit;

public class LibsTests
{
	[Fact]
	public void WriteErrLogCreatesThenAppends()
	{
		// Deleting first makes the first call create the file and the second append to it, so
		// exactly two rows are expected.
		File.Delete(Helper.LogPath);
		liboraoledb lib = new liboraoledb();
		Assert.True(lib.WriteErrLog("place1", "msg1", typeof(InvalidOperationException)));
		Assert.True(lib.WriteErrLog("place2", "msg2", typeof(Exception)));
		Dataset1.tblerrorDataTable log = Helper.Log();
		Assert.Equal(2, log.Rows.Count);
		Assert.Equal("place1", log[0].basyo);
		Assert.Equal("msg2", log[1].msg);
		// The type is stored by its namespace-qualified name.
		Assert.Equal("System.InvalidOperationException", log[0].extype);
	}

	[Theory]
	[InlineData(typeof(Elbelor.Libs.frmErrLogViewer))]
	[InlineData(typeof(Elbelor.SqlTool.frmErrLogViewer))]
	public void ViewerListsLogRows(Type viewer)
	{
		Dataset1 ds = new Dataset1();
		ds.tblerror.Rows.Add(new DateTime(2026, 12, 1, 21, 5, 0), "basyo1", "msg1", "System.Exception");
		ds.tblerror.Rows.Add(new DateTime(2026, 12, 2, 9, 5, 0), "basyo2", "msg2", "System.IO.IOException");
		// This overwrites the log, so the viewer reads exactly these two rows. The list shows
		// date, place, type, message: not the table's column order. The date is yy/MM/dd HH:mm:ss,
		// so 9:05 shows as "09:05".
		ds.WriteXml(Helper.LogPath);
		using (Form f = (Form)Activator.CreateInstance(viewer))
		{
			f.Show();
			ListView list = Helper.Get<ListView>(f, "listView1");
			Assert.Equal(2, list.Items.Count);
			ListViewItem item = list.Items[0];
			Assert.Equal(new[] { "26/12/01 21:05:00", "basyo1", "System.Exception", "msg1" },
				new[] { item.Text, item.SubItems[1].Text, item.SubItems[2].Text, item.SubItems[3].Text });
			Assert.Equal("26/12/02 09:05:00", list.Items[1].Text);
		}
	}

	[Fact]
	public void WriteErLogAppendsOneLine()
	{
		string file = Path.GetTempFileName();
		liboraoledb lib = new liboraoledb();
		lib.ErrPath = file;
		// The CRLF inside the message is removed ("line1\r\nline2" ends the line as "line1line2"),
		// so each call adds exactly one line: two calls, two lines.
		lib.WriteErLog("comp", "ctrl", typeof(ArgumentException), "line1\r\nline2");
		lib.WriteErLog("comp2", "ctrl2", typeof(Exception), "m");
		string[] lines = File.ReadAllLines(file);
		Assert.Equal(2, lines.Length);
		Assert.StartsWith("comp,ctrl,System.ArgumentException,", lines[0]);
		Assert.EndsWith(",line1line2", lines[0]);
		File.Delete(file);
	}
}
