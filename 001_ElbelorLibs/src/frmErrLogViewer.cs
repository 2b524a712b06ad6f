/*
 * Shows the entries of errlog.xml, stored beside the executable, in a four-column list and lets
 * the user export them to CSV or erase them. Load reads the file into the shared dataset ds. The
 * toolbar handler then exports from, or clears, that same dataset, so the list and the file stay
 * in step only through these two methods. Errors while loading are shown in a message box and
 * recorded with liboraoledb.WriteErrLog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;		// これが必要らしい

namespace Elbelor.Libs
{
	/// <summary>
	/// エラーログを表示し、CSV保存と消去を行うフォームです。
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
		Dataset1 ds = new Dataset1();

		private string _strFile = string.Empty;

		public frmErrLogViewer()
		{
			InitializeComponent();

		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナ で生成されたコード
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
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "frmErrLogViewer エラーログビューア";
			this.Load += new System.EventHandler(this.frmErrLogViewer_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// If the log file is missing, ReadXml throws and the catch logs that failure through
		/// WriteErrLog, which creates the file, so the next opening finds it.
		/// </summary>
		private void frmErrLogViewer_Load(object sender, System.EventArgs e)
		{
			try
			{
				// ファイルを取得して・・・
				_strFile = System.Windows.Forms.Application.StartupPath+@"\errlog.xml";
				ds.ReadXml(_strFile);

				// ファイルを順次リストへ表示する。
				// 日時、場所、例外、メッセージ

				for (int i = 0 ; i < ds.tblerror.Rows.Count ;i++)
				{
					ListViewItem item = new ListViewItem();
					item.Text = ds.tblerror[i].hiduke.ToString("yy/MM/dd HH:mm:ss");
					item.SubItems.Add(ds.tblerror[i].basyo);
					item.SubItems.Add(ds.tblerror[i].extype);
					item.SubItems.Add(ds.tblerror[i].msg);

					// Odd indexes get a lavender background, so the second, fourth and later
					// alternate rows are shaded.
					if (i%2 != 0)
					{
						item.BackColor = Color.Lavender;
					}
					listView1.Items.Add(item);
				}

			}
			catch (System.Exception ex)
			{
				liboraoledb libOra = new liboraoledb();

				MessageBox.Show(ex.Message
					,liboraoledb.STR_ERMSG_TITLE
					,MessageBoxButtons.OK
					,MessageBoxIcon.Error);
				libOra.WriteErrLog(this.Name,ex.Message,ex.GetType());
			}
		}

		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			liboraoledb libOra = new liboraoledb();

			if (e.Button == tlbSave)
			{
				if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
				{
					// ビューに移してから出力する
					DataView dv = new DataView(ds.tblerror);
					// Exports every loaded row as quoted fields with no header line; the
					// confirmation appears only when the export reports success.
					if (libOra.ExportCsvForm(dv,saveFileDialog1.FileName,false,true))
					{
						MessageBox.Show(saveFileDialog1.FileName+" に保存しました。",
							"確認",
							MessageBoxButtons.OK,
							MessageBoxIcon.Information);
					}
				}
			}
			else if (e.Button == tlbDelete)
			{
				// After confirmation the table is cleared and written back to _strFile before the
				// list is emptied, so the file on disk ends up with no entries.
				if (MessageBox.Show("エラーログを消去してもよろしいですか？",
					"確認",
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question) == DialogResult.Yes)
				{
					// 管理データの全行を消去します。
					ds.tblerror.Clear();
					// 消去後に保存
					ds.WriteXml(_strFile);
					// 表示を更新
					listView1.Items.Clear();

					MessageBox.Show("エラーメッセージを消去しました。",
						"確認",
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
				}

			}
		}
	}
}
