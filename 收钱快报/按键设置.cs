using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace 收钱快报
{
    /// <summary>
    /// 设置一个快捷键：在框里按下要用的键（可同时按住 Ctrl、Shift、Alt），确定返回 OK，按下的键在 设置 里
    /// </summary>
    public class 按键设置 : 弹窗类
    {
        /// <summary>
        /// 设置的快捷键（打开时是传进来的键）
        /// </summary>
        public 按键代码 设置;

        private 标签 标签1;
        private TextBox 按键框;
        private FlowLayoutPanel flowLayoutPanel1;
        private 按钮 确定按钮;
        private 按钮 取消按钮;
        private TableLayoutPanel tableLayoutPanel1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 暂停其它软件播放的按键：键码和修饰键分开存
        /// </summary>
        public 按键设置(Keys key, bool ctrl, bool shift, bool alt) : this(new 按键代码(key, ctrl, shift, alt))
        {
        }

        /// <summary>
        /// 带修饰位的键（如设置 窗口快捷键）
        /// </summary>
        public 按键设置(Keys 按键) : this(new 按键代码(按键))
        {
        }

        按键设置(按键代码 设置)
        {
            this.设置 = 设置;
            InitializeComponent();
            按键框.Text = 设置.ToString();
        }

        private void 按键框_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Tab、回车、方向键也当作要设置的键，不去切换焦点或按按钮
            e.IsInputKey = true;
        }

        private void 按键框_KeyDown(object sender, KeyEventArgs e)
        {
            e.SuppressKeyPress = true;
            e.Handled = true;
            // 只按着修饰键时等它和别的键一起按下
            if (e.KeyCode == Keys.ShiftKey || e.KeyCode == Keys.ControlKey || e.KeyCode == Keys.Menu)
                return;
            设置 = new 按键代码(e.KeyData);
            按键框.Text = 设置.ToString();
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
            this.按键框 = new System.Windows.Forms.TextBox();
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
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.Controls.Add(this.标签1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.按键框, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 2);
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
            this.标签1.Text = "请在下面的框里按下快捷键:";
            // 
            // 按键框
            // 
            this.按键框.Margin = new System.Windows.Forms.Padding(4);
            this.按键框.Name = "按键框";
            this.按键框.ReadOnly = true;
            this.按键框.ShortcutsEnabled = false;
            this.按键框.Size = new System.Drawing.Size(300, 34);
            this.按键框.TabIndex = 1;
            this.按键框.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.按键框.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.按键框_PreviewKeyDown);
            this.按键框.KeyDown += new System.Windows.Forms.KeyEventHandler(this.按键框_KeyDown);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.确定按钮);
            this.flowLayoutPanel1.Controls.Add(this.取消按钮);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.TabIndex = 2;
            // 
            // 确定按钮
            // 
            this.确定按钮.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.确定按钮.Name = "确定按钮";
            this.确定按钮.TabIndex = 0;
            this.确定按钮.Text = "确定";
            this.确定按钮.UseVisualStyleBackColor = true;
            this.确定按钮.字体大小缩放度 = 0F;
            this.确定按钮.字体样式 = System.Drawing.FontStyle.Regular;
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
            // 按键设置
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "按键设置";
            this.Padding = new System.Windows.Forms.Padding(8);
            this.Text = "设置快捷键";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
