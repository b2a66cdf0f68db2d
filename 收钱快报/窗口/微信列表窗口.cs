using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace 收钱快报.窗口
{
    /// <summary>
    /// 微信管理器：保存的每个微信账号（微信.微信账号信息s）一个 微信账号控件（打开/显示、退出/删除、自动登录、收款播报），
    /// 下面是登录新微信。窗口激活时按现在的账号刷新列表
    /// </summary>
    public class 微信列表窗口 : 子窗口类
    {
        // 账号和显示它的控件
        readonly Dictionary<微信账号, 微信账号控件> 账号控件s = new Dictionary<微信账号, 微信账号控件>();
        // 上次刷新控件时账号的微信是否在运行
        readonly Dictionary<微信账号, bool> 刷新时已打开 = new Dictionary<微信账号, bool>();

        private FlowLayoutPanel 账号列表;
        private FlowLayoutPanel flowLayoutPanel1;
        private 按钮 登录新微信按钮;
        private System.ComponentModel.IContainer components = null;

        public 微信列表窗口()
        {
            InitializeComponent();
            刷新();
        }

        /// <summary>
        /// 新账号加上控件，删掉的账号去掉控件；微信打开或退出了的账号刷新它的控件
        /// （控件自己改的勾选不在这里刷新，免得它弹出询问框时被改回去）
        /// </summary>
        void 刷新()
        {
            微信账号[] 账号s;
            lock (微信.微信账号信息s)
                账号s = 微信.微信账号信息s.ToArray();
            账号列表.SuspendLayout();
            foreach (var 项 in 账号控件s.ToArray())
            {
                if (项.Value.IsDisposed || !账号s.Contains(项.Key))
                {
                    账号控件s.Remove(项.Key);
                    刷新时已打开.Remove(项.Key);
                    项.Value.Dispose();
                }
            }
            foreach (var 账号 in 账号s)
            {
                bool 已打开 = 账号.进程已打开;
                if (!账号控件s.TryGetValue(账号, out var 控件))
                {
                    控件 = new 微信账号控件(账号);
                    账号控件s.Add(账号, 控件);
                    账号列表.Controls.Add(控件);
                }
                else if (刷新时已打开[账号] == 已打开)
                    continue;
                刷新时已打开[账号] = 已打开;
                控件.刷新();
            }
            账号列表.ResumeLayout();
        }

        private void 微信列表窗口_Activated(object sender, EventArgs e)
        {
            刷新();
        }

        private void 登录新微信按钮_Click(object sender, EventArgs e)
        {
            // 新开一个微信，登录后钩子报告，它就成了列表里的账号
            new 微信账号().开始运行();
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
            this.账号列表 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.登录新微信按钮 = new 收钱快报.按钮();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // 账号列表
            // 
            this.账号列表.AutoScroll = true;
            this.账号列表.Dock = System.Windows.Forms.DockStyle.Fill;
            this.账号列表.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.账号列表.Name = "账号列表";
            this.账号列表.TabIndex = 0;
            this.账号列表.WrapContents = false;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.登录新微信按钮);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // 登录新微信按钮
            // 
            this.登录新微信按钮.Name = "登录新微信按钮";
            this.登录新微信按钮.TabIndex = 0;
            this.登录新微信按钮.Text = "登录新微信";
            this.toolTip.SetToolTip(this.登录新微信按钮, "打开一个新的电脑版微信,登录后会列在上面");
            this.登录新微信按钮.UseVisualStyleBackColor = true;
            this.登录新微信按钮.字体大小缩放度 = 0F;
            this.登录新微信按钮.字体样式 = System.Drawing.FontStyle.Regular;
            this.登录新微信按钮.Click += new System.EventHandler(this.登录新微信按钮_Click);
            // 
            // 微信列表窗口
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(420, 480);
            this.Controls.Add(this.账号列表);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "微信列表窗口";
            this.Text = "微信管理";
            this.Activated += new System.EventHandler(this.微信列表窗口_Activated);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
