/*
 * Payment summary tiles for a WinForms window. 汇总控件 is a rounded, coloured tile with a title row
 * (title, count, 笔) and an optional amount row; set fills the labels, and the tile's width and
 * height follow the two autosized rows. 汇总按钮 shows the same summary as one line of text. 汇总控件容器
 * lines up a total tile and three channel tiles with "=" and "+" separators, and clicking a tile
 * selects a matching view in the main window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using static 收钱快报.主窗口类;

using System.Drawing.Drawing2D;

namespace 收钱快报
{
	public class 汇总控件:UserControl,I汇总控件
	{
		public const TextFormatFlags textFormatFlags=
			TextFormatFlags.NoPrefix |
			TextFormatFlags.PreserveGraphicsClipping |
			TextFormatFlags.NoPadding;

		public 汇总控件()
		{
			InitializeComponent();
			TabStop=true;
			AccessibleRole=AccessibleRole.ListItem;
			// Clicking the tile gives it focus, so the focus colour is painted behind it.
			WinControl.绑定点击事件(this,被点击);
			金额容器.VisibleChanged+=金额容器_VisibleChanged;
			金额容器.Resize+=容器_Resize;
			标题容器.Resize+=容器_Resize;

			SetStyle
			(
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.OptimizedDoubleBuffer |
				ControlStyles.UserPaint |
				ControlStyles.ResizeRedraw |
				ControlStyles.SupportsTransparentBackColor
			, true);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			// Enter or Space raises Click, so the keyboard does the same as a mouse click.
			if(e.KeyCode==Keys.Return ||e.KeyCode==Keys.Space)
			{
				OnClick(EventArgs.Empty);
			}
			base.OnKeyUp(e);
		}

		void 被点击(object sender, EventArgs e)
		{
			Focus();
		}

		void 容器_Resize(object sender, EventArgs e)
		{
			Control c=(Control)sender;
			// The corner radius grows with the container's font: a 9pt font gives (int)(9+10)=19.
			c.Region=new Region(基础窗口类.GetRoundedRectPath(c.ClientRectangle, (int)(c.Font.Size+10)));
		}

		void 金额容器_VisibleChanged(object sender, EventArgs e)
		{
			调整高度();
			调整布局();
		}

		protected override void OnGotFocus(EventArgs e)
		{
			// Refresh repaints at once, so the focus colour switches the moment focus changes.
			Refresh();
			base.OnGotFocus(e);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			Refresh();
			base.OnLostFocus(e);
		}

		protected override void OnParentBackColorChanged(EventArgs e)
		{
			Refresh();
			base.OnParentBackColorChanged(e);
		}

		private void SetWindowR()
		{
			var path=基础窗口类.GetRoundedRectPath(ClientRectangle, 5+(int)Font.Size);
			Region=new Region(path);
		}

		/// <summary>
		/// The whole client area is filled first, red when focused or the parent's colour
		/// otherwise, so the corners outside the rounded shape show a focus ring or blend into the
		/// parent. Radius example: Height 68 and Font 9 give (68+9)/4=19.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			var g=e.Graphics;
			if(Focused)
				g.FillRectangle(new SolidBrush(Color.Red), ClientRectangle);
			else
				g.FillRectangle(new SolidBrush(Parent.BackColor), ClientRectangle);

			g.SmoothingMode=SmoothingMode.HighQuality;
			var rect=new Rectangle(0, 0, Width-1, Height-1);
			var path=基础窗口类.GetRoundedRectPath(rect, (Height+(int)Font.Size)/4);
			g.FillPath(new SolidBrush(base.BackColor), path);
		}

		/// <summary>
		/// Nothing is drawn here; the child labels render all text.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
		}

		public virtual void set(string 标题, int 笔数, double 金额)
		{
			// A hidden tile that receives data while the query toolbar has focus asks the main
			// window to show the summary toolbar.
			if(!Visible)
			{
				if(收钱快报.主窗口类.Def.查询工具条.ContainsFocus)
					收钱快报.主窗口类.Def.显示汇总工具条();
			}

			// 非零 is kept for 调整隐藏, which decides visibility from the last set call.
			非零=笔数!=0;
			标题标签.Text=标题;
			笔数标签.Text=笔数.ToString();
			金额标签.Text=金额.ToString("0.##");
			调整布局();

			// The accessible text uses the default number format, e.g. "今日收款", 3, 12.5 gives
			// "今日收款3笔12.5元".
			Text=标题+笔数.ToString()+"笔"+金额.ToString()+"元";
		}

		public bool 隐藏金额容器()
		{
			// Toggling also raises VisibleChanged, whose handler resizes the tile again; the new
			// state is returned.
			金额容器.Visible=!金额容器.Visible;
			调整布局();
			return 金额容器.Visible;
		}

		/// <summary>
		/// The tile is 6px wider than its wider row, and the narrower row is centred. Example:
		/// title 83, amount 146 gives Width 152 and title Left (152-83)/2=34.
		/// </summary>
		private void 调整布局()
		{
			if(!金额容器.Visible)
			{
				标题容器.Left=3;
				Width=标题容器.Width+6;
				调整高度();
				return;
			}
			if(金额容器.Width>=标题容器.Width)
			{
				金额容器.Left=3;
				Width=金额容器.Width+6;
				居中(标题容器);
				return;
			}
			标题容器.Left=3;
			Width=标题容器.Width+6;
			居中(金额容器);
		}

		void 居中(Control 控件)
		{
			控件.Left=(Width-控件.Width)/2;
		}

		protected override void OnFontChanged(EventArgs e)
		{
			SuspendLayout();
			// Child fonts scale from the tile's font: at 10pt the title row is 6pt and the amount
			// is 15pt bold.
			标题容器.Font=new Font(Font.FontFamily, Font.Size*0.6f);
			元标签.Font=new Font(Font.FontFamily, Font.Size*0.55f);
			共计标签.Font=new Font(Font.FontFamily, Font.Size*0.5f);
			笔数标签.Font=new Font(Font.FontFamily, Font.Size, FontStyle.Bold);
			金额标签.Font=new Font(Font.FontFamily, Font.Size*1.5f, FontStyle.Bold);
			标题容器.Padding=new Padding((int)(Font.Size*0.2f));
			// Layout is resumed before reading 标题容器.Bottom, so the autosized title row already has
			// its new height.
			ResumeLayout(true);
			金额容器.Top=标题容器.Bottom;
			调整高度();
			// Width adjustment is deferred to an idle callback, after the new fonts have been
			// measured.
			收钱快报窗口类.添加唯一空闲执行(调整布局);
		}

		private void 调整高度()
		{
			if(金额容器.Visible)
			{
				Height=标题容器.Height+金额容器.Height;
				return;
			}
			Height=标题容器.Height;
		}

		// 隐藏=非零, 真=始终显示, 假/null=非零时显示
		internal void 调整隐藏(bool? 隐藏 = null)
		{
			// Call this after set, since 非零 comes from the last count received.
			if(!隐藏.HasValue)
				Visible=非零;
			else if(隐藏==true)
				Visible=true;
			else
				Visible=非零;
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing&&(components!=null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region 组件设计器生成的代码

		/// <summary>
		/// 设计器支持所需的方法 - 不要
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.标题容器 = new System.Windows.Forms.FlowLayoutPanel();
			this.标题标签 = new 收钱快报.无边标签();
			this.笔数标签 = new 收钱快报.数值向上跑马灯();
			this.笔 = new 收钱快报.无边标签();
			this.金额容器 = new System.Windows.Forms.FlowLayoutPanel();
			this.共计标签 = new 收钱快报.无边标签();
			this.金额标签 = new 收钱快报.数值向上跑马灯();
			this.元标签 = new 收钱快报.无边标签();
			this.标题容器.SuspendLayout();
			this.金额容器.SuspendLayout();
			this.SuspendLayout();
			//
			// 标题容器
			//
			this.标题容器.AutoSize = true;
			this.标题容器.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.标题容器.Controls.Add(this.标题标签);
			this.标题容器.Controls.Add(this.笔数标签);
			this.标题容器.Controls.Add(this.笔);
			this.标题容器.Location = new System.Drawing.Point(0, 1);
			this.标题容器.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
			this.标题容器.Name = "标题容器";
			this.标题容器.Size = new System.Drawing.Size(83, 20);
			this.标题容器.TabIndex = 7;
			//
			// 标题标签
			//
			this.标题标签.Dock = System.Windows.Forms.DockStyle.Left;
			this.标题标签.Location = new System.Drawing.Point(3, 0);
			this.标题标签.Name = "标题标签";
			this.标题标签.Size = new System.Drawing.Size(48, 20);
			this.标题标签.TabIndex = 0;
			this.标题标签.Text = "今日收款";
			this.标题标签.UseCompatibleTextRendering = true;
			//
			// 笔数标签
			//
			this.笔数标签.AutoSize = true;
			this.笔数标签.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.笔数标签.Font = new System.Drawing.Font("新宋体", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.笔数标签.Location = new System.Drawing.Point(54, 0);
			this.笔数标签.Margin = new System.Windows.Forms.Padding(0);
			this.笔数标签.Name = "笔数标签";
			this.笔数标签.Size = new System.Drawing.Size(11, 20);
			this.笔数标签.TabIndex = 2;
			this.笔数标签.Text = "0";
			//
			// 笔
			//
			this.笔.Dock = System.Windows.Forms.DockStyle.Right;
			this.笔.Location = new System.Drawing.Point(68, 0);
			this.笔.Name = "笔";
			this.笔.Size = new System.Drawing.Size(12, 20);
			this.笔.TabIndex = 3;
			this.笔.Text = "笔";
			//
			// 金额容器
			//
			this.金额容器.AutoSize = true;
			this.金额容器.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.金额容器.Controls.Add(this.共计标签);
			this.金额容器.Controls.Add(this.金额标签);
			this.金额容器.Controls.Add(this.元标签);
			this.金额容器.Location = new System.Drawing.Point(0, 27);
			this.金额容器.Margin = new System.Windows.Forms.Padding(0);
			this.金额容器.Name = "金额容器";
			this.金额容器.Padding = new System.Windows.Forms.Padding(1, 0, 3, 4);
			this.金额容器.Size = new System.Drawing.Size(146, 52);
			this.金额容器.TabIndex = 12;
			//
			// 共计标签
			//
			this.共计标签.Dock = System.Windows.Forms.DockStyle.Left;
			this.共计标签.Location = new System.Drawing.Point(1, 0);
			this.共计标签.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
			this.共计标签.Name = "共计标签";
			this.共计标签.Size = new System.Drawing.Size(24, 40);
			this.共计标签.TabIndex = 9;
			this.共计标签.Text = "共计";
			this.共计标签.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			//
			// 金额标签
			//
			this.金额标签.AutoSize = true;
			this.金额标签.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.金额标签.Font = new System.Drawing.Font("黑体", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.金额标签.Location = new System.Drawing.Point(25, 0);
			this.金额标签.Margin = new System.Windows.Forms.Padding(0);
			this.金额标签.Name = "金额标签";
			this.金额标签.Size = new System.Drawing.Size(106, 48);
			this.金额标签.TabIndex = 8;
			this.金额标签.Text = "0.00";
			//
			// 元标签
			//
			this.元标签.Dock = System.Windows.Forms.DockStyle.Right;
			this.元标签.Location = new System.Drawing.Point(131, 0);
			this.元标签.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
			this.元标签.Name = "元标签";
			this.元标签.Size = new System.Drawing.Size(12, 40);
			this.元标签.TabIndex = 9;
			this.元标签.Text = "元";
			this.元标签.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			//
			// 汇总控件
			//
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(172)))), ((int)(((byte)(58)))));
			this.Controls.Add(this.金额容器);
			this.Controls.Add(this.标题容器);
			this.ForeColor = System.Drawing.Color.White;
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "汇总控件";
			this.Size = new System.Drawing.Size(143, 68);
			this.标题容器.ResumeLayout(false);
			this.标题容器.PerformLayout();
			this.金额容器.ResumeLayout(false);
			this.金额容器.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
		private IContainer components=null;

		/// <summary>
		/// True when the last count passed to set was non-zero.
		/// </summary>
		internal bool 非零;
		private 数值向上跑马灯 笔数标签;
		private 无边标签 笔;
		private FlowLayoutPanel 标题容器;
		private 数值向上跑马灯 金额标签;
		private 无边标签 元标签;
		private 无边标签 共计标签;
		internal FlowLayoutPanel 金额容器;
		public 无边标签 标题标签;

		//班次时间段名称
		public class main:汇总控件
		{
			private 无边标签 时间名称=new 无边标签(){Dock=DockStyle.Left};

			public main()
			{
				标题容器.Controls.Add(时间名称);
				// BringToFront moves the label to index 0, so the flow panel places it before the
				// title.
				时间名称.BringToFront();
			}

			protected override void OnFontChanged(EventArgs e)
			{
				// The font is set before the base call, so the base layout measures the label at
				// its new size.
				时间名称.Font=new Font(Font.FontFamily, Font.Size*0.6f, FontStyle.Bold);
				base.OnFontChanged(e);
			}

			public override void set(string 标题, int 笔数, double 金额)
			{
				时间名称.Text=收钱快报.数据表格主.时间段名称;
				base.set(标题, 笔数, 金额);
				// The period name is also prefixed to the accessible text.
				Text=收钱快报.数据表格主.时间段名称+Text;
			}
		}
	}

	public class 金额标签:Label
	{
		const TextFormatFlags flags=
			TextFormatFlags.NoPadding;

		Font 单位字体;
		int 单位字高;
		int 金额宽度;

		public 金额标签()
		{
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			// The unit font is the main size divided by 2.16: 36pt gives about 16.7pt.
			单位字体=new Font(Font.FontFamily, Font.Size/2.16f);

			计算尺寸();
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			计算尺寸();
		}

		private void 计算尺寸()
		{
			// Text can change before any font change, so the unit font may still be null here.
			if(单位字体==null)
				单位字体=new Font(Font.FontFamily, Font.Size/2.16f);
			Size s=TextRenderer.MeasureText(Text, Font, Size.Empty, TextFormatFlags.NoPadding);
			金额宽度=s.Width;
			// The width reserves the unit font's height as room beside the number.
			Width=金额宽度+单位字体.Height;
			Height=s.Height;

			s=TextRenderer.MeasureText("元", 单位字体, Size.Empty, TextFormatFlags.NoPadding);
			单位字高=s.Height;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			var g=e.Graphics;
			g.CompositingQuality=CompositingQuality.GammaCorrected;

			TextRenderer.DrawText(e.Graphics, Text, Font, Point.Empty, ForeColor, TextFormatFlags.NoPadding);
		}
	}

	public class 汇总按钮:无边标签,I汇总控件
	{
		public string 文本;

		public void set(string 标题, int 笔数, double 金额)
		{
			// The text reads period, title, count, then 笔; the amount is appended with up to two
			// decimals unless the total is hidden.
			文本=string.Format("{0}{1}{2}笔", 收钱快报.数据表格主.时间段名称, 标题, 笔数);
			if(!收钱快报.主窗口类.隐藏总收款汇总)
				文本+=string.Format(",共{0:0.##}元", 金额);

			base.Text=文本;
		}

		public override string Text
		{
			get{return base.Text;}
			set
			{
				// Setting null or an empty string restores the last summary text instead of
				// clearing it.
				if(value==null||value=="")
					base.Text=文本;
				else
					base.Text=value;
			}
		}

		//[Win]刷新汇总标签字体
		public void 刷新汇总累计标签字体()
		{
			Font=收钱快报.主题.字体;
			SizeF size;
			while(true)
			{
				// The font shrinks in proportion until the text fits in 90% of the width, stopping
				// below 9pt. Example: width 200, text 250 wide at 12pt gives 12*180/250=8.64pt,
				// and then the loop stops.
				size=TextRenderer.MeasureText(Text, Font);
				if(size.Width<Width)return;
				float f=Font.Size*(Width*0.9f/size.Width);
				Font=new Font(Font.FontFamily, f);
				if(f<9)return;
				if(size.Width<=Width)return;
			}
		}
	}

	public class 汇总控件容器:UserControl
	{
		public 汇总控件容器()
		{
			InitializeComponent();
		}

		internal void 初始化()
		{
			全部汇总控件.Cursor=Cursors.Hand;
			微信汇总控件.Cursor=Cursors.Hand;
			支付宝汇总控件.Cursor=Cursors.Hand;
			其它收款汇总控件.Cursor=Cursors.Hand;

			//面板单击事件
			WinControl.绑定点击事件(
				全部汇总控件,
				(s, e)=>{
					// Choosing the total view shows all three channel tiles again; each channel
					// click hides the other two.
					Def.视图列表.选择("收款记录");

					其它收款汇总控件.Visible
					=支付宝汇总控件.Visible
					=微信汇总控件.Visible=true;
				});

			WinControl.绑定点击事件(
				微信汇总控件,
				(s, e)=>{
					Def.视图列表.选择("微信收款");
					其它收款汇总控件.Visible
					=支付宝汇总控件.Visible=false;
				});

			WinControl.绑定点击事件(
				支付宝汇总控件,
				(s, e)=>{
					Def.视图列表.选择("支付宝收款");
					其它收款汇总控件.Visible
					=微信汇总控件.Visible=false;
				});

			WinControl.绑定点击事件(
				其它收款汇总控件,
				(s, e)=>{
					Def.视图列表.选择("其它收款");
					支付宝汇总控件.Visible
					=微信汇总控件.Visible=false;
				});
		}

		internal void 显示汇总控件金额容器(bool 显示)
		{
			// Each tile's VisibleChanged handler then recalculates its own height and width.
			全部汇总控件.金额容器.Visible=
				微信汇总控件.金额容器.Visible=
					支付宝汇总控件.金额容器.Visible=
						其它收款汇总控件.金额容器.Visible=显示;
		}

		internal void 隐藏汇总分隔符()
		{
			等号标签.Text=
				符号标签2.Text=
					符号标签3.Text="";
		}

		internal void 显示汇总分隔符()
		{
			等号标签.Text="=";
			符号标签2.Text="+";
			符号标签3.Text="+";
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing&&(components!=null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region 组件设计器生成的代码

		/// <summary>
		/// 设计器支持所需的方法 - 不要
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.汇总控件容器框 = new global::控件容器框();
			this.全部汇总控件 = new 收钱快报.汇总控件.main();
			this.等号标签 = new 收钱快报.分隔符标签();
			this.微信汇总控件 = new 收钱快报.汇总控件();
			this.符号标签3 = new 收钱快报.分隔符标签();
			this.支付宝汇总控件 = new 收钱快报.汇总控件();
			this.符号标签2 = new 收钱快报.分隔符标签();
			this.其它收款汇总控件 = new 收钱快报.汇总控件();
			this.汇总控件容器框.SuspendLayout();
			this.SuspendLayout();
			//
			// 汇总控件容器框
			//
			this.汇总控件容器框.AutoSize = true;
			this.汇总控件容器框.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.汇总控件容器框.Controls.Add(this.全部汇总控件);
			this.汇总控件容器框.Controls.Add(this.等号标签);
			this.汇总控件容器框.Controls.Add(this.微信汇总控件);
			this.汇总控件容器框.Controls.Add(this.符号标签3);
			this.汇总控件容器框.Controls.Add(this.支付宝汇总控件);
			this.汇总控件容器框.Controls.Add(this.符号标签2);
			this.汇总控件容器框.Controls.Add(this.其它收款汇总控件);
			this.汇总控件容器框.Cursor = System.Windows.Forms.Cursors.Default;
			this.汇总控件容器框.Location = new System.Drawing.Point(0, 0);
			this.汇总控件容器框.Margin = new System.Windows.Forms.Padding(0);
			this.汇总控件容器框.Name = "汇总控件容器框";
			this.汇总控件容器框.Size = new System.Drawing.Size(744, 78);
			this.汇总控件容器框.TabIndex = 18;
			//
			// 全部汇总控件
			//
			this.全部汇总控件.AccessibleRole = System.Windows.Forms.AccessibleRole.ListItem;
			this.全部汇总控件.BackColor = System.Drawing.Color.Black;
			this.全部汇总控件.Cursor = System.Windows.Forms.Cursors.Default;
			this.全部汇总控件.ForeColor = System.Drawing.Color.White;
			this.全部汇总控件.Location = new System.Drawing.Point(3, 0);
			this.全部汇总控件.Margin = new System.Windows.Forms.Padding(0);
			this.全部汇总控件.Name = "全部汇总控件";
			this.全部汇总控件.Size = new System.Drawing.Size(195, 68);
			this.全部汇总控件.TabIndex = 0;
			this.全部汇总控件.Tag = "收款";
			//
			// 等号标签
			//
			this.等号标签.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.等号标签.Location = new System.Drawing.Point(201, 0);
			this.等号标签.Name = "等号标签";
			this.等号标签.Size = new System.Drawing.Size(24, 68);
			this.等号标签.TabIndex = 4;
			this.等号标签.Text = "=";
			this.等号标签.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// 微信汇总控件
			//
			this.微信汇总控件.AccessibleRole = System.Windows.Forms.AccessibleRole.ListItem;
			this.微信汇总控件.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(172)))), ((int)(((byte)(58)))));
			this.微信汇总控件.Cursor = System.Windows.Forms.Cursors.Default;
			this.微信汇总控件.ForeColor = System.Drawing.Color.White;
			this.微信汇总控件.Location = new System.Drawing.Point(228, 0);
			this.微信汇总控件.Margin = new System.Windows.Forms.Padding(0);
			this.微信汇总控件.Name = "微信汇总控件";
			this.微信汇总控件.Size = new System.Drawing.Size(152, 68);
			this.微信汇总控件.TabIndex = 1;
			this.微信汇总控件.TabStop = false;
			this.微信汇总控件.Tag = "微信";
			//
			// 符号标签3
			//
			this.符号标签3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.符号标签3.Location = new System.Drawing.Point(383, 0);
			this.符号标签3.Name = "符号标签3";
			this.符号标签3.Size = new System.Drawing.Size(24, 68);
			this.符号标签3.TabIndex = 4;
			this.符号标签3.Text = "+";
			this.符号标签3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// 支付宝汇总控件
			//
			this.支付宝汇总控件.AccessibleRole = System.Windows.Forms.AccessibleRole.ListItem;
			this.支付宝汇总控件.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(23)))), ((int)(((byte)(119)))), ((int)(((byte)(255)))));
			this.支付宝汇总控件.Cursor = System.Windows.Forms.Cursors.Default;
			this.支付宝汇总控件.ForeColor = System.Drawing.Color.White;
			this.支付宝汇总控件.Location = new System.Drawing.Point(410, 0);
			this.支付宝汇总控件.Margin = new System.Windows.Forms.Padding(0);
			this.支付宝汇总控件.Name = "支付宝汇总控件";
			this.支付宝汇总控件.Size = new System.Drawing.Size(152, 68);
			this.支付宝汇总控件.TabIndex = 2;
			this.支付宝汇总控件.TabStop = false;
			this.支付宝汇总控件.Tag = "支付宝";
			//
			// 符号标签2
			//
			this.符号标签2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.符号标签2.Location = new System.Drawing.Point(565, 0);
			this.符号标签2.Name = "符号标签2";
			this.符号标签2.Size = new System.Drawing.Size(24, 68);
			this.符号标签2.TabIndex = 4;
			this.符号标签2.Text = "+";
			this.符号标签2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// 其它收款汇总控件
			//
			this.其它收款汇总控件.AccessibleRole = System.Windows.Forms.AccessibleRole.ListItem;
			this.其它收款汇总控件.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(189)))), ((int)(((byte)(203)))));
			this.其它收款汇总控件.Cursor = System.Windows.Forms.Cursors.Default;
			this.其它收款汇总控件.ForeColor = System.Drawing.Color.White;
			this.其它收款汇总控件.Location = new System.Drawing.Point(592, 0);
			this.其它收款汇总控件.Margin = new System.Windows.Forms.Padding(0);
			this.其它收款汇总控件.Name = "其它收款汇总控件";
			this.其它收款汇总控件.Size = new System.Drawing.Size(152, 68);
			this.其它收款汇总控件.TabIndex = 3;
			this.其它收款汇总控件.TabStop = false;
			this.其它收款汇总控件.Tag = "其它";
			//
			// 汇总控件容器
			//
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.汇总控件容器框);
			this.Name = "汇总控件容器";
			this.Size = new System.Drawing.Size(744, 78);
			this.汇总控件容器框.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		private IContainer components=null;
		private 控件容器框 汇总控件容器框;
		public 汇总控件.main 全部汇总控件;
		private 分隔符标签 等号标签;
		public 汇总控件 微信汇总控件;
		private 分隔符标签 符号标签3;
		public 汇总控件 支付宝汇总控件;
		private 分隔符标签 符号标签2;
		public 汇总控件 其它收款汇总控件;
	}
}
