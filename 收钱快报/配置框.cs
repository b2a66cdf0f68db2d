/*
 * A check box bound to the 配置 property named by its Name. Every live box is kept in List so 配置.重置
 * can rebind them all.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO.Ports;
using 收钱快报.窗口;
using 数据库;

namespace 收钱快报
{
	public class 配置框:选择框
    {
        public 配置框()
        {
            List.Add(this);
        }
        protected override void Dispose(bool disposing)
        {
            // Removal on dispose keeps 重置 from rebinding closed boxes.
            List.Remove(this);
            base.Dispose(disposing);
        }
        /// <summary>
        /// Setting Name rebinds at once, so it must name a 配置 property.
        /// </summary>
        public new String Name { get { return base.Name; } set { base.Name = value; 重载(); } }
        public void 重载()
        {
            this.绑定CheckBox( 配置.def, Name);
        }
        public static List<配置框> List = new List<配置框>(10);
    }
}
