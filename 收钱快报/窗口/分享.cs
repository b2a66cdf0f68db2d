/*
 * Shows the user's personal share link and, if one is saved, the merged payment-code link, and
 * copies either to the clipboard with a fixed advert text in front. On load, 分享_Load builds the
 * personal link from 微信.微信号, reads the merged-code text from settings, and asks the online service
 * for a share description. The service result is handed to 更新, which fills the description box and
 * a tooltip and stores the membership period on 在线服务.登陆值. The other buttons switch the main window
 * to other views.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace 收钱快报.窗口
{
    public class 分享 : 收钱快报窗口类
    {
        /// <summary>
        /// Advert text placed directly before the link by both copy handlers.
        /// </summary>
        private const String 渐渐 = "支持支付宝,微信和银行收款码收款播报,零费率,立即到账";

        LinkLabel linkLabel1;
        LinkLabel linkLabel2;
        Label label2;
        private 按钮 button1;
        private 按钮 button2;
        Label label3;
        private 按钮 button3;
        private 按钮 button收益记录;
        private 按钮 button5;
        private 按钮 button4;
        FlowLayoutPanel flowLayoutPanel1;
        FlowLayoutPanel flowLayoutPanel2;
        Panel panel1;
        可操作标签 label说明;
        private 选择框 显示下载;
        private 按钮 按钮1;
        string 名称 = "收钱快报";
        private IContainer components = null;

        public 分享(String 名称)
        {
            this.名称 = 名称;
            InitializeComponent();
        }

        public static string 取分享地址()
        {
            return "http://" + 微信.微信号 + ".paysound.example";
        }


        private void 分享_Load(object sender, EventArgs e)
        {
            // The id is used as a subdomain only when it is already all lowercase, since host
            // names ignore case. An id with capitals is put in the query string instead, so its
            // case is kept.
            if(微信.微信号.ToLower() == 微信.微信号)
                linkLabel1.Text = 取分享地址();
            else 
                linkLabel1.Text = "www.paysound.example/?d&i=" + 微信.微信号;

            // If no merged code is saved, linkLabel2 stays empty. button1_Click checks for this.
            if(微信支付宝收款语音播报.Properties.Settings.Default.合并收款码文本 != "")
            {
                linkLabel2.Text = 微信支付宝收款语音播报.Properties.Settings.Default.合并收款码文本 + "/?d";
            }

            // Sends the share-description request with 在线服务.id and passes 更新 as the handler for
            // its result.
            在线服务.执行(A => ((ServiceReference2.ServerClient)A).取分享说明(在线服务.id), new 在线服务.带参数的函数类型<ServiceReference2.分享说明返回值>(更新));
        }


        void 更新(ServiceReference2.分享说明返回值 B)
        {
            this.开始执行(() =>
            {
                label说明.Text = B.说明;
                toolTip.SetToolTip(button收益记录, B.说明);
                在线服务.登陆值.使用期 = B.会员timeSpan;
            });
        }


        private void button2_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(渐渐 + linkLabel1.Text);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // An empty label means no merged code exists yet. The user is prompted, sent to the
            // collection tab, and this window is closed.
            if(linkLabel2.Text != "")
                Clipboard.SetText(渐渐 + linkLabel2.Text);
            else
            {
                主窗口类.提醒("请先合并收款码");
				主窗口类.收钱选项卡();
                this.Close();
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            自推广操作窗口.分享软件();
        }

        private void button4_Click(object sender, EventArgs e)
        {
            查看收益记录();
        }

        private void linkLabel1_Click(object sender, EventArgs e)
        {

        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            e.Link.Visited = true;
            // Opens whatever text the label shows, so the launched address always matches the
            // displayed one.
            System.Diagnostics.Process.Start((sender as LinkLabel).Text);
        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            e.Link.Visited = true;
            System.Diagnostics.Process.Start((sender as LinkLabel).Text);
        }

        private void button4_Click_1(object sender, EventArgs e)
        {
            主窗口类.Def.视图列表.选择("天数排行榜");
        }

        internal static void 查看收益记录()
        {
            主窗口类.Def.视图列表.选择("收益记录");
        }

        private void 显示下载_CheckedChanged(object sender, EventArgs e)
        {
            // The checkbox is bound to the 显示下载地址 setting with OnPropertyChanged, so the setting
            // already holds the new value. This queues the main window's post-login setup to run
            // again and pick up that value.
            添加唯一空闲执行(主窗口类.Def._登录成功窗口初始化);
        }

        private void 按钮1_Click(object sender, EventArgs e)
        {
            "https://mp.weixin.qq.com/s/ZRexnJpIei8NyliSi3ZiMg".打开网址();
            // TopMost is turned off so the opened browser can come to the front.
            TopMost = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.button4 = new 按钮();
            this.button3 = new 按钮();
            this.button2 = new 按钮();
            this.button1 = new 按钮();
            this.linkLabel2 = new LinkLabel();
            this.linkLabel1 = new LinkLabel();
            this.button5 = new 按钮();
            this.button收益记录 = new 按钮();
            this.label3 = new Label();
            this.label2 = new Label();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.flowLayoutPanel2 = new FlowLayoutPanel();
            this.panel1 = new Panel();
            this.label说明 = new 可操作标签();
            this.显示下载 = new 选择框();
            this.按钮1 = new 按钮();
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // button4
            // 
            this.button4.AutoSize = true;
            this.button4.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.button4.ForeColor = Color.Black;
            this.button4.Location = new Point(0, 146);
            this.button4.Margin = new Padding(4, 4, 4, 4);
            this.button4.MinimumSize = new Size(36, 24);
            this.button4.Name = "button4";
            this.button4.Size = new Size(92, 34);
            this.button4.TabIndex = 5;
            this.button4.Text = "排行榜";
            this.toolTip.SetToolTip(this.button4, "天数排行榜");
            this.button4.UseVisualStyleBackColor = true;
            this.button4.字体大小缩放度 = 0F;
            this.button4.字体样式 = FontStyle.Regular;
            this.button4.Click += new EventHandler(this.button4_Click_1);
            // 
            // button3
            // 
            this.button3.AutoSize = true;
            this.button3.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.button3.ForeColor = Color.Black;
            this.button3.Location = new Point(0, 5);
            this.button3.Margin = new Padding(4, 4, 4, 4);
            this.button3.MinimumSize = new Size(36, 24);
            this.button3.Name = "button3";
            this.button3.Size = new Size(140, 34);
            this.button3.TabIndex = 4;
            this.button3.Text = "分享安装包";
            this.toolTip.SetToolTip(this.button3, "粘贴发送给朋友即可,系统会知道是你分享的");
            this.button3.UseVisualStyleBackColor = true;
            this.button3.字体大小缩放度 = 0F;
            this.button3.字体样式 = FontStyle.Regular;
            this.button3.Click += new EventHandler(this.button3_Click);
            // 
            // button2
            // 
            this.button2.AutoSize = true;
            this.button2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.button2.ForeColor = Color.Black;
            this.button2.Location = new Point(292, 4);
            this.button2.Margin = new Padding(4, 4, 4, 4);
            this.button2.MinimumSize = new Size(36, 24);
            this.button2.Name = "button2";
            this.button2.Size = new Size(116, 34);
            this.button2.TabIndex = 3;
            this.button2.Text = "复制链接";
            this.toolTip.SetToolTip(this.button2, "粘贴发送给朋友即可,系统会知道是你分享的");
            this.button2.UseVisualStyleBackColor = true;
            this.button2.字体大小缩放度 = 0F;
            this.button2.字体样式 = FontStyle.Regular;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.AutoSize = true;
            this.button1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.button1.ForeColor = Color.Black;
            this.button1.Location = new Point(498, 4);
            this.button1.Margin = new Padding(4, 4, 4, 4);
            this.button1.MinimumSize = new Size(36, 24);
            this.button1.Name = "button1";
            this.button1.Size = new Size(68, 34);
            this.button1.TabIndex = 3;
            this.button1.Text = "复制";
            this.toolTip.SetToolTip(this.button1, "粘贴发送给朋友即可,系统会知道是你分享的");
            this.button1.UseVisualStyleBackColor = true;
            this.button1.字体大小缩放度 = 0F;
            this.button1.字体样式 = FontStyle.Regular;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // linkLabel2
            // 
            this.linkLabel2.AutoSize = true;
            this.linkLabel2.Location = new Point(250, 12);
            this.linkLabel2.Margin = new Padding(4, 12, 4, 0);
            this.linkLabel2.MinimumSize = new Size(240, 0);
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.Size = new Size(240, 24);
            this.linkLabel2.TabIndex = 0;
            this.toolTip.SetToolTip(this.linkLabel2, "通过合并的收款码分享:");
            this.linkLabel2.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new Point(130, 12);
            this.linkLabel1.Margin = new Padding(4, 12, 4, 0);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new Size(154, 24);
            this.linkLabel1.TabIndex = 0;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "www.paysound.example";
            this.toolTip.SetToolTip(this.linkLabel1, "域名并不区分大小写");
            this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // button5
            // 
            this.button5.AutoSize = true;
            this.button5.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.button5.DialogResult = DialogResult.Retry;
            this.button5.ForeColor = Color.Black;
            this.button5.Location = new Point(4, 239);
            this.button5.Margin = new Padding(4, 4, 4, 4);
            this.button5.MinimumSize = new Size(36, 24);
            this.button5.Name = "button5";
            this.button5.Size = new Size(68, 34);
            this.button5.TabIndex = 10;
            this.button5.Text = "返回";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.字体大小缩放度 = 0F;
            this.button5.字体样式 = FontStyle.Regular;
            // 
            // button收益记录
            // 
            this.button收益记录.AutoSize = true;
            this.button收益记录.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.button收益记录.ForeColor = Color.Black;
            this.button收益记录.Location = new Point(0, 71);
            this.button收益记录.Margin = new Padding(4, 4, 4, 4);
            this.button收益记录.MinimumSize = new Size(36, 24);
            this.button收益记录.Name = "button收益记录";
            this.button收益记录.Size = new Size(116, 34);
            this.button收益记录.TabIndex = 5;
            this.button收益记录.Text = "收益记录";
            this.button收益记录.UseVisualStyleBackColor = true;
            this.button收益记录.字体大小缩放度 = 0F;
            this.button收益记录.字体样式 = FontStyle.Regular;
            this.button收益记录.Click += new EventHandler(this.button4_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(4, 12);
            this.label3.Margin = new Padding(4, 12, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new Size(118, 24);
            this.label3.TabIndex = 0;
            this.label3.Text = "分享链接:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(4, 12);
            this.label2.Margin = new Padding(4, 12, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(238, 24);
            this.label2.TabIndex = 0;
            this.label2.Text = "通过合并收款码分享:";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.label2);
            this.flowLayoutPanel1.Controls.Add(this.linkLabel2);
            this.flowLayoutPanel1.Controls.Add(this.button1);
            this.flowLayoutPanel1.Location = new Point(42, 146);
            this.flowLayoutPanel1.Margin = new Padding(4, 4, 4, 4);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new Size(570, 42);
            this.flowLayoutPanel1.TabIndex = 11;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.AutoSize = true;
            this.flowLayoutPanel2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel2.Controls.Add(this.label3);
            this.flowLayoutPanel2.Controls.Add(this.linkLabel1);
            this.flowLayoutPanel2.Controls.Add(this.button2);
            this.flowLayoutPanel2.Location = new Point(42, 36);
            this.flowLayoutPanel2.Margin = new Padding(4, 4, 4, 4);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new Size(412, 42);
            this.flowLayoutPanel2.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.panel1.Controls.Add(this.button4);
            this.panel1.Controls.Add(this.button3);
            this.panel1.Controls.Add(this.button收益记录);
            this.panel1.Controls.Add(this.button5);
            this.panel1.Location = new Point(582, 218);
            this.panel1.Margin = new Padding(4, 4, 4, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(144, 277);
            this.panel1.TabIndex = 13;
            // 
            // label说明
            // 
            this.label说明.BorderStyle = BorderStyle.FixedSingle;
            this.label说明.Location = new Point(42, 218);
            this.label说明.Margin = new Padding(4, 4, 4, 4);
            this.label说明.Multiline = true;
            this.label说明.Name = "label说明";
            this.label说明.ReadOnly = true;
            this.label说明.Size = new Size(532, 412);
            this.label说明.TabIndex = 0;
            // 
            // 显示下载
            // 
            this.显示下载.AutoSize = true;
            this.显示下载.Checked = 微信支付宝收款语音播报.Properties.Settings.Default.显示下载地址;
            this.显示下载.CheckState = CheckState.Checked;
            this.显示下载.DataBindings.Add(new Binding("Checked", 微信支付宝收款语音播报.Properties.Settings.Default, "显示下载地址", true, DataSourceUpdateMode.OnPropertyChanged));
            this.显示下载.ImeMode = ImeMode.NoControl;
            this.显示下载.Location = new Point(50, 100);
            this.显示下载.Margin = new Padding(4, 4, 4, 4);
            this.显示下载.Name = "显示下载";
            this.显示下载.Size = new Size(293, 28);
            this.显示下载.TabIndex = 65;
            this.显示下载.Text = "主窗口标题显示分享链接";
            this.显示下载.UseVisualStyleBackColor = true;
            this.显示下载.CheckedChanged += new EventHandler(this.显示下载_CheckedChanged);
            // 
            // 按钮1
            // 
            this.按钮1.AutoSize = true;
            this.按钮1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.按钮1.ForeColor = Color.Black;
            this.按钮1.Location = new Point(401, 94);
            this.按钮1.Margin = new Padding(4);
            this.按钮1.MinimumSize = new Size(36, 24);
            this.按钮1.Name = "按钮1";
            this.按钮1.Size = new Size(116, 34);
            this.按钮1.TabIndex = 4;
            this.按钮1.Text = "视频示例";
            this.按钮1.UseVisualStyleBackColor = true;
            this.按钮1.字体大小缩放度 = 0F;
            this.按钮1.字体样式 = FontStyle.Regular;
            this.按钮1.Click += new EventHandler(this.按钮1_Click);
            // 
            // 分享
            // 
            this.AutoScaleDimensions = new SizeF(12F, 24F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.ClientSize = new Size(751, 646);
            this.Controls.Add(this.显示下载);
            this.Controls.Add(this.按钮1);
            this.Controls.Add(this.label说明);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.flowLayoutPanel2);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Margin = new Padding(6, 6, 6, 6);
            this.Name = "分享";
            this.Text = "分享";
            this.Load += new EventHandler(this.分享_Load);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
