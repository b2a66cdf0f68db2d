/*
 * A user control that shows a square picture on the left with a title above a description beside
 * it. Either set overload fills all three parts, one from an image and two strings and the other
 * from a 微信账号. The size handler keeps the layout matched to the control's height. WndProc turns
 * mouse activation into a Click, so a click anywhere on the control reaches Click handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace 收钱快报.微信窗口
{
	public partial class 图片加信息控件 : UserControl
	{
		protected internal Label 详情;
		public Label 标题;
		public PictureBox pictureBox图片;
		private FlowLayoutPanel panel1;

		private const int WM_SETCURSOR = 0x20;
		private const int WM_MOUSEACTIVATE = 0x21;
		private const int WM_NCHITTEST = 0x84;
		private const int WM_MOUSEMOVE = 0x200;
		private const int WM_MOUSELEAVE = 0x2A3;

		public 图片加信息控件()
		{
			InitializeComponent();
			// Zoom keeps the image's aspect ratio inside the square box.
			pictureBox图片.SizeMode = PictureBoxSizeMode.Zoom;
		}

		public 图片加信息控件(Image 图片, String 文本, String 描述)
		{
			InitializeComponent();
			pictureBox图片.SizeMode = PictureBoxSizeMode.Zoom;
			set(图片, 文本, 描述);
		}

		public void set(Image 图片, String 文本, String 描述)
		{
			// An image already in the box is kept when none is passed, and a name image is drawn
			// from the title only when the box is empty and the title is non-empty.
			if (图片 != null)
				pictureBox图片.Image = 图片;
			else if (文本.is非空() && pictureBox图片.Image == null)
				pictureBox图片.Image = (Image)功能函数.GetNameImage(文本, 132, 132);
			标题.Text = 文本;
			详情.Text = 描述;
		}

		protected override void OnParentFontChanged(EventArgs e)
		{
			// Sizes are truncated to whole points, e.g. a 9pt parent gives a 9pt title (9.9) and a
			// 7pt description (7.65).
			标题.Font = new Font(this.Parent.Font.FontFamily, (int)(this.Parent.Font.Size * 1.1));
			详情.Font = new Font(this.Parent.Font.FontFamily, (int)(this.Parent.Font.Size * 0.85));
			base.OnParentFontChanged(e);
		}

		protected override void WndProc(ref Message m)
		{

			// WM_MOUSEACTIVATE is not in this list, so it is the only message that raises the
			// synthetic click, and every message still reaches base.WndProc.
			if (m.Msg != WM_NCHITTEST
				&& m.Msg != WM_SETCURSOR
				&& m.Msg != 49777
				&& m.Msg != WM_MOUSEMOVE
				&& m.Msg != WM_MOUSELEAVE)
			{
				if (m.Msg == WM_MOUSEACTIVATE)
				{
					this.OnClick(new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
				}
			}
			base.WndProc(ref m);
		}

		public void set(微信账号 账号)
		{
			// A missing avatar path falls back to a fixed web image, and the picture is set
			// through ImageLocation rather than Image.
			if (账号.头像路径 == null)
				pictureBox图片.ImageLocation = "http://res.wx.qq.com/a/wx_fed/webwx/res/static/img/2KriyDK.png";
			else
				pictureBox图片.ImageLocation = 账号.头像路径;
			标题.Text = 账号.昵称;
			详情.Text = 账号.微信号;
		}

		private void 图片加信息控件_SizeChanged(object sender, EventArgs e)
		{
			// For a 33-pixel-high control the picture becomes 33x33, the panel starts at x=33, and
			// a 24-pixel panel sits at top (33-24)/2=4.
			pictureBox图片.Width = this.Height;
			pictureBox图片.Height = this.Height;
			panel1.Left = this.Height;
			panel1.Top = (this.Height - panel1.Height) / 2;

		}

		private void panel1_SizeChanged(object sender, EventArgs e)
		{

		}
	}
}
