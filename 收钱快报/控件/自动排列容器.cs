using System;
using System.Drawing;
using System.Windows.Forms;

namespace 收钱快报.控件
{
    /// <summary>
    /// 自动排列子控件的容器（横排或竖排），停靠时按内容自动调整高度或宽度
    /// </summary>
    public class 自动排列容器 : global::自动布局面板
    {
        /// <summary>
        /// 大小由自己的排列引擎算好设上，自动大小时父控件按现在的大小停靠和排列
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize) => Size;
    }
}
