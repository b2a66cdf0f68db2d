/*
 * Filters the main data table by a start and end time on 到账时间. Changing either picker runs the
 * query again and shows the Save button, and a successful save hides it. The view list selection
 * from before the first unsaved query is remembered and restored when the form closes.
 */
namespace 收钱快报.窗口
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class 查询 : 收钱快报.子窗口类
    {
        private string SelectedText;
        private DateTimePicker dateTimePicker起始;
        private Label label6;
        private Label label1;
        private DateTimePicker dateTimePicker2;
        private 按钮 button1;
        private System.ComponentModel.IContainer components = null;

        public 查询()
        {
            this.InitializeComponent();
        }

        private void 查询_Load(object sender, EventArgs e)
        {
            // The start handler is attached only after the default date is set, so setting that
            // date does not run a query.
            this.dateTimePicker起始.Value = 网络时间.NowDate;
            this.dateTimePicker起始.ValueChanged += new EventHandler(this.dateTimePicker起始_ValueChanged);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (收钱快报.主窗口类.Def.主数据表格.保存sql())
            {
                this.button1.Visible = false;
            }
        }

        private void dateTimePicker起始_ValueChanged(object sender, EventArgs e)
        {
            // Records the selection only while no unsaved query is pending, so later changes keep
            // the first remembered view.
            if (!this.button1.Visible)
            {
                this.SelectedText = 收钱快报.主窗口类.Def.视图列表.Text;
            }
            收钱快报.主窗口类.Def.主数据表格.查询(this.dateTimePicker起始.Value, this.dateTimePicker2.Value, "到账时间");
            this.button1.Visible = true;
        }

        protected override void OnClosed(EventArgs e)
        {
            if (this.SelectedText != null)
            {
                收钱快报.主窗口类.Def.视图列表.选择(this.SelectedText);
            }
            base.OnClosed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.dateTimePicker2 = new DateTimePicker();
            this.label1 = new Label();
            this.dateTimePicker起始 = new DateTimePicker();
            this.label6 = new Label();
            this.button1 = new 按钮();
            base.SuspendLayout();
            this.dateTimePicker2.Checked = false;
            this.dateTimePicker2.CustomFormat = "yyyy-MM-dd HH:mm";
            this.dateTimePicker2.Format = DateTimePickerFormat.Custom;
            this.dateTimePicker2.Location = new Point(0x9f, 0x4c);
            this.dateTimePicker2.Margin = new Padding(5);
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.Size = new Size(202, 0x1e);
            this.dateTimePicker2.TabIndex = 0x13;
            this.dateTimePicker2.ValueChanged += new EventHandler(this.dateTimePicker起始_ValueChanged);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(50, 0x53);
            this.label1.Margin = new Padding(5, 0, 5, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(99, 20);
            this.label1.TabIndex = 0x12;
            this.label1.Tag = "";
            this.label1.Text = "结束时间:";
            this.dateTimePicker起始.Checked = false;
            this.dateTimePicker起始.CustomFormat = "yyyy-MM-dd HH:mm";
            this.dateTimePicker起始.Format = DateTimePickerFormat.Custom;
            this.dateTimePicker起始.Location = new Point(0x9f, 0x24);
            this.dateTimePicker起始.Margin = new Padding(5);
            this.dateTimePicker起始.Name = "dateTimePicker起始";
            this.dateTimePicker起始.Size = new Size(202, 0x1e);
            this.dateTimePicker起始.TabIndex = 1;
            this.label6.AutoSize = true;
            this.label6.Location = new Point(50, 0x2b);
            this.label6.Margin = new Padding(5, 0, 5, 0);
            this.label6.Name = "label6";
            this.label6.Size = new Size(99, 20);
            this.label6.TabIndex = 0;
            this.label6.Tag = "";
            this.label6.Text = "起始时间:";
            this.button1.Location = new Point(286, 0x88);
            this.button1.Name = "button1";
            this.button1.Size = new Size(0x4b, 0x20);
            this.button1.TabIndex = 20;
            this.button1.Text = "保存";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new EventHandler(this.button1_Click);
            base.AutoScaleDimensions = new SizeF(10f, 20f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(420, 208);
            base.Controls.Add(this.button1);
            base.Controls.Add(this.dateTimePicker2);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.dateTimePicker起始);
            base.Controls.Add(this.label6);
            base.Margin = new Padding(5);
            base.Name = "查询";
            this.Text = "查询";
            base.Load += new EventHandler(this.查询_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
