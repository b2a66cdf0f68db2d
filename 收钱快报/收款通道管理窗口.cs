using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using 收钱快报;

namespace 微信支付宝收款语音播报
{
    /// <summary>
    /// 收款通道（发收款通知的公众号等）管理：列出 收款播报.收款通道列表，
    /// 勾选 开启监控并记录 的通道才播报和记录，可给通道起自定义类型名称。改了就存进数据库
    /// </summary>
    public class 收款通道管理窗口 : 收钱快报窗口类
    {
        private DataGridView dataGridView1;
        private DataGridViewTextBoxColumn 来源昵称列;
        private DataGridViewTextBoxColumn 消息标题列;
        private DataGridViewCheckBoxColumn 开启监控并记录列;
        private DataGridViewTextBoxColumn 自定义类型名称列;
        private DataGridViewTextBoxColumn 更新时间列;
        private System.ComponentModel.IContainer components = null;

        public 收款通道管理窗口()
        {
            InitializeComponent();
            var 通道s = 收款播报.收款通道列表.List ?? 收款播报.收款通道列表.创建();
            // 绑定到一份副本：通道保存时会在 List 里挪位置
            dataGridView1.DataSource = new BindingList<收款播报.收款通道列表>(通道s.ToList());
        }

        private void dataGridView1_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // 勾选框一点就提交，不用等离开单元格
            if (dataGridView1.IsCurrentCellDirty && dataGridView1.CurrentCell is DataGridViewCheckBoxCell)
                dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            var 通道 = dataGridView1.Rows[e.RowIndex].DataBoundItem as 收款播报.收款通道列表;
            if (通道 == null)
                return;
            if (string.IsNullOrWhiteSpace(通道.自定义类型名称))
                通道.自定义类型名称 = null;
            数据库.默认.Update(通道);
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
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.来源昵称列 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.消息标题列 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.开启监控并记录列 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.自定义类型名称列 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.更新时间列 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.来源昵称列,
            this.消息标题列,
            this.开启监控并记录列,
            this.自定义类型名称列,
            this.更新时间列});
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            this.dataGridView1.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridView1_CurrentCellDirtyStateChanged);
            // 
            // 来源昵称列
            // 
            this.来源昵称列.DataPropertyName = "来源昵称";
            this.来源昵称列.HeaderText = "来源";
            this.来源昵称列.Name = "来源昵称列";
            this.来源昵称列.ReadOnly = true;
            // 
            // 消息标题列
            // 
            this.消息标题列.DataPropertyName = "消息标题";
            this.消息标题列.HeaderText = "消息标题";
            this.消息标题列.Name = "消息标题列";
            this.消息标题列.ReadOnly = true;
            // 
            // 开启监控并记录列
            // 
            this.开启监控并记录列.DataPropertyName = "开启监控并记录";
            this.开启监控并记录列.HeaderText = "播报并记录";
            this.开启监控并记录列.Name = "开启监控并记录列";
            // 
            // 自定义类型名称列
            // 
            this.自定义类型名称列.DataPropertyName = "自定义类型名称";
            this.自定义类型名称列.HeaderText = "自定义类型名称";
            this.自定义类型名称列.Name = "自定义类型名称列";
            this.自定义类型名称列.ToolTipText = "用于播报和显示的类型,替换原记录类型;空着用原类型";
            // 
            // 更新时间列
            // 
            this.更新时间列.DataPropertyName = "更新时间";
            this.更新时间列.HeaderText = "更新时间";
            this.更新时间列.Name = "更新时间列";
            this.更新时间列.ReadOnly = true;
            // 
            // 收款通道管理窗口
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(760, 560);
            this.Controls.Add(this.dataGridView1);
            this.Name = "收款通道管理窗口";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "收款通道管理";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
