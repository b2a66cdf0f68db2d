using System.ComponentModel;
using System.Windows.Forms;

namespace 控件
{
    /// <summary>
    /// 所有控件的基类
    /// </summary>
    [ToolboxItem(false)]
    public class 控件: Control
    {
    }
}
