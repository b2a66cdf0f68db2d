partial class adb窗口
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

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
        this.按钮1 = new 收钱快报.按钮();
        this.按钮2 = new 收钱快报.按钮();
        this.按钮3 = new 收钱快报.按钮();
        this.SuspendLayout();
        // 
        // 按钮1
        // 
        this.按钮1.AutoSize = true;
        this.按钮1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.按钮1.ForeColor = System.Drawing.Color.Black;
        this.按钮1.Location = new System.Drawing.Point(354, 34);
        this.按钮1.Margin = new System.Windows.Forms.Padding(5);
        this.按钮1.MinimumSize = new System.Drawing.Size(50, 33);
        this.按钮1.Name = "按钮1";
        this.按钮1.Size = new System.Drawing.Size(59, 33);
        this.按钮1.TabIndex = 0;
        this.按钮1.Text = "连接";
        this.按钮1.UseVisualStyleBackColor = true;
        this.按钮1.字体大小缩放度 = 0F;
        this.按钮1.字体样式 = System.Drawing.FontStyle.Regular;
        // 
        // 按钮2
        // 
        this.按钮2.AutoSize = true;
        this.按钮2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.按钮2.ForeColor = System.Drawing.Color.Black;
        this.按钮2.Location = new System.Drawing.Point(354, 128);
        this.按钮2.Margin = new System.Windows.Forms.Padding(5);
        this.按钮2.MinimumSize = new System.Drawing.Size(50, 33);
        this.按钮2.Name = "按钮2";
        this.按钮2.Size = new System.Drawing.Size(50, 33);
        this.按钮2.TabIndex = 0;
        this.按钮2.Text = "Get";
        this.按钮2.UseVisualStyleBackColor = true;
        this.按钮2.字体大小缩放度 = 0F;
        this.按钮2.字体样式 = System.Drawing.FontStyle.Regular;
        this.按钮2.Click += new System.EventHandler(this.按钮2_Click);
        // 
        // 按钮3
        // 
        this.按钮3.AutoSize = true;
        this.按钮3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.按钮3.ForeColor = System.Drawing.Color.Black;
        this.按钮3.Location = new System.Drawing.Point(354, 280);
        this.按钮3.Margin = new System.Windows.Forms.Padding(5);
        this.按钮3.MinimumSize = new System.Drawing.Size(50, 33);
        this.按钮3.Name = "按钮3";
        this.按钮3.Size = new System.Drawing.Size(109, 33);
        this.按钮3.TabIndex = 0;
        this.按钮3.Text = "ScreenXML";
        this.按钮3.UseVisualStyleBackColor = true;
        this.按钮3.字体大小缩放度 = 0F;
        this.按钮3.字体样式 = System.Drawing.FontStyle.Regular;
        this.按钮3.Click += new System.EventHandler(this.按钮3_Click);
        // 
        // adb窗口
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 20F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(949, 675);
        this.Controls.Add(this.按钮2);
        this.Controls.Add(this.按钮3);
        this.Controls.Add(this.按钮1);
        this.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.Margin = new System.Windows.Forms.Padding(5);
        this.Name = "adb窗口";
        this.Text = "adb窗口";
        this.Load += new System.EventHandler(this.adb窗口_Load);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion

    private 收钱快报.按钮 按钮1;
    private 收钱快报.按钮 按钮2;
    private 收钱快报.按钮 按钮3;
}
