using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace 收钱快报.会员营销
{
    /// <summary>
    /// 设置会员储值的充值活动：是否开启（配置 开启充值活动），各档充值金额与赠送比例。
    /// 在副本上编辑（添加、删除档位，表格里改金额和比例），保存时整张表换成表格里的档位（按充值金额排好）
    /// </summary>
    public class 充值活动设置 : 子窗口类
    {
        readonly BindingList<充值活动配置> 档位s;

        private 选择框 开启选择框;
        private DataGridView dataGridView1;
        private DataGridViewTextBoxColumn 充值金额列;
        private DataGridViewTextBoxColumn 赠送金额比例列;
        private FlowLayoutPanel flowLayoutPanel1;
        private 按钮 添加按钮;
        private 按钮 删除按钮;
        private 按钮 保存按钮;
        private 按钮 取消按钮;
        private System.ComponentModel.IContainer components = null;

        public 充值活动设置()
        {
            InitializeComponent();
            开启选择框.Checked = 配置.def.开启充值活动;
            档位s = new BindingList<充值活动配置>(充值活动配置.清单
                .Select(a => new 充值活动配置 { 充值金额 = a.充值金额, 赠送金额比例 = a.赠送金额比例 }).ToList());
            dataGridView1.DataSource = 档位s;
        }

        private void 添加按钮_Click(object sender, EventArgs e)
        {
            档位s.Add(new 充值活动配置());
        }

        private void 删除按钮_Click(object sender, EventArgs e)
        {
            if (dataGridView1.CurrentRow?.DataBoundItem is 充值活动配置 a)
                档位s.Remove(a);
        }

        private void 保存按钮_Click(object sender, EventArgs e)
        {
            dataGridView1.EndEdit();
            var 新清单 = 档位s.OrderBy(a => a.充值金额).ToList();
            数据库.默认.DeleteAll<充值活动配置>();
            foreach (var a in 新清单)
                a.编号 = 0;
            数据库.默认.InsertAll(新清单);
            充值活动配置.清单.Clear();
            充值活动配置.清单.AddRange(新清单);
            if (配置.def.开启充值活动 != 开启选择框.Checked)
                配置.设置("开启充值活动", 开启选择框.Checked);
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
            this.开启选择框 = new 收钱快报.选择框();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.充值金额列 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.赠送金额比例列 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.添加按钮 = new 收钱快报.按钮();
            this.删除按钮 = new 收钱快报.按钮();
            this.保存按钮 = new 收钱快报.按钮();
            this.取消按钮 = new 收钱快报.按钮();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // 开启选择框
            // 
            this.开启选择框.AutoSize = true;
            this.开启选择框.Dock = System.Windows.Forms.DockStyle.Top;
            this.开启选择框.Name = "开启选择框";
            this.开启选择框.Padding = new System.Windows.Forms.Padding(4);
            this.开启选择框.TabIndex = 0;
            this.开启选择框.Text = "开启充值活动(会员付款可从储值余额扣款)";
            this.开启选择框.UseVisualStyleBackColor = true;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.充值金额列,
            this.赠送金额比例列});
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.TabIndex = 1;
            // 
            // 充值金额列
            // 
            this.充值金额列.DataPropertyName = "充值金额";
            this.充值金额列.HeaderText = "充值满(元)";
            this.充值金额列.Name = "充值金额列";
            // 
            // 赠送金额比例列
            // 
            this.赠送金额比例列.DataPropertyName = "赠送金额比例";
            this.赠送金额比例列.HeaderText = "赠送比例(如0.1为送一成)";
            this.赠送金额比例列.Name = "赠送金额比例列";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.取消按钮);
            this.flowLayoutPanel1.Controls.Add(this.保存按钮);
            this.flowLayoutPanel1.Controls.Add(this.删除按钮);
            this.flowLayoutPanel1.Controls.Add(this.添加按钮);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.TabIndex = 2;
            // 
            // 添加按钮
            // 
            this.添加按钮.Name = "添加按钮";
            this.添加按钮.TabIndex = 3;
            this.添加按钮.Text = "添加档位";
            this.添加按钮.UseVisualStyleBackColor = true;
            this.添加按钮.字体大小缩放度 = 0F;
            this.添加按钮.字体样式 = System.Drawing.FontStyle.Regular;
            this.添加按钮.Click += new System.EventHandler(this.添加按钮_Click);
            // 
            // 删除按钮
            // 
            this.删除按钮.Name = "删除按钮";
            this.删除按钮.TabIndex = 2;
            this.删除按钮.Text = "删除档位";
            this.删除按钮.UseVisualStyleBackColor = true;
            this.删除按钮.字体大小缩放度 = 0F;
            this.删除按钮.字体样式 = System.Drawing.FontStyle.Regular;
            this.删除按钮.Click += new System.EventHandler(this.删除按钮_Click);
            // 
            // 保存按钮
            // 
            this.保存按钮.Name = "保存按钮";
            this.保存按钮.TabIndex = 1;
            this.保存按钮.Text = "保存";
            this.保存按钮.UseVisualStyleBackColor = true;
            this.保存按钮.字体大小缩放度 = 0F;
            this.保存按钮.字体样式 = System.Drawing.FontStyle.Regular;
            this.保存按钮.Click += new System.EventHandler(this.保存按钮_Click);
            // 
            // 取消按钮
            // 
            this.取消按钮.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.取消按钮.Name = "取消按钮";
            this.取消按钮.TabIndex = 0;
            this.取消按钮.Text = "取消";
            this.取消按钮.UseVisualStyleBackColor = true;
            this.取消按钮.字体大小缩放度 = 0F;
            this.取消按钮.字体样式 = System.Drawing.FontStyle.Regular;
            // 
            // 充值活动设置
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.取消按钮;
            this.ClientSize = new System.Drawing.Size(520, 400);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.开启选择框);
            this.Name = "充值活动设置";
            this.Text = "充值活动设置";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
