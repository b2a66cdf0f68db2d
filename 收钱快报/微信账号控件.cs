/*
 * Shows one account as a row and lets the user open or show it, quit or delete it, and toggle
 * auto-open and payment monitoring. 刷新 copies the account's flags into the checkboxes and picks
 * the button labels from whether its process is open. Both checkbox handlers save only when their
 * box has focus, so 刷新 setting Checked causes no writes.
 */
using 收钱快报;
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

namespace 收钱快报
{
	public partial class 微信账号控件 : UserControl
	{
		微信账号 账号;

		public 微信账号控件(微信账号 账号)
		{
			this.账号 = 账号;
			InitializeComponent();
			this.BackColor = Color.WhiteSmoke;
		}

		public void 刷新()
		{
			checkBox2.Checked = 账号.自动打开;
			checkBox收款播报.Checked = 账号.监控收款;
			if (账号.进程已打开)
			{
				button1.Text = "显示";
				按钮2.Text = "退出";
			}
			else
			{
				button1.Text = "打开";
				按钮2.Text = "删除";
			}
			微信账号信息控件1.set(账号);
			button1.AccessibleName = "打开微信" + 账号.昵称;
		}

		private void 微信账号_Load(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Static, so it is shared by all rows and only one row is highlighted at a time.
		/// </summary>
		static Control 鼠标项;
		private void 微信账号_MouseEnter(object sender, EventArgs e)
		{
			Control cc = sender as Control;
			if (鼠标项 != cc)
			{
				if (鼠标项 != null) 鼠标项.BackColor = Color.WhiteSmoke;
				鼠标项 = cc;
				cc.BackColor = Color.White;
			}
		}


		/// <summary>
		/// 打开微信
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			账号.自动打开 = true;
			账号.显示and运行();
			if (账号.进程已打开) (TopLevelControl as Form).Close();
		}

		/// <summary>
		/// 自动登录
		/// </summary>
		private void checkBox2_CheckedChanged(object sender, EventArgs e)
		{
			if (!(sender as CheckBox).Focused) return;
			bool 选中 = (sender as CheckBox).Checked;
			数据库.默认.Set(账号, "自动打开", 选中);
		}

		/// <summary>
		/// 收款播报
		/// </summary>
		private void 收款播报_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox cb = sender as CheckBox;
			if (!cb.Focused) return;

			if (cb.Checked)
			{
				// The confirmation and membership check run only for a non-default account while
				// at least one account is connected.
				if (账号 != 微信.默认微信 && 微信.微信账号信息s.Count(a => a.已连接微信) >= 1)
				{
					var s = "此账号开启收款监控,可能会每天多扣一天会员是否开启?";
					主窗口类.提醒(s);
					if (MessageBox.Show(s, "扣费说明", MessageBoxButtons.YesNo) != DialogResult.Yes)
					{
						cb.Checked = false;
						return;
					}
					if (软件运行.到期充值到期("会员天数不足,请充值"))
					{
						cb.Checked = false;
						return;
					}
				}
				账号.开始运行();
			}
			if (账号.监控收款 == cb.Checked) return;
			账号.监控收款 = cb.Checked;
			数据库.默认.Update(账号);
		}

		private void 按钮2_Click(object sender, EventArgs e)
		{
			// The label is set by 刷新: 删除 when the process is not open, 退出 otherwise.
			if (按钮2.Text == "删除")
			{
				微信.删除账号(账号);
				base.Dispose();
			}
			else
			{
				try
				{
					账号.退出();
					checkBox收款播报.Checked = false;
				}
				catch (Exception)
				{

				}
			}
		}
	}
}
