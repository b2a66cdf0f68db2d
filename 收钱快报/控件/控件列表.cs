using System.Windows.Forms;

namespace 控件
{
    public class  控件列表:自动布局面板
    {
        void 布局()
        {
            var 左 = Padding.Left;

            var 上 = Padding.Top;

            foreach (控件 a in Controls)
            {
                // Every child goes to the same padded top-left point, so children overlap; width
                // and height are left as they are.
                a.SetBounds(左, 上,0,0, BoundsSpecified.Location);
            }
        }
    }

    internal class 字段
    {
        string 名称;
        object 值;
    }
}
