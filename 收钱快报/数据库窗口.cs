/*
 * A settings window for managing the shared store file. From here the user can replace the file by
 * drag-and-drop, merge records from another file, move the data folder, back up and undo, clear
 * all data, or copy the file to the clipboard. Every action works through the shared 数据库.默认 store,
 * then asks the main window to reload its views. Replacing, merging and clearing each take a
 * backup first through 备份(). That stores the backup path in 备份路径 and enables 撤销, so the latest
 * change can be rolled back once.
 */
using System;
using System.Windows.Forms;
using System.IO;
using 数据库;

namespace 收钱快报
{
    public class 数据库窗口 : 子窗口类
    {
        /// <summary>
        /// Source connection used only during a merge. 按钮1_Click opens it read-only, 导入 reads from
        /// it, and 按钮1_Click closes it afterwards.
        /// </summary>
        数据库.SQLiteHelper sQLite;
        /// <summary>
        /// Path of the most recent backup taken in this window. 撤销_Click moves this file back over
        /// the store, so it must be set before 撤销 is enabled.
        /// </summary>
        string 备份路径;
        private System.Windows.Forms.CheckBox checkBox32;
        private 按钮 按钮1;
        private 按钮 按钮3;
        private 按钮 按钮清空数据库;
        private 按钮 按钮5;
        private 按钮 撤销;
        private System.Windows.Forms.LinkLabel 数据文件路径;
        private 按钮 按钮2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Label label1;
        private 标签 标签1;
        private 按钮 按钮4;
        private System.ComponentModel.IContainer components = null;

        public 数据库窗口()
        {
            InitializeComponent();
            主窗口类.Def.显示记录页();
            // No backup exists yet for this window, so there is nothing to undo.
            撤销.Enabled = false;
            数据文件路径.Text = Directory.GetCurrentDirectory();
            // 路径长了，框跟着变大，“更改路径”按钮不被挡住（Mono 不按 AutoSize 重排这个框）
            flowLayoutPanel1.Size = flowLayoutPanel1.GetPreferredSize(System.Drawing.Size.Empty);
        }

        private void 数据库_Load(object sender, EventArgs e)
        {
            // Only the label and the form itself are wired as drop targets; other child controls
            // get no drag handlers here.
            添加窗口拖入数据库功能(this.label1);
            添加窗口拖入数据库功能(this);
        }

        /// <summary>
        /// The handlers are static and use no instance fields, so any control can be wired this
        /// way.
        /// </summary>
        public static void 添加窗口拖入数据库功能(Control 控件)
        {
            控件.AllowDrop = true;
            控件.DragDrop += new System.Windows.Forms.DragEventHandler(主窗口类_DragDrop);
            控件.DragEnter += new System.Windows.Forms.DragEventHandler(主窗口类_DragEnter);
        }

        public static void 主窗口类_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops get a non-None effect, so dropped text or other data never reaches
            // 主窗口类_DragDrop.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.All;
            else
                e.Effect = DragDropEffects.None;
        }

        public static void 主窗口类_DragDrop(object sender, DragEventArgs e)
        {
            // Only the first dropped file is used; any others in the drop are ignored.
            string path = ((Array)e.Data.GetData(DataFormats.FileDrop)).GetValue(0).ToString();
            try
            {
                // The dropped file is opened and counted before anything is replaced, so a file
                // without a 收款记录类 table throws here and the current store stays untouched.
                var sql = new 数据库.SQLiteHelper(path, SQLite.SQLiteOpenFlags.ReadWrite);
                var r = sql.To<int>("SELECT count(*) FROM 收款记录类");
                // The probe connection is closed before the copy, so the source file is not held
                // open while File.Copy reads it.
                sql.Close();
                if (主窗口类.信息框($"此数据库有{r}条收款记录,是否替换为软件数据库?"))
                {
                    // The order backup, delete, copy, reopen matters: the current store is saved
                    // first, and File.Copy without overwrite fails if the target file still
                    // exists.
                    数据库.默认.备份();
                    数据库.默认.删除数据库文件();
                    File.Copy(path, 数据库.默认.路径);
                    数据库.默认.打开数据库();
                    主窗口类.Def.重载数据界面();
                }
            }
            catch (Exception ex)
            {
                主窗口类.信息框(ex.Message);
            }
        }

        int 导入(Type 类型)
        {
            try
            {
                // If the type is not in 输出类信息s, Find returns null and reading 类名称 throws; the
                // catch below turns that into -1.
                var 类信息 = 数据显示.输出类信息s.Find(a => a.类型 == 类型);
                var rs = sQLite.Query(类型, "select * from " + 类信息.类名称, 类信息.构造函数);
                // Returns the TryInsertAll result for the rows read from the other file; -1 means
                // the type was not found in 输出类信息s or the read or insert threw.
                return 数据库.默认.TryInsertAll(rs);
            }
            catch (Exception)
            {
            }
            return -1;
        }

        private void 按钮1_Click(object sender, EventArgs e)
        {
            // The dialog result is not checked; the File.Exists test below is what ends the import
            // when no file is picked.
            using (var fileDialog = new OpenFileDialog())
            {
                fileDialog.FileName = "数据库_备份.sqlite";
                fileDialog.Title = "请选择数据库文件";
                fileDialog.Filter = "数据库|*.sqlite;*.db|所有文件|*";
                fileDialog.InitialDirectory = Directory.GetCurrentDirectory() + "\\数据库";
                fileDialog.ShowDialog();
                if (!File.Exists(fileDialog.FileName))
                    return;
                // A backup is taken before merging, which also enables 撤销 so the merge can be
                // rolled back.
                备份();
                sQLite = new 数据库.SQLiteHelper(fileDialog.FileName, SQLite.SQLiteOpenFlags.ReadOnly);
                try
                {
                    // The two tables are imported in turn and each count is reported separately,
                    // so a -1 for one table does not stop the other.
                    var count = 导入(typeof(收款记录类));
                    主窗口类.提醒($"已导入{count}条收款记录");
                    count = 导入(typeof(顾客));
                    主窗口类.提醒($"已导入{count}条顾客信息");
                }
                catch (Exception)
                {
                }
                // The read-only source connection is closed even when an import throws, because
                // the try above swallows every exception.
                sQLite.Close();
            }
        }


        private void 按钮2_Click(object sender, EventArgs e)
        {
            var 文件夹对话框 = new FolderBrowserDialog();
            文件夹对话框.Description = "请选择数据存储路径";
            // Clipboard text is read so a copied folder path can be preselected in the folder
            // dialog.
            var str = Clipboard.GetText();
            try
            {
                // A folder path on the clipboard is offered first, unless it is already the
                // current working folder; otherwise the default folder is offered when the store
                // has been moved away from it.
                if (Directory.Exists(str) && !功能函数.路径是否相同(str, 数据库.默认.工作文件夹))
                    文件夹对话框.SelectedPath = str;
                else if (!功能函数.路径是否相同(数据库.默认.默认工作目录, 数据库.默认.工作文件夹))
                    文件夹对话框.SelectedPath = 数据库.默认.默认工作目录;
            }
            catch (Exception)
            {
            }
            if (文件夹对话框.ShowDialog() == DialogResult.OK)
            {
                // Picking the current working folder does nothing: no copy, no registry write and
                // no reopen.
                if (功能函数.路径是否相同(文件夹对话框.SelectedPath, 数据库.默认.工作文件夹))
                    return;
                if (主窗口类.信息框("是否复制数据?"))
                {
                    // 覆盖 is passed to CopyDirectory; it is false only when the user declines
                    // overwriting an existing store file.
                    var 覆盖 = true;
                    // Only an existing 数据库\数据库.sqlite under the chosen folder triggers the
                    // overwrite question; with no such file, copying always overwrites.
                    if (File.Exists(Path.Combine(文件夹对话框.SelectedPath, @"数据库\数据库.sqlite")))
                    {
                        覆盖 = 主窗口类.信息框("是否覆盖掉文件?");
                    }
                    try
                    {
                        公共功能.提醒("正在复制数据,请稍后...");
                        功能函数.CopyDirectory(数据库.默认.工作文件夹, 文件夹对话框.SelectedPath, 覆盖);
                        公共功能.提醒("数据复制完成");
                    }
                    catch (Exception ex)
                    {
                        公共功能.提醒("更改数据存储路径失败,原因:" + ex.Message);
                        // On a copy failure the registry value is left unchanged, so the store
                        // keeps using the old folder.
                        return;
                    }
                }
                // This runs even when the user declines copying, so the store then reopens in the
                // new folder without the old data.
                基础功能.写注册项值("RALVANEX", "工作文件夹", 文件夹对话框.SelectedPath);
                // Clearing 工作文件夹 before reopening makes the store resolve its folder again from
                // the value just written.
                数据库.默认.工作文件夹 = null;
                数据库.默认.Close();
                数据库.默认.打开数据库();
                数据文件路径.Text = Directory.GetCurrentDirectory();
                主窗口类.Def.通知重载数据界面();
                公共功能.提醒("更改数据存储路径成功");
            }
        }

        /// <summary>
        /// Each call replaces 备份路径, so 撤销 restores only the latest backup, not earlier ones.
        /// </summary>
        string 备份()
        {
            备份路径 = 数据库.默认.备份();
            撤销.Enabled = true;
            return 备份路径;
        }

        private void 按钮3_Click(object sender, EventArgs e)
        {
            // Unlike the other backup paths, this one also shows the backup file's path to the
            // user.
            var p = 备份();
            主窗口类.提醒("备份成功:");
            主窗口类.提示(p);
        }


        private void 按钮清空数据库_Click(object sender, EventArgs e)
        {
            if (主窗口类.信息框("是否删除所有数据?"))
            {
                备份();
                重置数据库();
            }
        }

        /// <summary>
        /// Deletes the store file and reopens it as an empty store. Callers that need an undo must
        /// back up first, as 按钮清空数据库_Click does.
        /// </summary>
        public static void 重置数据库()
        {
            数据库.默认.删除数据库文件();
            数据库.默认.打开数据库();
            主窗口类.提醒($"已清空数据库");
            数据库.默认.打开数据库();
            // Views are told to reload after the store is reopened, so they read the emptied
            // store.
            主窗口类.Def.通知重载数据界面();
        }

        private void 打开数据库_Click(object sender, EventArgs e)
        {
            // Opens the store file with whatever program the shell associates with its extension,
            // then closes this window.
            System.Diagnostics.Process.Start(数据库.默认.路径);
            this.Close();
        }

        private void 撤销_Click(object sender, EventArgs e)
        {
            // The current file is deleted first because File.Move fails if the target path already
            // exists.
            数据库.默认.删除数据库文件();
            // File.Move consumes the backup, so undo works once per backup; the button is disabled
            // right after.
            File.Move(备份路径, 数据库.默认.路径);
            撤销.Enabled = false;
            数据库.默认.打开数据库();
            主窗口类.Def.通知重载数据界面();
        }

        private void 数据文件夹路径_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the folder shown in the link in the shell, then disposes this window.
            System.Diagnostics.Process.Start(数据文件路径.Text);
            Dispose();
        }

        /// <summary>
        /// Puts the single path on the clipboard as a file drop list, so pasting in a file manager
        /// copies the file itself rather than its path text.
        /// </summary>
        public void CopyFileToClipboard(string filePath)
        {
            var files = new System.Collections.Specialized.StringCollection() { filePath };
            Clipboard.SetFileDropList(files);
        }

        private void 按钮4_Click(object sender, EventArgs e)
        {
            // The indexes on 收款记录类 are dropped before cleanup and the copy, then recreated, so the
            // clipboard copy is taken without them.
            数据库.SQLiteHelper.主.cnn.DropIndex(nameof(收款记录类), 收款记录类.索引的列s);
            主窗口类.悬浮窗?.提示("正在清理垃圾,请稍等...");
            数据库.默认.清理();
            // 立即备份数据库 returns the path of the fresh copy, and that copy, not the live store file,
            // goes to the clipboard.
            CopyFileToClipboard(数据库.默认.立即备份数据库());
            主窗口类.悬浮窗?.提示("数据库文件已复制到剪切板");
            数据库.SQLiteHelper.主.cnn.CreateIndex(nameof(收款记录类), 收款记录类.索引的列s, false);
        }

        /// <summary>
        /// Disposes designer components, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout. checkBox32 is bound to the 自动备份数据库 setting with OnPropertyChanged, so
        /// ticking it updates the setting at once. The window's Load event is hooked here, and it
        /// is what adds the drop handlers.
        /// </summary>
        private void InitializeComponent()
        {
            openFileDialog1 = new OpenFileDialog();
            flowLayoutPanel1 = new FlowLayoutPanel();
            数据文件路径 = new LinkLabel();
            按钮2 = new 按钮();
            撤销 = new 按钮();
            按钮5 = new 按钮();
            按钮清空数据库 = new 按钮();
            按钮3 = new 按钮();
            按钮1 = new 按钮();
            checkBox32 = new CheckBox();
            label1 = new Label();
            标签1 = new 标签();
            按钮4 = new 按钮();
            flowLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // openFileDialog1
            // 
            openFileDialog1.FileName = "openFileDialog1";
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.AutoSize = true;
            flowLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            flowLayoutPanel1.BorderStyle = BorderStyle.FixedSingle;
            flowLayoutPanel1.Controls.Add(数据文件路径);
            flowLayoutPanel1.Controls.Add(按钮2);
            flowLayoutPanel1.Location = new System.Drawing.Point(29, 13);
            flowLayoutPanel1.Margin = new Padding(4);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new System.Drawing.Size(209, 41);
            flowLayoutPanel1.TabIndex = 70;
            // 
            // 数据文件路径
            // 
            数据文件路径.AutoSize = true;
            数据文件路径.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            数据文件路径.Location = new System.Drawing.Point(4, 10);
            数据文件路径.Margin = new Padding(4, 10, 4, 0);
            数据文件路径.Name = "数据文件路径";
            数据文件路径.Size = new System.Drawing.Size(87, 16);
            数据文件路径.TabIndex = 69;
            数据文件路径.TabStop = true;
            数据文件路径.Text = "数据文件夹";
            数据文件路径.LinkClicked += new LinkLabelLinkClickedEventHandler(数据文件夹路径_LinkClicked);
            // 
            // 按钮2
            // 
            按钮2.AutoSize = true;
            按钮2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            按钮2.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            按钮2.Location = new System.Drawing.Point(99, 4);
            按钮2.Margin = new Padding(4);
            按钮2.MinimumSize = new System.Drawing.Size(36, 24);
            按钮2.Name = "按钮2";
            按钮2.Size = new System.Drawing.Size(104, 31);
            按钮2.TabIndex = 65;
            按钮2.Text = "更改路径";
            按钮2.UseVisualStyleBackColor = true;
            按钮2.字体大小缩放度 = 0F;
            按钮2.字体样式 = System.Drawing.FontStyle.Regular;
            按钮2.Click += new EventHandler(按钮2_Click);
            // 
            // 撤销
            // 
            撤销.AutoSize = true;
            撤销.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            撤销.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            撤销.Location = new System.Drawing.Point(446, 170);
            撤销.Margin = new Padding(4);
            撤销.MinimumSize = new System.Drawing.Size(36, 24);
            撤销.Name = "撤销";
            撤销.Size = new System.Drawing.Size(62, 31);
            撤销.TabIndex = 68;
            撤销.Text = "撤销";
            撤销.UseVisualStyleBackColor = true;
            撤销.字体大小缩放度 = 0F;
            撤销.字体样式 = System.Drawing.FontStyle.Regular;
            撤销.Click += new EventHandler(撤销_Click);
            // 
            // 按钮5
            // 
            按钮5.AutoSize = true;
            按钮5.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            按钮5.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            按钮5.Location = new System.Drawing.Point(206, 381);
            按钮5.Margin = new Padding(4);
            按钮5.MinimumSize = new System.Drawing.Size(36, 24);
            按钮5.Name = "按钮5";
            按钮5.Size = new System.Drawing.Size(167, 31);
            按钮5.TabIndex = 67;
            按钮5.Text = "打开数据库文件";
            按钮5.UseVisualStyleBackColor = true;
            按钮5.字体大小缩放度 = 0F;
            按钮5.字体样式 = System.Drawing.FontStyle.Regular;
            按钮5.Click += new EventHandler(打开数据库_Click);
            // 
            // 按钮清空数据库
            // 
            按钮清空数据库.AutoSize = true;
            按钮清空数据库.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            按钮清空数据库.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            按钮清空数据库.Location = new System.Drawing.Point(25, 381);
            按钮清空数据库.Margin = new Padding(4);
            按钮清空数据库.MinimumSize = new System.Drawing.Size(36, 24);
            按钮清空数据库.Name = "按钮清空数据库";
            按钮清空数据库.Size = new System.Drawing.Size(146, 31);
            按钮清空数据库.TabIndex = 65;
            按钮清空数据库.Text = "清空所有数据";
            按钮清空数据库.UseVisualStyleBackColor = true;
            按钮清空数据库.字体大小缩放度 = 0F;
            按钮清空数据库.字体样式 = System.Drawing.FontStyle.Regular;
            按钮清空数据库.Click += new EventHandler(按钮清空数据库_Click);
            // 
            // 按钮3
            // 
            按钮3.AutoSize = true;
            按钮3.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            按钮3.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            按钮3.Location = new System.Drawing.Point(29, 170);
            按钮3.Margin = new Padding(4);
            按钮3.MinimumSize = new System.Drawing.Size(36, 24);
            按钮3.Name = "按钮3";
            按钮3.Size = new System.Drawing.Size(125, 31);
            按钮3.TabIndex = 65;
            按钮3.Text = "备份数据库";
            按钮3.UseVisualStyleBackColor = true;
            按钮3.字体大小缩放度 = 0F;
            按钮3.字体样式 = System.Drawing.FontStyle.Regular;
            按钮3.Click += new EventHandler(按钮3_Click);
            // 
            // 按钮1
            // 
            按钮1.AutoSize = true;
            按钮1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            按钮1.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            按钮1.Location = new System.Drawing.Point(25, 323);
            按钮1.Margin = new Padding(4);
            按钮1.MinimumSize = new System.Drawing.Size(36, 24);
            按钮1.Name = "按钮1";
            按钮1.Size = new System.Drawing.Size(378, 31);
            按钮1.TabIndex = 65;
            按钮1.Text = "导入数据库(合并收款记录和顾客信息)";
            按钮1.UseVisualStyleBackColor = true;
            按钮1.字体大小缩放度 = 0F;
            按钮1.字体样式 = System.Drawing.FontStyle.Regular;
            按钮1.Click += new EventHandler(按钮1_Click);
            // 
            // checkBox32
            // 
            checkBox32.AutoSize = true;
            checkBox32.Checked = 微信支付宝收款语音播报.Properties.Settings.Default.自动备份数据库;
            checkBox32.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::微信支付宝收款语音播报.Properties.Settings.Default, "自动备份数据库", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            checkBox32.Location = new System.Drawing.Point(197, 175);
            checkBox32.Margin = new Padding(4, 2, 4, 2);
            checkBox32.Name = "checkBox32";
            checkBox32.Size = new System.Drawing.Size(176, 25);
            checkBox32.TabIndex = 64;
            checkBox32.Text = "自动备份数据库";
            toolTip.SetToolTip(checkBox32, "每隔2小时和软件退出时复制一份数据库");
            checkBox32.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            label1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            label1.BorderStyle = BorderStyle.Fixed3D;
            label1.Location = new System.Drawing.Point(29, 217);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(517, 81);
            label1.TabIndex = 71;
            label1.Text = "把\"数据库.sqlite\"文件拖拽到这里直接替换";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // 标签1
            // 
            标签1.AutoSize = true;
            标签1.Location = new System.Drawing.Point(25, 83);
            标签1.Name = "标签1";
            标签1.Size = new System.Drawing.Size(430, 42);
            标签1.TabIndex = 72;
            标签1.TabStop = true;
            标签1.Text = "如果需要换电脑,最简单把的方法:\r\n整个文件夹复制到另一台电脑，然后更改路径";
            标签1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // 按钮4
            // 
            按钮4.AutoSize = true;
            按钮4.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            按钮4.ForeColor = System.Drawing.Color.Blue;
            按钮4.Location = new System.Drawing.Point(407, 381);
            按钮4.Margin = new Padding(4);
            按钮4.MinimumSize = new System.Drawing.Size(36, 24);
            按钮4.Name = "按钮4";
            按钮4.Size = new System.Drawing.Size(125, 31);
            按钮4.TabIndex = 67;
            按钮4.Text = "复制数据库";
            toolTip.SetToolTip(按钮4, "复制数据库文件到剪切板");
            按钮4.UseVisualStyleBackColor = true;
            按钮4.字体大小缩放度 = 0F;
            按钮4.字体样式 = System.Drawing.FontStyle.Regular;
            按钮4.Click += new EventHandler(按钮4_Click);
            // 
            // 数据库窗口
            // 
            AllowDrop = true;
            AutoScaleDimensions = new System.Drawing.SizeF(11F, 21F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            ClientSize = new System.Drawing.Size(580, 434);
            Controls.Add(label1);
            Controls.Add(flowLayoutPanel1);
            Controls.Add(撤销);
            Controls.Add(按钮4);
            Controls.Add(按钮5);
            Controls.Add(按钮清空数据库);
            Controls.Add(按钮3);
            Controls.Add(按钮1);
            Controls.Add(checkBox32);
            Controls.Add(标签1);
            Margin = new Padding(6);
            Name = "数据库窗口";
            Text = "收钱快报软件数据";
            Load += new EventHandler(数据库_Load);
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
