using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using 收钱快报.ServiceReference2;

namespace 收钱快报
{
    /// <summary>
    /// 软件推广：服务器给的推广说明和已推荐的用户数（推荐数据，打开前由主窗口取来），
    /// 复制分享链接，分享安装包（文件名带着自己的微信号，朋友安装后就是自己推荐的用户）
    /// </summary>
    public class 自推广操作窗口 : 子窗口类
    {
        /// <summary>
        /// 服务器给的推广人数据；为 null 时主窗口打开 分享 窗口
        /// </summary>
        public static 推广人数据 推荐数据;

        /// <summary>
        /// 把带自己微信号的安装包（没有时先下载）复制到粘贴板，粘贴到微信里发给朋友
        /// </summary>
        public static void 分享软件()
        {
            try
            {
                var 路径 = 软件运行.更新下载();
                if (!File.Exists(路径))
                    return;
                var 文件s = new StringCollection();
                文件s.Add(路径);
                Clipboard.SetFileDropList(文件s);
                主窗口类.提醒("安装包已复制,粘贴发送给朋友即可");
            }
            catch (Exception ex)
            {
                公共功能.记录异常(ex, "分享软件");
                主窗口类.提醒("分享安装包失败:" + ex.Message);
            }
        }

        private 可操作标签 推广说明标签;
        private 标签 推荐用户数标签;
        private FlowLayoutPanel flowLayoutPanel1;
        private 按钮 复制链接按钮;
        private 按钮 分享安装包按钮;
        private TableLayoutPanel tableLayoutPanel1;
        private System.ComponentModel.IContainer components = null;

        public 自推广操作窗口()
        {
            InitializeComponent();
            if (推荐数据 != null)
            {
                推广说明标签.Text = 推荐数据.推广说明;
                推荐用户数标签.Text = "已推荐用户:" + 推荐数据.推荐用户数 + "位";
            }
        }

        private void 复制链接按钮_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(窗口.分享.取分享地址());
            主窗口类.提醒("分享链接已复制,粘贴发送给朋友即可");
        }

        private void 分享安装包按钮_Click(object sender, EventArgs e)
        {
            分享软件();
        }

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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.推广说明标签 = new 收钱快报.可操作标签();
            this.推荐用户数标签 = new 收钱快报.标签();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.复制链接按钮 = new 收钱快报.按钮();
            this.分享安装包按钮 = new 收钱快报.按钮();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.推广说明标签, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.推荐用户数标签, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // 推广说明标签
            // 
            this.推广说明标签.Dock = System.Windows.Forms.DockStyle.Fill;
            this.推广说明标签.Margin = new System.Windows.Forms.Padding(4);
            this.推广说明标签.Multiline = true;
            this.推广说明标签.Name = "推广说明标签";
            this.推广说明标签.ReadOnly = true;
            this.推广说明标签.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.推广说明标签.TabIndex = 0;
            // 
            // 推荐用户数标签
            // 
            this.推荐用户数标签.AutoSize = true;
            this.推荐用户数标签.Margin = new System.Windows.Forms.Padding(4);
            this.推荐用户数标签.Name = "推荐用户数标签";
            this.推荐用户数标签.TabIndex = 1;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.复制链接按钮);
            this.flowLayoutPanel1.Controls.Add(this.分享安装包按钮);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.TabIndex = 2;
            // 
            // 复制链接按钮
            // 
            this.复制链接按钮.Name = "复制链接按钮";
            this.复制链接按钮.TabIndex = 0;
            this.复制链接按钮.Text = "复制链接";
            this.toolTip.SetToolTip(this.复制链接按钮, "粘贴发送给朋友即可,系统会知道是你分享的");
            this.复制链接按钮.UseVisualStyleBackColor = true;
            this.复制链接按钮.字体大小缩放度 = 0F;
            this.复制链接按钮.字体样式 = System.Drawing.FontStyle.Regular;
            this.复制链接按钮.Click += new System.EventHandler(this.复制链接按钮_Click);
            // 
            // 分享安装包按钮
            // 
            this.分享安装包按钮.Name = "分享安装包按钮";
            this.分享安装包按钮.TabIndex = 1;
            this.分享安装包按钮.Text = "分享安装包";
            this.toolTip.SetToolTip(this.分享安装包按钮, "粘贴发送给朋友即可,系统会知道是你分享的");
            this.分享安装包按钮.UseVisualStyleBackColor = true;
            this.分享安装包按钮.字体大小缩放度 = 0F;
            this.分享安装包按钮.字体样式 = System.Drawing.FontStyle.Regular;
            this.分享安装包按钮.Click += new System.EventHandler(this.分享安装包按钮_Click);
            // 
            // 自推广操作窗口
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(480, 300);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "自推广操作窗口";
            this.Padding = new System.Windows.Forms.Padding(8);
            this.Text = "软件推广";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
