partial class 选择文件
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
            this.自动排列容器1 = new 收钱快报.控件.自动排列容器();
            this.本机 = new 收钱快报.按钮();
            this.自动排列容器2 = new 收钱快报.控件.自动排列容器();
            this.桌面 = new 收钱快报.按钮();
            this.图库 = new 收钱快报.按钮();
            this.微信文件夹 = new 收钱快报.按钮();
            this.标签1 = new 收钱快报.标签();
            this.自动排列容器3 = new 收钱快报.控件.自动排列容器();
            this.截图 = new 收钱快报.按钮();
            this.按钮4 = new 收钱快报.按钮();
            this.分组框1 = new 收钱快报.分组框();
            this.pictureBox二维码 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.标签3 = new 收钱快报.标签();
            this.可操作标签1 = new 收钱快报.可操作标签();
            this.panel1 = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.自动排列容器1.SuspendLayout();
            this.自动排列容器2.SuspendLayout();
            this.自动排列容器3.SuspendLayout();
            this.分组框1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox二维码)).BeginInit();
            this.panel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // 自动排列容器1
            // 
            this.自动排列容器1.AutoSize = true;
            this.自动排列容器1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.自动排列容器1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.自动排列容器1.Controls.Add(this.本机);
            this.自动排列容器1.Controls.Add(this.自动排列容器2);
            this.自动排列容器1.Controls.Add(this.微信文件夹);
            this.自动排列容器1.Controls.Add(this.标签1);
            this.自动排列容器1.Controls.Add(this.自动排列容器3);
            this.自动排列容器1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.自动排列容器1.Location = new System.Drawing.Point(4, 4);
            this.自动排列容器1.Margin = new System.Windows.Forms.Padding(4);
            this.自动排列容器1.Name = "自动排列容器1";
            this.自动排列容器1.Size = new System.Drawing.Size(241, 330);
            this.自动排列容器1.TabIndex = 8;
            // 
            // 本机
            // 
            this.本机.AutoSize = true;
            this.本机.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.本机.Dock = System.Windows.Forms.DockStyle.Top;
            this.本机.Font = new System.Drawing.Font("宋体", 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.本机.ForeColor = System.Drawing.Color.Black;
            this.本机.Location = new System.Drawing.Point(4, 4);
            this.本机.Margin = new System.Windows.Forms.Padding(4);
            this.本机.MinimumSize = new System.Drawing.Size(36, 24);
            this.本机.Name = "本机";
            this.本机.Size = new System.Drawing.Size(231, 45);
            this.本机.TabIndex = 2;
            this.本机.Text = "电脑文件";
            this.本机.UseVisualStyleBackColor = true;
            this.本机.字体大小缩放度 = 0F;
            this.本机.字体样式 = System.Drawing.FontStyle.Regular;
            this.本机.Click += new System.EventHandler(this.本机_Click);
            // 
            // 自动排列容器2
            // 
            this.自动排列容器2.AutoSize = true;
            this.自动排列容器2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.自动排列容器2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.自动排列容器2.Controls.Add(this.桌面);
            this.自动排列容器2.Controls.Add(this.图库);
            this.自动排列容器2.Location = new System.Drawing.Point(4, 57);
            this.自动排列容器2.Margin = new System.Windows.Forms.Padding(4);
            this.自动排列容器2.Name = "自动排列容器2";
            this.自动排列容器2.Size = new System.Drawing.Size(208, 55);
            this.自动排列容器2.TabIndex = 7;
            // 
            // 桌面
            // 
            this.桌面.AutoSize = true;
            this.桌面.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.桌面.Font = new System.Drawing.Font("宋体", 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.桌面.ForeColor = System.Drawing.Color.Black;
            this.桌面.Location = new System.Drawing.Point(4, 4);
            this.桌面.Margin = new System.Windows.Forms.Padding(4);
            this.桌面.MinimumSize = new System.Drawing.Size(36, 24);
            this.桌面.Name = "桌面";
            this.桌面.Size = new System.Drawing.Size(95, 45);
            this.桌面.TabIndex = 2;
            this.桌面.Text = "桌面";
            this.桌面.UseVisualStyleBackColor = true;
            this.桌面.字体大小缩放度 = 0F;
            this.桌面.字体样式 = System.Drawing.FontStyle.Regular;
            this.桌面.Click += new System.EventHandler(this.桌面_Click);
            // 
            // 图库
            // 
            this.图库.AutoSize = true;
            this.图库.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.图库.Font = new System.Drawing.Font("宋体", 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.图库.ForeColor = System.Drawing.Color.Black;
            this.图库.Location = new System.Drawing.Point(107, 4);
            this.图库.Margin = new System.Windows.Forms.Padding(4);
            this.图库.MinimumSize = new System.Drawing.Size(36, 24);
            this.图库.Name = "图库";
            this.图库.Size = new System.Drawing.Size(95, 45);
            this.图库.TabIndex = 2;
            this.图库.Text = "图库";
            this.图库.UseVisualStyleBackColor = true;
            this.图库.字体大小缩放度 = 0F;
            this.图库.字体样式 = System.Drawing.FontStyle.Regular;
            this.图库.Click += new System.EventHandler(this.图库_Click);
            // 
            // 微信文件夹
            // 
            this.微信文件夹.AutoSize = true;
            this.微信文件夹.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.微信文件夹.Font = new System.Drawing.Font("宋体", 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.微信文件夹.ForeColor = System.Drawing.Color.Black;
            this.微信文件夹.Location = new System.Drawing.Point(4, 120);
            this.微信文件夹.Margin = new System.Windows.Forms.Padding(4);
            this.微信文件夹.MinimumSize = new System.Drawing.Size(36, 24);
            this.微信文件夹.Name = "微信文件夹";
            this.微信文件夹.Size = new System.Drawing.Size(200, 45);
            this.微信文件夹.TabIndex = 2;
            this.微信文件夹.Text = "微信文件夹";
            this.微信文件夹.UseVisualStyleBackColor = true;
            this.微信文件夹.字体大小缩放度 = 0F;
            this.微信文件夹.字体样式 = System.Drawing.FontStyle.Regular;
            this.微信文件夹.Click += new System.EventHandler(this.微信文件夹_Click);
            // 
            // 标签1
            // 
            this.标签1.AutoSize = true;
            this.标签1.BackColor = System.Drawing.Color.White;
            this.标签1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.标签1.Location = new System.Drawing.Point(7, 181);
            this.标签1.Margin = new System.Windows.Forms.Padding(7, 12, 4, 12);
            this.标签1.Name = "标签1";
            this.标签1.Padding = new System.Windows.Forms.Padding(24);
            this.标签1.Size = new System.Drawing.Size(228, 74);
            this.标签1.TabIndex = 6;
            this.标签1.TabStop = true;
            this.标签1.Text = "拖拽图片到此处";
            this.标签1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // 自动排列容器3
            // 
            this.自动排列容器3.AutoSize = true;
            this.自动排列容器3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.自动排列容器3.Controls.Add(this.截图);
            this.自动排列容器3.Controls.Add(this.按钮4);
            this.自动排列容器3.Location = new System.Drawing.Point(4, 271);
            this.自动排列容器3.Margin = new System.Windows.Forms.Padding(4);
            this.自动排列容器3.Name = "自动排列容器3";
            this.自动排列容器3.Size = new System.Drawing.Size(206, 53);
            this.自动排列容器3.TabIndex = 9;
            // 
            // 截图
            // 
            this.截图.AutoSize = true;
            this.截图.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.截图.Font = new System.Drawing.Font("宋体", 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.截图.ForeColor = System.Drawing.Color.Black;
            this.截图.Location = new System.Drawing.Point(4, 4);
            this.截图.Margin = new System.Windows.Forms.Padding(4);
            this.截图.MinimumSize = new System.Drawing.Size(36, 24);
            this.截图.Name = "截图";
            this.截图.Size = new System.Drawing.Size(95, 45);
            this.截图.TabIndex = 2;
            this.截图.Text = "截图";
            this.截图.UseVisualStyleBackColor = true;
            this.截图.字体大小缩放度 = 0F;
            this.截图.字体样式 = System.Drawing.FontStyle.Regular;
            this.截图.Click += new System.EventHandler(this.截图_Click);
            // 
            // 按钮4
            // 
            this.按钮4.AutoSize = true;
            this.按钮4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.按钮4.Font = new System.Drawing.Font("宋体", 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.按钮4.ForeColor = System.Drawing.Color.Black;
            this.按钮4.Location = new System.Drawing.Point(107, 4);
            this.按钮4.Margin = new System.Windows.Forms.Padding(4);
            this.按钮4.MinimumSize = new System.Drawing.Size(36, 24);
            this.按钮4.Name = "按钮4";
            this.按钮4.Size = new System.Drawing.Size(95, 45);
            this.按钮4.TabIndex = 2;
            this.按钮4.Text = "粘贴";
            this.按钮4.UseVisualStyleBackColor = true;
            this.按钮4.字体大小缩放度 = 0F;
            this.按钮4.字体样式 = System.Drawing.FontStyle.Regular;
            this.按钮4.Click += new System.EventHandler(this.粘贴图片_Click);
            // 
            // 分组框1
            // 
            this.分组框1.Controls.Add(this.pictureBox二维码);
            this.分组框1.Controls.Add(this.label1);
            this.分组框1.Font = new System.Drawing.Font("宋体", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.分组框1.Location = new System.Drawing.Point(279, 4);
            this.分组框1.Margin = new System.Windows.Forms.Padding(4);
            this.分组框1.MinimumSize = new System.Drawing.Size(96, 36);
            this.分组框1.Name = "分组框1";
            this.分组框1.Padding = new System.Windows.Forms.Padding(4);
            this.分组框1.Size = new System.Drawing.Size(311, 358);
            this.分组框1.TabIndex = 5;
            this.分组框1.TabStop = false;
            this.分组框1.Text = "手机文件/拍照";
            this.分组框1.Visible = false;
            // 
            // pictureBox二维码
            // 
            this.pictureBox二维码.AccessibleDescription = "手机扫码";
            this.pictureBox二维码.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox二维码.ErrorImage = null;
            this.pictureBox二维码.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox二维码.Location = new System.Drawing.Point(4, 72);
            this.pictureBox二维码.Margin = new System.Windows.Forms.Padding(18);
            this.pictureBox二维码.Name = "pictureBox二维码";
            this.pictureBox二维码.Size = new System.Drawing.Size(303, 282);
            this.pictureBox二维码.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox二维码.TabIndex = 1;
            this.pictureBox二维码.TabStop = false;
            // 
            // label1
            // 
            this.label1.AccessibleDescription = "或者扫一扫";
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.label1.Location = new System.Drawing.Point(4, 32);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(303, 40);
            this.label1.TabIndex = 2;
            this.label1.Text = "或者扫一扫";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // 标签3
            // 
            this.标签3.AutoSize = true;
            this.标签3.Font = new System.Drawing.Font("宋体", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.标签3.Location = new System.Drawing.Point(0, 42);
            this.标签3.Margin = new System.Windows.Forms.Padding(0);
            this.标签3.Name = "标签3";
            this.标签3.Size = new System.Drawing.Size(144, 48);
            this.标签3.TabIndex = 9;
            this.标签3.TabStop = true;
            this.标签3.Text = "   ↓";
            this.标签3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // 可操作标签1
            // 
            this.可操作标签1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.可操作标签1.Dock = System.Windows.Forms.DockStyle.Top;
            this.可操作标签1.Location = new System.Drawing.Point(4, 4);
            this.可操作标签1.Margin = new System.Windows.Forms.Padding(4);
            this.可操作标签1.Name = "可操作标签1";
            this.可操作标签1.ReadOnly = true;
            this.可操作标签1.Size = new System.Drawing.Size(596, 34);
            this.可操作标签1.TabIndex = 10;
            this.可操作标签1.Text = "手机微信文件传输助手>右下角+>拍摄>电脑微信保存";
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.自动排列容器1);
            this.panel1.Controls.Add(this.分组框1);
            this.panel1.Location = new System.Drawing.Point(4, 94);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(596, 368);
            this.panel1.TabIndex = 0;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.可操作标签1);
            this.flowLayoutPanel1.Controls.Add(this.标签3);
            this.flowLayoutPanel1.Controls.Add(this.panel1);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(23, 16);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(4);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(643, 505);
            this.flowLayoutPanel1.TabIndex = 12;
            // 
            // 选择文件
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(712, 540);
            this.Controls.Add(this.flowLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(6);
            this.MaximizeBox = false;
            this.Name = "选择文件";
            this.Padding = new System.Windows.Forms.Padding(0, 12, 42, 0);
            this.Text = "选择文件";
            this.Load += new System.EventHandler(this.选择文件_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.选择文件_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.选择文件_DragEnter);
            this.自动排列容器1.ResumeLayout(false);
            this.自动排列容器1.PerformLayout();
            this.自动排列容器2.ResumeLayout(false);
            this.自动排列容器2.PerformLayout();
            this.自动排列容器3.ResumeLayout(false);
            this.自动排列容器3.PerformLayout();
            this.分组框1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox二维码)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

    }

    #endregion

    private 收钱快报.按钮 本机;
    private 收钱快报.按钮 桌面;
    private 收钱快报.按钮 图库;
    private 收钱快报.按钮 截图;
    private 收钱快报.按钮 按钮4;
    private 收钱快报.分组框 分组框1;
    private System.Windows.Forms.PictureBox pictureBox二维码;
    private System.Windows.Forms.Label label1;
    private 收钱快报.按钮 微信文件夹;
    private 收钱快报.标签 标签1;
    private 收钱快报.控件.自动排列容器 自动排列容器1;
    private 收钱快报.控件.自动排列容器 自动排列容器2;
    private 收钱快报.控件.自动排列容器 自动排列容器3;
    private 收钱快报.标签 标签3;
    private 收钱快报.可操作标签 可操作标签1;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
}
