using 收钱快报;

namespace 微信支付宝收款语音播报.支付宝
{
	partial class 支付宝收款方案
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
			this.自动布局工具条1 = new 自动布局工具条();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.按钮4 = new 收钱快报.按钮();
			this.label3 = new System.Windows.Forms.Label();
			this.按钮3 = new 收钱快报.按钮();
			this.按钮1 = new 收钱快报.按钮();
			this.label2 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.按钮2 = new 收钱快报.按钮();
			this.自动布局工具条1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// 自动布局工具条1
			// 
			this.自动布局工具条1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.自动布局工具条1.Controls.Add(this.panel1);
			this.自动布局工具条1.Controls.Add(this.panel2);
			this.自动布局工具条1.Location = new System.Drawing.Point(23, 25);
			this.自动布局工具条1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.自动布局工具条1.MinimumSize = new System.Drawing.Size(145, 156);
			this.自动布局工具条1.Name = "自动布局工具条1";
			this.自动布局工具条1.Size = new System.Drawing.Size(974, 507);
			this.自动布局工具条1.TabIndex = 4;
			// 
			// panel1
			// 
			this.panel1.AutoSize = true;
			this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panel1.Controls.Add(this.panel3);
			this.panel1.Controls.Add(this.按钮1);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Location = new System.Drawing.Point(4, 5);
			this.panel1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(435, 495);
			this.panel1.TabIndex = 3;
			// 
			// panel3
			// 
			this.panel3.AutoSize = true;
			this.panel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel3.Controls.Add(this.按钮4);
			this.panel3.Controls.Add(this.label3);
			this.panel3.Controls.Add(this.按钮3);
			this.panel3.Location = new System.Drawing.Point(4, 261);
			this.panel3.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(427, 229);
			this.panel3.TabIndex = 2;
			// 
			// 按钮4
			// 
			this.按钮4.AutoSize = true;
			this.按钮4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.按钮4.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.按钮4.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this.按钮4.Location = new System.Drawing.Point(12, 179);
			this.按钮4.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.按钮4.MinimumSize = new System.Drawing.Size(44, 31);
			this.按钮4.Name = "按钮4";
			this.按钮4.Size = new System.Drawing.Size(409, 43);
			this.按钮4.TabIndex = 1;
			this.按钮4.Text = "3.通过其它收款码收支付宝";
			this.按钮4.字体大小缩放度 = 0F;
			this.按钮4.字体样式 = System.Drawing.FontStyle.Regular;
			this.按钮4.Click += new System.EventHandler(this.按钮4_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.BackColor = System.Drawing.SystemColors.ButtonHighlight;
			this.label3.Location = new System.Drawing.Point(4, 58);
			this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(415, 66);
			this.label3.TabIndex = 1;
			this.label3.Text = "在电脑上登录安卓支付宝app\r\n非常吃硬件资源,未支持";
			// 
			// 按钮3
			// 
			this.按钮3.AutoSize = true;
			this.按钮3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.按钮3.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.按钮3.Enabled = false;
			this.按钮3.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this.按钮3.Location = new System.Drawing.Point(10, 5);
			this.按钮3.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.按钮3.MinimumSize = new System.Drawing.Size(44, 31);
			this.按钮3.Name = "按钮3";
			this.按钮3.Size = new System.Drawing.Size(217, 43);
			this.按钮3.TabIndex = 1;
			this.按钮3.Text = "2.个人安卓版";
			this.按钮3.UseVisualStyleBackColor = true;
			this.按钮3.字体大小缩放度 = 0F;
			this.按钮3.字体样式 = System.Drawing.FontStyle.Regular;
			// 
			// 按钮1
			// 
			this.按钮1.AutoSize = true;
			this.按钮1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.按钮1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.按钮1.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this.按钮1.Location = new System.Drawing.Point(10, 24);
			this.按钮1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.按钮1.MinimumSize = new System.Drawing.Size(44, 31);
			this.按钮1.Name = "按钮1";
			this.按钮1.Size = new System.Drawing.Size(281, 43);
			this.按钮1.TabIndex = 0;
			this.按钮1.Text = "1.登录个人网页版";
			this.按钮1.UseVisualStyleBackColor = true;
			this.按钮1.字体大小缩放度 = 0F;
			this.按钮1.字体样式 = System.Drawing.FontStyle.Regular;
			this.按钮1.Click += new System.EventHandler(this.按钮1_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.SystemColors.ButtonHighlight;
			this.label2.Location = new System.Drawing.Point(4, 79);
			this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(415, 132);
			this.label2.TabIndex = 0;
			this.label2.Text = "个人支付宝,麻烦,不稳定\r\n只播报到账,播报可能不及时\r\n需要不停开发维护\r\n每天收一天会员,没播报不扣";
			// 
			// panel2
			// 
			this.panel2.AutoSize = true;
			this.panel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this.按钮2);
			this.panel2.Location = new System.Drawing.Point(447, 5);
			this.panel2.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(521, 481);
			this.panel2.TabIndex = 3;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.SystemColors.ButtonHighlight;
			this.label1.Location = new System.Drawing.Point(4, 83);
			this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(511, 396);
			this.label1.TabIndex = 2;
			this.label1.Text = "无需登录,自动运行,完美播报。\r\n\r\n与个人收款码没有影响和区别,\r\n就是多了一张收款码\r\n支持花呗和信用卡。\r\n\r\n无执照:费率0.38%,收款送会员。\r\n有营业执照0.3%(100扣0.3元)\r\n也可以支付宝搜索签约助手\r\n自行开通,费率0.6%\r\n\r\n开通备用,过渡个人收款码瘫痪期。";
			// 
			// 按钮2
			// 
			this.按钮2.AutoSize = true;
			this.按钮2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.按钮2.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.按钮2.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this.按钮2.Location = new System.Drawing.Point(113, 22);
			this.按钮2.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.按钮2.MinimumSize = new System.Drawing.Size(44, 31);
			this.按钮2.Name = "按钮2";
			this.按钮2.Size = new System.Drawing.Size(217, 43);
			this.按钮2.TabIndex = 0;
			this.按钮2.Text = "4.开启商家版";
			this.按钮2.UseVisualStyleBackColor = true;
			this.按钮2.字体大小缩放度 = 0F;
			this.按钮2.字体样式 = System.Drawing.FontStyle.Regular;
			this.按钮2.Click += new System.EventHandler(this.商家版_Click);
			// 
			// 支付宝收款方案
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(144F, 144F);
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ClientSize = new System.Drawing.Size(992, 559);
			this.Controls.Add(this.自动布局工具条1);
			this.Margin = new System.Windows.Forms.Padding(9, 8, 9, 8);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "支付宝收款方案";
			this.Padding = new System.Windows.Forms.Padding(29, 31, 29, 31);
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "支付宝收款方案";
			this.Load += new System.EventHandler(this.支付宝收款方案_Load);
			this.自动布局工具条1.ResumeLayout(false);
			this.自动布局工具条1.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);
		}

		private 收钱快报.按钮 按钮1;
		private 收钱快报.按钮 按钮2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Panel panel1;
		private 收钱快报.按钮 按钮3;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Panel panel2;
		private 自动布局工具条 自动布局工具条1;
		private 收钱快报.按钮 按钮4;
		private System.Windows.Forms.Panel panel3;
	}
}
