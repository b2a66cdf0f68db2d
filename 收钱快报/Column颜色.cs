/*
 * Provides a DataGridView column whose cells hold Color values and are edited through a drop-down
 * control based on ColorComboBox. When editing starts, the grid creates the control named by the
 * cell's EditType. InitializeEditingControl then puts the cell's current color, or the new-row
 * default, into the control's items and selects it. Picking another item marks the grid's current
 * cell dirty so the grid knows the edit needs committing. The formatted value handed back to the
 * grid is the selected color's ARGB integer as text.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace 收钱快报
{
    class Column颜色 : DataGridViewColumn
    {
        /// <summary>
        /// The column passes a Cell颜色 as its cell template, so each row it adds gets that cell
        /// type.
        /// </summary>
        public Column颜色()
            : base(new Cell颜色())
        {
        }

        class Cell颜色 : DataGridViewTextBoxCell
        {
            public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
            {
                base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
                //得到将对该单元格实施编辑操作的编辑控件，此处它将是一个颜色编辑 
                颜色编辑控件 editor = this.DataGridView.EditingControl as 颜色编辑控件;
                // When Value is null, as on the new row, this falls back to DefaultNewRowValue so
                // there is always a Color to select.
                object value = this.Value ?? this.DefaultNewRowValue;
                // Setting SelectedItem to an object not in Items does not select it, so the color
                // is added first when it is missing.
                if (editor.Items.Contains(value) == false)
                    editor.Items.Add(value);
                //将该单元格的 Value 属性值作为颜色编辑控件中已选定的一项默认颜色 
                editor.SelectedItem = value;
            }
            //获得用于编辑此单元格的编辑控件类型 
            public override Type EditType
            {
                get
                {
                    return typeof(颜色编辑控件);
                }
            }
            //获得 Value 属性的 Type 值，该示例中为 Color 类型 
            public override Type ValueType
            {
                get
                {
                    return typeof(Color);
                }
            }
            //获得新行中单元格的默认值，该示例中为 Color.FromArgb(1) 的返回值，即没有形成 Color 独有的 ARGB（alpha、红色、绿色和蓝色）值的颜色。 
            public override object DefaultNewRowValue
            {
                get
                {
                    return Color.FromArgb(1);
                }
            }

            public class 颜色编辑控件 : ColorComboBox, IDataGridViewEditingControl
            {
                DataGridView dataGridView;
                private int rowIndex;
                private bool valueChanged;

                //重写 ComboBox 的 OnSelectedValueChange 方法，以在 SelectedValue 属性值发生改变时引发该单元格的编辑内容更改事件，以将此改变通知给系统。 
                protected override void OnSelectedValueChanged(EventArgs e)
                {
                    // This relies on the grid having set EditingControlDataGridView while it hosts
                    // the control.
                    EditingControlDataGridView.NotifyCurrentCellDirty(true);
                    base.OnSelectedValueChanged(e);
                }
                public DataGridView EditingControlDataGridView
                {
                    get { return dataGridView; }
                    set { dataGridView = value; }
                }
                public object EditingControlFormattedValue
                {
                    // Casts SelectedItem to Color, so an item must be selected; Color.Red, for
                    // example, gives "-65536".
                    get { return ((Color)SelectedItem).ToArgb().ToString(); }
                    // The incoming text is read as a known color name such as "Red".
                    set { SelectedItem = Color.FromName(value.ToString()); }
                }
                public int EditingControlRowIndex
                {
                    get { return rowIndex; }
                    set { rowIndex = value; }
                }
                public bool EditingControlValueChanged
                {
                    get { return valueChanged; }
                    set { valueChanged = value; }
                }
                public Cursor EditingPanelCursor
                {
                    get { return this.Cursor; }
                }
                public bool RepositionEditingControlOnValueChange
                {
                    get { return false; }
                }
                public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
                {
                }
                public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
                {
                    // Returning true for every key keeps keys such as arrows and Enter in the
                    // combo box instead of letting the grid act on them.
                    return true;
                }
                public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
                {
                    return EditingControlFormattedValue;
                }
                public void PrepareEditingControlForEdit(bool selectAll)
                {
                    // Opens the list as soon as editing begins and makes it 20 pixels wider than
                    // the control.
                    base.DroppedDown = true;
                    base.DropDownWidth = this.Width + 20;
                }
            }
        }
    }
}
