/*
 * Refreshes the main grid's date only for selection changes while focused.
 */
using System;
using System.Windows.Forms;

namespace 收钱快报
{
	public class 列表 : 收钱快报.控件.组合列表框
	{
		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			if (this.Focused)
				数据表格主.def.刷新日期();
			base.OnSelectedIndexChanged(e);
		}
	}
}
