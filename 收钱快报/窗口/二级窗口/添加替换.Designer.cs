namespace 收钱快报.窗口.二级窗口
{
    partial class 添加替换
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

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.字段替换为 = new 收钱快报.窗口.控件.字段();
            this.按钮2 = new 收钱快报.按钮();
            this.按钮1 = new 收钱快报.按钮();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox整句匹配 = new System.Windows.Forms.CheckBox();
            this.字段被 = new 收钱快报.窗口.控件.字段();
            this.自动排列容器替换 = new 收钱快报.控件.自动排列容器();
            this.flowLayoutPanel1.SuspendLayout();
            this.自动排列容器替换.SuspendLayout();
            this.SuspendLayout();
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ItemHeight = 24;
            this.listBox1.Location = new System.Drawing.Point(130, 328);
            this.listBox1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(258, 244);
            this.listBox1.TabIndex = 1;
            this.listBox1.Visible = false;
            this.listBox1.Click += new System.EventHandler(this.listBox1_确认);
            this.listBox1.SelectedValueChanged += new System.EventHandler(this.SelectedValueChanged);
            this.listBox1.DoubleClick += new System.EventHandler(this.listBox1_确认);
            this.listBox1.Leave += new System.EventHandler(this.listBox1_Leave);
            this.listBox1.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.键盘输入);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.字段替换为);
            this.flowLayoutPanel1.Controls.Add(this.按钮2);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(50, 125);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(420, 49);
            this.flowLayoutPanel1.TabIndex = 4;
            // 
            // 字段替换为
            // 
            this.字段替换为.Location = new System.Drawing.Point(0, 0);
            this.字段替换为.Margin = new System.Windows.Forms.Padding(0);
            this.字段替换为.Name = "字段替换为";
            this.字段替换为.Size = new System.Drawing.Size(296, 49);
            this.字段替换为.TabIndex = 1;
            this.字段替换为.不可编辑 = false;
            this.字段替换为.字段值 = "";
            this.字段替换为.字段名称 = "替换为";
            // 
            // 按钮2
            // 
            this.按钮2.AutoSize = true;
            this.按钮2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.按钮2.ForeColor = System.Drawing.Color.Black;
            this.按钮2.Location = new System.Drawing.Point(300, 4);
            this.按钮2.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.按钮2.MinimumSize = new System.Drawing.Size(36, 24);
            this.按钮2.Name = "按钮2";
            this.按钮2.Size = new System.Drawing.Size(116, 34);
            this.按钮2.TabIndex = 5;
            this.按钮2.Text = "选择声音";
            this.按钮2.UseVisualStyleBackColor = true;
            this.按钮2.字体大小缩放度 = 0F;
            this.按钮2.字体样式 = System.Drawing.FontStyle.Regular;
            this.按钮2.Click += new System.EventHandler(this.按钮2_Click);
            // 
            // 按钮1
            // 
            this.按钮1.AutoSize = true;
            this.按钮1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.按钮1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.按钮1.ForeColor = System.Drawing.Color.Black;
            this.按钮1.Location = new System.Drawing.Point(228, 284);
            this.按钮1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.按钮1.MinimumSize = new System.Drawing.Size(36, 24);
            this.按钮1.Name = "按钮1";
            this.按钮1.Size = new System.Drawing.Size(116, 34);
            this.按钮1.TabIndex = 3;
            this.按钮1.Text = "确定添加";
            this.按钮1.UseVisualStyleBackColor = true;
            this.按钮1.字体大小缩放度 = 0F;
            this.按钮1.字体样式 = System.Drawing.FontStyle.Regular;
            this.按钮1.Click += new System.EventHandler(this.按钮1_Click);
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(140, 193);
            this.checkBox2.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(293, 28);
            this.checkBox2.TabIndex = 2;
            this.checkBox2.Text = "用录制好的声音文件替换";
            this.checkBox2.UseVisualStyleBackColor = true;
            this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
            // 
            // checkBox整句匹配
            // 
            this.checkBox整句匹配.AutoSize = true;
            this.checkBox整句匹配.Location = new System.Drawing.Point(320, 4);
            this.checkBox整句匹配.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.checkBox整句匹配.Name = "checkBox整句匹配";
            this.checkBox整句匹配.Padding = new System.Windows.Forms.Padding(0, 12, 0, 0);
            this.checkBox整句匹配.Size = new System.Drawing.Size(125, 40);
            this.checkBox整句匹配.TabIndex = 2;
            this.checkBox整句匹配.TabStop = false;
            this.checkBox整句匹配.Text = "整句匹配";
            this.checkBox整句匹配.UseVisualStyleBackColor = true;
            this.checkBox整句匹配.Visible = false;
            // 
            // 字段被
            // 
            this.字段被.Location = new System.Drawing.Point(10, 10);
            this.字段被.Margin = new System.Windows.Forms.Padding(10, 10, 10, 10);
            this.字段被.Name = "字段被";
            this.字段被.Size = new System.Drawing.Size(296, 55);
            this.字段被.TabIndex = 0;
            this.字段被.不可编辑 = false;
            this.字段被.字段值 = "";
            this.字段被.字段名称 = "被替换";
            this.字段被.Load += new System.EventHandler(this.被_Load);
            this.字段被.Enter += new System.EventHandler(this.字段1_Enter);
            this.字段被.Leave += new System.EventHandler(this.字段被_Leave);
            // 
            // 自动排列容器替换
            // 
            this.自动排列容器替换.AutoSize = true;
            this.自动排列容器替换.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.自动排列容器替换.Controls.Add(this.字段被);
            this.自动排列容器替换.Controls.Add(this.checkBox整句匹配);
            this.自动排列容器替换.Location = new System.Drawing.Point(40, 26);
            this.自动排列容器替换.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.自动排列容器替换.MinimumSize = new System.Drawing.Size(60, 36);
            this.自动排列容器替换.Name = "自动排列容器替换";
            this.自动排列容器替换.Size = new System.Drawing.Size(449, 75);
            this.自动排列容器替换.TabIndex = 0;
            // 
            // 添加替换
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(493, 372);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.自动排列容器替换);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.按钮1);
            this.Controls.Add(this.checkBox2);
            this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.Name = "添加替换";
            this.Text = "添加替换";
            this.Load += new System.EventHandler(this.添加替换_Load);
            this.Click += new System.EventHandler(this.添加替换_Click);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.自动排列容器替换.ResumeLayout(false);
            this.自动排列容器替换.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private 收钱快报.窗口.控件.字段 字段被;
        private 收钱快报.窗口.控件.字段 字段替换为;
        private System.Windows.Forms.CheckBox checkBox整句匹配;
        private 收钱快报.按钮 按钮1;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private 收钱快报.按钮 按钮2;
        private System.Windows.Forms.CheckBox checkBox2;
        private 收钱快报.控件.自动排列容器 自动排列容器替换;
    }
}
