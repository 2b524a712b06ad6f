/*
 * Shows the error log kept in errlog.xml beside the executable as a list, and lets the user export
 * it to CSV or erase it. On load the XML is read into the typed dataset field, and its tblerror
 * rows fill the list view. The save and delete toolbar buttons later reuse that same dataset and
 * the file path captured at load. A load failure is shown in a message box and then logged through
 * libnpgsql.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace Elbelor.SqlTool
{
	/// <summary>
	/// frmErrLogViewer の概要の説明です。
	/// </summary>
	public class frmErrLogViewer : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ToolBarButton tlbSave;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ColumnHeader columnHiduke;
		private System.Windows.Forms.ColumnHeader columnBasyo;
		private System.Windows.Forms.ColumnHeader columnMessage;
		private System.Windows.Forms.ColumnHeader columnException;
		private System.Windows.Forms.ToolBarButton tlbDelete;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Holds the rows read at load; export and delete work on this in-memory copy, not on a
		/// fresh read of the file.
		/// </summary>
		private Libs.Dataset1 ds = new Libs.Dataset1();


		/// <summary>
		/// Filled at the start of the load handler, so it is set even if reading the XML then
		/// fails.
		/// </summary>
		private string _strFile = string.Empty;
		public frmErrLogViewer()
		{
			//
			// Windows フォーム デザイナ サポートに必要
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップする。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmErrLogViewer));
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHiduke = new System.Windows.Forms.ColumnHeader();
			this.columnBasyo = new System.Windows.Forms.ColumnHeader();
			this.columnException = new System.Windows.Forms.ColumnHeader();
			this.columnMessage = new System.Windows.Forms.ColumnHeader();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.tlbSave = new System.Windows.Forms.ToolBarButton();
			this.tlbDelete = new System.Windows.Forms.ToolBarButton();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.columnHiduke,
																						this.columnBasyo,
																						this.columnException,
																						this.columnMessage});
			this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView1.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.Location = new System.Drawing.Point(0, 28);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(612, 425);
			this.listView1.TabIndex = 0;
			this.listView1.View = System.Windows.Forms.View.Details;
			// 
			// columnHiduke
			// 
			this.columnHiduke.Text = "日時";
			this.columnHiduke.Width = 130;
			// 
			// columnBasyo
			// 
			this.columnBasyo.Text = "場所";
			this.columnBasyo.Width = 100;
			// 
			// columnException
			// 
			this.columnException.Text = "例外";
			this.columnException.Width = 120;
			// 
			// columnMessage
			// 
			this.columnMessage.Text = "メッセージ";
			this.columnMessage.Width = 250;
			// 
			// toolBar1
			// 
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.tlbSave,
																						this.tlbDelete});
			this.toolBar1.ButtonSize = new System.Drawing.Size(24, 22);
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.ImageList = this.imageList1;
			this.toolBar1.Location = new System.Drawing.Point(0, 0);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(612, 28);
			this.toolBar1.TabIndex = 1;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// tlbSave
			// 
			this.tlbSave.ImageIndex = 0;
			this.tlbSave.ToolTipText = "ログをファイルへ保存します";
			// 
			// tlbDelete
			// 
			this.tlbDelete.ImageIndex = 1;
			this.tlbDelete.ToolTipText = "ログを消去します";
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.Filter = "CSV(*.csv)|*.csv|すべてのファイル(*.*)|*.*";
			this.saveFileDialog1.Title = "名前を付けて保存";
			// 
			// frmErrLogViewer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(612, 453);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.toolBar1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "frmErrLogViewer";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "frmErrLogViewer エラーログビューア";
			this.Load += new System.EventHandler(this.frmErrLogViewer_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void frmErrLogViewer_Load(object sender, System.EventArgs e)
		{
			try
			{
				_strFile = Application.StartupPath + @"\errlog.xml";
				//=============================================
				// XMLファイル読み込み
				//=============================================
				ds.ReadXml(_strFile);
				//=============================================

				// ファイルから取得したデータを表示
				for(int i = 0; i < ds.tblerror.Rows.Count; i++)
				{
					ListViewItem item = new ListViewItem();
					// Formats as two-digit year, month, day and 24-hour time to the second.
					item.Text = ds.tblerror[i].hiduke.ToString("yy/MM/dd HH:mm:ss");
					item.SubItems.Add(ds.tblerror[i].basyo);
					item.SubItems.Add(ds.tblerror[i].extype);
					item.SubItems.Add(ds.tblerror[i].msg);
					// Odd-indexed rows (the 2nd, 4th and so on) get a lavender background for
					// striping.
					if(i % 2 != 0)
					{
						item.BackColor = Color.Lavender;
					}
					this.listView1.Items.Add(item);
				}
			}
			catch(Exception ex)
			{
				// Reading fails, for instance, when the file is missing; the list then stays
				// empty.
				Libs.libnpgsql libNpg = new Elbelor.Libs.libnpgsql();
				MessageBox.Show(ex.Message,
					"SQLツール エラー",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				// ログ出力
				libNpg.WriteErrLog(this.Name, ex.Message, ex.GetType());
			}
		}

		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			Libs.libnpgsql libNpg = new Libs.libnpgsql();
			if(e.Button == tlbSave)
			{
				if(saveFileDialog1.ShowDialog(this) == DialogResult.OK)
				{
					// A default view covers every row of the table, so the export includes all
					// loaded entries.
					DataView dv = new DataView(ds.tblerror);
					// エクスポート処理
					if(libNpg.ExportCsvForm(dv, saveFileDialog1.FileName, false, true))
					{
						MessageBox.Show(saveFileDialog1.FileName + " に保存しました。",
							"確認",
							MessageBoxButtons.OK,
							MessageBoxIcon.Asterisk);
					}
				}
			}
			else if(e.Button == tlbDelete)
			{
				if(MessageBox.Show("エラーログを消去してもよろしいですか？",
					"確認",
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question) == DialogResult.Yes)
				{
					// Clears memory first, then overwrites the file with the now empty table, so
					// the erase persists and a later export has nothing to write.
					ds.tblerror.Clear();
					ds.WriteXml(_strFile);
					this.listView1.Items.Clear();
					MessageBox.Show("エラーメッセージを消去しました。",
						"確認",
						MessageBoxButtons.OK,
						MessageBoxIcon.Asterisk);
				}
			}
		}
	}
}
