namespace 收钱快报
{
	partial class 微信账号控件
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.checkBox收款播报 = new System.Windows.Forms.CheckBox();
			this.button1 = new 按钮();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.按钮2 = new 按钮();
			this.自动排列容器1 = new 收钱快报.控件.自动排列容器();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.微信账号信息控件1 = new 收钱快报.微信窗口.图片加信息控件();
			this.自动排列容器1.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// checkBox2
			// 
			this.checkBox2.AutoSize = true;
			this.checkBox2.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.checkBox2.Location = new System.Drawing.Point(66, 39);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(86, 18);
			this.checkBox2.TabIndex = 526;
			this.checkBox2.Text = "自动登录";
			this.checkBox2.UseVisualStyleBackColor = true;
			this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
			// 
			// checkBox收款播报
			// 
			this.checkBox收款播报.AutoSize = true;
			this.checkBox收款播报.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.checkBox收款播报.Location = new System.Drawing.Point(66, 10);
			this.checkBox收款播报.Name = "checkBox收款播报";
			this.checkBox收款播报.Size = new System.Drawing.Size(86, 18);
			this.checkBox收款播报.TabIndex = 526;
			this.checkBox收款播报.Text = "收款播报";
			this.checkBox收款播报.UseVisualStyleBackColor = true;
			this.checkBox收款播报.CheckedChanged += new System.EventHandler(this.收款播报_CheckedChanged);
			// 
			// button1
			// 
			this.button1.AutoSize = true;
			this.button1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.button1.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this.button1.Location = new System.Drawing.Point(3, 31);
			this.button1.MinimumSize = new System.Drawing.Size(26, 17);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(39, 22);
			this.button1.TabIndex = 524;
			this.button1.Text = "打开";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.字体大小缩放度 = 0F;
			this.button1.字体样式 = System.Drawing.FontStyle.Regular;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// 按钮2
			// 
			this.按钮2.AutoSize = true;
			this.按钮2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.按钮2.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this.按钮2.Location = new System.Drawing.Point(3, 3);
			this.按钮2.MinimumSize = new System.Drawing.Size(26, 17);
			this.按钮2.Name = "按钮2";
			this.按钮2.Size = new System.Drawing.Size(39, 22);
			this.按钮2.TabIndex = 527;
			this.按钮2.Text = "退出";
			this.按钮2.UseVisualStyleBackColor = true;
			this.按钮2.字体大小缩放度 = 0F;
			this.按钮2.字体样式 = System.Drawing.FontStyle.Regular;
			this.按钮2.Click += new System.EventHandler(this.按钮2_Click);
			// 
			// 自动排列容器1
			// 
			this.自动排列容器1.AutoSize = true;
			this.自动排列容器1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.自动排列容器1.Controls.Add(this.按钮2);
			this.自动排列容器1.Dock = System.Windows.Forms.DockStyle.Top;
			this.自动排列容器1.Location = new System.Drawing.Point(0, 0);
			this.自动排列容器1.Margin = new System.Windows.Forms.Padding(0);
			this.自动排列容器1.MinimumSize = new System.Drawing.Size(21, 21);
			this.自动排列容器1.Name = "自动排列容器1";
			this.自动排列容器1.Size = new System.Drawing.Size(45, 28);
			this.自动排列容器1.TabIndex = 528;
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.AutoSize = true;
			this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.flowLayoutPanel1.Controls.Add(this.自动排列容器1);
			this.flowLayoutPanel1.Controls.Add(this.button1);
			this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.flowLayoutPanel1.Location = new System.Drawing.Point(9, 5);
			this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size(45, 56);
			this.flowLayoutPanel1.TabIndex = 529;
			// 
			// panel1
			// 
			this.panel1.AutoSize = true;
			this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panel1.Controls.Add(this.flowLayoutPanel1);
			this.panel1.Controls.Add(this.checkBox2);
			this.panel1.Controls.Add(this.checkBox收款播报);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel1.Location = new System.Drawing.Point(139, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(155, 63);
			this.panel1.TabIndex = 530;
			// 
			// 微信账号信息控件1
			// 
			this.微信账号信息控件1.AccessibleName = "微信账号";
			this.微信账号信息控件1.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.微信账号信息控件1.AutoSize = true;
			this.微信账号信息控件1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.微信账号信息控件1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.微信账号信息控件1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.微信账号信息控件1.Location = new System.Drawing.Point(0, 0);
			this.微信账号信息控件1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.微信账号信息控件1.Name = "微信账号信息控件1";
			this.微信账号信息控件1.Size = new System.Drawing.Size(139, 63);
			this.微信账号信息控件1.TabIndex = 0;
			this.微信账号信息控件1.TabStop = false;
			this.微信账号信息控件1.Click += new System.EventHandler(this.button1_Click);
			// 
			// 微信账号控件
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.微信账号信息控件1);
			this.Controls.Add(this.panel1);
			this.Margin = new System.Windows.Forms.Padding(1);
			this.Name = "微信账号控件";
			this.Size = new System.Drawing.Size(294, 63);
			this.Load += new System.EventHandler(this.微信账号_Load);
			this.Click += new System.EventHandler(this.button1_Click);
			this.MouseEnter += new System.EventHandler(this.微信账号_MouseEnter);
			this.自动排列容器1.ResumeLayout(false);
			this.自动排列容器1.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.CheckBox checkBox2;
		private System.Windows.Forms.CheckBox checkBox收款播报;
		private System.Windows.Forms.ToolTip toolTip;
		private 收钱快报.微信窗口.图片加信息控件 微信账号信息控件1;
		private 按钮 button1;
		private 按钮 按钮2;
		private 收钱快报.控件.自动排列容器 自动排列容器1;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.Panel panel1;
	}
}
