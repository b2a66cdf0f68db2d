namespace 收钱快报.弹窗
{
    partial class 询问是否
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
            this.否按钮 = new 按钮();
            this.标签1 = new 标签();
            this.复制按钮 = new 按钮();
            this.Panel = new System.Windows.Forms.FlowLayoutPanel();
            this.Panel.SuspendLayout();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // 否按钮
            // 
            this.否按钮.AutoSize = true;
            this.否按钮.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.否按钮.DialogResult = System.Windows.Forms.DialogResult.No;
            this.否按钮.Location = new System.Drawing.Point(165, 3);
            this.否按钮.Name = "按钮2";
            this.否按钮.Size = new System.Drawing.Size(69, 30);
            this.否按钮.TabIndex = 1;
            this.否按钮.Text = "不(&N)";
            this.否按钮.UseVisualStyleBackColor = true;
            // 
            // 标签1
            // 
            this.标签1.AutoSize = true;
            this.标签1.Location = new System.Drawing.Point(20, 20);
            this.标签1.Margin = new System.Windows.Forms.Padding(20);
            this.标签1.Name = "标签1";
            this.标签1.Size = new System.Drawing.Size(59, 20);
            this.标签1.TabIndex = 3;
            this.标签1.TabStop = true;
            this.标签1.Text = "标签1";
            // 
            // 复制按钮
            // 
            this.复制按钮.AutoSize = true;
            this.复制按钮.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.复制按钮.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.复制按钮.Location = new System.Drawing.Point(10, 10);
            this.复制按钮.Margin = new System.Windows.Forms.Padding(10, 10, 20, 0);
            this.复制按钮.Name = "按钮3";
            this.复制按钮.Size = new System.Drawing.Size(57, 22);
            this.复制按钮.TabIndex = 4;
            this.复制按钮.Text = "复制(&C)";
            this.复制按钮.UseVisualStyleBackColor = true;
            this.复制按钮.Click += new System.EventHandler(this.按钮3_Click);
            // 
            // Panel
            // 
            this.Panel.AutoSize = true;
            this.Panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Panel.Controls.Add(this.标签1);
            this.Panel.Controls.Add(this.flowLayoutPanel2);
            this.Panel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.Panel.WrapContents = false;
            this.Panel.Location = new System.Drawing.Point(0, 0);
            this.Panel.Margin = new System.Windows.Forms.Padding(20);
            this.Panel.Name = "Panel";
            this.Panel.Size = new System.Drawing.Size(243, 102);
            this.Panel.TabIndex = 0;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.AutoSize = true;
            this.flowLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel2.Controls.Add(this.复制按钮);
            this.flowLayoutPanel2.Controls.Add(this.否按钮);
            this.flowLayoutPanel2.Location = new System.Drawing.Point(3, 63);
            this.flowLayoutPanel2.WrapContents = false;
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(237, 36);
            this.flowLayoutPanel2.TabIndex = 0;
            // 
            // 询问是否
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(333, 131);
            this.Controls.Add(this.Panel);
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "询问是否";
            this.Text = "询问是否";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.询问是否_Load);
            this.Panel.ResumeLayout(false);
            this.Panel.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private 按钮 默认按钮;
        private 按钮 否按钮;
        private 标签 标签1;
        private 按钮 复制按钮;
        private System.Windows.Forms.FlowLayoutPanel Panel;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
    }
}
