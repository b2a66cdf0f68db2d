using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace 收钱快报.窗口
{
    /// <summary>
    /// 配置语音合成的播报人：名称、音量、音调、语速（0–100，50 为正常）。
    /// 试听用改过的参数念一句；确定写进设置并换上新的语音合成人，取消恢复原来的
    /// </summary>
    public class 配置播报人 : 子窗口类
    {
        // 打开窗口时的语音合成人，取消时换回来
        readonly 语音合成人类 原语音合成人;

        private 标签 标签1;
        private 标签 标签2;
        private 标签 标签3;
        private 标签 标签4;
        private ComboBox 播报人框;
        private NumericUpDown 音量框;
        private NumericUpDown 音调框;
        private NumericUpDown 语速框;
        private FlowLayoutPanel flowLayoutPanel1;
        private 按钮 试听按钮;
        private 按钮 确定按钮;
        private 按钮 取消按钮;
        private TableLayoutPanel tableLayoutPanel1;
        private System.ComponentModel.IContainer components = null;

        public 配置播报人()
        {
            InitializeComponent();
            var 设置 = 主窗口类.软件设置;
            播报人框.Items.Add("0");
            if (设置.播报人 != "0")
                播报人框.Items.Add(设置.播报人);
            播报人框.Text = 设置.播报人;
            音量框.Value = Math.Max(0, Math.Min(100, 设置.合成参数_音量));
            音调框.Value = Math.Max(0, Math.Min(100, 设置.语音播报音调));
            语速框.Value = Math.Max(0, Math.Min(100, 设置.语音播报语速));
            原语音合成人 = 主窗口类.a语音?.语音合成人;
        }

        语音合成人类 新语音合成人()
            => new 语音合成人类(播报人框.Text.Trim(), (int)音量框.Value, (int)音调框.Value, (int)语速框.Value);

        private void 试听按钮_Click(object sender, EventArgs e)
        {
            if (主窗口类.a语音 == null)
                return;
            主窗口类.a语音.清空();
            主窗口类.a语音.语音合成人 = 新语音合成人();
            主窗口类.a语音.添加("微信收款12.5元");
        }

        private void 确定按钮_Click(object sender, EventArgs e)
        {
            var 设置 = 主窗口类.软件设置;
            设置.播报人 = 播报人框.Text.Trim();
            设置.合成参数_音量 = (int)音量框.Value;
            设置.语音播报音调 = (int)音调框.Value;
            设置.语音播报语速 = (int)语速框.Value;
            if (主窗口类.a语音 != null)
                主窗口类.a语音.语音合成人 = 新语音合成人();
            DialogResult = DialogResult.OK;
        }

        private void 配置播报人_FormClosed(object sender, FormClosedEventArgs e)
        {
            // 试听换过语音合成人但没有确定
            if (DialogResult != DialogResult.OK && 主窗口类.a语音 != null && 原语音合成人 != null)
                主窗口类.a语音.语音合成人 = 原语音合成人;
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
            this.播报人框 = new System.Windows.Forms.ComboBox();
            this.标签2 = new 收钱快报.标签();
            this.音量框 = new System.Windows.Forms.NumericUpDown();
            this.标签3 = new 收钱快报.标签();
            this.音调框 = new System.Windows.Forms.NumericUpDown();
            this.标签4 = new 收钱快报.标签();
            this.语速框 = new System.Windows.Forms.NumericUpDown();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.试听按钮 = new 收钱快报.按钮();
            this.确定按钮 = new 收钱快报.按钮();
            this.取消按钮 = new 收钱快报.按钮();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.音量框)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.音调框)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.语速框)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.Controls.Add(this.标签1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.播报人框, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.标签2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.音量框, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.标签3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.音调框, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.标签4, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.语速框, 1, 3);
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
            this.标签1.Text = "播报人:";
            // 
            // 播报人框
            // 
            this.播报人框.Margin = new System.Windows.Forms.Padding(4);
            this.播报人框.Name = "播报人框";
            this.播报人框.Size = new System.Drawing.Size(200, 32);
            this.播报人框.TabIndex = 1;
            // 
            // 标签2
            // 
            this.标签2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.标签2.AutoSize = true;
            this.标签2.Name = "标签2";
            this.标签2.TabIndex = 2;
            this.标签2.Text = "音量:";
            // 
            // 音量框
            // 
            this.音量框.Margin = new System.Windows.Forms.Padding(4);
            this.音量框.Name = "音量框";
            this.音量框.Size = new System.Drawing.Size(200, 34);
            this.音量框.TabIndex = 3;
            // 
            // 标签3
            // 
            this.标签3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.标签3.AutoSize = true;
            this.标签3.Name = "标签3";
            this.标签3.TabIndex = 4;
            this.标签3.Text = "音调:";
            // 
            // 音调框
            // 
            this.音调框.Margin = new System.Windows.Forms.Padding(4);
            this.音调框.Name = "音调框";
            this.音调框.Size = new System.Drawing.Size(200, 34);
            this.音调框.TabIndex = 5;
            // 
            // 标签4
            // 
            this.标签4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.标签4.AutoSize = true;
            this.标签4.Name = "标签4";
            this.标签4.TabIndex = 6;
            this.标签4.Text = "语速:";
            // 
            // 语速框
            // 
            this.语速框.Margin = new System.Windows.Forms.Padding(4);
            this.语速框.Name = "语速框";
            this.语速框.Size = new System.Drawing.Size(200, 34);
            this.语速框.TabIndex = 7;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.试听按钮);
            this.flowLayoutPanel1.Controls.Add(this.确定按钮);
            this.flowLayoutPanel1.Controls.Add(this.取消按钮);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.TabIndex = 8;
            // 
            // 试听按钮
            // 
            this.试听按钮.Name = "试听按钮";
            this.试听按钮.TabIndex = 0;
            this.试听按钮.Text = "试听";
            this.试听按钮.UseVisualStyleBackColor = true;
            this.试听按钮.字体大小缩放度 = 0F;
            this.试听按钮.字体样式 = System.Drawing.FontStyle.Regular;
            this.试听按钮.Click += new System.EventHandler(this.试听按钮_Click);
            // 
            // 确定按钮
            // 
            this.确定按钮.Name = "确定按钮";
            this.确定按钮.TabIndex = 1;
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
            this.取消按钮.TabIndex = 2;
            this.取消按钮.Text = "取消";
            this.取消按钮.UseVisualStyleBackColor = true;
            this.取消按钮.字体大小缩放度 = 0F;
            this.取消按钮.字体样式 = System.Drawing.FontStyle.Regular;
            // 
            // 配置播报人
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
            this.Name = "配置播报人";
            this.Padding = new System.Windows.Forms.Padding(8);
            this.Text = "配置播报人";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.配置播报人_FormClosed);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.音量框)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.音调框)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.语速框)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
