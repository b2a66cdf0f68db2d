/*
 * Shows query results in a virtual-mode grid whose rows are plain objects loaded in pages from the
 * SQLite database and read or written through reflection. 初始化表 drives the setup: Set表格Sql picks a
 * table style, 初始化列头 builds one column per browsable property, and 重载数据 fills 虚拟表格数据. That class
 * fetches rows on demand through the indexer and styles the newly loaded ones later, on
 * Application.Idle. Column, row and table settings come from three static rule lists shared by
 * every grid and matched by table name, column name and keyword. OnCellPainting draws most cells
 * itself: short relative dates, units after numbers, shrunk text and icons.
 */
using SQLite;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using 微信支付宝收款语音播报.Properties;
using 收钱快报.窗口;
using static 收钱快报.功能函数;
using static 收钱快报.数据显示;
using static 收钱快报.数据表格Base0.分组类;
using static 收钱快报.数据显示.类信息类;
using static 收钱快报.收款播报;

namespace 收钱快报
{
    public partial class 数据表格Base0 : DataGridView
    {
        /// <summary>
        /// Reaches public and non-public instance properties; Get列类型信息s uses it to read the row
        /// type's properties.
        /// </summary>
        internal const BindingFlags BindingAttr = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>
        /// Row style rules shared by every grid instance; 初始化列头 reloads them and 删除表格设置 sets them
        /// to null.
        /// </summary>
        public static List<表格行属性类> 表格行属性s;
        /// <summary>
        /// Column rules shared by every grid; 取列属性 inserts new entries at the front so they are
        /// found before older ones.
        /// </summary>
        public static List<表格列属性类> 表格列属性s;
        /// <summary>
        /// The table style chosen by 设置表格属性; it stays null when no rule matches, and then the font
        /// and row settings are skipped.
        /// </summary>
        public 表格属性类 表格属性;
        /// <summary>
        /// Row store for virtual mode: maps each row index to its data object and loads missing
        /// rows from the database.
        /// </summary>
        public 虚拟表格数据 数据;
        public 类信息类 类信息;
        public sql查询类 sql查询;
        /// <summary>
        /// Index i holds the property shown in column i; every handler relies on this by reading
        /// 列类型信息s[e.ColumnIndex] or 列类型信息s[c.Index].
        /// </summary>
        public List<PropertyInfo> 列类型信息s;

        private static Dictionary<string, string> _关键词翻译;
        /// <summary>
        /// -1 means nothing selected; 重载数据 resets both, and the date painting compares 选择的行i with
        /// the row being drawn.
        /// </summary>
        public int 选择的列i = -1, 选择的行i = -1;
        public List<DataTable> dataTables = new List<DataTable>(3);
        /// <summary>
        /// The column that the current order by clause sorts on, or null; header clicks compare
        /// against it to toggle direction.
        /// </summary>
        DataGridViewColumn 用与排序的列;
        public 数据表格Base0()
        {
            // Virtual mode means the grid keeps no cell values: OnCellValueNeeded reads them from
            // 数据 and OnCellValuePushed writes edits back.
            数据 = new 虚拟表格数据(this);
            VirtualMode = true;
            ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.NotSet;
            AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
            AllowUserToOrderColumns = true;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            GridColor = Color.FromArgb(240, 240, 240);
            BackgroundColor = Color.White;
            StandardTab = true;
            AllowUserToAddRows = false;
        }

        /// <summary>
        /// Left empty so the base handler never runs: no DataError event is raised and no default
        /// error dialog appears for bad cell values.
        /// </summary>
        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Applies a font rule to a row or column. With a non-default font it builds a fresh style
        /// holding font and colours; otherwise it only sets colours on the existing style. A colour
        /// is applied only when its alpha is 255, so a transparent or empty colour leaves the
        /// inherited one in place.
        /// </summary>
        public void 设置属性(DataGridViewBand viewBand, 字体属性 item)
        {
            var s = viewBand.DefaultCellStyle;
            if (s == null)
                throw new ArgumentNullException("属性 == null");
            if (item == null)
                throw new ArgumentNullException("item == null");
            if (item.非默认字体)
            {
                // A new style object replaces the band's style instead of editing it, so the font
                // set by the overload below reaches this band only.
                s = new DataGridViewCellStyle();
                设置属性(s, item);
                viewBand.DefaultCellStyle = s;
            }
            else
            {
                if (item.前景色.A == 255)
                    s.ForeColor = item.前景色;
                if (item.背景色.A == 255)
                    s.BackColor = item.背景色;
            }

        }
        /// <summary>
        /// Builds the font from the rule's size and name, falling back to the table style for any
        /// that is unset.
        /// </summary>
        private void 设置属性(DataGridViewCellStyle 属性, 字体属性 item)
        {
            string 字体名称;
            float 字体大小;
            // A positive rule size is relative to 20. With a rule size of 22 and a table size of
            // 14 the font is 22 + 14 - 20 = 16, so changing the table size also moves every
            // rule-sized font.
            if (item.字体大小 <= 0)
                字体大小 = this.表格属性.字体大小;
            else
                字体大小 = item.字体大小 + this.表格属性.字体大小 - 20;
            if (String.IsNullOrWhiteSpace(item.字体名称))
                字体名称 = this.表格属性.字体名称;
            else
                字体名称 = item.字体名称;
            属性.Font = new Font(字体名称, 字体大小, item.字体风格);
            if (item.前景色.A == 255)
                属性.ForeColor = item.前景色;
            if (item.背景色.A == 255)
                属性.BackColor = item.背景色;
        }

        /// <summary>
        /// Picks the row style rule for one data object. Only rules with both a column name and a
        /// keyword count; a rule matches when that column's value, turned to text, contains the
        /// keyword. Among matches it prefers a rule for this class name, then one for the query
        /// name, then one with no table name, and takes the first in list order at each step.
        /// </summary>
        public 表格行属性类 查找行属性(object 数据)
        {
            List<表格行属性类> 属性s = 表格行属性s.FindAll(a => 文本.is非空(a.列名) && 文本.is非空(a.关键词));
            表格行属性类 属性;
            if (属性s.Count == 0)
                属性 = null;
            else
            {
                List<表格行属性类> 属性1 = new List<表格行属性类>();

                foreach (var 行属性 in 属性s)
                {
                    try
                    {
                        // Rules naming a column this grid does not have are skipped, and any
                        // exception while reading a value just drops that rule.
                        var 列 = Columns[行属性.列名];
                        if (列 == null)
                        {
                            continue;
                        }
                        // Reads the property through the column's index, which works because
                        // columns and 列类型信息s share the same order.
                        object v = 列类型信息s[列.Index].GetValue(数据, null);
                        if (v != null && v.ToString().Contains(行属性.关键词))
                        {
                            属性1.Add(行属性);
                        }
                    }
                    catch
                    {

                    }
                }
                if (属性1.Count == 0)
                    属性 = null;
                else
                {
                    属性s = 属性1;
                    属性1 = 属性s.FindAll(a => a.表名 == this.类信息.类名称);
                    if (属性1.Count != 0)
                        属性 = 属性1[0];
                    else
                    {
                        属性1 = 属性s.FindAll(a => a.表名 == this.sql查询.名称);
                        if (属性1.Count != 0)
                            属性 = 属性1[0];
                        else
                        {
                            属性1 = 属性s.FindAll(a => a.表名 == null);
                            if (属性1.Count != 0)
                                属性 = 属性1[0];
                            else
                                属性 = null;
                        }
                    }
                }
            }
            return 属性;
        }




        /// <summary>
        /// Exceptions from the base background painting are discarded so they do not escape the
        /// paint handler.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {

            try
            {
                base.OnPaintBackground(pevent);
            }
            catch (Exception)
            {
            }


        }

        /// <summary>
        /// Same treatment for the main paint: a base failure is swallowed so the rest of the window
        /// keeps painting.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                base.OnPaint(e);
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Mouse-move errors from the base grid, such as hit tests on rows that are still loading,
        /// are swallowed the same way.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            try
            {
                base.OnMouseMove(e);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Acts on clicks in data rows according to the column's property: a font opens a font
        /// dialog, a property whose name contains 解析 runs the message test on the cell text, the
        /// nickname of a payment record opens the customer list, and an image property asks for a
        /// picture file.
        /// </summary>
        protected override void OnCellContentClick(DataGridViewCellEventArgs e)
        {
            base.OnCellClick(e);
            if (e.RowIndex < 0)
                return;
            PropertyInfo 属性信息 = 列类型信息s[e.ColumnIndex];
            if (属性信息.PropertyType == typeof(Font))
            {
                FontDialog 选择字体 = new FontDialog();
                DataGridViewCell singleOrDefault = Rows[e.RowIndex].Cells[e.ColumnIndex];
                // The dialog starts from the cell's current font; the chosen font is written back
                // through the cell, which reaches OnCellValuePushed.
                选择字体.Font = (Font)singleOrDefault.Value;
                if (选择字体.ShowDialog(主窗口类.Def) == DialogResult.OK)
                {
                    singleOrDefault.Value = 选择字体.Font;
                }

            }
            else if (属性信息.Name.Contains("解析"))
            {
                string 消息内容 = (string)Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                主窗口类.提示(收款播报.微信消息处理类.测试处理(消息内容));
            }
            else if (this.类信息.类型 == typeof(收款记录类) && 属性信息.Name == "昵称")
            {
                try
                {
                    打开顾客列表(Rows[e.RowIndex]);
                }
                catch (Exception ex)
                {
                    公共功能.记录异常(ex);
                }
            }
            else if (属性信息.PropertyType.IsAssignableFrom(typeof(Image)))
            {
                OpenFileDialog ad = 功能函数.选择图片(null, "请选择头像", 主窗口类.Def);
                // Only an existing file is loaded, so cancelling the dialog leaves the cell
                // unchanged.
                if (File.Exists(ad.FileName))
                {
                    DataGridViewCell cell = Rows[e.RowIndex].Cells[e.ColumnIndex];
                    cell.Value = Image.FromFile(ad.FileName);
                }
            }
        }
        /// <summary>
        /// Without a wxid it asks the user for a name unique to the customer, stores it as the
        /// record's wxid, saves the record and reloads its customer so the row shows the link. With
        /// a wxid it opens the customer list window and searches for it.
        /// </summary>
        public void 打开顾客列表(DataGridViewRow RowIndex)
        {
            string wxid = RowIndex.Cells["wxid"].Value?.ToString();
            if (string.IsNullOrEmpty(wxid))
            {
                // Reads the record from the row store rather than the cell, because the store
                // holds the object that gets saved.
                收款记录类 收款记录 = (收款记录类)数据[RowIndex.Index];
                输入框 输入框 = new 输入框("请输入顾客独有名字");
                if (输入框.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return;
                wxid = 输入框.文本框.Text.Trim();
                收款记录.wxid = wxid;
                收款播报.店铺.店铺顾客.wxid查询(wxid);
                收款记录.保存();
                收款记录.重取顾客();
                收款记录.刷新界面();
            }
            else
            {
                var f = 功能函数.Show窗口<顾客列表>();
                f.wxid查找(wxid);
            }
        }

        /// <summary>
        /// Ctrl plus wheel changes the table font by one point per notch (Delta / 120, so a normal
        /// notch up gives +1); a plain wheel scrolls and shows a hint when a downward scroll cannot
        /// move any further.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if ((ModifierKeys & Keys.Control) == Keys.Control)
            {
                if (RowCount == 0)
                {
                    提示鼠标滚动功能("没有可设置的收款记录!");
                    return;
                }
                调大默认字体(e.Delta / 120);
            }
            else
            {
                // The scroll position is compared before and after the base scroll; an unchanged
                // value on a downward turn means the bottom has been reached.
                int oldV = VerticalScrollBar.Value;
                base.OnMouseWheel(e);
                if (e.Delta > 0)
                    return;
                if (oldV == VerticalScrollBar.Value)
                {
                    提示鼠标滚动功能("到底了。按住Ctrl键滚动鼠标可调节字体大小");
                }
            }
        }
        /// <summary>
        /// Shows a blue label docked at the bottom of the grid; it disposes itself when the mouse
        /// enters it or when the one-second event from the main window fires.
        /// </summary>
        void 提示鼠标滚动功能(string 内容)
        {
            var cs = Controls;
            // Skips creating a second label when the first child is already a blue label with the
            // same text, so repeated wheel turns do not stack hints.
            if (cs.Count > 1 && cs[0].ForeColor == Color.Blue && cs[0].Text == 内容)
                return;
            标签 提示 = new 标签(内容);
            cs.Add(提示);
            // The label height follows the grid font, scaled by the startup scale factor so it
            // stays readable on high-DPI screens.
            提示.Height = (int)(Font.Height * 启动.ScaleX);
            提示.ForeColor = Color.Blue;
            提示.BackColor = BackColor;
            提示.Dock = DockStyle.Bottom;
            提示.MouseEnter += delegate (object s, EventArgs e) { (s as Label).Dispose(); };
            提示.BringToFront();
            主窗口类.Def.添加事件(TimeSpan.FromSeconds(1), delegate (object a) { 提示.Dispose(); }, null);
        }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
        }

        protected override void AccessibilityNotifyCurrentCellChanged(Point cellAddress)
        {
            base.AccessibilityNotifyCurrentCellChanged(cellAddress);
        }

        /// <summary>
        /// Finds the column rule for a property name. Rules with that exact column name are tried
        /// first, then rules with an empty column name act as wildcards. Those are narrowed to
        /// rules for this class or query, or else to rules with no table. With several left, the
        /// first whose keyword appears in the name wins, otherwise the first one. Returns null when
        /// a step leaves nothing.
        /// </summary>
        internal 表格列属性类 查找列属性(string name)
        {
            List<表格列属性类> 属性s = 表格列属性s.FindAll(Item => Item.列名 == name);

            if (属性s.Count == 0)
            {
                属性s = 表格列属性s.FindAll(Item => Item.列名.is空());
                if (属性s.Count == 0)
                    return null;
            }
            List<表格列属性类> 属性1 = 属性s.FindAll(Item => Item.表名 == this.类信息.类名称 || Item.表名 == sql查询.名称);
            if (属性1.Count == 0)
            {
                属性s = 属性s.FindAll(Item => Item.表名.is空());
                if (属性s.Count == 0)
                    return null;
            }
            else
                属性s = 属性1;

            if (属性s.Count == 1)
                return 属性s[0];
            else
            {
                属性1 = 属性s.FindAll(Item => Item.关键词 != null && name.Contains(Item.关键词));
                if (属性1.Count == 0)
                {
                    if (属性s.Count == 0)
                        return null;
                    属性1 = 属性s;
                }
                return 属性1[0];
            }
        }
        /// <summary>
        /// Gets or creates the rule for this table and column. A missing rule is created hidden,
        /// put at the front of the shared list and inserted into the database, so later lookups
        /// find it before any generic rule.
        /// </summary>
        private 表格列属性类 取列属性(string name)
        {
            表格列属性类 置 = 表格列属性s.Find(Item => (Item.表名 == this.类信息.类名称 || Item.表名 == sql查询.名称) && (Item.列名 == name || Item.关键词 != null && name.Contains(Item.关键词)));
            if (置 == null)
            {
                置 = new 表格列属性类 { 名称 = name, 列名 = name, 表名 = this.类信息.类名称, 隐藏 = true };
                表格列属性s.Insert(0, 置);
                数据库.默认.Insert(置);
            }

            return 置;
        }

        /// <summary>
        /// Showing a column may create its rule; hiding only changes an existing rule. After
        /// saving, the column's visibility changes and the window width is refit.
        /// </summary>
        public void 设置列显示(string name, bool 显示)
        {
            表格列属性类 属性;
            if (显示)
                属性 = 取列属性(name);
            else
            {
                属性 = 查找列属性(name);
                if (属性 == null)
                    return;
            }
            // Nothing to do when the rule already has the requested state, which avoids a database
            // write and a resize.
            if (属性.隐藏 == !显示)
                return;
            属性.隐藏 = !显示;
            数据库.默认.Update(属性);
            查找列(name).Visible = 显示;
            适应窗口宽度();
        }
        /// <summary>
        /// Linear search by Name; returns null when no column has that name.
        /// </summary>
        public DataGridViewColumn 查找列(string name)
        {
            foreach (DataGridViewColumn 列 in Columns)
                if (列.Name == name)
                    return 列;
            return null;
        }

        /// <summary>
        /// Re-applies stored column rules to existing columns, used after the table font size
        /// changes so widths and fonts pick up the new value.
        /// </summary>
        public void 应用列头()
        {
            for (int i = 0; i < 列类型信息s.Count; i++)
            {
                PropertyInfo 属性 = 列类型信息s[i];
                Type 属性类型 = 属性.PropertyType;
                表格列属性类 属性1 = 查找列属性(属性.Name);
                if (属性1 != null)
                    应用列属性(属性1, Columns[属性.Name]);
            }
        }
        /// <summary>
        /// Builds the columns once: returns early when columns exist, so 设置表格属性 must clear them
        /// first for a rebuild. The class info comes from the query's class name; with none found
        /// no columns are made. The rule lists are reloaded first, then one column per browsable
        /// property is created with a cell type chosen from the property type.
        /// </summary>
        public virtual void 初始化列头()
        {
            if (this.Columns.Count != 0)
                return;
            // Get列类型信息s below reads this class info, so it has to be set before that call.
            类信息 = 数据显示.输出类信息s.Find(a => a.类名称 == sql查询.类名称);
            if (类信息 == null)
                return;
            Get列类型信息s();

            表格行属性类.恢复ListAll();
            表格列属性类.恢复ListAll();

            for (int i = 0; i < 列类型信息s.Count; i++)
            {
                PropertyInfo 属性 = 列类型信息s[i];
                Type 属性类型 = 属性.PropertyType;
                DataGridViewColumn 列;
                表格列属性类 属性1 = 查找列属性(属性.Name);


                if (属性类型.IsEnum)
                {
                    // A hidden or read-only enum column uses plain text, since a drop-down is only
                    // useful when the value can be edited.
                    if (属性1 != null && (属性1.隐藏 || !属性1.可编辑))
                        列 = new DataGridViewTextBoxColumn();
                    else
                    {
                        var 下拉列 = new DataGridViewComboBoxColumn();
                        // The drop-down list is every value of the enum, and ValueType makes edits
                        // come back as the enum rather than text.
                        下拉列.DataSource = Enum.GetValues(属性类型);
                        下拉列.ValueType = 属性类型;
                        下拉列.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                        下拉列.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;

                        列 = 下拉列;
                    }
                }
                else if (属性类型 == typeof(bool))
                {
                    列 = new DataGridViewCheckBoxColumn
                    {
                        FlatStyle = FlatStyle.System,
                    };
                    列.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
                }
                else if (属性.Name == "性别")
                {
                    var 下拉列 = new DataGridViewComboBoxColumn();
                    下拉列.Items.Add("男");
                    下拉列.Items.Add("女");
                    // The empty entry lets the user clear the value.
                    下拉列.Items.Add("");
                    列 = 下拉列;
                    列.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
                }
                else if (属性类型 == typeof(Font) || 属性.Name == "昵称")
                {
                    列 = new 按钮();
                }
                else if (属性类型 == typeof(string))
                {
                    if (属性.Name == "字体名称")
                    {
                        var 下拉列 = new DataGridViewComboBoxColumn();
                        InstalledFontCollection installedFontCollection = new InstalledFontCollection();
                        // The blank item stays at index 0; each installed font is inserted at
                        // index 1, so the fonts end up after the blank in reverse of the
                        // collection's order.
                        下拉列.Items.Add("");
                        下拉列.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                        下拉列.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;

                        列 = 下拉列;
                        foreach (FontFamily obj in installedFontCollection.Families)
                        {
                            下拉列.Items.Insert(1, obj.Name);
                        }
                    }
                    else
                        列 = new DataGridViewTextBoxColumn();
                }
                else if (属性类型 == typeof(DateTime))
                {
                    列 = new CalendarColumn();
                    // Shows full date and time with 24-hour clock, for example 2024-3-5 14:07:09
                    // (year, month, day without leading zeros).
                    列.DefaultCellStyle.Format = "yyyy-M-d HH:mm:ss";
                }
                else if (属性类型 == typeof(Image))
                {
                    列 = new DataGridViewImageColumn()
                    {
                        ImageLayout = DataGridViewImageCellLayout.Zoom,
                    };
                }
                else if (属性类型 == typeof(Color))
                {
                    列 = new Column颜色() { AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader };
                }
                else
                {
                    列 = new DataGridViewTextBoxColumn();
                }

                // Primary key columns are read-only because edits are saved with Update by key.
                if (SQLite.Orm.IsPK(属性))
                    列.ReadOnly = true;

                // Programmatic sort mode stops the grid from sorting itself;
                // OnColumnHeaderMouseClick sorts by rewriting the SQL instead.
                列.SortMode = DataGridViewColumnSortMode.Programmatic;

                // A broken rule is logged and the column is still added with its defaults.
                try
                {
                    if (属性1 != null)
                        应用列属性(属性1, 列);
                }
                catch (Exception ex)
                {
                    公共功能.记录异常(ex);
                }
                // Auto-increment keys are hidden, after the rule has been applied, so a rule
                // cannot make them visible again.
                if (SQLite.Orm.IsAutoInc(属性))
                    列.Visible = false;
                Columns.Add(列);
                if (属性.Name == "无障碍")
                    列.HeaderText = null;
                // The name is set to the property name so Columns[name] and 查找列 can find the
                // column.
                列.Name = 属性.Name;
            }
        }
        /// <summary>
        /// Collects the row type's properties in reflection order, skipping those marked with
        /// 可视Attribute whose Browsable is false; the order decides the column order.
        /// </summary>
        public void Get列类型信息s()
        {
            PropertyInfo[] 属性信息 = 类信息.类型.GetProperties(BindingAttr);
            列类型信息s = new List<PropertyInfo>(属性信息.Length);
            foreach (PropertyInfo 属性 in 属性信息)
            {
                var attribute = 属性.GetCustomAttribute<可视Attribute>();
                if (attribute != null)
                {
                    if (!attribute.Browsable)
                    {
                        continue;
                    }
                }
                列类型信息s.Add(属性);
            }
        }

        /// <summary>
        /// Copies a rule onto a column. A negative display order or width keeps the current value.
        /// Width, edit state, font and header text are only applied when the rule leaves the column
        /// visible.
        /// </summary>
        public void 应用列属性(表格列属性类 要设置的属性, DataGridViewColumn Column)
        {
            if (要设置的属性.显示顺序 >= 0)
                Column.DisplayIndex = 要设置的属性.显示顺序;
            Column.Visible = !要设置的属性.隐藏;
            if (Column.Visible)
            {
                if (要设置的属性.宽度 >= 0)
                    Column.Width = 要设置的属性.宽度;
                Column.ReadOnly = !要设置的属性.可编辑;
                if (Column.DefaultCellStyle != null)
                    设置属性(Column, 要设置的属性);
                // The rule's display name becomes the header only for a specific rule: no keyword
                // and column, display and table names all set. Otherwise the column name is shown.
                if (要设置的属性.关键词 == null && 要设置的属性.列名 != null && 要设置的属性.名称 != null && 要设置的属性.表名 != null)
                    Column.HeaderText = 要设置的属性.名称;
                else
                    Column.HeaderText = 要设置的属性.列名;
            }
        }
        /// <summary>
        /// Sets the query, builds columns and the sort mark, then reloads rows. Column errors are
        /// logged so loading still runs.
        /// </summary>
        public void 初始化表(sql查询类 sql)
        {
            Set表格Sql(sql);
            try
            {
                初始化列头();
                设置用与排序的列();
            }
            catch (Exception exx)
            {
                公共功能.记录异常(exx);
            }
            重载数据();
        }

        /// <summary>
        /// Switching to a query of another class rebuilds the table style and clears the columns;
        /// the same class keeps them. The query is stored at the end even when the style step
        /// throws.
        /// </summary>
        public void Set表格Sql(sql查询类 sql)
        {
            try
            {
                if (sql查询 == null || sql.类名称 != sql查询.类名称)
                {
                    设置表格属性(sql);
                }
                // When the SQL editor is visible its text is refreshed; the lambda reads the sql查询
                // field rather than the parameter.
                if (TabControl扩展.def != null && TabControl扩展.Def.sql文本编辑器.Visible)
                    收钱快报窗口类.添加唯一空闲执行(() =>
                    {
                        TabControl扩展.Def.sql文本编辑器.编辑框.Text = sql查询.语句;
                    });
            }
            catch (Exception ex)
            {
                公共功能.记录异常(ex);
            }
            sql查询 = sql;
        }
        /// <summary>
        /// Takes the word after "order by " up to the next space as the sort column; "select * from
        /// t order by 时间 desc" gives 时间. Its header glyph then shows the stored sort direction.
        /// </summary>
        void 设置用与排序的列()
        {
            string orderby = 文本.取中间字段(sql查询.sql语句, "order by ", " ");
            if (orderby == "")
                用与排序的列 = null;
            else
            {
                用与排序的列 = Columns[orderby];
                if (用与排序的列 != null)
                    用与排序的列.HeaderCell.SortGlyphDirection = (SortOrder)sql查询.排序方向;
            }
        }
        /// <summary>
        /// Clears columns, then picks the table style: first a rule whose table name is the query's
        /// class or whose name is the query's name, otherwise a rule with neither keyword nor table
        /// (a default) or one whose keyword occurs in the class name. The first match in list order
        /// wins.
        /// </summary>
        public void 设置表格属性(sql查询类 sql)
        {
            Columns.Clear();
            表格属性 = null;
            foreach (表格属性类 属性 in 表格属性s)
            {
                if (sql.类名称 == 属性.表名 || 属性.名称 == sql.名称)
                {
                    表格属性 = 属性;
                    break;
                }
            }
            if (表格属性 == null)
            {
                foreach (表格属性类 属性 in 表格属性s)
                {
                    if (属性.关键词 == null && 属性.表名 == null ||
                            属性.关键词 != null && sql.类名称.Contains(属性.关键词))
                    {
                        表格属性 = 属性;
                        break;
                    }
                }
            }
            if (表格属性 != null)
                刷新表格属性();
        }

        /// <summary>
        /// Applies the chosen style's font and colours, row header visibility and selection colour.
        /// 表格属性 must not be null here.
        /// </summary>
        internal void 刷新表格属性()
        {
            设置属性(DefaultCellStyle, 表格属性);
            RowHeadersVisible = 表格属性.显示行表头;
            if (RowHeadersVisible)
            {
                // The row header is 1.8 times the font height wide, and its left padding equals
                // that whole width.
                RowHeadersWidth = (int)(Font.Height * 1.8);
                RowHeadersDefaultCellStyle.Padding = new Padding(RowHeadersWidth, 0, 0, 0);
            }
            DefaultCellStyle.SelectionBackColor = 表格属性.选定背景色;
        }
        static StringFormat 序号样式 = new StringFormat
        {
            Alignment = StringAlignment.Far,
            LineAlignment = StringAlignment.Center
        };
        /// <summary>
        /// Draws the 1-based row number right-aligned and vertically centred inside the row header
        /// area.
        /// </summary>
        private void R(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            string 行号 = (e.RowIndex + 1).ToString();
            Rectangle 矩形 = new Rectangle(e.RowBounds.Left, e.RowBounds.Top, RowHeadersWidth, e.RowBounds.Height);
            e.Graphics.DrawString(行号, RowHeadersDefaultCellStyle.Font, SystemBrushes.ControlText, 矩形, 序号样式);
        }
        /// <summary>
        /// Keyword translations loaded once from 翻译关键词.txt, one "key:value" pair per line.
        /// </summary>
        public static Dictionary<string, string> 关键词翻译
        {
            get
            {
                if (_关键词翻译 == null)
                {
                    _关键词翻译 = new Dictionary<string, string>();
                    try
                    {
                        string txt1 = 在线服务.获取文件(".\\翻译关键词.txt");
                        // Splitting on newline, carriage return and colon yields alternating keys
                        // and values; empty entries are removed, so blank lines are skipped.
                        string[] ss = txt1.Split(new char[] { '\n', '\r', ':' }, StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < ss.Length; i += 2)
                        {
                            // A duplicate key or an odd number of parts throws, ending the load;
                            // the pairs added before it are kept and the file is not read again.
                            _关键词翻译.Add(ss[i], ss[i + 1]);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                return _关键词翻译;
            }
        }

        /// <summary>
        /// A flat read-only button column used for font and nickname cells; clicks are handled in
        /// OnCellContentClick.
        /// </summary>
        private class 按钮 : DataGridViewButtonColumn
        {
            public 按钮() : base()
            {
                ReadOnly = true;
                FlatStyle = FlatStyle.Flat;
            }

            public override DataGridViewCellStyle DefaultCellStyle { get => base.DefaultCellStyle; set => base.DefaultCellStyle = value; }

            private class 样式 : DataGridViewCellStyle
            {
                public new Color ForeColor { get; set; }
            }
        }
        static List<表格属性类> 表属性s1;
        /// <summary>
        /// Loaded once from the database with 表格属性默认值 as defaults; setting it to null makes the
        /// next read load again.
        /// </summary>
        public static List<表格属性类> 表格属性s
        {
            get
            {
                if (表属性s1 == null)
                    表属性s1 = 数据库.默认.恢复ListAll<表格属性类>(数据显示.表格属性默认值);
                return 表属性s1;
            }
            set => 表属性s1 = value;
        }

        /// <summary>
        /// Changes the table font size by x points only when the result is above 13, then saves it
        /// and refits columns. At size 14 one notch down gives 13 and is ignored.
        /// </summary>
        public void 调大默认字体(int x)
        {
            if (表格属性 != null)
            {
                if (表格属性.字体大小 + x > 13)
                {
                    表格属性.字体大小 += x;
                    数据库.默认.Update(表格属性);
                    应用列头();
                    适应列宽度();
                }
            }
        }
        /// <summary>
        /// Column fit and window fit are both queued through 添加唯一空闲执行.
        /// </summary>
        public void 适应列宽度()
        {
            收钱快报窗口类.添加唯一空闲执行(T适应列宽度);
            适应窗口宽度();
        }

        /// <summary>
        /// Sizes the main window to the grid's preferred width plus margins, not past the screen's
        /// right edge and not below 700 pixels. It does nothing when the window is maximized and
        /// shows the save-settings button when the width changes.
        /// </summary>
        public void 适应窗口宽度()
        {
            收钱快报窗口类.添加唯一空闲执行(delegate
            {
                int w = PreferredSize.Width
                            + Margin.Horizontal
                            + 主窗口类.Def.Padding.Horizontal;
                if (主窗口类.Def.WindowState == FormWindowState.Maximized)
                    return;
                int r = Screen.FromControl(主窗口类.Def).Bounds.Right;
                if (主窗口类.Def.Left + w > r)
                    w = r - 主窗口类.Def.Left;

                if (w < 700)
                    w = 700;
                if (主窗口类.Def.Width != w)
                {
                    主窗口类.Def.Width = w;
                    主窗口类.Def.保存设置button.Show();
                }
            });
        }

        /// <summary>
        /// Sets widths for the visible columns. With enhanced display on and rows present it
        /// estimates widths itself; otherwise it uses the grid's auto-resize on displayed cells.
        /// </summary>
        public void T适应列宽度()
        {
            SuspendLayout();
            var c = Columns.GetFirstColumn(DataGridViewElementStates.Visible);
            bool 特殊列表显示效果 = Settings.Default.增强列表显示效果 && Rows.Count != 0;

            while (c != null)
            {
                if (特殊列表显示效果)
                {
                    // The column index maps straight to its property through 列类型信息s.
                    var p = 列类型信息s[c.Index];

                    if (p.PropertyType == typeof(DateTime))
                    {
                        // Date width depends on the spread of the displayed dates: the last and
                        // first displayed rows decide whether a year or month part will be shown.
                        var rowIndex = Rows.GetLastRow(DataGridViewElementStates.Displayed);
                        if (rowIndex == -1)
                        {
                            c = Columns.GetNextColumn(c, DataGridViewElementStates.Displayed, DataGridViewElementStates.None);
                            continue;
                        }
                        var obj = Rows[rowIndex].Cells[c.Index].Value;
                        if (obj == null)
                        {
                            c = Columns.GetNextColumn(c, DataGridViewElementStates.Displayed, DataGridViewElementStates.None);
                            continue;
                        }
                        var d1 = (DateTime)obj;

                        rowIndex = Rows.GetFirstRow(DataGridViewElementStates.Displayed);
                        if (rowIndex == -1)
                        {
                            c = Columns.GetNextColumn(c, DataGridViewElementStates.Displayed, DataGridViewElementStates.None);
                            continue;
                        }
                        obj = Rows[rowIndex].Cells[c.Index].Value;
                        if (obj == null)
                        {
                            c = Columns.GetNextColumn(c, DataGridViewElementStates.Displayed, DataGridViewElementStates.None);
                            continue;
                        }
                        var d2 = (DateTime)obj;
                        string s;
                        if (d1.Year != d2.Year)
                            s = "yyyy年0月00 00:00";
                        else
                        {
                            if (d1.Month != d2.Month)
                                s = "00月00 00:00";
                            else

                                s = "今天早上 00:00";
                        }

                        // Width is the measured sample plus 2 pixels.
                        c.Width =
                            TextRenderer.MeasureText(s, c.InheritedStyle.Font, new Size(),
                            TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding).Width
                            + 2;
                    }
                    else
                    {
                        计算列平均宽度(c);


                        // No column is made wider than 655 pixels.
                        if (c.Width > 655)
                            c.Width = 655;
                        if (c.InheritedStyle.Font != null)
                        {
                            Type property = p.PropertyType;
                            if (property == typeof(decimal) || property == typeof(float) || property == typeof(double) || property == typeof(int))
                            {
                                // Amount, count and tally columns get one font height extra,
                                // leaving room for the small unit painted after the number.
                                if (p.Name.Contains('额') || p.Name.Contains("次") || p.Name.Contains("计数"))
                                {
                                    c.Width += c.InheritedStyle.Font.Height;
                                }

                            }
                            else if (p.Name.Contains("备注") || p.Name.Contains("汇总"))
                            {
                                // Note and summary columns shrink to 90%, and to a further 75%
                                // when still over 200 pixels: 300 becomes 270 and then 202.
                                c.Width = (int)(c.Width * 0.9);
                                if (c.Width > 200)
                                    c.Width = (int)(c.Width * 0.75);
                            }
                            else if (p.Name.Contains("类型"))
                            {
                                c.Width = c.Width + Font.Height * 2;
                            }
                            else if (p.Name.Contains("昵称"))
                            {
                                if (c.Width > 100)
                                    c.Width = (int)(c.Width * 0.6);
                                else
                                    c.Width = c.Width;
                            }
                            // Minimum width is one font height per header character, so a
                            // three-character header with a 12-pixel font height keeps at least 36
                            // pixels.
                            int MinWidth = Font.Height * Columns[c.Index].HeaderText.Length;
                            if (c.Width < MinWidth)
                                c.Width = MinWidth;
                        }

                    }
                }
                else
                {
                    AutoResizeColumn(c.Index, DataGridViewAutoSizeColumnMode.DisplayedCells);
                }
                c = Columns.GetNextColumn(c, DataGridViewElementStates.Displayed, DataGridViewElementStates.None);
            }
            ResumeLayout();
        }
        /// <summary>
        /// Averages the preferred widths of non-empty displayed cells. With more than three samples
        /// it drops one largest and one smallest first: 40, 50, 60 and 200 give (50 + 60) / 2 = 55.
        /// With no samples the width stays as it is.
        /// </summary>
        void 计算列平均宽度(DataGridViewColumn column)
        {

            List<int> ws = new List<int>();
            int index = Rows.GetFirstRow(DataGridViewElementStates.Displayed);
            if (index < 0)
                return;
            do
            {
                var r = Rows[index];
                var cell = r.Cells[column.Index];
                // In a do-while, continue jumps to the condition, so the next displayed row is
                // still fetched.
                if (cell.Value == null)
                    continue;
                ws.Add(cell.PreferredSize.Width);
            } while ((index = Rows.GetNextRow(index, DataGridViewElementStates.Displayed)) >= 0);

            if (ws.Count == 0)
                return;
            if (ws.Count > 3)
            {
                ws.Remove(ws.Max());
                ws.Remove(ws.Min());
            }
            column.Width = (int)ws.Average();
        }

        /// <summary>
        /// Adds every control under the parent as a row, depth first with each parent before its
        /// children.
        /// </summary>
        private void GetControls1(Control fatherControl)
        {
            Control.ControlCollection controlCollection = fatherControl.Controls;
            foreach (Control childControl in controlCollection)
            {
                数据.Add(childControl);
                if (childControl.Controls != null)
                {
                    GetControls1(childControl);
                }
            }
        }

        /// <summary>
        /// Empties the store and selection, then fills rows for the current query. The property
        /// query lists the controls of the floating window and main window; a group by query loads
        /// all its rows at once through 设置数据.
        /// </summary>
        public virtual void 重载数据()
        {
            try
            {
                数据.Clear();
                选择的行i = -1;
                选择的列i = -1;
                if (sql查询 == null)
                    return;
                // Schedules a repaint through the main window's timed event with delay 65, which
                // then schedules an Invalidate with delay 240, so rows filled later also get
                // drawn.
                主窗口类.定时事件.设置(() =>
                {
                    Refresh();
                    主窗口类.定时事件.设置(Invalidate, 240);
                }, 65);
                if (sql查询.名称 == "界面属性")
                {
                    if (主窗口类.悬浮窗 != null)
                        GetControls1(主窗口类.悬浮窗);
                    GetControls1(主窗口类.Def);
                }
                else if (sql查询.sql语句.Contains("group by "))
                {
                    List<Object> 列表数据 = 数据库.默认.ToListSql(类信息.类型, sql查询.语句);
                    if (列表数据.Count > 0)
                    {
                        数据.设置数据(列表数据);
                    }
                    return;
                }
            }
            catch (Exception ex)
            {
                // An error about adding rows to a grid without columns is rethrown to the caller;
                // anything else is logged.
                if (ex.Message.Contains("不能向没有列"))
                    throw;
                公共功能.记录异常(ex);
            }

        }

        /// <summary>
        /// Paints cells itself when enhanced display is on. It draws the background parts, then the
        /// text, with header text centred in grey, dates as short relative text, numbers with small
        /// units and zeros left blank, and icons before some strings. Text too wide for the cell is
        /// drawn in a smaller font. Images and checkboxes are left to the grid's own painting.
        /// </summary>
        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            if (数据 == null)
                return;
            if (!Settings.Default.增强列表显示效果)
                return;
            try
            {
                string s = null;
                string m = null;
                Rectangle 单元格范围 = e.CellBounds;
                // Text is inset 5 pixels on each side of the cell.
                单元格范围.X += 5;
                单元格范围.Width -= 10;
                Font 字体 = e.CellStyle.Font;

                bool 被选中 = (e.State & DataGridViewElementStates.Selected) != 0;
                TextFormatFlags 文本格式 = TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter
                       | TextFormatFlags.PreserveGraphicsClipping | TextFormatFlags.NoPadding;
                DataGridViewPaintParts 部件 = DataGridViewPaintParts.Background | DataGridViewPaintParts.Border | DataGridViewPaintParts.ContentBackground | DataGridViewPaintParts.ErrorIcon | DataGridViewPaintParts.SelectionBackground;
                // Everything except content and focus is painted here; the text is drawn below and
                // the current cell gets its own dotted frame.
                e.Paint(单元格范围, 部件);
                object 数据内容 = e.Value;
                Color 文本颜色;
                if (e.RowIndex == -1)
                {
                    文本颜色 = Color.FromArgb(100, 100, 100);
                    文本格式 |= TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
                    if (数据内容 == null)
                    {
                        // The top-left header cell has no value, so it shows the total row count.
                        if (e.RowIndex == -1)
                            s = Rows.Count.ToString();
                    }
                    else
                        s = 数据内容.ToString();
                }
                else
                {
                    Color color = DefaultCellStyle.SelectionBackColor;
                    文本颜色 = e.CellStyle.ForeColor;
                    if (被选中)
                    {
                        // On a selected row, text whose colour is close to the selection colour,
                        // black or white takes the cell's back colour when that is not white.
                        if (颜色.AreColorsClose(文本颜色, color) || 文本颜色.ToArgb() == Color.Black.ToArgb() || 文本颜色.ToArgb() == Color.White.ToArgb())
                        {
                            var bc = e.CellStyle.BackColor;
                            if (bc.ToArgb() != Color.White.ToArgb())
                                文本颜色 = e.CellStyle.BackColor;
                        }
                        // Still close to the selection colour: the complementary colour is used.
                        // Otherwise the colour is adjusted in HSL so it stands out against light
                        // or dark selection backgrounds.
                        if (颜色.AreColorsClose(文本颜色, color))
                            文本颜色 = color.互补色();
                        else
                        {

                            HSLColor hsl = new HSLColor(文本颜色);
                            HSLColor hsl1 = new HSLColor(color);
                            if (颜色.is浅色(color))
                            {
                                if (hsl.Hue > 10)
                                {
                                    hsl.Saturation = 0.8;
                                    if (hsl.Lightness > 0.4)
                                        hsl.Lightness = 0.4;
                                }
                            }
                            else
                            {

                                if (hsl.Hue >= 240)
                                {
                                    hsl.Lightness = 0.9;
                                    hsl.Saturation = 0.5;
                                }
                                else
                                {
                                    if (hsl.Saturation != 0 && hsl.Saturation < 0.6)
                                        hsl.Saturation = 0.6;
                                    if (hsl.Saturation == 1)
                                        hsl.Lightness = 0.5;
                                    else if (hsl.Lightness < 0.4)
                                        hsl.Lightness = 0.9;
                                }
                            }
                            文本颜色 = hsl.Color;
                        }
                    }
                    // A negative column index is the row header, which shows its number in grey.
                    if (e.ColumnIndex < 0)
                    {
                        文本颜色 = Color.FromArgb(100, 100, 100);
                        文本格式 |= TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
                        if (数据内容 != null)
                            s = 数据内容.ToString();
                    }
                    else
                    {
                        // Returning without setting Handled lets the grid draw images and
                        // checkboxes normally.
                        if (数据内容 is Image)
                        {
                            return;
                        }
                        if (e.RowIndex < 0)
                        {
                            文本格式 |= TextFormatFlags.HorizontalCenter;
                            s = 数据内容.ToString();
                        }
                        else
                        {
                            if (数据内容 is bool)
                            {
                                return;
                            }
                            if (数据内容 is Color)
                            {
                                // A colour cell shows a filled swatch inset from the cell edges
                                // instead of text.
                                单元格范围.Offset(5, 3);
                                单元格范围.Width -= 10;
                                单元格范围.Height -= 6;
                                e.Graphics.FillRectangle(new SolidBrush((Color)数据内容), 单元格范围);
                            }
                            else
                            {
                                PropertyInfo propertyInfo = 列类型信息s[e.ColumnIndex];
                                if (数据内容 is Font)
                                {
                                    Font font = (Font)数据内容;
                                    s = font.Name + "," + font.Size;
                                    文本格式 |= TextFormatFlags.SingleLine;
                                }
                                else if (数据内容 is DateTime)
                                {
                                    if (e.RowIndex >= 0 && 数据内容 != null)
                                    {
                                        DateTime d = (DateTime)数据内容;
                                        // An unset date paints as an empty cell.
                                        if (d == default)
                                        {
                                            e.Handled = true;
                                            return;
                                        }
                                        // A date with no time part shows only its date: the first
                                        // of a month shows year and month, otherwise year, month
                                        // and day.
                                        if (d.TimeOfDay == default)
                                        {
                                            if (d.Day == 1)
                                                s = d.ToString("yyyy年MM月");
                                            else if (d.DayOfYear == 1)
                                                s = d.ToString("yyyy年");
                                            else
                                                s = d.ToString("yyyy年MM月dd");
                                        }
                                        else
                                        {
                                            // Rows between the first and the last compare with the
                                            // row above: after a year change the full date is
                                            // shown; otherwise a label built from the day distance
                                            // to the network date, repeated only when the day
                                            // changes or the row is selected.
                                            if (e.RowIndex >= 1 && e.RowIndex < RowCount - 1)
                                            {
                                                DateTime d0 = (DateTime)propertyInfo.GetValue(数据[e.RowIndex - 1], null);
                                                if (d0.Year != d.Year)
                                                    s = d.ToString("yyyy年M月d HH:mm");
                                                else
                                                {
                                                    string c = null;
                                                    switch ((网络时间.NowDate - d.Date).Days)
                                                    {
                                                        case 0:
                                                            c = 时间.取一天时间分段(d);
                                                            if (e.RowIndex != 选择的行i && c == 时间.取一天时间分段(d0))
                                                                c = null;
                                                            break;
                                                        case 1:
                                                            if (d.Date != d0.Date || e.RowIndex == 选择的行i)
                                                                c = "昨天";
                                                            break;
                                                        case 2:
                                                            if (d.Date != d0.Date || e.RowIndex == 选择的行i)
                                                                c = "前天";
                                                            break;
                                                        case 3:
                                                            if (d.Date != d0.Date || e.RowIndex == 选择的行i)
                                                                c = "3天前";
                                                            break;
                                                        default:
                                                            if (d.Date != d0.Date || e.RowIndex == 选择的行i)
                                                                c = "M月d";
                                                            break;
                                                    }

                                                    // A time equal to the row above is drawn in a font
                                                    // 0.8 times the size, as long as the font is over 8
                                                    // points.
                                                    if (d == d0)
                                                    {
                                                        if (字体.Size > 8)
                                                            字体 = new Font(字体.FontFamily, 字体.Size * 0.8f);
                                                    }
                                                    s = d.ToString(c + " HH:mm");
                                                }
                                            }
                                            else
                                            {
                                                // The first and last rows always carry a full label:
                                                // today, yesterday, the day before, or the full
                                                // date.
                                                switch ((网络时间.NowDate - d.Date).Days)
                                                {
                                                    case 0:
                                                        string now = null;

                                                        // Only a selected row says 现在 (under one minute) or
                                                        // 刚刚 (under three minutes), measured from the
                                                        // network clock.
                                                        if (被选中)
                                                        {
                                                            var t = 网络时间.Now - d;
                                                            if (t.TotalMinutes < 1)
                                                                now = "现在";
                                                            else if (t.TotalMinutes < 3)
                                                                now = "刚刚";
                                                        }
                                                        now ??= "今天" + 时间.取一天时间分段(d);

                                                        s = now + d.ToString(" HH:mm");
                                                        break;
                                                    case 1:
                                                        s = d.ToString("昨天 HH:mm");
                                                        break;
                                                    case 2:
                                                        s = d.ToString("前天 HH:mm");
                                                        break;
                                                    default:
                                                        s = d.ToString("yyyy年M月d HH:mm");
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                    文本格式 |= TextFormatFlags.Right
                                        | TextFormatFlags.SingleLine;
                                }
                                else if (数据内容 is ulong || 数据内容 is uint || 数据内容 is int || 数据内容 is float || 数据内容 is double || 数据内容 is decimal || 数据内容 is long)
                                {
                                    if (数据内容 is float || 数据内容 is double || 数据内容 is decimal)
                                    {
                                        double f;
                                        if (数据内容 is float face) f = face;
                                        else if (数据内容 is decimal euro) f = (float)euro;
                                        else f = (double)数据内容;

                                        // A zero amount, compared as a float, leaves the cell
                                        // empty.
                                        if ((float)f == 0)
                                        {
                                            e.Handled = true;
                                            return;
                                        }
                                        // Rounded to two places: 12.345 shows as 12.35, and 额 in
                                        // the property name adds 元 after it.
                                        s = ((float)Math.Round(f, 2)).ToString();
                                        if (propertyInfo.Name.Contains("额"))
                                        {
                                            m = "元";
                                        }
                                    }
                                    else
                                    {
                                        // Only int and long reach l here; other integer types keep
                                        // 0 and leave the cell empty.
                                        long l = 0;
                                        if (数据内容 is int i) l = i;
                                        else if (数据内容 is long l1) l = l1;


                                        if (l == 0)
                                        {
                                            e.Handled = true;
                                            return;
                                        }
                                        // The unit follows the property name, checking 名次 before 次
                                        // so rank columns get 名.
                                        if (propertyInfo.Name.Contains("名次")) m = "名";
                                        else if (propertyInfo.Name.Contains('次')) m = "次";
                                        else if (propertyInfo.Name.Contains("计数")) m = "笔";
                                        else if (propertyInfo.Name.Contains("积分")) m = "分";
                                        s = e.Value.ToString();
                                    }
                                }
                                else
                                {
                                    if (e.ColumnIndex >= 0 && s == null && 数据内容 != null)
                                    {
                                        s = e.FormattedValue.ToString();
                                        if (e.Value is string)
                                        {
                                            // String cells may start with an icon scaled to the
                                            // cell height less 12 pixels, keeping its aspect
                                            // ratio; the text area then starts right after it.
                                            Image img = 获取绘制图像(e, s);
                                            if (img != null)
                                            {
                                                int 高 = 单元格范围.Height - 12;
                                                int 宽 = (int)(高 * ((float)img.Width / img.Height));
                                                e.Graphics.DrawImage(img, 单元格范围.X, 单元格范围.Y + 5, 宽, 高);
                                                单元格范围 = new Rectangle(单元格范围.X + 宽, 单元格范围.Y, 单元格范围.Width - 宽, 单元格范围.Height);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (!string.IsNullOrWhiteSpace(s))
                {
                    if (!(数据内容 is DateTime))
                    {
                        // Shrinks the font in proportion to the overflow and measures again while
                        // the size stays above 8. With a 12-point font, text measuring 240 in a
                        // 200-pixel cell gives 10 points. At 8 points or less it falls back to a
                        // size from half the cell height and lets the text wrap.
                        while (true)
                        {
                            var size = TextRenderer.MeasureText(e.Graphics, s, 字体, 单元格范围.Size, 文本格式);

                            float size1 = 字体.Size;
                            if (size.Width > 单元格范围.Width)
                                size1 = 字体.Size * ((float)单元格范围.Width / size.Width);
                            if (size1 == 字体.Size)
                            {
                            }
                            else if (size1 > 8)
                            {
                                字体 = new Font(字体.FontFamily, size1);
                                continue;
                            }
                            else
                            {
                                size1 = 字体.Size / 字体.Height * ((单元格范围.Height - 4) / 2);
                                文本格式 |= TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak;
                            }
                            字体 = new Font(字体.FontFamily, size1);
                            break;
                        }
                    }
                    TextRenderer.DrawText(e.Graphics, s, 字体, 单元格范围, 文本颜色, 文本格式);
                    // The unit is drawn after the value at 1/2.24 of its font size, only when the
                    // value leaves room for it.
                    if (m != null)
                    {
                        var size = TextRenderer.MeasureText(e.Graphics, s, 字体, default, TextFormatFlags.NoPadding);
                        if (size.Width < 单元格范围.Width)
                        {
                            float size2 = 字体.Size / 2.24F;
                            var 字体_ = new Font(字体.FontFamily, size2);
                            var 单元格范围_ = new Rectangle(单元格范围.Left + size.Width + 1, 单元格范围.Y, size.Height, 单元格范围.Height - (int)((单元格范围.Height - (size2 * 3.1 + size.Height / 2.2)) / 2));

                            TextRenderer.DrawText(e.Graphics, m, 字体_, 单元格范围_, 文本颜色, TextFormatFlags.Bottom | TextFormatFlags.NoPadding);

                        }
                    }
                    // The current cell gets a dotted brown frame, since focus painting was left
                    // out above.
                    if (CurrentCellAddress.X == e.ColumnIndex && CurrentCellAddress.Y == e.RowIndex && e.ColumnIndex >= 0)
                    {
                        var pen = new Pen(Color.Brown);
                        pen.DashStyle = DashStyle.Dot;
                        e.Graphics.DrawRectangle(pen, 单元格范围.X, 单元格范围.Y, 单元格范围.Width - 1, 单元格范围.Height - 1);
                    }
                }
                // Handled stops the grid painting content over this custom drawing.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                公共功能.记录异常(ex);
            }
        }
        /// <summary>
        /// Returns a fixed brush for certain amounts (0.5, 1, 5, 10, 20, 50, 100); any other amount
        /// returns the brush that was passed in.
        /// </summary>
        private static Brush 金额画笔(Brush 画笔, float 金额)
        {
            switch ((float)金额)
            {
                case 5:
                    画笔 = new SolidBrush(Color.FromArgb(79, 58, 105));
                    break;
                case 50:
                    画笔 = new SolidBrush(Color.FromArgb(69, 109, 99));
                    break;
                case 20:
                    画笔 = new SolidBrush(Color.FromArgb(111, 83, 70));
                    break;
                case 0.5F:
                    画笔 = new SolidBrush(Color.FromArgb(132, 91, 99));
                    break;
                case 10:
                    画笔 = new SolidBrush(Color.FromArgb(71, 89, 99));
                    break;
                case 100:
                    画笔 = new SolidBrush(Color.FromArgb(196, 50, 94));
                    break;
                case 1:
                    画笔 = new SolidBrush(Color.FromArgb(61, 76, 33));
                    break;
            }
            return 画笔;
        }
        /// <summary>
        /// Scales the font by how much the text overflows: 300-pixel-wide text in a 150-pixel rect
        /// halves the size. Text that fits keeps its size.
        /// </summary>
        public static float 计算更小字体Size(Graphics graphics, Font 字体, string 文本, Rectangle rect)
        {
            var size = TextRenderer.MeasureText(graphics, 文本, 字体, new Size(32767, 32767), TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding);
            if (size.Width > rect.Width)
                return 字体.Size * ((float)rect.Width / size.Width);
            return 字体.Size;
        }
        /// <summary>
        /// Chooses the icon drawn before string cells: the customer's avatar in the nickname
        /// column, and a payment-type or sender icon in type and source-nickname columns. Returns
        /// null for other columns or when nothing is found.
        /// </summary>
        private Image 获取绘制图像(DataGridViewCellPaintingEventArgs e, string 文本)
        {
            收款记录类 收款记录 = null;
            Image img = null;
            try
            {
                if (列类型信息s[e.ColumnIndex].Name == "昵称")
                {
                    收款记录 = 数据[e.RowIndex] as 收款记录类;
                    if (收款记录 != null)
                    {
                        顾客 顾客o = (数据[e.RowIndex] as 收款记录类).顾客;
                        if (顾客o != null)
                        {
                            img = 顾客o.头像;
                            // A WeChat friend with no saved avatar gets the member icon.
                            if (顾客o.是微信朋友 && img == null)
                                img = 资源.会员;
                        }
                    }
                }
                else
                {
                    string name = 列类型信息s[e.ColumnIndex].Name;
                    if (name == "类型")
                    {
                        if ((收款记录 = 数据[e.RowIndex] as 收款记录类) != null)
                            文本 += 收款记录.付款方式;

                        img = 获取头像(文本, 收款记录);
                    }
                    else if (name.Contains("来源昵称"))
                    {
                        img = 获取头像(收款记录?.消息发送者id, 文本);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged only once a payment record was found for the row.
                if (收款记录 != null)
                    公共功能.记录异常(ex);
            }

            return img;
        }

        /// <summary>
        /// Maps a payment type to an icon. Exact WeChat payment and red packets come first. Without
        /// a sender nickname the Huabei and Alipay checks follow; with one the sender's avatar is
        /// tried. Transfer, clerk and general WeChat icons come last, and when none matches the
        /// record's avatar is requested through 类型图像字典.
        /// </summary>
        private static Image 获取头像(string 文本, 收款记录类 收款记录)
        {
            Image img = null;
            if (文本.Equals("微信收款"))
                return 资源.微信支付;
            if (文本.Contains("微信红包"))
                return 资源.红包;
            if (收款记录?.消息发送者昵称 == null)
            {
                if (文本.Contains("花呗"))
                    return 资源.花呗;
                if (文本.Contains("支付宝"))
                    return 资源.支付宝;
            }
            else
            {
                img = 获取头像(收款记录.消息发送者id, 收款记录.消息发送者昵称);
                if (img != null)
                    return img;
            }
            if (文本.Contains("微信转账"))
                img = 资源.转账;
            else if (文本.Contains("店员"))
                img = 资源.微信收款助手;
            else if (文本.Contains("微信"))
                img = 资源.微信;
            if (img == null)
            {
                if (收款记录 != null)
                {
                    // The dictionary is keyed by the type text and gets a factory that looks up
                    // the avatar through the WeChat window.
                    img = 类型图像字典.创建(文本, () => 窗口获取头像(收款记录.收款方id, 收款记录.消息发送者id, 收款记录.消息发送者昵称));
                }
            }
            return img;
        }
        /// <summary>
        /// Tries the WeChat window automation first, then the image cache under the name plus 头像.
        /// An entry absent from the cache is stored as null and fetched from the service once, so
        /// repeat paints do not fetch again; null is returned until an image arrives.
        /// </summary>
        public static Image 获取头像(string wxid, string 名称)
        {
            var r = 微信窗口自动化.wxid获取头像(wxid, 名称);
            if (r != null)
                return r;

            名称 += "头像";
            Image img = 数据库.缓存图片.Get(名称);
            if (img == null)
            {
                if (!数据库.缓存图片.Contains(名称))
                {
                    数据库.缓存图片.Set(名称, null);
                    收钱快报服务.def.获取image(名称);
                }
            }
            return img;
        }
        private static 功能函数.字典<string, Image> 类型图像字典 = new 功能函数.字典<string, Image>();
        /// <summary>
        /// Uses the WeChat account window for the payee id, or the default account when none
        /// matches; with no default it logs and returns null. The cached avatar is tried before
        /// reading it from the window by cleaned name.
        /// </summary>
        public static Image 窗口获取头像(string 收款方id, string wxid, string 名称)
        {
            微信账号 微信窗体 = null;
            if (收款方id != null)
                微信窗体 = 微信.微信账号信息s.Find(a => a.wxid == 收款方id && a.微信窗口 != null);
            if (微信窗体 == null)
            {
                微信窗体 = 微信.默认微信;
                if (微信窗体 == null)
                {
                    公共功能.添加日志("微信.默认微信==null");
                    return null;
                }
            }
            if (名称 != null)
            {
                try
                {

                    Image img = 获取头像(wxid, 名称);
                    if (img == null)
                    {
                        img = 微信窗体.微信窗口?.获取头像(文本.删除特殊字符_(名称));
                    }
                    return img;
                }
                catch (Exception ex)
                {
                    公共功能.记录异常(ex);
                }
            }
            return null;
        }

        /// <summary>
        /// Drops the three settings tables and nulls their cached lists so the next reads reload
        /// defaults. Then it rebuilds this grid, resets the view list to payment records for today
        /// and turns enhanced display on.
        /// </summary>
        internal void 删除表格设置()
        {
            数据库.默认.删除表<表格行属性类>();
            表格列属性s = null;
            数据库.默认.删除表<表格列属性类>();
            表格行属性s = null;
            数据库.默认.删除表<表格属性类>();
            表格属性s = null;
            表格属性 = null;

            重置(sql查询);
            主窗口类.Def.视图列表.刷新();
            主窗口类.Def.视图列表.隐藏和删除旧版本();
            主窗口类.Def.视图列表.SelectedItem = "收款记录";
            时间段视图列表.Def.选择("今天");
            if (!主窗口类.软件设置.增强列表显示效果)
                主窗口类.软件设置.增强列表显示效果 = true;
        }

        /// <summary>
        /// Clearing the query first makes Set表格Sql treat it as new, so the table style and columns
        /// are rebuilt.
        /// </summary>
        public void 重置(sql查询类 sql)
        {
            sql查询 = null;
            初始化表(sql);
        }

        /// <summary>
        /// Sorts by rewriting the query's order by and reloading. Columns with SQLite's Ignore
        /// attribute are skipped because they have no database column. A header that is not the
        /// current sort column, or one already descending, asks for confirmation first. Descending
        /// switches to asc, anything else to desc.
        /// </summary>
        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (列类型信息s[e.ColumnIndex].GetCustomAttributes(typeof(SQLite.IgnoreAttribute), false).Length != 0)
                    return;
                DataGridViewColumn 列 = Columns[e.ColumnIndex];
                string 方向 = "";
                if (列.HeaderCell.SortGlyphDirection == SortOrder.Descending)
                    方向 = "从小到大";
                if (用与排序的列 != 列 || 方向 != "")
                {
                    if (!主窗口类.信息框("是否按\"" + 列.HeaderText + "\"" + 方向 + "排序?"))
                        return;
                }
                if (类信息.类型 != typeof(Control))
                {
                    if (列.HeaderCell.SortGlyphDirection == SortOrder.Descending)
                    {
                        方向 = " asc";
                        列.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    }
                    else
                    {
                        方向 = " desc";
                        列.HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    }
                    if (用与排序的列 != 列)
                    {
                        if (用与排序的列 != null)
                            用与排序的列.HeaderCell.SortGlyphDirection = SortOrder.None;
                        用与排序的列 = 列;
                    }
                    string 语句;
                    // Cuts the old order by and keeps the text after its asc or desc. With no
                    // direction found, the old order by and the text after it are dropped.
                    int 位置 = sql查询.sql语句.IndexOf(" order by", StringComparison.OrdinalIgnoreCase);
                    // With 方向 " desc", "select * from t order by 时间 desc limit 5" becomes "select
                    // * from t order by 金额  desc limit 5".
                    string 排序 = " order by " + 列.Name + " " + 方向;
                    if (位置 > 0)
                    {
                        语句 = sql查询.sql语句.Substring(0, 位置);
                        位置 = sql查询.sql语句.IndexOf(" desc", StringComparison.OrdinalIgnoreCase);
                        if (位置 > 0)
                            位置 += 5;
                        else
                        {
                            位置 = sql查询.sql语句.IndexOf(" asc", StringComparison.OrdinalIgnoreCase);
                            if (位置 > 0)
                                位置 += 4;
                            else
                                位置 = sql查询.sql语句.Length;
                        }
                        语句 = 语句 + 排序 + sql查询.sql语句.Substring(位置);
                    }
                    else
                        语句 = sql查询.sql语句 + 排序;
                    sql查询.sql语句 = 语句;
                    // The stored sort info is cleared so only the rewritten statement decides the
                    // order.
                    sql查询.排序信息 = null;
                    重载数据();
                }
            }
            catch (Exception)
            {
            }
            // The base handler runs even after a skip or an error.
            base.OnColumnHeaderMouseClick(e);
        }

        private void 保存(object o)
        {
            数据库.默认.Update(o);
        }

        public void 置数据(DataTable 表)
        {
            Columns.Clear();
            Rows.Clear();
        }

        /// <summary>
        /// Writes a cell edit to its row object and database. Read-only properties are ignored.
        /// When data editing is locked only note properties can change. The value is converted to
        /// the property type, saved, and the old value restored if saving fails.
        /// </summary>
        protected override void OnCellValuePushed(DataGridViewCellValueEventArgs e)
        {
            PropertyInfo 属性信息 = 列类型信息s[e.ColumnIndex];
            if (!属性信息.CanWrite)
                return;
            if (!属性信息.Name.Contains("备注") && 主窗口类.软件设置.禁止修改数据)
            {
                主窗口类.提醒("已设置权限禁止修改数据");
                return;
            }
            Type 属性类型 = 属性信息.PropertyType;
            try
            {
                object 新值;
                if (e.Value == null)
                    新值 = null;
                else if (属性类型.IsEnum)
                    新值 = e.Value;
                else if (属性类型.IsAssignableFrom(e.Value.GetType()))
                    新值 = e.Value;
                else if (属性类型 == typeof(Color))
                {
                    // Colour text inside braces or a bare list: "255,10,20,30" gives alpha 255 and
                    // RGB 10, 20, 30, while "10,20,30" gives an opaque colour.
                    string 颜色文本 = e.Value.ToString();
                    颜色文本 = 文本.取中间字段(颜色文本, "{", "}");
                    if (颜色文本 == "")
                        颜色文本 = e.Value.ToString();
                    string[] 分量 = 颜色文本.Split(new char[] { ',' });
                    if (分量.Length >= 4)
                        新值 = Color.FromArgb(byte.Parse(分量[0]), byte.Parse(分量[1]), byte.Parse(分量[2]), byte.Parse(分量[3]));
                    else
                        新值 = Color.FromArgb(byte.Parse(分量[0]), byte.Parse(分量[1]), byte.Parse(分量[2]));
                }
                else if (属性类型 == typeof(TimeSpan))
                    新值 = TimeSpan.Parse(e.Value.ToString());
                else
                    新值 = Convert.ChangeType(e.Value, 属性类型);

                object 实例 = 数据[e.RowIndex];
                object 旧值 = 属性信息.GetValue(实例, null);
                // Compares the old value with the raw cell value, so unchanged cells are not saved
                // again.
                if (旧值 == null || !旧值.Equals(e.Value))
                {
                    try
                    {
                        属性信息.SetValue(实例, 新值, null);
                        if (实例 is 顾客 a顾客)
                        {
                            // An edited customer also replaces the entry with the same id in the
                            // shop's customer list.
                            int 索引 = 收款播报.店铺.店铺顾客.顾客s.FindIndex(t => t.id == a顾客.id);
                            if (索引 >= 0)
                                收款播报.店铺.店铺顾客.顾客s[索引] = a顾客;
                        }
                        else if (实例 is 字体属性)
                            字体属性.字体属性修改处理(实例 as 字体属性, 属性信息.Name);
                        // An Update that touches no row means the object is new, so it is inserted
                        // and added as a row.
                        if (数据库.默认.Update(实例) == 0)
                        {
                            数据库.默认.Insert(实例);
                            数据.Add(实例);
                        }
                        类信息.变动?.Invoke();
                        Rows[e.RowIndex].HeaderCell.Value = (e.RowIndex + 1).ToString();
                        return;
                    }
                    catch (SQLite.NotNullConstraintViolationException)
                    {
                        MessageBox.Show("修改失败原因:值不能为空");
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("不可修改");
                    }
                    // After a failed save the old value is put back so the object matches the
                    // database.
                    属性信息.SetValue(实例, 旧值, null);
                }
            }
            catch (Exception ex)
            {
                公共功能.记录异常(ex);
            }
        }

        /// <summary>
        /// Cells of a newly needed row are made editable.
        /// </summary>
        protected override void OnNewRowNeeded(DataGridViewRowEventArgs e)
        {
            foreach (DataGridViewCell 单元格 in e.Row.Cells)
            {
                单元格.ReadOnly = false;
            }
            base.OnNewRowNeeded(e);
        }

        /// <summary>
        /// Supplies each cell value from its row object through the store's indexer, which may load
        /// rows from the database. A missing object is logged with the row count, database errors
        /// are rethrown and others are logged.
        /// </summary>
        protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            try
            {
                PropertyInfo 属性信息 = 列类型信息s[e.ColumnIndex];
                object 实例 = 数据[e.RowIndex];
                if (实例 == null)
                    公共功能.记录异常(new Exception($"总行数:{RowCount},RowIndex{e.RowIndex}"));
                else
                    e.Value = 属性信息.GetValue(实例, null);
            }
            catch (IndexOutOfRangeException ex)
            {
                公共功能.记录异常(new Exception($"{ex.Message}:总行数:{Rows.Count},RowIndex{e.RowIndex}", ex));
            }
            catch (Exception ex)
            {
                if (ex.Source == "数据库")
                    throw;
                公共功能.记录异常(ex);
            }
        }

        /// <summary>
        /// Stores row objects by index and loads missing ones in batches with limit and offset.
        /// Loaded rows are queued, and their style and row number are set during idle time.
        /// </summary>
        public class 虚拟表格数据
        {
            public 功能函数.处理队列base<int> 行渲染队列;
            public 数据表格Base0 a数据表格;
            internal Dictionary<int, Object> 行索引对象 = new Dictionary<int, object>();
            /// <summary>
            /// Row indexes waiting for styling; the indexer inserts at the front and 空闲 works from
            /// the end.
            /// </summary>
            List<int> 需要渲染的行s = new List<int>();

            public 虚拟表格数据(数据表格Base0 a)
            {
                a数据表格 = a;
                // Styling runs on every idle cycle of the application.
                Application.Idle += 空闲;
            }
            /// <summary>
            /// Replaces a row's object and restyles it from scratch.
            /// </summary>
            public void 重新设置行(int i, object a数据)
            {
                行索引对象[i] = a数据;
                a数据表格.Rows[i].DefaultCellStyle = null;
                设置行属性(i, a数据);
            }

            /// <summary>
            /// Styles at most five pending rows per idle call, starting from the last pending row
            /// that is displayed, or index 0 if none is, and moving toward the front. Each row is
            /// removed from the queue and styled if its object is loaded.
            /// </summary>
            private void 空闲(object sender, EventArgs e)
            {
                try
                {

                    if (!(需要渲染的行s.Count > 0))
                        return;
                    int ii = 需要渲染的行s.Count - 1;
                    for (; ii > 0; ii--)
                    {
                        if (a数据表格.Rows[需要渲染的行s[ii]].Displayed)
                        {
                            break;
                        }
                    }
                    a数据表格.SuspendLayout();
                    try
                    {
                        for (int i = 10; i > 0; i--)
                        {
                            int 行 = 需要渲染的行s[ii];
                            需要渲染的行s.RemoveAt(ii);
                            Object 数据;
                            if (行索引对象.TryGetValue(行, out 数据))
                                设置行属性(行, 数据);

                            ii--;
                            if (!(ii != -1 && ii <= 需要渲染的行s.Count) || !(需要渲染的行s.Count > 0))
                            {
                                return;
                            }
                            i--;
                            if (i == 0)
                            {
                                break;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    finally
                    {
                        a数据表格.ResumeLayout();
                    }
                }
                catch (Exception ex)
                {
                    公共功能.记录异常(ex);
                }
            }


            /// <summary>
            /// Returns a loaded object, or loads up to 15 rows around it. When the next row is
            /// loaded it walks back to just after the previous loaded row and returns the last
            /// loaded item. Otherwise it loads forward until just before the next loaded row and
            /// returns the first. With row 100 asked, rows 100 to 104 empty and 105 loaded, rows
            /// 100 to 104 are loaded.
            /// </summary>
            public Object this[int i]
            {
                get
                {
                    Object 数据;
                    if (行索引对象.TryGetValue(i, out 数据))
                        return 数据;
                    int count = 1;
                    IList<Object> 加载列表;
                    if (行索引对象.ContainsKey(i + 1))
                    {
                        while (i != 0)
                        {
                            i--;
                            if (行索引对象.ContainsKey(i))
                            {
                                i++;
                                break;
                            }
                            count++;
                            if (!(count < 15))
                            {
                                break;
                            }
                        }
                        加载列表 = 加载(i, count);
                        if (!(加载列表.Count > 0))
                            return null;
                        数据 = 加载列表.Last();
                    }
                    else
                    {
                        while (i < a数据表格.RowCount)
                        {
                            count++;
                            if (!(count < 15))
                            {
                                break;
                            }
                            if (行索引对象.ContainsKey(i + count))
                            {
                                break;
                            }
                        }
                        加载列表 = 加载(i, count);
                        if (!(加载列表.Count > 0))
                            return null;
                        数据 = 加载列表.First();
                    }
                    try
                    {
                        // Duplicate keys throw inside Add; the catch drops the rest of the batch
                        // but the requested object is still returned.
                        lock (行索引对象)
                        {
                            foreach (object item in 加载列表)
                            {
                                行索引对象.Add(i, item);
                                需要渲染的行s.Insert(0, i);
                                i++;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    return 数据;
                }
                set => 行索引对象[i] = value;
            }
            /// <summary>
            /// Appends limit and offset to the query, so the statement must have no limit of its
            /// own and its order must be stable between calls.
            /// </summary>
            private IList<Object> 加载(int i, int 加载量)
            {
                var list = 数据库.默认.Query(a数据表格.类信息.类型, $"{a数据表格.sql查询.语句} limit {加载量} offset {i}", a数据表格.类信息.构造函数);
                return list;
            }

            /// <summary>
            /// Applies the matching row rule, the alternate background on odd rows when fully
            /// opaque, and the 1-based row number.
            /// </summary>
            private void 设置行属性(int i, Object 数据)
            {
                try
                {

                    DataGridViewRow r = a数据表格.Rows[i];
                    表格行属性类 属性 = a数据表格.查找行属性(数据);
                    if (属性 != null)
                        a数据表格.设置属性(r, 属性);
                    if (i % 2 == 1 && a数据表格.表格属性.间隔行背景色.A == 255)
                        r.DefaultCellStyle.BackColor = a数据表格.表格属性.间隔行背景色;
                    r.HeaderCell.Value = (i + 1).ToString();
                    // Mono 设行头的值时不重画这一行，空闲时才设上的行号要重画才看得见
                    a数据表格.InvalidateRow(i);
                }
                catch (Exception ex)


                {
                    // When no table style is set, the style table is dropped instead of logging.
                    if (a数据表格.表格属性 == null)
                    {
                        数据库.默认.删除表<表格属性类>();
                    }
                    else
                    {
                        公共功能.记录异常(ex);
                    }
                }
            }

            /// <summary>
            /// Adds an empty grid row and maps its index to the object.
            /// </summary>
            internal int Add(Object item)
            {
                int newRowIndex = a数据表格.Rows.Add();
                行索引对象.Add(newRowIndex, item);
                return newRowIndex;
            }

            /// <summary>
            /// Maps indexes 0 onward to the list, queues the first 50 for styling and sets RowCount
            /// so the grid asks for cell values.
            /// </summary>
            internal void 设置数据(IList<Object> list)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    行索引对象.Add(i, list[i]);
                    if (i < 50)
                        需要渲染的行s.Add(i);
                }
                a数据表格.RowCount = list.Count;
            }

            internal void AddRange(IList<object> list)
            {
                foreach (var item in list)
                {
                    Add(item);
                }
            }

            /// <summary>
            /// Only hides the row; the object stays in the map under the same index.
            /// </summary>
            internal void RemoveAt(int index)
            {
                a数据表格.Rows[index].Visible = false;
            }

            /// <summary>
            /// Clears grid rows, mapped objects and pending rows together so indexes never point at
            /// stale objects.
            /// </summary>
            internal void Clear()
            {
                a数据表格.Rows.Clear();
                行索引对象.Clear();
                需要渲染的行s.Clear();
            }
            private class 索引段
            {
                public int 起始, 结束;
            }
            private class 单元格与属性
            {
                public DataGridViewCellStyle 属性;
                public 字体属性 item;
            }
        }
    }

}
