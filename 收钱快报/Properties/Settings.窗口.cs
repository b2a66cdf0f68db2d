using System;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using 收钱快报;

namespace 微信支付宝收款语音播报.Properties
{
    /// <summary>
    /// 设置的应用、上传，和会员权益（只给会员用的设置）
    /// </summary>
    internal sealed partial class Settings
    {
        /// <summary>
        /// 会员权益：只有会员才能打开的设置（开关，默认关）。
        /// 阻止自动更新要充值（软件运行.检查更新软件），自动收银只给会员用（主窗口 自动收款）
        /// </summary>
        internal static readonly string[] 会员设置s = { "禁止自动更新", "启用自动收银操作" };

        /// <summary>
        /// 会员到期（登录时使用期小于零）后换成免费版的设置配置：打开着的会员权益都关掉
        /// </summary>
        public static void 选择设置配置()
        {
            var 关掉的 = new System.Collections.Generic.List<string>();
            foreach (var 名称 in 会员设置s)
            {
                if ((bool)Default[名称])
                {
                    Default[名称] = false;
                    关掉的.Add(名称);
                }
            }
            if (关掉的.Count > 0)
                主窗口类.提醒("会员已到期,已关闭会员功能:" + string.Join("、", 关掉的));
        }

        /// <summary>
        /// 设置改变时（SettingChanging，值还没改）把新值用到运行中的功能上：
        /// 启动时按设置开启的功能（主窗口 初始化应用设置、启动 接收窗口信息），改了设置就跟着开或关
        /// </summary>
        public static void 应用设置(string 设置名, object 新值)
        {
            switch (设置名)
            {
                case "进程守护":
                    if ((bool)新值) 启动.开启进程守护();
                    else 启动.关闭进程守护();
                    break;
                case "启用自动收银操作":
                    自动收银.开启((bool)新值);
                    break;
                case "断网通知":
                    消息处理.断网通知((bool)新值);
                    break;
                case "到账触发按键":
                    if ((bool)新值) 到账触发按键功能.开启();
                    else 到账触发按键功能.关闭();
                    break;
                case "自动备份数据库":
                    if ((bool)新值)
                        主窗口类.Def.添加定时事件("备份数据库", 网络时间.Now, TimeSpan.FromMinutes(30), 数据库.默认.备份数据库, null);
                    else
                        主窗口类.Def.删除事件("备份数据库");
                    break;
            }
        }

        /// <summary>
        /// 登录后把全部设置上传到服务器（在后台逐个发送，见 在线服务.上传设置）
        /// </summary>
        public static void 上传设置()
        {
            foreach (SettingsProperty 设置 in Default.Properties)
                在线服务.上传设置(设置.Name, Default[设置.Name]?.ToString());
        }

        /// <summary>
        /// 会员权益窗口：会员设置s 每个一个勾选框（直接改设置）；会员到期时不能勾选
        /// </summary>
        public class 选择设置配置窗口类 : 收钱快报窗口类
        {
            static 选择设置配置窗口类 t窗口;
            /// <summary>
            /// 唯一的窗口（关掉后再用时新建）
            /// </summary>
            public static 选择设置配置窗口类 Def
            {
                get
                {
                    if (t窗口 == null || t窗口.IsDisposed)
                        t窗口 = new 选择设置配置窗口类();
                    return t窗口;
                }
            }

            private 标签 标签1;
            private FlowLayoutPanel 设置列表;
            private 按钮 关闭按钮;
            private System.ComponentModel.IContainer components = null;

            public 选择设置配置窗口类()
            {
                InitializeComponent();
                foreach (var 名称 in 会员设置s)
                {
                    var 勾选框 = new 选择框() { AutoSize = true, Text = 名称, Margin = new Padding(4) };
                    勾选框.绑定CheckBox(Default, 名称);
                    勾选框.CheckedChanged += 会员设置_CheckedChanged;
                    设置列表.Controls.Add(勾选框);
                }
                // 关闭按钮放在最后
                设置列表.Controls.SetChildIndex(关闭按钮, 设置列表.Controls.Count - 1);
            }

            private void 会员设置_CheckedChanged(object sender, EventArgs e)
            {
                var 勾选框 = (CheckBox)sender;
                if (!勾选框.Focused || !勾选框.Checked)
                    return;
                if (软件运行.到期())
                {
                    主窗口类.提醒("会员权益,请先充值");
                    勾选框.Checked = false;
                }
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
                this.标签1 = new 收钱快报.标签();
                this.设置列表 = new System.Windows.Forms.FlowLayoutPanel();
                this.关闭按钮 = new 收钱快报.按钮();
                this.设置列表.SuspendLayout();
                this.SuspendLayout();
                // 
                // 标签1
                // 
                this.标签1.AutoSize = true;
                this.标签1.Margin = new System.Windows.Forms.Padding(4, 8, 4, 4);
                this.标签1.Name = "标签1";
                this.标签1.TabIndex = 0;
                this.标签1.Text = "会员可以使用的功能:";
                // 
                // 设置列表
                // 
                this.设置列表.AutoSize = true;
                this.设置列表.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                this.设置列表.Controls.Add(this.标签1);
                this.设置列表.Controls.Add(this.关闭按钮);
                this.设置列表.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
                this.设置列表.Location = new System.Drawing.Point(8, 8);
                this.设置列表.Name = "设置列表";
                this.设置列表.TabIndex = 0;
                this.设置列表.WrapContents = false;
                // 
                // 关闭按钮
                // 
                this.关闭按钮.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.关闭按钮.Name = "关闭按钮";
                this.关闭按钮.TabIndex = 1;
                this.关闭按钮.Text = "关闭";
                this.关闭按钮.UseVisualStyleBackColor = true;
                this.关闭按钮.字体大小缩放度 = 0F;
                this.关闭按钮.字体样式 = System.Drawing.FontStyle.Regular;
                // 
                // 选择设置配置窗口类
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.AutoSize = true;
                this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                this.CancelButton = this.关闭按钮;
                this.Controls.Add(this.设置列表);
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
                this.MaximizeBox = false;
                this.MinimizeBox = false;
                this.Name = "选择设置配置窗口类";
                this.Padding = new System.Windows.Forms.Padding(8);
                this.ShowInTaskbar = false;
                this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                this.Text = "会员权益";
                this.设置列表.ResumeLayout(false);
                this.设置列表.PerformLayout();
                this.ResumeLayout(false);
                this.PerformLayout();
            }
        }
    }
}
