/*
 * A fixed dialog with no control box that shows a progress bar and a "present / max 件" counter.
 * The three properties only store numbers; nothing reaches the controls until a method runs. Set
 * MinValue and MaxValue, then call InitialValueSet. After that, for each step set PresentValue and
 * call PresentLocationSet and ShowCounter.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Elbelor.Libs
{
	/// <summary>
	/// 処理の進み具合を表示するフォームです。
	/// </summary>
	public class frmProgressBar : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label lblCounter;
		private System.ComponentModel.Container components = null;

		private int _intMinValue = 0;
		private int _intMaxValue = 0;
		private int _intPresentValue = 0;

		public frmProgressBar()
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
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.lblCounter = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(12, 12);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(320, 20);
			this.progressBar1.TabIndex = 0;
			// 
			// lblCounter
			// 
			this.lblCounter.Location = new System.Drawing.Point(12, 40);
			this.lblCounter.Name = "lblCounter";
			this.lblCounter.Size = new System.Drawing.Size(320, 16);
			this.lblCounter.TabIndex = 1;
			this.lblCounter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// frmProgressBar
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(344, 66);
			this.ControlBox = false;
			this.Controls.Add(this.lblCounter);
			this.Controls.Add(this.progressBar1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmProgressBar";
			this.ShowInTaskbar = false;
			this.Text = "処理中です・・・";
			this.ResumeLayout(false);

		}
		#endregion

		#region プロパティの定義

		public int MinValue
		{
			set
			{
				_intMinValue = value;
			}
			get
			{
				return _intMinValue;
			}
		}
		public int MaxValue
		{
			set
			{
				_intMaxValue = value;
			}
			get
			{
				return _intMaxValue;
			}
		}
		public int PresentValue
		{
			set
			{
				_intPresentValue = value;
			}
			get
			{
				return _intPresentValue;
			}
		}
		#endregion

		#region メソッド

		public void InitialValueSet()
		{
			// 最小値と最大値をプログレスバーに設定する
			progressBar1.Minimum = _intMinValue;
			progressBar1.Maximum = _intMaxValue;
			progressBar1.Value = _intMinValue;
			// Resetting the stored present value here means the first ShowCounter call after
			// initialising shows the minimum, not a value left from an earlier run.
			_intPresentValue = _intMinValue;
		}

		/// <summary>
		/// PresentValue is not clamped, so it must lie within MinValue..MaxValue; otherwise
		/// ProgressBar.Value throws ArgumentOutOfRangeException.
		/// </summary>
		public void PresentLocationSet()
		{
			// 現在値をプログレスバーに設定する
			progressBar1.Value = _intPresentValue;
		}

		public void ShowCounter()
		{
			// 件数を表示する
			lblCounter.Text = _intPresentValue.ToString() + " / " + _intMaxValue.ToString() + " 件";
			// Refresh repaints the label at once, so the count updates during a loop on the UI
			// thread. For example, present 3 and max 10 show "3 / 10 件".
			lblCounter.Refresh();
		}
		#endregion
	}
}
