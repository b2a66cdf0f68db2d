/*
 * Keeps shift handover totals in the settings object 数据.Default: a running sum and count for
 * WeChat, Alipay and other receipts, the shift start time, the list of past handover summaries and
 * four daily handover slots. Incoming receipts reach the totals through 更新交班信息. 清零汇总 runs from the
 * handover button or from a slot's timer. It combines those totals with a database query counted
 * from the start time into one "；"-joined summary string, resets the totals and starts a new
 * shift. The form binds its slot and duty-person controls two-way to settings, and it parses a
 * selected past summary back into its text boxes by field label.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using 收钱快报;
using static 收钱快报.数据表格Base0;

namespace 收钱快报.窗口
{
    public class 统计汇总
        : 收钱快报窗口类
    {
        public 统计汇总()
        {
            InitializeComponent();
            // Each binding writes back on every property change, so ticking a box or editing a
            // time updates its setting at once. Timers themselves are only re-registered by the
            // CheckedChanged and ValueChanged handlers.
            启用定时记录汇总1.DataBindings.Add(new Binding("Checked", 微信支付宝收款语音播报.Properties.数据.Default, "启用定时记录汇总1", true, DataSourceUpdateMode.OnPropertyChanged));
            定时记录汇总时间1.DataBindings.Add(new Binding("Value", 微信支付宝收款语音播报.Properties.数据.Default, "定时记录汇总时间1", true, DataSourceUpdateMode.OnPropertyChanged));
            启用定时记录汇总2.DataBindings.Add(new Binding("Checked", 微信支付宝收款语音播报.Properties.数据.Default, "启用定时记录汇总2", true, DataSourceUpdateMode.OnPropertyChanged));
            定时记录汇总时间2.DataBindings.Add(new Binding("Value", 微信支付宝收款语音播报.Properties.数据.Default, "定时记录汇总时间2", true, DataSourceUpdateMode.OnPropertyChanged));
            启用定时记录汇总3.DataBindings.Add(new Binding("Checked", 微信支付宝收款语音播报.Properties.数据.Default, "启用定时记录汇总3", true, DataSourceUpdateMode.OnPropertyChanged));
            定时记录汇总时间3.DataBindings.Add(new Binding("Value", 微信支付宝收款语音播报.Properties.数据.Default, "定时记录汇总时间3", true, DataSourceUpdateMode.OnPropertyChanged));
            启用定时记录汇总4.DataBindings.Add(new Binding("Checked", 微信支付宝收款语音播报.Properties.数据.Default, "启用定时记录汇总4", true, DataSourceUpdateMode.OnPropertyChanged));
            定时记录汇总时间4.DataBindings.Add(new Binding("Value", 微信支付宝收款语音播报.Properties.数据.Default, "定时记录汇总时间4", true, DataSourceUpdateMode.OnPropertyChanged));

            // The duty box numbered N supplies the name that timer slot N puts at the head of its
            // summary. The unnumbered 值班人 box is the name used by the manual handover button.
            值班人1.DataBindings.Add(new Binding("Text", 微信支付宝收款语音播报.Properties.数据.Default, "值班人1", true, DataSourceUpdateMode.OnPropertyChanged));
            值班人2.DataBindings.Add(new Binding("Text", 微信支付宝收款语音播报.Properties.数据.Default, "值班人2", true, DataSourceUpdateMode.OnPropertyChanged));
            值班人3.DataBindings.Add(new Binding("Text", 微信支付宝收款语音播报.Properties.数据.Default, "值班人3", true, DataSourceUpdateMode.OnPropertyChanged));
            值班人4.DataBindings.Add(new Binding("Text", 微信支付宝收款语音播报.Properties.数据.Default, "值班人4", true, DataSourceUpdateMode.OnPropertyChanged));
            // While a past summary is shown, the selection handler switches this binding to Never,
            // so the name parsed from history is not written into settings.
            值班人.DataBindings.Add(new Binding("Text", 微信支付宝收款语音播报.Properties.数据.Default, "值班人", true, DataSourceUpdateMode.OnPropertyChanged));
        }
        /// <summary>
        /// Adds nothing to Panel; each instance only groups one timer slot's duty box, time picker
        /// and checkbox.
        /// </summary>
        public class MyPanel : Panel
        {
            public MyPanel()
            {
            }
        }

        /// <summary>
        /// Static, so the static handover code can reach it. It stays null until the first
        /// successful WeChat receipt and is not cleared by a handover, so later summaries repeat
        /// the last WeChat daily summary seen.
        /// </summary>
        static 收款记录类 微信收款;
        private 按钮 button改微信;
        private TextBox textBox聚合码微信;
        private Label label2;
        private 按钮 button改支付宝;
        private TextBox textBox聚合码支付宝;
        private Label label1;
        private Label label4;
        private 按钮 button改其它;
        private 按钮 button交班;
        private TextBox textBox其它收款码;
        private Label label今日微信汇总;
        private TextBox textBox今日微信汇总;
        private Label 今日支付宝汇总截图;
        private TextBox textBox支付宝收款;
        private ListBox listBox1;
        private Label label6;
        private DateTimePicker 起始时间控件;
        /// <summary>
        /// Recomputed on every read from the live settings. For example, a total of 12.5 and a
        /// count of 3 give "收款共计:12.5元,3笔"; 清零汇总 relies on this to embed the current values.
        /// </summary>
        private static string 聚合码支付宝收款汇总 => $"收款共计:{微信支付宝收款语音播报.Properties.数据.Default.聚合码支付宝收款共计}元,{微信支付宝收款语音播报.Properties.数据.Default.聚合码支付宝收款笔数}笔";
        private static string 其它收款码收款汇总 => $"收款共计:{微信支付宝收款语音播报.Properties.数据.Default.其它收款码收款共计}元,{微信支付宝收款语音播报.Properties.数据.Default.其它收款码收款笔数}笔";
        private static string 聚合码微信收款汇总 => $"收款共计:{微信支付宝收款语音播报.Properties.数据.Default.聚合码微信收款共计}元,{微信支付宝收款语音播报.Properties.数据.Default.聚合码微信收款笔数}笔";
        /// <summary>
        /// Reloads the three channel boxes and the start-time picker from settings. After Load, a
        /// changed start time here raises ValueChanged, which writes the same value back and queues
        /// a table reload.
        /// </summary>
        void 刷新()
        {
            textBox聚合码支付宝.Text = 聚合码支付宝收款汇总;
            textBox其它收款码.Text = 其它收款码收款汇总;
            textBox聚合码微信.Text = 聚合码微信收款汇总;
            起始时间控件.Value = 微信支付宝收款语音播报.Properties.数据.Default.起始时间;
        }

        /// <summary>
        /// Adds one successful receipt to the persisted per-channel totals. Type is matched by
        /// substring, WeChat first, so a type holding both names counts as WeChat.
        /// </summary>
        public static void 更新交班信息(收款记录类 收款)
        {
            try
            {

                // A failed receipt leaves every total and count unchanged.
                if (!收款.is成功)
                    return;
                if (收款.类型.Contains("微信"))
                {
                    // The last WeChat receipt is kept in a static field, not in settings, so its
                    // daily summary is lost on restart.
                    微信收款=收款;
                    微信支付宝收款语音播报.Properties.数据.Default.聚合码微信收款共计 += (double)收款.金额;
                    微信支付宝收款语音播报.Properties.数据.Default.聚合码微信收款笔数++;
                }
                else if (收款.类型.Contains("支付宝"))
                {
                    微信支付宝收款语音播报.Properties.数据.Default.聚合码支付宝收款共计 += (double)收款.金额;
                    微信支付宝收款语音播报.Properties.数据.Default.聚合码支付宝收款笔数++;
                    // Only a non-empty summary replaces the stored Alipay daily text, so receipts
                    // without one keep the previous text for the next handover.
                    if (文本.is非空(收款.汇总))
                        微信支付宝收款语音播报.Properties.数据.Default.支付宝收款汇总 = 收款.汇总;
                }
                else
                {
                    // Any type matching neither name lands here, including an empty type. A null
                    // type throws in Contains and is handled by the catch below.
                    微信支付宝收款语音播报.Properties.数据.Default.其它收款码收款共计 += (double)收款.金额;
                    微信支付宝收款语音播报.Properties.数据.Default.其它收款码收款笔数++;
                }
            }
            catch (Exception e)
            {
                // Failures from low disk space are not logged, since logging would likely fail
                // too.
                if (!e.Message.Contains("磁盘空间不足"))
                    公共功能.记录异常(e, "");
            }
        }
        private 按钮 button返回当前;
        private void 统计汇总_Load(object sender, EventArgs e)
        {
            // 刷新 runs before the ValueChanged handler is attached at the end of Load. Loading the
            // stored start time therefore neither writes it back nor reloads the main table.
            刷新();
            // Inserting each at index 0 shows the newest summary first, matching the insert done
            // at handover.
            foreach (string item in 微信支付宝收款语音播报.Properties.数据.Default.汇总记录)
            {
                // Each stored summary becomes one list entry; deleting removes the first equal
                // string from settings.
                listBox1.Items.Insert(0, item);
            }
            this.起始时间控件.ValueChanged += 起始时间_ValueChanged;
        }

        private void button矫正_Click_1(object sender, EventArgs e)
        {
            // The button's Tag names which channel total the correction dialog edits.
            new 矫正汇总((string)(sender as Button).Tag).ShowDialog(this);
            // Runs after the modal dialog closes, so whatever total the dialog changed is shown.
            刷新();
        }
        public static void 微信清零()
        {
            // Clears the main window's WeChat display as well as the persisted total and count.
            // 清零汇总 calls this only when the WeChat count was nonzero.
            收钱快报.主窗口类.Def.汇总控件容器.微信汇总控件.@set("微信", 0, 0.0);
            微信支付宝收款语音播报.Properties.数据.Default.聚合码微信收款共计 = 0;
            微信支付宝收款语音播报.Properties.数据.Default.聚合码微信收款笔数 = 0;
        }
        public static void 支付宝清零()
        {
            // Same as 微信清零, for the Alipay display and the Alipay totals.
            收钱快报.主窗口类.Def.汇总控件容器.支付宝汇总控件.@set("支付宝", 0, 0.0);
            微信支付宝收款语音播报.Properties.数据.Default.聚合码支付宝收款共计 = 0;
            微信支付宝收款语音播报.Properties.数据.Default.聚合码支付宝收款笔数 = 0;
        }
        /// <summary>
        /// Builds the handover summary from the current shift, resets the per-channel totals,
        /// stores the text and starts a new shift. Fields are joined by "；" as "name：value".
        /// </summary>
        public static string 清零汇总(string 值班人)
        {
            // Resulting order: [name；]时间：start；汇总：N笔,X元；时长：H个小时；[今日微信：…；][今日支付宝：…；][channel
            // fields；]结束时间：now. The history view finds each field by these exact labels.
            string 汇总 = "";
            if (!string.IsNullOrEmpty(值班人))
                汇总 += 值班人 + "；";
            var 时间 = 微信支付宝收款语音播报.Properties.数据.Default.起始时间.ToString("yyyy-MM-dd HH:mm");
            汇总 += "时间：" + 时间;
            // The cutoff is the start time formatted to the minute, so records from within the
            // start minute but before its exact seconds are still counted.
            var 分组 = 数据库.默认.Find<分组类>("select sum(金额) as 合计,count(*) as 计数  from 收款记录类 where 创建时间 >= datetime('" + 时间 + "')");
            // The format "0.##" keeps at most two decimals: 12.5 prints as "12.5" and 10 as "10".
            汇总 += "；" + string.Format("汇总：{0}笔,{1:0.##}元", 分组.计数, 分组.合计);
            // Elapsed time from the start to network time, in hours; 90 minutes prints as
            // "1.5个小时".
            汇总 += "；" + "时长：" + (global::网络时间.Now - 微信支付宝收款语音播报.Properties.数据.Default.起始时间).TotalHours.ToString("0.##个小时");
            if (微信收款 != null)
                汇总 += "；今日微信：" + 微信收款.汇总;
            if (文本.is非空(微信支付宝收款语音播报.Properties.数据.Default.支付宝收款汇总))
                汇总 += "；今日支付宝：" + 微信支付宝收款语音播报.Properties.数据.Default.支付宝收款汇总;
            // The Alipay daily summary is cleared for every handover, whether or not it was
            // appended, so the next summary only shows one received after this handover.
            微信支付宝收款语音播报.Properties.数据.Default.支付宝收款汇总 = null;
            // Each channel is written and reset only when its count is nonzero, so a channel with
            // no receipts leaves no field in the summary.
            if (微信支付宝收款语音播报.Properties.数据.Default.聚合码微信收款笔数 != 0)
            {
                // The channel text is read before 微信清零 runs, so it carries the totals of the shift
                // being closed rather than zeros.
                汇总 += "；聚合码微信收款：" + 聚合码微信收款汇总;
                微信清零();
            }

            if (微信支付宝收款语音播报.Properties.数据.Default.聚合码支付宝收款笔数 != 0)
            {
                汇总 += "；支付宝收款：" + 聚合码支付宝收款汇总;
                支付宝清零();
            }
            if (微信支付宝收款语音播报.Properties.数据.Default.其它收款码收款笔数 != 0)
            {
                汇总 += "；其它收款：" + 其它收款码收款汇总;
                // The other-receipts channel has no display control to clear, so only its two
                // settings are reset here.
                微信支付宝收款语音播报.Properties.数据.Default.其它收款码收款共计 = 0;
                微信支付宝收款语音播报.Properties.数据.Default.其它收款码收款笔数 = 0;
            }
            // Uses the default culture-dependent DateTime format. The selection handler later
            // reads this field back with DateTime.Parse.
            汇总 += "；结束时间：" + global::网络时间.Now.ToString();
            // The trailing "；" lets the history view read the last field with the same
            // "field：...；" pattern as the others.
            微信支付宝收款语音播报.Properties.数据.Default.汇总记录.Add(汇总 + "；");
            // The new shift starts at the handover's network time, so receipts after this point
            // count toward the next summary.
            微信支付宝收款语音播报.Properties.数据.Default.起始时间 = global::网络时间.Now;
            // The caller gets the text without the trailing "；" that the stored copy in 汇总记录 has.
            return 汇总;
        }
        private void button8_Click(object sender, EventArgs e)
        {
            // The handover runs first, so totals are already reset and the new start time stored
            // before the list and dialog show the result. The dialog puts each field on its own
            // line.
            var lsit = 清零汇总(值班人.Text);
            listBox1.Items.Insert(0, lsit);
            new 文本框(lsit.Replace("；","\r\n")).ShowDialog(this);

            // Refresh is queued to run when idle instead of now, after the summary dialog has
            // closed.
            添加唯一空闲执行(new Action(刷新));
            收钱快报.主窗口类.刷新数据列表();
        }

        public static void 设置定时()
        {
            // Registers or removes all four daily timers from the saved enable flags. Each slot's
            // event name, 定时记录汇总时间N, is also the settings key of its time.
            设置定时("1", 微信支付宝收款语音播报.Properties.数据.Default.启用定时记录汇总1);
            设置定时("2",微信支付宝收款语音播报.Properties.数据.Default.启用定时记录汇总2);
            设置定时("3",微信支付宝收款语音播报.Properties.数据.Default.启用定时记录汇总3);
            设置定时("4",微信支付宝收款语音播报.Properties.数据.Default.启用定时记录汇总4);
        }
        private static void 添加定时(string 名称, object x)
        {
            // Reads the time through the settings indexer by name, so 名称 must name an existing
            // DateTime setting or the cast throws.
            var 时间 = (global::System.DateTime)微信支付宝收款语音播报.Properties.数据.Default[名称];
            // Keeps only the time of day from the stored value and puts it on today's date; a time
            // already past moves to tomorrow. Example: set 08:00 at 09:30 runs first tomorrow at
            // 08:00, then every day.
            var 定时时间 = global::网络时间.Now.Date.Add(时间 - 时间.Date);
            if (定时时间 < global::网络时间.Now)
                定时时间 = 定时时间.AddDays(1);
            // The duty person is read from settings now, so later edits to that name only reach
            // the timer once it is re-registered.
            收钱快报.主窗口类.Def.添加定时事件(名称, 定时时间, TimeSpan.FromDays(1), new Action<object>(清零汇总), 微信支付宝收款语音播报.Properties.数据.Default["值班人" + x?.ToString()]);
            return;
        }
        private static void 设置定时(object x, bool b)
        {
            // x is a slot number such as "1"; it forms both the event name and, in 添加定时, the 值班人N
            // key.
            var 名称 = "定时记录汇总时间" + x;
            if (b)
            {
                添加定时(名称, x);
            }
            else
            {
                收钱快报.主窗口类.Def.删除事件(名称);
            }
        }
        /// <summary>
        /// Adapter so the timer, which passes an object, can call the string overload with the
        /// stored duty person.
        /// </summary>
        private static void 清零汇总(object o)
        {
            // o is the stored 值班人N value. A null stays null here, and 清零汇总 then leaves the name
            // prefix out.
            清零汇总((string)o);
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBox1.SelectedItem == null)
            {
                // With no selection only the delete button changes; the fields keep whatever
                // summary was last shown.
                button删除.Enabled = false;
                return;
            }
            // These buttons are hidden while a past summary is shown, and nothing here shows them
            // again; 返回当前 leaves this state by closing the form.
            button交班.Visible =
                button改微信.Visible =
                button改支付宝.Visible =
                button改其它.Visible = false;
            // Unhooking the handler before setting the start time below keeps a historical value
            // from overwriting the live shift start in settings.
            this.起始时间控件.ValueChanged -= 起始时间_ValueChanged;
            this.起始时间控件.Enabled = false;
            // Red marks that the form is showing a past summary.
            button返回当前.ForeColor=Color.Red;
            button删除.Enabled = true;
            var 汇总 = listBox1.SelectedItem as string;
            var 时间 = 文本.取中间字段(汇总, "时间：", "；");
            var 结束时间 = 文本.取中间字段容或右空(汇总, "结束时间：", "；");
            // The text before the first "；" is the duty person only when one was given; otherwise
            // it is the "时间：" field, which holds a "：" and is cleared below. A summary with no "；"
            // would make IndexOf return -1 and Substring throw.
            值班人.DataBindings["Text"].DataSourceUpdateMode = DataSourceUpdateMode.Never;
            值班人.Text = 汇总.Substring(0, 汇总.IndexOf('；'));
            if (值班人.Text.Contains("："))
                值班人.Text = null;
            // These labels match those written by 清零汇总. "支付宝收款：" is the channel total, and
            // "今日支付宝：" is the daily summary text.
            textBox聚合码支付宝.Text = 文本.取中间字段(汇总, "支付宝收款：", "；");
            textBox其它收款码.Text = 文本.取中间字段(汇总, "其它收款：", "；");
            textBox聚合码微信.Text = 文本.取中间字段(汇总, "聚合码微信收款：", "；");
            textBox今日微信汇总.Text = 文本.取中间字段(汇总, "今日微信：", "；");
            label今日微信汇总.Visible = true;
            textBox今日微信汇总.Visible = true;
            textBox支付宝收款.Visible = true;
            今日支付宝汇总截图.Visible = true;
            textBox支付宝收款.Text = 文本.取中间字段(汇总, "今日支付宝：", "；");

            // A start time that fails to parse leaves the picker at its current value, and the
            // table query below uses that value.
            if (DateTime.TryParse(时间, out var dateTime))
                起始时间控件.Value = dateTime;
            try
            {
                // A summary without a parsable end time makes DateTime.Parse throw; the catch then
                // leaves the data table unfiltered.
                收钱快报.主窗口类.Def.主数据表格.查询(起始时间控件.Value, DateTime.Parse(结束时间), "创建时间");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Leaves the history view by switching the query view to "交接班" and closing this form.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            收钱快报.查询视图列表.Def.选择("交接班");
            base.Close();
        }

        private void 统计汇总_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Settings changed by bindings and totals are saved to disk only here.
            微信支付宝收款语音播报.Properties.数据.Default.Save();
        }

        private void 定时记录汇总时间1_ValueChanged(object sender, EventArgs e)
        {
            // Shared by all four time pickers; each picker's Tag, "1" to "4", selects its slot.
            var ctr = sender as DateTimePicker;
            // Only user edits reschedule; the data bindings set Value while loading, and those
            // changes must not re-register timers.
            if (!ctr.Focused)
                return;
            // When the slot is disabled, the new time is only saved through the binding. Its timer
            // is registered once the checkbox is ticked.
            if ((bool)微信支付宝收款语音播报.Properties.数据.Default[("启用定时记录汇总" + ctr.Tag?.ToString())])
            {
                var 名称 = "定时记录汇总时间" + ctr.Tag?.ToString();
                // The old event is removed first so a changed time does not leave the earlier
                // schedule running under the same name.
                收钱快报.主窗口类.Def.删除事件(名称);
                // The picker's own Value is used because this handler is attached before the
                // binding, so it can run before the time setting has been updated.
                var 时间 = ctr.Value;
                // Same rule as 添加定时: today's date plus the picked time of day, moved to tomorrow
                // if already past.
                var 定时时间 = global::网络时间.Now.Date.Add(时间 - 时间.Date);
                if(定时时间<global::网络时间.Now)
                    定时时间 = 定时时间.AddDays(1);
                收钱快报.主窗口类.Def.添加定时事件(名称, 定时时间, TimeSpan.FromDays(1), new Action<object>(清零汇总), 微信支付宝收款语音播报.Properties.数据.Default["值班人" + ctr.Tag?.ToString()]);
            }
            return;
        }

        private void 启用定时记录汇总1_CheckedChanged(object sender, EventArgs e)
        {

            // Shared by all four checkboxes, whose Tag values "1" to "4" select the slot.
            var ctr = sender as CheckBox;
            // Same focus check as the time pickers, so binding-driven Checked changes do not add
            // or remove timers.
            if (!ctr.Focused)
                return;
            // The checkbox's own Checked value is passed because this handler, attached before the
            // binding, can run before the enable setting changes.
            设置定时(ctr.Tag, ctr.Checked);
            return;
        }

        private void button5_Click(object sender, EventArgs e)
        {
            if (listBox1.SelectedItem == null)
                return;
            var msg = listBox1.SelectedItem as string;
            // Removed from the list by index but from settings by value, so the settings copy goes
            // only if an equal string is stored.
            listBox1.Items.RemoveAt(listBox1.SelectedIndex);
            微信支付宝收款语音播报.Properties.数据.Default.汇总记录.Remove(msg);
        }

        private void button6_Click(object sender, EventArgs e)
        {
            // Opens the 收款记录 folder relative to the current working directory through the shell.
            System.Diagnostics.Process.Start(@".\收款记录");
        }

        private CheckBox 启用定时记录汇总1;
        private DateTimePicker 定时记录汇总时间1;
        private MyPanel panel1;
        private GroupBox groupBox1;
        private MyPanel panel4;
        private DateTimePicker 定时记录汇总时间4;
        private CheckBox 启用定时记录汇总4;
        private MyPanel panel3;
        private DateTimePicker 定时记录汇总时间3;
        private CheckBox 启用定时记录汇总3;
        private MyPanel panel2;
        private DateTimePicker 定时记录汇总时间2;
        private CheckBox 启用定时记录汇总2;
        private FlowLayoutPanel flowLayoutPanel1;
        private void label3_Click(object sender, EventArgs e)
        {

        }

        private void 起始时间_ValueChanged(object sender, EventArgs e)
        {
            // Moves the live shift start. The next handover and its database query count from this
            // time, and the main table reload is queued for idle time.
            微信支付宝收款语音播报.Properties.数据.Default.起始时间 = 起始时间控件.Value;
            添加唯一空闲执行(收钱快报.主窗口类.Def.主数据表格.重载数据);
        }

        private Label label7;
        private TextBox 值班人;
        private TextBox 值班人1;
        private TextBox 值班人2;
        private TextBox 值班人3;
        private TextBox 值班人4;
        private 按钮 button删除;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel5;
        private Panel panel6;
        /// <summary>
        /// Owns the tooltip created in InitializeComponent, so Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Tag values set here are read by the code: "1" to "4" on each slot's checkbox and
        /// picker name the slot, and each 改正 button carries the channel name passed to 矫正汇总. The
        /// shared slot handlers are attached here, before the constructor adds its bindings.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.值班人1 = new System.Windows.Forms.TextBox();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.起始时间控件 = new System.Windows.Forms.DateTimePicker();
            this.button删除 = new 收钱快报.按钮();
            this.button返回当前 = new 收钱快报.按钮();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.panel1 = new MyPanel();
            this.定时记录汇总时间1 = new System.Windows.Forms.DateTimePicker();
            this.启用定时记录汇总1 = new System.Windows.Forms.CheckBox();
            this.panel2 = new MyPanel();
            this.值班人2 = new System.Windows.Forms.TextBox();
            this.定时记录汇总时间2 = new System.Windows.Forms.DateTimePicker();
            this.启用定时记录汇总2 = new System.Windows.Forms.CheckBox();
            this.panel3 = new MyPanel();
            this.值班人3 = new System.Windows.Forms.TextBox();
            this.定时记录汇总时间3 = new System.Windows.Forms.DateTimePicker();
            this.启用定时记录汇总3 = new System.Windows.Forms.CheckBox();
            this.panel4 = new MyPanel();
            this.值班人4 = new System.Windows.Forms.TextBox();
            this.定时记录汇总时间4 = new System.Windows.Forms.DateTimePicker();
            this.启用定时记录汇总4 = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label7 = new System.Windows.Forms.Label();
            this.值班人 = new System.Windows.Forms.TextBox();
            this.button交班 = new 收钱快报.按钮();
            this.label今日微信汇总 = new System.Windows.Forms.Label();
            this.textBox其它收款码 = new System.Windows.Forms.TextBox();
            this.button改其它 = new 收钱快报.按钮();
            this.textBox聚合码支付宝 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.今日支付宝汇总截图 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.textBox聚合码微信 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.button改支付宝 = new 收钱快报.按钮();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox今日微信汇总 = new System.Windows.Forms.TextBox();
            this.textBox支付宝收款 = new System.Windows.Forms.TextBox();
            this.button改微信 = new 收钱快报.按钮();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.groupBox1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            this.SuspendLayout();
            // 
            // 值班人1
            // 
            this.值班人1.Location = new System.Drawing.Point(20, 6);
            this.值班人1.Margin = new System.Windows.Forms.Padding(4);
            this.值班人1.Name = "值班人1";
            this.值班人1.Size = new System.Drawing.Size(81, 34);
            this.值班人1.TabIndex = 22;
            this.toolTip.SetToolTip(this.值班人1, "值班人");
            // 
            // listBox1
            // 
            this.listBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ItemHeight = 24;
            this.listBox1.Location = new System.Drawing.Point(0, 57);
            this.listBox1.Margin = new System.Windows.Forms.Padding(4);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(587, 166);
            this.listBox1.TabIndex = 16;
            this.toolTip.SetToolTip(this.listBox1, "历史记录");
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            // 
            // 起始时间控件
            // 
            this.起始时间控件.Checked = false;
            this.起始时间控件.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.起始时间控件.Dock = System.Windows.Forms.DockStyle.Fill;
            this.起始时间控件.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.起始时间控件.Location = new System.Drawing.Point(179, 134);
            this.起始时间控件.Margin = new System.Windows.Forms.Padding(4);
            this.起始时间控件.Name = "起始时间控件";
            this.起始时间控件.Size = new System.Drawing.Size(328, 34);
            this.起始时间控件.TabIndex = 17;
            this.toolTip.SetToolTip(this.起始时间控件, "起始统计时间");
            // 
            // button删除
            // 
            this.button删除.AutoSize = true;
            this.button删除.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.button删除.Enabled = false;
            this.button删除.ForeColor = System.Drawing.Color.Black;
            this.button删除.Location = new System.Drawing.Point(7, 13);
            this.button删除.Margin = new System.Windows.Forms.Padding(4);
            this.button删除.MinimumSize = new System.Drawing.Size(36, 25);
            this.button删除.Name = "button删除";
            this.button删除.Size = new System.Drawing.Size(68, 34);
            this.button删除.TabIndex = 21;
            this.button删除.Text = "删除";
            this.button删除.UseVisualStyleBackColor = true;
            this.button删除.字体大小缩放度 = 0F;
            this.button删除.字体样式 = System.Drawing.FontStyle.Regular;
            this.button删除.Click += new System.EventHandler(this.button5_Click);
            // 
            // button返回当前
            // 
            this.button返回当前.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button返回当前.AutoSize = true;
            this.button返回当前.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.button返回当前.ForeColor = System.Drawing.Color.Black;
            this.button返回当前.Location = new System.Drawing.Point(467, 13);
            this.button返回当前.Margin = new System.Windows.Forms.Padding(4);
            this.button返回当前.MinimumSize = new System.Drawing.Size(36, 25);
            this.button返回当前.Name = "button返回当前";
            this.button返回当前.Size = new System.Drawing.Size(116, 34);
            this.button返回当前.TabIndex = 21;
            this.button返回当前.Text = "返回当前";
            this.button返回当前.UseVisualStyleBackColor = true;
            this.button返回当前.字体大小缩放度 = 0F;
            this.button返回当前.字体样式 = System.Drawing.FontStyle.Regular;
            this.button返回当前.Click += new System.EventHandler(this.button2_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.flowLayoutPanel1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox1.Location = new System.Drawing.Point(0, 223);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox1.Size = new System.Drawing.Size(587, 139);
            this.groupBox1.TabIndex = 20;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "设置每日定时交班";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.panel1);
            this.flowLayoutPanel1.Controls.Add(this.panel2);
            this.flowLayoutPanel1.Controls.Add(this.panel3);
            this.flowLayoutPanel1.Controls.Add(this.panel4);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(4, 31);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(4);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(579, 104);
            this.flowLayoutPanel1.TabIndex = 21;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.值班人1);
            this.panel1.Controls.Add(this.定时记录汇总时间1);
            this.panel1.Controls.Add(this.启用定时记录汇总1);
            this.panel1.Location = new System.Drawing.Point(4, 4);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(199, 44);
            this.panel1.TabIndex = 19;
            // 
            // 定时记录汇总时间1
            // 
            this.定时记录汇总时间1.Checked = false;
            this.定时记录汇总时间1.CustomFormat = "HH:mm";
            this.定时记录汇总时间1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.定时记录汇总时间1.Location = new System.Drawing.Point(103, 5);
            this.定时记录汇总时间1.Margin = new System.Windows.Forms.Padding(4);
            this.定时记录汇总时间1.Name = "定时记录汇总时间1";
            this.定时记录汇总时间1.ShowUpDown = true;
            this.定时记录汇总时间1.Size = new System.Drawing.Size(88, 34);
            this.定时记录汇总时间1.TabIndex = 19;
            this.定时记录汇总时间1.Tag = "1";
            this.定时记录汇总时间1.Value = new System.DateTime(2020, 2, 6, 0, 0, 0, 0);
            this.定时记录汇总时间1.ValueChanged += new System.EventHandler(this.定时记录汇总时间1_ValueChanged);
            // 
            // 启用定时记录汇总1
            // 
            this.启用定时记录汇总1.AutoSize = true;
            this.启用定时记录汇总1.Location = new System.Drawing.Point(4, 9);
            this.启用定时记录汇总1.Margin = new System.Windows.Forms.Padding(4);
            this.启用定时记录汇总1.Name = "启用定时记录汇总1";
            this.启用定时记录汇总1.Size = new System.Drawing.Size(137, 28);
            this.启用定时记录汇总1.TabIndex = 18;
            this.启用定时记录汇总1.Tag = "1";
            this.启用定时记录汇总1.Text = "启用定时1";
            this.启用定时记录汇总1.UseVisualStyleBackColor = true;
            this.启用定时记录汇总1.CheckedChanged += new System.EventHandler(this.启用定时记录汇总1_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.值班人2);
            this.panel2.Controls.Add(this.定时记录汇总时间2);
            this.panel2.Controls.Add(this.启用定时记录汇总2);
            this.panel2.Location = new System.Drawing.Point(211, 4);
            this.panel2.Margin = new System.Windows.Forms.Padding(4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(194, 44);
            this.panel2.TabIndex = 19;
            // 
            // 值班人2
            // 
            this.值班人2.Location = new System.Drawing.Point(22, 5);
            this.值班人2.Margin = new System.Windows.Forms.Padding(4);
            this.值班人2.Name = "值班人2";
            this.值班人2.Size = new System.Drawing.Size(81, 34);
            this.值班人2.TabIndex = 22;
            // 
            // 定时记录汇总时间2
            // 
            this.定时记录汇总时间2.Checked = false;
            this.定时记录汇总时间2.CustomFormat = "HH:mm";
            this.定时记录汇总时间2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.定时记录汇总时间2.Location = new System.Drawing.Point(104, 5);
            this.定时记录汇总时间2.Margin = new System.Windows.Forms.Padding(4);
            this.定时记录汇总时间2.Name = "定时记录汇总时间2";
            this.定时记录汇总时间2.ShowUpDown = true;
            this.定时记录汇总时间2.Size = new System.Drawing.Size(89, 34);
            this.定时记录汇总时间2.TabIndex = 21;
            this.定时记录汇总时间2.Tag = "2";
            this.定时记录汇总时间2.Value = new System.DateTime(2020, 2, 6, 0, 0, 0, 0);
            this.定时记录汇总时间2.ValueChanged += new System.EventHandler(this.定时记录汇总时间1_ValueChanged);
            // 
            // 启用定时记录汇总2
            // 
            this.启用定时记录汇总2.AutoSize = true;
            this.启用定时记录汇总2.Location = new System.Drawing.Point(4, 9);
            this.启用定时记录汇总2.Margin = new System.Windows.Forms.Padding(4);
            this.启用定时记录汇总2.Name = "启用定时记录汇总2";
            this.启用定时记录汇总2.Size = new System.Drawing.Size(137, 28);
            this.启用定时记录汇总2.TabIndex = 20;
            this.启用定时记录汇总2.Tag = "2";
            this.启用定时记录汇总2.Text = "启用定时2";
            this.启用定时记录汇总2.UseVisualStyleBackColor = true;
            this.启用定时记录汇总2.CheckedChanged += new System.EventHandler(this.启用定时记录汇总1_CheckedChanged);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.值班人3);
            this.panel3.Controls.Add(this.定时记录汇总时间3);
            this.panel3.Controls.Add(this.启用定时记录汇总3);
            this.panel3.Location = new System.Drawing.Point(4, 56);
            this.panel3.Margin = new System.Windows.Forms.Padding(4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(199, 44);
            this.panel3.TabIndex = 19;
            // 
            // 值班人3
            // 
            this.值班人3.Location = new System.Drawing.Point(20, 5);
            this.值班人3.Margin = new System.Windows.Forms.Padding(4);
            this.值班人3.Name = "值班人3";
            this.值班人3.Size = new System.Drawing.Size(81, 34);
            this.值班人3.TabIndex = 22;
            // 
            // 定时记录汇总时间3
            // 
            this.定时记录汇总时间3.Checked = false;
            this.定时记录汇总时间3.CustomFormat = "HH:mm";
            this.定时记录汇总时间3.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.定时记录汇总时间3.Location = new System.Drawing.Point(103, 8);
            this.定时记录汇总时间3.Margin = new System.Windows.Forms.Padding(4);
            this.定时记录汇总时间3.Name = "定时记录汇总时间3";
            this.定时记录汇总时间3.ShowUpDown = true;
            this.定时记录汇总时间3.Size = new System.Drawing.Size(88, 34);
            this.定时记录汇总时间3.TabIndex = 23;
            this.定时记录汇总时间3.Tag = "3";
            this.定时记录汇总时间3.Value = new System.DateTime(2020, 2, 6, 0, 0, 0, 0);
            this.定时记录汇总时间3.ValueChanged += new System.EventHandler(this.定时记录汇总时间1_ValueChanged);
            // 
            // 启用定时记录汇总3
            // 
            this.启用定时记录汇总3.AutoSize = true;
            this.启用定时记录汇总3.Location = new System.Drawing.Point(4, 9);
            this.启用定时记录汇总3.Margin = new System.Windows.Forms.Padding(4);
            this.启用定时记录汇总3.Name = "启用定时记录汇总3";
            this.启用定时记录汇总3.Size = new System.Drawing.Size(137, 28);
            this.启用定时记录汇总3.TabIndex = 22;
            this.启用定时记录汇总3.Tag = "3";
            this.启用定时记录汇总3.Text = "启用定时3";
            this.启用定时记录汇总3.UseVisualStyleBackColor = true;
            this.启用定时记录汇总3.CheckedChanged += new System.EventHandler(this.启用定时记录汇总1_CheckedChanged);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.值班人4);
            this.panel4.Controls.Add(this.定时记录汇总时间4);
            this.panel4.Controls.Add(this.启用定时记录汇总4);
            this.panel4.Location = new System.Drawing.Point(211, 56);
            this.panel4.Margin = new System.Windows.Forms.Padding(4);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(194, 44);
            this.panel4.TabIndex = 19;
            // 
            // 值班人4
            // 
            this.值班人4.Location = new System.Drawing.Point(22, 4);
            this.值班人4.Margin = new System.Windows.Forms.Padding(4);
            this.值班人4.Name = "值班人4";
            this.值班人4.Size = new System.Drawing.Size(81, 34);
            this.值班人4.TabIndex = 22;
            // 
            // 定时记录汇总时间4
            // 
            this.定时记录汇总时间4.Checked = false;
            this.定时记录汇总时间4.CustomFormat = "HH:mm";
            this.定时记录汇总时间4.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.定时记录汇总时间4.Location = new System.Drawing.Point(104, 5);
            this.定时记录汇总时间4.Margin = new System.Windows.Forms.Padding(4);
            this.定时记录汇总时间4.Name = "定时记录汇总时间4";
            this.定时记录汇总时间4.ShowUpDown = true;
            this.定时记录汇总时间4.Size = new System.Drawing.Size(88, 34);
            this.定时记录汇总时间4.TabIndex = 25;
            this.定时记录汇总时间4.Tag = "4";
            this.定时记录汇总时间4.Value = new System.DateTime(2020, 2, 6, 0, 0, 0, 0);
            this.定时记录汇总时间4.ValueChanged += new System.EventHandler(this.定时记录汇总时间1_ValueChanged);
            // 
            // 启用定时记录汇总4
            // 
            this.启用定时记录汇总4.AutoSize = true;
            this.启用定时记录汇总4.Location = new System.Drawing.Point(4, 9);
            this.启用定时记录汇总4.Margin = new System.Windows.Forms.Padding(4);
            this.启用定时记录汇总4.Name = "启用定时记录汇总4";
            this.启用定时记录汇总4.Size = new System.Drawing.Size(137, 28);
            this.启用定时记录汇总4.TabIndex = 24;
            this.启用定时记录汇总4.Tag = "4";
            this.启用定时记录汇总4.Text = "启用定时4";
            this.启用定时记录汇总4.UseVisualStyleBackColor = true;
            this.启用定时记录汇总4.CheckedChanged += new System.EventHandler(this.启用定时记录汇总1_CheckedChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 175F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.label7, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.值班人, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.button交班, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.label今日微信汇总, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.textBox其它收款码, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.起始时间控件, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.button改其它, 2, 6);
            this.tableLayoutPanel1.Controls.Add(this.textBox聚合码支付宝, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.今日支付宝汇总截图, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label6, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.textBox聚合码微信, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.button改支付宝, 2, 5);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.textBox今日微信汇总, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.textBox支付宝收款, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.button改微信, 2, 4);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(15, 10);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 7;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(587, 309);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label7.Location = new System.Drawing.Point(4, 0);
            this.label7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(167, 42);
            this.label7.TabIndex = 0;
            this.label7.Tag = "";
            this.label7.Text = "值班人:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // 值班人
            // 
            this.值班人.Dock = System.Windows.Forms.DockStyle.Fill;
            this.值班人.Location = new System.Drawing.Point(179, 4);
            this.值班人.Margin = new System.Windows.Forms.Padding(4);
            this.值班人.Name = "值班人";
            this.值班人.Size = new System.Drawing.Size(328, 34);
            this.值班人.TabIndex = 0;
            // 
            // button交班
            // 
            this.button交班.AutoSize = true;
            this.button交班.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.button交班.ForeColor = System.Drawing.Color.Black;
            this.button交班.Location = new System.Drawing.Point(515, 4);
            this.button交班.Margin = new System.Windows.Forms.Padding(4);
            this.button交班.MinimumSize = new System.Drawing.Size(36, 25);
            this.button交班.Name = "button交班";
            this.button交班.Size = new System.Drawing.Size(68, 34);
            this.button交班.TabIndex = 0;
            this.button交班.Tag = "其它收款码";
            this.button交班.Text = "交班";
            this.button交班.UseVisualStyleBackColor = true;
            this.button交班.字体大小缩放度 = 0F;
            this.button交班.字体样式 = System.Drawing.FontStyle.Regular;
            this.button交班.Click += new System.EventHandler(this.button8_Click);
            // 
            // label今日微信汇总
            // 
            this.label今日微信汇总.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label今日微信汇总.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label今日微信汇总.Location = new System.Drawing.Point(4, 42);
            this.label今日微信汇总.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label今日微信汇总.Name = "label今日微信汇总";
            this.label今日微信汇总.Size = new System.Drawing.Size(167, 44);
            this.label今日微信汇总.TabIndex = 0;
            this.label今日微信汇总.Tag = "";
            this.label今日微信汇总.Text = "当日微信汇总截图:";
            this.label今日微信汇总.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label今日微信汇总.Visible = false;
            this.label今日微信汇总.Click += new System.EventHandler(this.label3_Click);
            // 
            // textBox其它收款码
            // 
            this.textBox其它收款码.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox其它收款码.Location = new System.Drawing.Point(179, 268);
            this.textBox其它收款码.Margin = new System.Windows.Forms.Padding(4);
            this.textBox其它收款码.Name = "textBox其它收款码";
            this.textBox其它收款码.ReadOnly = true;
            this.textBox其它收款码.Size = new System.Drawing.Size(328, 34);
            this.textBox其它收款码.TabIndex = 13;
            // 
            // button改其它
            // 
            this.button改其它.AutoSize = true;
            this.button改其它.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.button改其它.ForeColor = System.Drawing.Color.Black;
            this.button改其它.Location = new System.Drawing.Point(515, 268);
            this.button改其它.Margin = new System.Windows.Forms.Padding(4);
            this.button改其它.MinimumSize = new System.Drawing.Size(36, 25);
            this.button改其它.Name = "button改其它";
            this.button改其它.Size = new System.Drawing.Size(68, 34);
            this.button改其它.TabIndex = 14;
            this.button改其它.Tag = "其它收款码";
            this.button改其它.Text = "改正";
            this.button改其它.UseVisualStyleBackColor = true;
            this.button改其它.字体大小缩放度 = 0F;
            this.button改其它.字体样式 = System.Drawing.FontStyle.Regular;
            this.button改其它.Click += new System.EventHandler(this.button矫正_Click_1);
            // 
            // textBox聚合码支付宝
            // 
            this.textBox聚合码支付宝.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox聚合码支付宝.Location = new System.Drawing.Point(179, 223);
            this.textBox聚合码支付宝.Margin = new System.Windows.Forms.Padding(4);
            this.textBox聚合码支付宝.Name = "textBox聚合码支付宝";
            this.textBox聚合码支付宝.ReadOnly = true;
            this.textBox聚合码支付宝.Size = new System.Drawing.Size(328, 34);
            this.textBox聚合码支付宝.TabIndex = 9;
            // 
            // label4
            // 
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Location = new System.Drawing.Point(4, 264);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(167, 45);
            this.label4.TabIndex = 12;
            this.label4.Tag = "";
            this.label4.Text = "其它收款:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // 今日支付宝汇总截图
            // 
            this.今日支付宝汇总截图.Dock = System.Windows.Forms.DockStyle.Fill;
            this.今日支付宝汇总截图.Font = new System.Drawing.Font("宋体", 11F);
            this.今日支付宝汇总截图.Location = new System.Drawing.Point(4, 86);
            this.今日支付宝汇总截图.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.今日支付宝汇总截图.Name = "今日支付宝汇总截图";
            this.今日支付宝汇总截图.Size = new System.Drawing.Size(167, 44);
            this.今日支付宝汇总截图.TabIndex = 2;
            this.今日支付宝汇总截图.Tag = "";
            this.今日支付宝汇总截图.Text = "当日支付宝汇总截图:";
            this.今日支付宝汇总截图.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.今日支付宝汇总截图.Visible = false;
            // 
            // label6
            // 
            this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label6.Location = new System.Drawing.Point(4, 130);
            this.label6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(167, 44);
            this.label6.TabIndex = 4;
            this.label6.Tag = "";
            this.label6.Text = "起始时间:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBox聚合码微信
            // 
            this.textBox聚合码微信.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox聚合码微信.Location = new System.Drawing.Point(179, 178);
            this.textBox聚合码微信.Margin = new System.Windows.Forms.Padding(4);
            this.textBox聚合码微信.Name = "textBox聚合码微信";
            this.textBox聚合码微信.ReadOnly = true;
            this.textBox聚合码微信.Size = new System.Drawing.Size(328, 34);
            this.textBox聚合码微信.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(4, 219);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(167, 45);
            this.label2.TabIndex = 8;
            this.label2.Tag = "";
            this.label2.Text = "支付宝:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // button改支付宝
            // 
            this.button改支付宝.AutoSize = true;
            this.button改支付宝.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.button改支付宝.ForeColor = System.Drawing.Color.Black;
            this.button改支付宝.Location = new System.Drawing.Point(515, 223);
            this.button改支付宝.Margin = new System.Windows.Forms.Padding(4);
            this.button改支付宝.MinimumSize = new System.Drawing.Size(36, 25);
            this.button改支付宝.Name = "button改支付宝";
            this.button改支付宝.Size = new System.Drawing.Size(68, 34);
            this.button改支付宝.TabIndex = 10;
            this.button改支付宝.Tag = "聚合码支付宝";
            this.button改支付宝.Text = "改正";
            this.button改支付宝.UseVisualStyleBackColor = true;
            this.button改支付宝.字体大小缩放度 = 0F;
            this.button改支付宝.字体样式 = System.Drawing.FontStyle.Regular;
            this.button改支付宝.Click += new System.EventHandler(this.button矫正_Click_1);
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(4, 174);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(167, 45);
            this.label1.TabIndex = 4;
            this.label1.Tag = "";
            this.label1.Text = "微信:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBox今日微信汇总
            // 
            this.textBox今日微信汇总.Location = new System.Drawing.Point(179, 46);
            this.textBox今日微信汇总.Margin = new System.Windows.Forms.Padding(4);
            this.textBox今日微信汇总.Name = "textBox今日微信汇总";
            this.textBox今日微信汇总.ReadOnly = true;
            this.textBox今日微信汇总.Size = new System.Drawing.Size(327, 34);
            this.textBox今日微信汇总.TabIndex = 1;
            this.textBox今日微信汇总.Visible = false;
            // 
            // textBox支付宝收款
            // 
            this.textBox支付宝收款.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox支付宝收款.Location = new System.Drawing.Point(179, 90);
            this.textBox支付宝收款.Margin = new System.Windows.Forms.Padding(4);
            this.textBox支付宝收款.Name = "textBox支付宝收款";
            this.textBox支付宝收款.ReadOnly = true;
            this.textBox支付宝收款.Size = new System.Drawing.Size(328, 34);
            this.textBox支付宝收款.TabIndex = 3;
            this.textBox支付宝收款.Visible = false;
            // 
            // button改微信
            // 
            this.button改微信.AutoSize = true;
            this.button改微信.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.button改微信.ForeColor = System.Drawing.Color.Black;
            this.button改微信.Location = new System.Drawing.Point(515, 178);
            this.button改微信.Margin = new System.Windows.Forms.Padding(4);
            this.button改微信.MinimumSize = new System.Drawing.Size(36, 25);
            this.button改微信.Name = "button改微信";
            this.button改微信.Size = new System.Drawing.Size(68, 34);
            this.button改微信.TabIndex = 6;
            this.button改微信.Tag = "聚合码微信";
            this.button改微信.Text = "改正";
            this.button改微信.UseVisualStyleBackColor = true;
            this.button改微信.字体大小缩放度 = 0F;
            this.button改微信.字体样式 = System.Drawing.FontStyle.Regular;
            this.button改微信.Click += new System.EventHandler(this.button矫正_Click_1);
            // 
            // panel5
            // 
            this.panel5.AutoScroll = true;
            this.panel5.Controls.Add(this.listBox1);
            this.panel5.Controls.Add(this.panel6);
            this.panel5.Controls.Add(this.groupBox1);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(15, 319);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(587, 362);
            this.panel5.TabIndex = 22;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.button删除);
            this.panel6.Controls.Add(this.button返回当前);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(587, 57);
            this.panel6.TabIndex = 22;
            // 
            // 统计汇总
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.ClientSize = new System.Drawing.Size(607, 681);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "统计汇总";
            this.Padding = new System.Windows.Forms.Padding(15, 10, 5, 0);
            this.Text = "统计汇总";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.统计汇总_FormClosed);
            this.Load += new System.EventHandler(this.统计汇总_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
