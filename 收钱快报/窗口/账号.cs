using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace 收钱快报.窗口
{
    /// <summary>
    /// 软件账号：显示登录的微信账号和会员到期时间；授权模式下填写授权商给的商户编号（授权信息），
    /// 上传授权统计金额时用它。确定保存商户编号并返回 OK
    /// </summary>
    public class 账号 : 子窗口类
    {
        /// <summary>
        /// 授权模式下本机的授权信息，存在 授权信息类 表里（只有一行）
        /// </summary>
        public class 授权信息类 : 数据库.SQLiteHelper.存储类型
        {
            /// <summary>
            /// 授权商给这家店的商户编号
            /// </summary>
            public string 商户编号 { get; set; }
        }

        static 授权信息类 t授权信息;
        /// <summary>
        /// 授权信息（第一次用时从数据库读出，没有时建一行空的）
        /// </summary>
        public static 授权信息类 授权信息
        {
            get
            {
                if (t授权信息 == null)
                    t授权信息 = 数据库.默认.恢复ListAll<授权信息类>(() => new[] { new 授权信息类() })[0];
                return t授权信息;
            }
        }

        /// <summary>
        /// 授权模式登录后：还没有商户编号时打开账号窗口让店主填写
        /// </summary>
        public static void 配置授权信息()
        {
            if (文本.is空(授权信息.商户编号))
                主窗口类.Def.切换窗口<账号>();
        }

        private 标签 标签1;
        private 标签 标签2;
        private 标签 标签3;
        private 标签 标签4;
        private 可操作标签 微信号标签;
        private 可操作标签 昵称标签;
        private 可操作标签 会员到期标签;
        private TextBox 商户编号框;
        private FlowLayoutPanel flowLayoutPanel1;
        private 按钮 确定按钮;
        private 按钮 取消按钮;
        private TableLayoutPanel tableLayoutPanel1;
        private System.ComponentModel.IContainer components = null;

        public 账号()
        {
            InitializeComponent();
            微信号标签.Text = 微信.微信号;
            昵称标签.Text = 微信.微信昵称;
            if (在线服务.登陆值 == null)
                会员到期标签.Text = "未登录";
            else if (在线服务.登陆值.使用期 <= TimeSpan.Zero)
                会员到期标签.Text = "会员已到期";
            else
                会员到期标签.Text = 微信.用于登录的微信.会员到期日期.ToString("yyyy-MM-dd HH:mm");
            // 商户编号只在授权模式下用
            标签4.Visible = 商户编号框.Visible = 公共功能.授权模式;
            商户编号框.Text = 授权信息.商户编号;
        }

        private void 确定按钮_Click(object sender, EventArgs e)
        {
            if (公共功能.授权模式 && 授权信息.商户编号 != 商户编号框.Text.Trim())
            {
                授权信息.商户编号 = 商户编号框.Text.Trim();
                数据库.默认.保存(授权信息);
            }
            DialogResult = DialogResult.OK;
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
            this.标签1 = new 收钱快报.标签();
            this.微信号标签 = new 收钱快报.可操作标签();
            this.标签2 = new 收钱快报.标签();
            this.昵称标签 = new 收钱快报.可操作标签();
            this.标签3 = new 收钱快报.标签();
            this.会员到期标签 = new 收钱快报.可操作标签();
            this.标签4 = new 收钱快报.标签();
            this.商户编号框 = new System.Windows.Forms.TextBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.确定按钮 = new 收钱快报.按钮();
            this.取消按钮 = new 收钱快报.按钮();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.Controls.Add(this.标签1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.微信号标签, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.标签2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.昵称标签, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.标签3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.会员到期标签, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.标签4, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.商户编号框, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 1, 4);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(8, 8);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // 标签1
            // 
            this.标签1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.标签1.AutoSize = true;
            this.标签1.Name = "标签1";
            this.标签1.TabIndex = 0;
            this.标签1.Text = "微信号:";
            // 
            // 微信号标签
            // 
            this.微信号标签.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.微信号标签.Margin = new System.Windows.Forms.Padding(4);
            this.微信号标签.Name = "微信号标签";
            this.微信号标签.ReadOnly = true;
            this.微信号标签.Size = new System.Drawing.Size(280, 28);
            this.微信号标签.TabIndex = 1;
            // 
            // 标签2
            // 
            this.标签2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.标签2.AutoSize = true;
            this.标签2.Name = "标签2";
            this.标签2.TabIndex = 2;
            this.标签2.Text = "昵称:";
            // 
            // 昵称标签
            // 
            this.昵称标签.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.昵称标签.Margin = new System.Windows.Forms.Padding(4);
            this.昵称标签.Name = "昵称标签";
            this.昵称标签.ReadOnly = true;
            this.昵称标签.Size = new System.Drawing.Size(280, 28);
            this.昵称标签.TabIndex = 3;
            // 
            // 标签3
            // 
            this.标签3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.标签3.AutoSize = true;
            this.标签3.Name = "标签3";
            this.标签3.TabIndex = 4;
            this.标签3.Text = "会员到期:";
            // 
            // 会员到期标签
            // 
            this.会员到期标签.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.会员到期标签.Margin = new System.Windows.Forms.Padding(4);
            this.会员到期标签.Name = "会员到期标签";
            this.会员到期标签.ReadOnly = true;
            this.会员到期标签.Size = new System.Drawing.Size(280, 28);
            this.会员到期标签.TabIndex = 5;
            // 
            // 标签4
            // 
            this.标签4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.标签4.AutoSize = true;
            this.标签4.Name = "标签4";
            this.标签4.TabIndex = 6;
            this.标签4.Text = "商户编号:";
            // 
            // 商户编号框
            // 
            this.商户编号框.Margin = new System.Windows.Forms.Padding(4);
            this.商户编号框.Name = "商户编号框";
            this.商户编号框.Size = new System.Drawing.Size(280, 34);
            this.商户编号框.TabIndex = 7;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.确定按钮);
            this.flowLayoutPanel1.Controls.Add(this.取消按钮);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.TabIndex = 8;
            // 
            // 确定按钮
            // 
            this.确定按钮.Name = "确定按钮";
            this.确定按钮.TabIndex = 0;
            this.确定按钮.Text = "确定";
            this.确定按钮.UseVisualStyleBackColor = true;
            this.确定按钮.字体大小缩放度 = 0F;
            this.确定按钮.字体样式 = System.Drawing.FontStyle.Regular;
            this.确定按钮.Click += new System.EventHandler(this.确定按钮_Click);
            // 
            // 取消按钮
            // 
            this.取消按钮.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.取消按钮.Name = "取消按钮";
            this.取消按钮.TabIndex = 1;
            this.取消按钮.Text = "取消";
            this.取消按钮.UseVisualStyleBackColor = true;
            this.取消按钮.字体大小缩放度 = 0F;
            this.取消按钮.字体样式 = System.Drawing.FontStyle.Regular;
            // 
            // 账号
            // 
            this.AcceptButton = this.确定按钮;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.取消按钮;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "账号";
            this.Padding = new System.Windows.Forms.Padding(8);
            this.Text = "账号";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
