/*
 * Edits the rules that swap or mute spoken text. A static cache of rule records is loaded once
 * from the default database, seeded with the built-in list and patched for older database
 * versions, and the form shows one row control per rule. Edits are not written at once: row
 * handlers climb the parent chain to reach the form and record each rule in one of three pending
 * lists. Saving flushes those lists, closing reloads the cache only if a list is non-empty, and
 * reset drops the table and clears the cache.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Drawing;
using 收钱快报.窗口.二级窗口;
using 数据库;
using 收钱快报.窗口.控件;
using static 收钱快报.主窗口类;
using Label = 收钱快报.标签;

namespace 收钱快报
{
    public class 替换语音 : 子窗口类
    {
        /// <summary>
        /// Shared cache behind the 语音替换与被替换s property; null means not loaded yet, so the next read
        /// rebuilds it.
        /// </summary>
        private static List<语音替换与被替换> 语音替换与被替换s1 = null;

        /// <summary>
        /// Pending changes for this form instance, written by 保存更改 in the order adds, updates,
        /// deletes.
        /// </summary>
        List<语音替换与被替换> 需要删除s = new List<语音替换与被替换>();
        List<语音替换与被替换> 需要添加s = new List<语音替换与被替换>();
        List<语音替换与被替换> 需要保存s = new List<语音替换与被替换>();

        /// <summary>
        /// One stored rule: the text to match, its replacement, whether that replacement is a
        /// recorded sound file path instead of text, and whether only a whole sentence matches. An
        /// empty replacement makes the row show as a mute rule.
        /// </summary>
        public class 语音替换与被替换 : 数据库.SQLiteHelper.存储类型
        {
            public 语音替换与被替换() { }

            public string 被替换的文本 { get;set; }
            public string 用于替换的文本 { get; set; }
            public bool 用录制好的声音文件替换 { get; set; }
            public bool 匹配整句 { get; set; }
        }
        public 替换语音()
        {
            InitializeComponent();
        }
        private void 替换_Load(object sender, EventArgs e)
        {
            SuspendLayout();
            // Walks the cached rules from last to first, building one row each; layout is
            // suspended so the rows are laid out once.
            for (int i = 语音替换与被替换s.Count - 1; i >= 0; i--)
            {
                语音替换与被替换 替换与被替换 = 语音替换与被替换s[i];
                列表容器1.添加(new 替换与被替换控件(替换与被替换));
            }
            ResumeLayout();
        }

        private void 按钮1_Click(object sender, EventArgs e)
        {
            // Texts already pending addition in this session are removed from the choices, so the
            // same text cannot be picked twice before saving.
            List<语音.语音统计> 语音替换s = 语音.语音统计s();
            foreach (var i in 需要添加s)
            {
                int indexof = 语音替换s.FindIndex((aw) => aw.语音文本 == i.被替换的文本);
                if (indexof >= 0) 语音替换s.RemoveAt(indexof);
            }
            var add = new 添加替换(语音替换s);
            切换窗口(add);
            // A null result means the dialog closed without choosing anything.
            if (add.替换与被替换 != null)
            {
                需要添加s.Add(add.替换与被替换);
                列表容器1.插入(new 替换与被替换控件(add.替换与被替换));
            }
        }

        /// <summary>
        /// Loads on first read, then applies one-off migrations keyed on the old database version.
        /// For example, a version 5 database takes both branches: the 正在扫码 rule is removed, then
        /// the 微信店员收款 rule is inserted if absent, and a 朋友 rule is added, or an existing one whose
        /// replacement is 贵宾 is cleared into a mute rule.
        /// </summary>
        public static List<语音替换与被替换> 语音替换与被替换s
        {
            get
            {
                if (语音替换与被替换s1 == null)
                {
                    语音替换与被替换s1 = 默认.恢复ListAll<语音替换与被替换>(替换与被替换s);
                    if (收钱快报数据库.数据库旧版本号 < 22)
                    {
                        var 正在扫码 = 语音替换与被替换s1.Find((a) => a.被替换的文本 == "正在扫码");
                        if (正在扫码 != null)
                        {
                            语音替换与被替换s1.Remove(正在扫码);
                            默认.Delete(正在扫码);
                        }
                    }
                    if (收钱快报数据库.数据库旧版本号 < 12)
                    {
                        var 微信店员收款 = 语音替换与被替换s1.Find((a) => a.被替换的文本 == "微信店员收款");
                        if (微信店员收款 == null)
                            默认.Insert(new 语音替换与被替换 { 被替换的文本 = "微信店员收款", 用于替换的文本 = "微信收款" });

                        var 朋友 = 语音替换与被替换s1.Find((a) => a.被替换的文本 == "朋友");
                        if (朋友 == null)
                        {
                            朋友 = new 语音替换与被替换 { 被替换的文本 = "朋友" };
                            语音替换与被替换s1.Add(朋友);
                            默认.Insert(朋友);
                        }
                        else
                        {
                            if (朋友.用于替换的文本 == "贵宾")
                            {
                                朋友.用于替换的文本 = null;
                                默认.Update(朋友);
                            }
                        }
                    }
                }
                return 语音替换与被替换s1;
            }
        }
        /// <summary>
        /// Writes the pending lists without clearing them, so the close handler can still tell that
        /// something changed.
        /// </summary>
        void 保存更改()
        {
            默认.InsertAll(需要添加s);
            默认.UpdateAll(需要保存s);
            默认.DeleteRange(需要删除s);
        }
        private void 按钮2_Click(object sender, EventArgs e)
        {
            // Any exception from the first save is treated as a missing table: tables are created
            // and the save runs once more; a second failure propagates and DialogResult is never
            // set, so the form stays open.
            try
            {
                保存更改();
            }
            catch (Exception)
            {
                默认.CreateTables<语音替换与被替换>();
                //如果表不存在就创建
                保存更改();
            }
            // 存好再关窗口：按钮自带的 DialogResult 在 Mono 上先关窗口，FormClosed 重读规则时新规则还没存
            DialogResult = DialogResult.OK;
        }
        private void 替换_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Reloads from the database only when this form recorded a change; otherwise the cache
            // is kept as it is.
            if (需要添加s.Count != 0 || 需要保存s.Count != 0 || 需要删除s.Count != 0)
                语音替换与被替换s1 = 默认.恢复ListAll<语音替换与被替换>(替换与被替换s);
        }
        /// <summary>
        /// Seed rows passed to 恢复ListAll; rows without replacement text mute the matched speech,
        /// and two rows match only a whole sentence.
        /// </summary>
        private static List<object> 替换与被替换s()
        {
            var 默认 = new List<object>
                {
                    new 语音替换与被替换{被替换的文本="王八" },
                    new 语音替换与被替换{被替换的文本="朋友" },
                    new 语音替换与被替换{被替换的文本="软件登陆成功" },
                    new 语音替换与被替换{被替换的文本="正在关联微信...",匹配整句=true},

                    new 语音替换与被替换{ 被替换的文本="微信店员收款", 用于替换的文本="微信收款"},
                    new 语音替换与被替换{ 被替换的文本="正在扫码",用于替换的文本="微信正在扫码" ,匹配整句=true},
                    new 语音替换与被替换{被替换的文本="微信会员",用于替换的文本="会员" },
                    new 语音替换与被替换{被替换的文本="老顾客",用于替换的文本="老顾客" },
                };
            return 默认;
        }

        private void 按钮3_Click(object sender, EventArgs e)
        {
            // Drops the rule table and clears the cache; the button's DialogResult then closes the
            // form, and the next property read reloads, passing the seed list again.
            默认.删除表<语音替换与被替换>();
            语音替换与被替换s1 = null;
        }

        /// <summary>
        /// One editable row: whole-sentence checkbox, matched text, then either a mute label, a
        /// replacement text box, or play and change buttons for a recorded file, and a delete
        /// button.
        /// </summary>
        private class 替换与被替换控件 : FlowLayoutPanel
        {
            public 替换与被替换控件(语音替换与被替换 a)
            {
                T语音替换与被替换 = a;
                AutoSize = true;
                BackColor = Color.White;
                TabStop = false;

                CheckBox d = new CheckBox { Text = "整句匹配" };
                d.TabStop = false;
                d.Checked = T语音替换与被替换.匹配整句;
                d.Margin = new Padding(3, 10, 0, 2);
                d.Font = new Font(d.Font.FontFamily, d.Font.Size, FontStyle.Regular);
                d.TextAlign = ContentAlignment.BottomLeft;
                d.AutoSize = true;
                d.CheckedChanged += new EventHandler(匹配整句CheckedChanged);
                Controls.Add(d);

                var tb = new TextBox();
                // Two-way binding writes typed text straight into the rule object, which is the
                // same object held by the cache or the pending add list.
                tb.DataBindings.Add("Text", T语音替换与被替换, "被替换的文本", false, DataSourceUpdateMode.OnPropertyChanged);
                tb.TextChanged += new EventHandler(Tb_TextChanged);
                tb.Width = 190;
                Controls.Add(tb);

                // BringToFront moves the mute label to the start of the flow panel's child order,
                // so it is laid out before the checkbox and text box.
                if (文本.is空(T语音替换与被替换.用于替换的文本))
                {
                    var q = new Label { TabIndex = 0, Text = "屏蔽语音:", Margin = new Padding(3, 10, 3, 2) };
                    Controls.Add(q);
                    q.BringToFront();
                }
                else
                {
                    Controls.Add(new Label { Text = "替换为:", Margin = new Padding(3, 10, 3, 2) });

                    if (T语音替换与被替换.用录制好的声音文件替换)
                    {
                        FlowLayoutPanel b = new FlowLayoutPanel();
                        b.TabStop = false;
                        按钮 试听 = new 按钮 { Text = "试听" };
                        b.Controls.Add(试听);
                        b.Margin = new Padding(3, 0, 3, 0);
                        b.BorderStyle = BorderStyle.FixedSingle;
                        试听.Click += new EventHandler(试听_Click);
                        试听 = new 按钮 { Text = "更换" };
                        // The change button sits inside the inner panel, so the row is two parents
                        // up; the picked file path, chosen starting from the current one, replaces
                        // the text and marks the rule for update.
                        试听.Click += (object sender, EventArgs e) =>
                        {
                            替换与被替换控件 替换与被替换控件 = (sender as Control).Parent.Parent as 替换与被替换控件;
                            替换与被替换控件.T语音替换与被替换.用于替换的文本 = 添加替换.选择声音文件(替换与被替换控件.T语音替换与被替换.用于替换的文本);
                            替换语音 替换 = ((替换与被替换控件).Parent.Parent.Parent as 替换语音);
                            if (!替换.需要保存s.Contains(替换与被替换控件.T语音替换与被替换))
                                替换.需要保存s.Add(替换与被替换控件.T语音替换与被替换);
                        };
                        b.Controls.Add(试听);
                        // Keeps the button panel about as wide as the 200-pixel replacement text
                        // box in the other branch, so rows line up.
                        b.MinimumSize = new Size(200, 试听.Height);
                        b.AutoSize = true;
                        Controls.Add(b);
                    }
                    else
                    {
                        tb = new TextBox();
                        tb.TabStop = false;
                        tb.DataBindings.Add("Text", T语音替换与被替换, "用于替换的文本", false, DataSourceUpdateMode.OnPropertyChanged);
                        tb.TextChanged += new EventHandler(Tb_TextChanged);
                        tb.Width = 200;
                        Controls.Add(tb);
                    }
                }
                按钮 删除 = new 按钮 { Text = "删除" };
                Controls.Add(删除);
                删除.Click += new EventHandler(删除_Click);
            }

            /// <summary>
            /// Like the change button, this sits in the inner panel, so the row is two parents up;
            /// the rule's stored path is passed to 添加文件.
            /// </summary>
            private void 试听_Click(object sender, EventArgs e)
            {
                替换与被替换控件 替换与被替换控件 = (sender as Control).Parent.Parent as 替换与被替换控件;
                var a = 替换与被替换控件.T语音替换与被替换;
                a语音.添加文件(a.用于替换的文本);
            }

            /// <summary>
            /// The focus test ignores changes made from code, so only a user click marks the rule
            /// for update.
            /// </summary>
            private void 匹配整句CheckedChanged(object sender, EventArgs e)
            {
                var a = (sender as CheckBox);
                if (!a.Focused) return;//判断获得用户输入焦点没
                var 替换与被替换控件 = (sender as Control).Parent as 替换与被替换控件;
                替换与被替换控件.T语音替换与被替换.匹配整句 = a.Checked;
                var 替换 = (替换与被替换控件.Parent.Parent.Parent as 替换语音);
                var b = 替换与被替换控件.T语音替换与被替换;
                if (!替换.需要保存s.Contains(b))
                    替换.需要保存s.Add(b);
            }
            /// <summary>
            /// Removing the rule from all three lists before adding it to deletes leaves it in the
            /// delete list exactly once, even after edits or repeated clicks; Dispose then removes
            /// the row.
            /// </summary>
            private void 删除_Click(object sender, EventArgs e)
            {
                var 替换与被替换控件 = (sender as Control).Parent as 替换与被替换控件;
                var 替换与被替换 = 替换与被替换控件.T语音替换与被替换;
                var 替换 = (替换与被替换控件.Parent.Parent.Parent as 替换语音);
                替换.需要保存s.Remove(替换与被替换);
                替换.需要添加s.Remove(替换与被替换);
                替换.需要删除s.Remove(替换与被替换);
                替换.需要删除s.Add(替换与被替换);
                Dispose();
            }
            /// <summary>
            /// Text pushed in by data binding arrives without focus and is ignored; Contains keeps
            /// each rule in the update list once.
            /// </summary>
            private static void Tb_TextChanged(object sender, EventArgs e)
            {
                var a = (sender as Control);
                if (a.Focused)
                {//判断获得用户输入焦点没
                    var 替换与被替换控件 = a.Parent as 替换与被替换控件;
                    var 替换 = (替换与被替换控件.Parent.Parent.Parent as 替换语音);
                    var b = 替换与被替换控件.T语音替换与被替换;
                    if (!替换.需要保存s.Contains(b))
                        替换.需要保存s.Add(b);
                }
            }

            public 语音替换与被替换 T语音替换与被替换;
        }

        /// <summary>
        /// The list fills the form above a bottom strip whose buttons flow right to left as save,
        /// add, reset; reset also carries DialogResult OK, so it closes the form after its click
        /// handler runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.按钮2 = new 收钱快报.按钮();
            this.列表容器1 = new 收钱快报.窗口.控件.列表容器();
            this.按钮3 = new 收钱快报.按钮();
            this.按钮1 = new 收钱快报.按钮();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // 按钮2
            // 
            this.按钮2.AutoSize = true;
            this.按钮2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.按钮2.Location = new System.Drawing.Point(569, 3);
            this.按钮2.Margin = new System.Windows.Forms.Padding(30, 3, 50, 3);
            this.按钮2.Name = "按钮2";
            this.按钮2.Size = new System.Drawing.Size(59, 30);
            this.按钮2.TabIndex = 2;
            this.按钮2.Text = "保存";
            this.按钮2.UseVisualStyleBackColor = true;
            this.按钮2.Click += new System.EventHandler(this.按钮2_Click);
            // 
            // 列表容器1
            // 
            this.列表容器1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.列表容器1.AutoScroll = true;
            this.列表容器1.Location = new System.Drawing.Point(0, 0);
            this.列表容器1.Margin = new System.Windows.Forms.Padding(2);
            this.列表容器1.Name = "列表容器1";
            this.列表容器1.Size = new System.Drawing.Size(680, 415);
            this.列表容器1.TabIndex = 1;
            // 
            // 按钮3
            // 
            this.按钮3.AutoSize = true;
            this.按钮3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.按钮3.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.按钮3.Location = new System.Drawing.Point(385, 3);
            this.按钮3.Margin = new System.Windows.Forms.Padding(30, 3, 3, 3);
            this.按钮3.Name = "按钮3";
            this.按钮3.Size = new System.Drawing.Size(59, 30);
            this.按钮3.TabIndex = 0;
            this.按钮3.Text = "重置";
            this.按钮3.UseVisualStyleBackColor = true;
            this.按钮3.Click += new System.EventHandler(this.按钮3_Click);
            // 
            // 按钮1
            // 
            this.按钮1.AutoSize = true;
            this.按钮1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.按钮1.Location = new System.Drawing.Point(477, 3);
            this.按钮1.Margin = new System.Windows.Forms.Padding(30, 3, 3, 3);
            this.按钮1.Name = "按钮1";
            this.按钮1.Size = new System.Drawing.Size(59, 30);
            this.按钮1.TabIndex = 0;
            this.按钮1.Text = "添加";
            this.按钮1.UseVisualStyleBackColor = true;
            this.按钮1.Click += new System.EventHandler(this.按钮1_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.按钮2);
            this.flowLayoutPanel1.Controls.Add(this.按钮1);
            this.flowLayoutPanel1.Controls.Add(this.按钮3);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 433);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(678, 36);
            this.flowLayoutPanel1.TabIndex = 3;
            // 
            // 替换语音
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(678, 469);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.列表容器1);
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "替换语音";
            this.Text = "替换语音";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.替换_FormClosed);
            this.Load += new System.EventHandler(this.替换_Load);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private 按钮 按钮1;
        private 收钱快报.窗口.控件.列表容器 列表容器1;
        private 按钮 按钮2;
        private System.ComponentModel.IContainer components = null;
        private 按钮 按钮3;
        private FlowLayoutPanel flowLayoutPanel1;
    }
}
