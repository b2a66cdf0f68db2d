namespace 收钱快报.微信窗口
{
	partial class 图片加信息控件
	{
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		/// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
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
			this.详情 = new System.Windows.Forms.Label();
			this.标题 = new System.Windows.Forms.Label();
			this.pictureBox图片 = new System.Windows.Forms.PictureBox();
			this.panel1 = new System.Windows.Forms.FlowLayoutPanel();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox图片)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// 详情
			// 
			this.详情.AccessibleDescription = "";
			this.详情.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
			this.详情.AutoSize = true;
			this.详情.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.详情.Location = new System.Drawing.Point(3, 12);
			this.详情.Name = "详情";
			this.详情.Size = new System.Drawing.Size(29, 12);
			this.详情.TabIndex = 525;
			this.详情.Text = "描述";
			// 
			// 标题
			// 
			this.标题.AccessibleRole = System.Windows.Forms.AccessibleRole.Document;
			this.标题.AutoSize = true;
			this.标题.Location = new System.Drawing.Point(3, 0);
			this.标题.Name = "标题";
			this.标题.Size = new System.Drawing.Size(29, 12);
			this.标题.TabIndex = 526;
			this.标题.Text = "名称";
			// 
			// pictureBox图片
			// 
			this.pictureBox图片.Dock = System.Windows.Forms.DockStyle.Left;
			this.pictureBox图片.Location = new System.Drawing.Point(0, 0);
			this.pictureBox图片.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
			this.pictureBox图片.Name = "pictureBox图片";
			this.pictureBox图片.Size = new System.Drawing.Size(42, 33);
			this.pictureBox图片.TabIndex = 524;
			this.pictureBox图片.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.AutoSize = true;
			this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panel1.Controls.Add(this.标题);
			this.panel1.Controls.Add(this.详情);
			this.panel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.panel1.Location = new System.Drawing.Point(47, 6);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(35, 24);
			this.panel1.TabIndex = 527;
			// 
			// 图片加信息控件
			// 
			this.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.pictureBox图片);
			this.Name = "图片加信息控件";
			this.Size = new System.Drawing.Size(85, 33);
			this.SizeChanged += new System.EventHandler(this.图片加信息控件_SizeChanged);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox图片)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

	}
}
