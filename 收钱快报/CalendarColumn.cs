using System;
using System.Globalization;
using System.Windows.Forms;

namespace 收钱快报
{
    /// <summary>
    /// 日期时间列：显示按列的 DefaultCellStyle.Format 格式化，编辑时用日期时间选择框
    /// </summary>
    public class CalendarColumn : DataGridViewColumn
    {
        public CalendarColumn() : base(new CalendarCell())
        {
        }
    }

    /// <summary>
    /// 值为 DateTime 的单元格，用 CalendarEditingControl 编辑
    /// </summary>
    class CalendarCell : DataGridViewTextBoxCell
    {
        public override Type EditType => typeof(CalendarEditingControl);

        public override Type ValueType => typeof(DateTime);

        public override object DefaultNewRowValue => DateTime.Now;

        // Mono 的文本单元格在 InitializeEditingControl 里会把编辑控件换成它自己的文本框
        static readonly bool 在Mono上 = Type.GetType("Mono.Runtime") != null;

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            if (!在Mono上)
                base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            var 编辑框 = DataGridView.EditingControl as CalendarEditingControl;
            if (编辑框 == null) return;
            object 值 = GetValue(rowIndex);
            DateTime 时间 = 值 is DateTime t ? t : DateTime.Now;
            // 选择框表示不了 1753 年以前的日期
            if (时间 < 编辑框.MinDate) 时间 = 编辑框.MinDate;
            if (时间 > 编辑框.MaxDate) 时间 = 编辑框.MaxDate;
            编辑框.Value = 时间;
        }
    }

    /// <summary>
    /// 放在单元格里编辑的日期时间选择框
    /// </summary>
    class CalendarEditingControl : DateTimePicker, IDataGridViewEditingControl
    {
        bool 值改了;

        public CalendarEditingControl()
        {
            Format = DateTimePickerFormat.Custom;
            CustomFormat = "yyyy-M-d HH:mm:ss";
        }

        public DataGridView EditingControlDataGridView { get; set; }

        public int EditingControlRowIndex { get; set; }

        public bool EditingControlValueChanged
        {
            get => 值改了;
            set => 值改了 = value;
        }

        public object EditingControlFormattedValue
        {
            // 交回表格的文本带上秒，按任何区域设置都能解析回来
            get => Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            set
            {
                if (value is string s && DateTime.TryParse(s, out DateTime t))
                    Value = t;
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context) => EditingControlFormattedValue;

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
            if (!dataGridViewCellStyle.ForeColor.IsEmpty) CalendarForeColor = dataGridViewCellStyle.ForeColor;
            if (!dataGridViewCellStyle.BackColor.IsEmpty) CalendarMonthBackground = dataGridViewCellStyle.BackColor;
            // 编辑时用和显示一样的自定义格式（单个字母的标准格式选择框不认）
            if (dataGridViewCellStyle.Format != null && dataGridViewCellStyle.Format.Length > 1)
                CustomFormat = dataGridViewCellStyle.Format;
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // 方向键、翻页键等留给选择框自己用
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Up:
                case Keys.Down:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.PageDown:
                case Keys.PageUp:
                    return true;
                default:
                    return !dataGridViewWantsInputKey;
            }
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
        }

        public bool RepositionEditingControlOnValueChange => false;

        public Cursor EditingPanelCursor => Cursor;

        protected override void OnValueChanged(EventArgs eventargs)
        {
            // 通知表格单元格内容已改
            值改了 = true;
            EditingControlDataGridView?.NotifyCurrentCellDirty(true);
            base.OnValueChanged(eventargs);
        }
    }
}
