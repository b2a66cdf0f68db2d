using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using 收钱快报.ServiceReference2;

namespace 收钱快报.窗口
{
    /// <summary>
    /// 充值卡续费与会员转让，都由厂商服务器办理：选项卡 0 转让会员，1 卡号充值。
    /// 显示服务器的回答，办完后从服务器重新取会员时长显示（时长只由服务器决定）
    /// </summary>
    public class 充值卡号 : 子窗口类
    {
        public TabControl tabControl1;
        private TabPage 转让会员页;
        private TabPage 卡号充值页;
        private 标签 标签1;
        private TextBox 对方微信号框;
        private 按钮 转让按钮;
        private 标签 标签2;
        private TextBox 卡号框;
        private 按钮 充值按钮;
        private 标签 结果标签;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private System.ComponentModel.IContainer components = null;

        public 充值卡号()
        {
            InitializeComponent();
            结果标签.Text = 会员时长();
        }

        static string 会员时长()
        {
            var 登陆值 = 在线服务.登陆值;
            if (登陆值 == null)
                return "未登录";
            if (登陆值.使用期 <= TimeSpan.Zero)
                return "会员已到期";
            return string.Format("会员剩余{0}天", 登陆值.使用期.Days + 1);
        }

        private void 转让按钮_Click(object sender, EventArgs e)
        {
            var 微信号 = 对方微信号框.Text.Trim();
            if (!主窗口类.信息框("是否把会员转让给" + 微信号 + "?"))
                return;
            办理(c => c.转让会员(在线服务.id, 微信号));
        }

        private void 充值按钮_Click(object sender, EventArgs e)
        {
            var 卡号 = 卡号框.Text.Trim();
            办理(c => c.卡号充值(在线服务.id, 卡号));
        }

        /// <summary>
        /// 在后台请服务器办理，回答和重新取到的会员时长显示在窗口上
        /// </summary>
        void 办理(Func<服务客户端, string> 调用)
        {
            转让按钮.Enabled = 充值按钮.Enabled = false;
            结果标签.Text = "正在办理...";
            Task.Factory.StartNew(() =>
            {
                string 回答 = ServiceInvoke.Invoke(调用) ?? "连接服务器失败,请稍后再试";
                try
                {
                    在线服务.同步会员时长();
                    在线服务.账号信息更新显示?.Invoke();
                }
                catch (Exception ex)
                {
                    公共功能.记录异常(ex, "办理后同步会员时长");
                }
                主窗口类.提醒(回答);
                开始执行(() =>
                {
                    结果标签.Text = 回答 + "\r\n" + 会员时长();
                    转让按钮.Enabled = 充值按钮.Enabled = true;
                });
            });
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
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.转让会员页 = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.标签1 = new 收钱快报.标签();
            this.对方微信号框 = new System.Windows.Forms.TextBox();
            this.转让按钮 = new 收钱快报.按钮();
            this.卡号充值页 = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.标签2 = new 收钱快报.标签();
            this.卡号框 = new System.Windows.Forms.TextBox();
            this.充值按钮 = new 收钱快报.按钮();
            this.结果标签 = new 收钱快报.标签();
            this.tabControl1.SuspendLayout();
            this.转让会员页.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.卡号充值页.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.转让会员页);
            this.tabControl1.Controls.Add(this.卡号充值页);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(480, 150);
            this.tabControl1.TabIndex = 0;
            // 
            // 转让会员页
            // 
            this.转让会员页.Controls.Add(this.tableLayoutPanel1);
            this.转让会员页.Name = "转让会员页";
            this.转让会员页.Padding = new System.Windows.Forms.Padding(4);
            this.转让会员页.TabIndex = 0;
            this.转让会员页.Text = "转让会员";
            this.转让会员页.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.标签1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.对方微信号框, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.转让按钮, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // 标签1
            // 
            this.标签1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.标签1.AutoSize = true;
            this.标签1.Name = "标签1";
            this.标签1.TabIndex = 0;
            this.标签1.Text = "转让给微信号:";
            // 
            // 对方微信号框
            // 
            this.对方微信号框.Dock = System.Windows.Forms.DockStyle.Fill;
            this.对方微信号框.Margin = new System.Windows.Forms.Padding(4);
            this.对方微信号框.Name = "对方微信号框";
            this.对方微信号框.TabIndex = 1;
            // 
            // 转让按钮
            // 
            this.转让按钮.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.转让按钮.Name = "转让按钮";
            this.转让按钮.TabIndex = 2;
            this.转让按钮.Text = "转让";
            this.toolTip.SetToolTip(this.转让按钮, "把本账号剩余的会员时长转给另一个微信号");
            this.转让按钮.UseVisualStyleBackColor = true;
            this.转让按钮.字体大小缩放度 = 0F;
            this.转让按钮.字体样式 = System.Drawing.FontStyle.Regular;
            this.转让按钮.Click += new System.EventHandler(this.转让按钮_Click);
            // 
            // 卡号充值页
            // 
            this.卡号充值页.Controls.Add(this.tableLayoutPanel2);
            this.卡号充值页.Name = "卡号充值页";
            this.卡号充值页.Padding = new System.Windows.Forms.Padding(4);
            this.卡号充值页.TabIndex = 1;
            this.卡号充值页.Text = "卡号充值";
            this.卡号充值页.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.标签2, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.卡号框, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.充值按钮, 1, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // 标签2
            // 
            this.标签2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.标签2.AutoSize = true;
            this.标签2.Name = "标签2";
            this.标签2.TabIndex = 0;
            this.标签2.Text = "充值卡号:";
            // 
            // 卡号框
            // 
            this.卡号框.Dock = System.Windows.Forms.DockStyle.Fill;
            this.卡号框.Margin = new System.Windows.Forms.Padding(4);
            this.卡号框.Name = "卡号框";
            this.卡号框.TabIndex = 1;
            // 
            // 充值按钮
            // 
            this.充值按钮.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.充值按钮.Name = "充值按钮";
            this.充值按钮.TabIndex = 2;
            this.充值按钮.Text = "充值";
            this.充值按钮.UseVisualStyleBackColor = true;
            this.充值按钮.字体大小缩放度 = 0F;
            this.充值按钮.字体样式 = System.Drawing.FontStyle.Regular;
            this.充值按钮.Click += new System.EventHandler(this.充值按钮_Click);
            // 
            // 结果标签
            // 
            this.结果标签.Dock = System.Windows.Forms.DockStyle.Fill;
            this.结果标签.Name = "结果标签";
            this.结果标签.Padding = new System.Windows.Forms.Padding(8);
            this.结果标签.TabIndex = 1;
            // 
            // 充值卡号
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(480, 260);
            this.Controls.Add(this.结果标签);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "充值卡号";
            this.Text = "充值卡续费,会员转让";
            this.tabControl1.ResumeLayout(false);
            this.转让会员页.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.卡号充值页.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
