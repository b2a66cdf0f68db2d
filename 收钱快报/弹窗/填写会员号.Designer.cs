namespace 收钱快报.弹窗
{
    partial class 填写会员号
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
            this.字段会员号 = new 收钱快报.窗口.控件.字段();
            this.来自字段 = new 收钱快报.窗口.控件.字段();
            this.昵称字段 = new 收钱快报.窗口.控件.字段();
            this.按钮保存 = new 按钮();
            this.按钮2 = new 按钮();
            this.按钮3 = new 按钮();
            this.按钮1 = new 按钮();
            this.SuspendLayout();
            // 
            // 字段会员号
            // 
            this.字段会员号.AutoSize = true;
            this.字段会员号.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.字段会员号.Location = new System.Drawing.Point(41, 135);
            this.字段会员号.Margin = new System.Windows.Forms.Padding(5);
            this.字段会员号.Name = "字段会员号";
            this.字段会员号.Size = new System.Drawing.Size(247, 40);
            this.字段会员号.TabIndex = 1;
            this.字段会员号.不可编辑 = false;
            this.字段会员号.字段值 = "";
            this.字段会员号.字段名称 = "会员号";
            // 
            // 来自字段
            // 
            this.来自字段.AutoSize = true;
            this.来自字段.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.来自字段.Location = new System.Drawing.Point(41, 69);
            this.来自字段.Margin = new System.Windows.Forms.Padding(8);
            this.来自字段.Name = "来自字段";
            this.来自字段.Size = new System.Drawing.Size(247, 40);
            this.来自字段.TabIndex = 3;
            this.来自字段.不可编辑 = true;
            this.来自字段.字段值 = "";
            this.来自字段.字段名称 = "来自";
            // 
            // 昵称字段
            // 
            this.昵称字段.AutoSize = true;
            this.昵称字段.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.昵称字段.Location = new System.Drawing.Point(41, 26);
            this.昵称字段.Margin = new System.Windows.Forms.Padding(13);
            this.昵称字段.Name = "昵称字段";
            this.昵称字段.Size = new System.Drawing.Size(247, 40);
            this.昵称字段.TabIndex = 2;
            this.昵称字段.不可编辑 = true;
            this.昵称字段.字段值 = "";
            this.昵称字段.字段名称 = "昵称";
            // 
            // 按钮保存
            // 
            this.按钮保存.AutoSize = true;
            this.按钮保存.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.按钮保存.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.按钮保存.Location = new System.Drawing.Point(164, 222);
            this.按钮保存.Name = "按钮保存";
            this.按钮保存.Size = new System.Drawing.Size(89, 30);
            this.按钮保存.TabIndex = 1;
            this.按钮保存.Text = "保存(&S)";
            this.按钮保存.UseVisualStyleBackColor = true;
            this.按钮保存.Click += new System.EventHandler(this.按钮保存_Click);
            // 
            // 按钮2
            // 
            this.按钮2.AutoSize = true;
            this.按钮2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.按钮2.Location = new System.Drawing.Point(50, 222);
            this.按钮2.Name = "按钮2";
            this.按钮2.Size = new System.Drawing.Size(59, 30);
            this.按钮2.TabIndex = 1;
            this.按钮2.Text = "详情";
            this.按钮2.UseVisualStyleBackColor = true;
            this.按钮2.Click += new System.EventHandler(this.详情_Click);
            // 
            // 按钮3
            // 
            this.按钮3.AutoSize = true;
            this.按钮3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.按钮3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.按钮3.Location = new System.Drawing.Point(315, 222);
            this.按钮3.Name = "按钮3";
            this.按钮3.Size = new System.Drawing.Size(89, 30);
            this.按钮3.TabIndex = 1;
            this.按钮3.Text = "取消(&N)";
            this.按钮3.UseVisualStyleBackColor = true;
            // 
            // 按钮1
            // 
            this.按钮1.AutoSize = true;
            this.按钮1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.按钮1.Location = new System.Drawing.Point(305, 141);
            this.按钮1.Name = "按钮1";
            this.按钮1.Size = new System.Drawing.Size(99, 30);
            this.按钮1.TabIndex = 5;
            this.按钮1.Text = "不再填写";
            this.按钮1.UseVisualStyleBackColor = true;
            this.按钮1.Click += new System.EventHandler(this.按钮1_Click);
            // 
            // 填写会员号
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(436, 286);
            this.Controls.Add(this.按钮1);
            this.Controls.Add(this.按钮2);
            this.Controls.Add(this.按钮3);
            this.Controls.Add(this.按钮保存);
            this.Controls.Add(this.昵称字段);
            this.Controls.Add(this.来自字段);
            this.Controls.Add(this.字段会员号);
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "填写会员号";
            this.Text = "填写会员号";
            this.Load += new System.EventHandler(this.填写会员号号_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private 收钱快报.窗口.控件.字段 字段会员号;
        private 收钱快报.窗口.控件.字段 来自字段;
        private 收钱快报.窗口.控件.字段 昵称字段;
        private 按钮 按钮保存;
        private 按钮 按钮2;
        private 按钮 按钮3;
        private 按钮 按钮1;
    }
}
