using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace 收钱快报.窗口
{
    /// <summary>
    /// 免费版偶尔弹出的广告窗口：在自己的线程里运行（登录成功.初始化百度一下），
    /// 用百度搜索“收款播报软件”。主窗口这时显示 关闭广告 按钮，窗口关闭后把它藏起来
    /// </summary>
    public class 百度一下 : 收钱快报窗口类
    {
        const string 搜索网址 = "https://www.baidu.com/s?wd=%E6%94%B6%E6%AC%BE%E6%92%AD%E6%8A%A5%E8%BD%AF%E4%BB%B6";

        private 后台监控浏览器 浏览器;
        private System.ComponentModel.IContainer components = null;

        public 百度一下()
        {
            InitializeComponent();
        }

        private void 百度一下_Load(object sender, EventArgs e)
        {
            浏览器.Navigate(搜索网址);
        }

        private void 百度一下_FormClosed(object sender, FormClosedEventArgs e)
        {
            主窗口类.Def.开始执行(主窗口类.Def.button关闭广告.Hide);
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
            this.浏览器 = new 收钱快报.后台监控浏览器();
            this.SuspendLayout();
            // 
            // 浏览器
            // 
            this.浏览器.Dock = System.Windows.Forms.DockStyle.Fill;
            this.浏览器.Name = "浏览器";
            this.浏览器.TabIndex = 0;
            // 
            // 百度一下
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.浏览器);
            this.Name = "百度一下";
            this.Text = "百度一下";
            this.Load += new System.EventHandler(this.百度一下_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.百度一下_FormClosed);
            this.ResumeLayout(false);
        }
    }
}
