namespace 收钱快报.窗口.控件
{
    partial class 对接控件项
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
            this.按钮 = new 收钱快报.按钮();
            this.控件内容 = new 收钱快报.标签();
            this.名称标签 = new 收钱快报.标签();
            this.按钮清除 = new 收钱快报.按钮();
            this.SuspendLayout();
            this.按钮.AutoSize = true;
            this.按钮.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.按钮.Location = new System.Drawing.Point(300, 12);
            this.按钮.Name = "按钮";
            this.按钮.Size = new System.Drawing.Size(62, 31);
            this.按钮.TabIndex = 2;
            this.按钮.Text = "选择";
            this.按钮.UseVisualStyleBackColor = true;
            this.控件内容.AutoSize = true;
            this.控件内容.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.控件内容.Location = new System.Drawing.Point(8, 33);
            this.控件内容.MinimumSize = new System.Drawing.Size(63, 14);
            this.控件内容.Name = "控件名称";
            this.控件内容.Size = new System.Drawing.Size(63, 14);
            this.控件内容.TabIndex = 3;
            this.控件内容.TabStop = true;
            this.名称标签.AutoSize = true;
            this.名称标签.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.名称标签.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.名称标签.Location = new System.Drawing.Point(6, 5);
            this.名称标签.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.名称标签.Name = "名称标签";
            this.名称标签.Size = new System.Drawing.Size(49, 20);
            this.名称标签.TabIndex = 0;
            this.名称标签.TabStop = true;
            this.名称标签.Text = "名称";
            this.按钮清除.AutoSize = true;
            this.按钮清除.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.按钮清除.Location = new System.Drawing.Point(232, 12);
            this.按钮清除.Name = "按钮清除";
            this.按钮清除.Size = new System.Drawing.Size(62, 31);
            this.按钮清除.TabIndex = 2;
            this.按钮清除.Text = "清除";
            this.按钮清除.UseVisualStyleBackColor = true;
            this.按钮清除.Visible = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 21F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.按钮清除);
            this.Controls.Add(this.按钮);
            this.Controls.Add(this.控件内容);
            this.Controls.Add(this.名称标签);
            this.Font = new System.Drawing.Font("宋体", 17.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.Name = "对接控件项";
            this.Size = new System.Drawing.Size(372, 56);
            this.Load += new System.EventHandler(this.对接控件项_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
