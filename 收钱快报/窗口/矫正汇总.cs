using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using 微信支付宝收款语音播报.Properties;

namespace 收钱快报.窗口
{
    /// <summary>
    /// 改正本班一个收款渠道的汇总：名称是 聚合码微信、聚合码支付宝 或 其它收款码，
    /// 改的是交班数据里的 名称+收款共计（元）和 名称+收款笔数。确定返回 OK 并写回，取消不改
    /// （统计汇总 关闭时保存交班数据）
    /// </summary>
    public class 矫正汇总 : 子窗口类
    {
        readonly string 名称;

        private 标签 标签1;
        private 标签 标签2;
        private NumericUpDown 共计框;
        private NumericUpDown 笔数框;
        private FlowLayoutPanel flowLayoutPanel1;
        private 按钮 确定按钮;
        private 按钮 取消按钮;
        private TableLayoutPanel tableLayoutPanel1;
        private System.ComponentModel.IContainer components = null;

        public 矫正汇总(string 名称)
        {
            this.名称 = 名称;
            InitializeComponent();
            Text = "改正" + 名称 + "收款汇总";
            共计框.Value = (decimal)(double)数据.Default[名称 + "收款共计"];
            笔数框.Value = (int)数据.Default[名称 + "收款笔数"];
        }

        private void 确定按钮_Click(object sender, EventArgs e)
        {
            数据.Default[名称 + "收款共计"] = (double)共计框.Value;
            数据.Default[名称 + "收款笔数"] = (int)笔数框.Value;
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
            this.共计框 = new System.Windows.Forms.NumericUpDown();
            this.标签2 = new 收钱快报.标签();
            this.笔数框 = new System.Windows.Forms.NumericUpDown();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.确定按钮 = new 收钱快报.按钮();
            this.取消按钮 = new 收钱快报.按钮();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.共计框)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.笔数框)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.Controls.Add(this.标签1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.共计框, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.标签2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.笔数框, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 1, 2);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(8, 8);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // 标签1
            // 
            this.标签1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.标签1.AutoSize = true;
            this.标签1.Name = "标签1";
            this.标签1.TabIndex = 0;
            this.标签1.Text = "收款共计(元):";
            // 
            // 共计框
            // 
            this.共计框.DecimalPlaces = 2;
            this.共计框.Margin = new System.Windows.Forms.Padding(4);
            this.共计框.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.共计框.Minimum = new decimal(new int[] { 1000000000, 0, 0, -2147483648 });
            this.共计框.Name = "共计框";
            this.共计框.Size = new System.Drawing.Size(200, 34);
            this.共计框.TabIndex = 1;
            // 
            // 标签2
            // 
            this.标签2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.标签2.AutoSize = true;
            this.标签2.Name = "标签2";
            this.标签2.TabIndex = 2;
            this.标签2.Text = "收款笔数:";
            // 
            // 笔数框
            // 
            this.笔数框.Margin = new System.Windows.Forms.Padding(4);
            this.笔数框.Maximum = new decimal(new int[] { int.MaxValue, 0, 0, 0 });
            this.笔数框.Name = "笔数框";
            this.笔数框.Size = new System.Drawing.Size(200, 34);
            this.笔数框.TabIndex = 3;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.确定按钮);
            this.flowLayoutPanel1.Controls.Add(this.取消按钮);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.TabIndex = 4;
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
            // 矫正汇总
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
            this.Name = "矫正汇总";
            this.Padding = new System.Windows.Forms.Padding(8);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.共计框)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.笔数框)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
