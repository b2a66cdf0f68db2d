using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace 收钱快报
{
    /// <summary>
    /// 手工添加一笔成功的收款：填金额、收款类型、付款者和备注，确定后交给收款记录处理队列
    /// （和收款界面的现金收款一样：保存、列进收款列表并播报），返回 OK
    /// </summary>
    public class 添加收款 : 子窗口类
    {
        private 标签 标签1;
        private 标签 标签2;
        private 标签 标签3;
        private 标签 标签4;
        private NumericUpDown 金额框;
        private ComboBox 类型框;
        private TextBox 付款者框;
        private TextBox 备注框;
        private FlowLayoutPanel flowLayoutPanel1;
        private 按钮 确定按钮;
        private 按钮 取消按钮;
        private TableLayoutPanel tableLayoutPanel1;
        private System.ComponentModel.IContainer components = null;

        public 添加收款()
        {
            InitializeComponent();
            类型框.SelectedIndex = 0;
        }

        private void 确定按钮_Click(object sender, EventArgs e)
        {
            var 收款 = 收款记录类.创建();
            收款.类型 = 类型框.Text.Trim();
            // 付款方式是类型去掉“收款”：现金收款 → 现金
            收款.付款方式 = 收款.类型.Replace("收款", "");
            收款.金额 = 金额框.Value;
            收款.付款方昵称 = 付款者框.Text.Trim();
            收款.备注 = 备注框.Text.Trim();
            收款.状态 = "成功";
            收款.到账时间 = 网络时间.Now;
            收款记录处理队列.def.更新并保存(收款);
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
            this.金额框 = new System.Windows.Forms.NumericUpDown();
            this.标签2 = new 收钱快报.标签();
            this.类型框 = new System.Windows.Forms.ComboBox();
            this.标签3 = new 收钱快报.标签();
            this.付款者框 = new System.Windows.Forms.TextBox();
            this.标签4 = new 收钱快报.标签();
            this.备注框 = new System.Windows.Forms.TextBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.确定按钮 = new 收钱快报.按钮();
            this.取消按钮 = new 收钱快报.按钮();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.金额框)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.Controls.Add(this.标签1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.金额框, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.标签2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.类型框, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.标签3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.付款者框, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.标签4, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.备注框, 1, 3);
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
            this.标签1.Text = "金额(元):";
            // 
            // 金额框
            // 
            this.金额框.DecimalPlaces = 2;
            this.金额框.Margin = new System.Windows.Forms.Padding(4);
            this.金额框.Maximum = new decimal(new int[] { 100000000, 0, 0, 0 });
            this.金额框.Name = "金额框";
            this.金额框.Size = new System.Drawing.Size(240, 34);
            this.金额框.TabIndex = 1;
            // 
            // 标签2
            // 
            this.标签2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.标签2.AutoSize = true;
            this.标签2.Name = "标签2";
            this.标签2.TabIndex = 2;
            this.标签2.Text = "收款类型:";
            // 
            // 类型框
            // 
            this.类型框.Items.AddRange(new object[] { "现金收款", "微信收款", "支付宝收款" });
            this.类型框.Margin = new System.Windows.Forms.Padding(4);
            this.类型框.Name = "类型框";
            this.类型框.Size = new System.Drawing.Size(240, 32);
            this.类型框.TabIndex = 3;
            // 
            // 标签3
            // 
            this.标签3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.标签3.AutoSize = true;
            this.标签3.Name = "标签3";
            this.标签3.TabIndex = 4;
            this.标签3.Text = "付款者:";
            // 
            // 付款者框
            // 
            this.付款者框.Margin = new System.Windows.Forms.Padding(4);
            this.付款者框.Name = "付款者框";
            this.付款者框.Size = new System.Drawing.Size(240, 34);
            this.付款者框.TabIndex = 5;
            // 
            // 标签4
            // 
            this.标签4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.标签4.AutoSize = true;
            this.标签4.Name = "标签4";
            this.标签4.TabIndex = 6;
            this.标签4.Text = "备注:";
            // 
            // 备注框
            // 
            this.备注框.Margin = new System.Windows.Forms.Padding(4);
            this.备注框.Name = "备注框";
            this.备注框.Size = new System.Drawing.Size(240, 34);
            this.备注框.TabIndex = 7;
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
            // 添加收款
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
            this.Name = "添加收款";
            this.Padding = new System.Windows.Forms.Padding(8);
            this.Text = "添加收款";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.金额框)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
