using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace 收钱快报
{
    /// <summary>
    /// 下载一个文件并显示进度：显示后开始把 网址 下载到 路径，下载完关闭窗口（OK）。
    /// 出错或被关掉时删除没下载完的文件（Abort / Cancel）
    /// </summary>
    public class 进度条 : 收钱快报窗口类
    {
        readonly Uri 网址;
        readonly string 路径;
        WebClient 下载;

        private 标签 标签1;
        private ProgressBar progressBar1;
        private 按钮 取消按钮;
        private TableLayoutPanel tableLayoutPanel1;
        private System.ComponentModel.IContainer components = null;

        public 进度条(Uri 网址, string 路径)
        {
            this.网址 = 网址;
            this.路径 = 路径;
            InitializeComponent();
            Text = "正在下载:" + Path.GetFileName(路径);
        }

        private void 进度条_Shown(object sender, EventArgs e)
        {
            try
            {
                var 文件夹 = Path.GetDirectoryName(路径);
                if (!string.IsNullOrEmpty(文件夹))
                    Directory.CreateDirectory(文件夹);
                下载 = new WebClient();
                下载.DownloadProgressChanged += 下载_DownloadProgressChanged;
                下载.DownloadFileCompleted += 下载_DownloadFileCompleted;
                下载.DownloadFileAsync(网址, 路径);
            }
            catch (Exception ex)
            {
                下载失败(ex);
            }
        }

        private void 下载_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // 服务器没给长度时 TotalBytesToReceive 是 -1，只显示已下载的
            if (e.TotalBytesToReceive > 0)
            {
                progressBar1.Value = Math.Max(0, Math.Min(100, e.ProgressPercentage));
                标签1.Text = string.Format("已下载 {0:0.0}MB / {1:0.0}MB", e.BytesReceived / 1048576.0, e.TotalBytesToReceive / 1048576.0);
            }
            else
                标签1.Text = string.Format("已下载 {0:0.0}MB", e.BytesReceived / 1048576.0);
        }

        private void 下载_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                删除没下载完的文件();
                return;
            }
            if (e.Error != null)
            {
                下载失败(e.Error);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        void 下载失败(Exception ex)
        {
            公共功能.记录异常(ex, "下载" + 网址);
            删除没下载完的文件();
            主窗口类.提醒("下载失败:" + ex.Message);
            DialogResult = DialogResult.Abort;
            Close();
        }

        void 删除没下载完的文件()
        {
            try
            {
                if (File.Exists(路径))
                    File.Delete(路径);
            }
            catch (Exception)
            {
            }
        }

        private void 进度条_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 还在下载时关窗口就是取消下载
            if (下载 != null && 下载.IsBusy)
                下载.CancelAsync();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                下载?.Dispose();
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.标签1 = new 收钱快报.标签();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.取消按钮 = new 收钱快报.按钮();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.Controls.Add(this.标签1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.progressBar1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.取消按钮, 0, 2);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(8, 8);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // 标签1
            // 
            this.标签1.AutoSize = true;
            this.标签1.Margin = new System.Windows.Forms.Padding(4);
            this.标签1.Name = "标签1";
            this.标签1.TabIndex = 0;
            this.标签1.Text = "正在连接...";
            // 
            // progressBar1
            // 
            this.progressBar1.Margin = new System.Windows.Forms.Padding(4);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(460, 28);
            this.progressBar1.TabIndex = 1;
            // 
            // 取消按钮
            // 
            this.取消按钮.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.取消按钮.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.取消按钮.Name = "取消按钮";
            this.取消按钮.TabIndex = 2;
            this.取消按钮.Text = "取消";
            this.取消按钮.UseVisualStyleBackColor = true;
            this.取消按钮.字体大小缩放度 = 0F;
            this.取消按钮.字体样式 = System.Drawing.FontStyle.Regular;
            // 
            // 进度条
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.取消按钮;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "进度条";
            this.Padding = new System.Windows.Forms.Padding(8);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.进度条_FormClosing);
            this.Shown += new System.EventHandler(this.进度条_Shown);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
