/*
 * Hosts a multiline SQL text box under a button bar inside one panel. On focus the box loads the
 * current query's statement from 数据表格主.def; 执行 runs the box's text as a new query in the grid, and
 * 保存 writes the text back into the current query and saves it.
 */
using System;
using System.Windows.Forms;
namespace 收钱快报
{
    public class Sql文本编辑器 : Panel
    {
        public Sql文本编辑框 编辑框;
        public 控制条类型 控制条;
        public Sql文本编辑器()
        {
            // WinForms docks controls in reverse add order, so the Top bar, added second, takes
            // its strip first and the Fill box gets the rest.
            SuspendLayout();
            // 编辑框
            Controls.Add(this.编辑框 = new Sql文本编辑框() { Dock = DockStyle.Fill });
            // 控制条
            Controls.Add(this.控制条 = new 控制条类型() { Dock = DockStyle.Top });
            ResumeLayout();
        }

        public class 控制条类型 : 收钱快报.控件.自动排列容器
        {
            public 控制条类型()
            {
                按钮 b保存 = new 按钮()
                {
                    Text = "保存"
                };
                按钮 b执行 = new 按钮()
                {
                    Text = "执行"
                };
                按钮 b语法教程 = new 按钮()
                {
                    Text = "语法教程"
                };
                Controls.Add(b执行);
                Controls.Add(b保存);
                Controls.Add(b语法教程);
                b执行.Click += 执行_Click;
                b保存.Click += 保存_Click;
                b语法教程.Click += (A, B) => 
                    功能函数.打开网址("https://www.runoob.com/sqlite/sqlite-syntax.html");
                
                Padding = new Padding(3, 3, 3, 6);
            }
            private void 保存_Click(object sender, EventArgs e)
            {
                // The edited text is copied into the current query's sql语句 first, so that 保存sql
                // saves the edited statement.
                数据表格主.def.sql查询.sql语句 = ((Sql文本编辑器)Parent).编辑框.Text;
                数据表格主.def.保存sql();
            }

            private void 执行_Click(object sender, EventArgs e)
            {
                // The Parent casts need this bar to sit directly inside a Sql文本编辑器. Empty text is
                // skipped; otherwise a fresh query object built from the text is shown in the grid
                // without being saved.
                string sql = ((Sql文本编辑器)Parent).编辑框.Text;
                if (文本.is空(sql)) return;
                sql查询类 查询语句 = new sql查询类(((Sql文本编辑器)Parent).编辑框.Text, null, null);
                数据表格主.def.初始化表(查询语句);
            }
        }

        public class Sql文本编辑框 : TextBox
        {
            public Sql文本编辑框()
            {
                Multiline = true;
                ScrollBars = ScrollBars.Vertical;
            }
            /// <summary>
            /// Holds the statement last copied into the box. It starts null, so the first focus
            /// loads the current statement unless that statement is also null.
            /// </summary>
            private string 已载入语句;
            protected override void OnEnter(EventArgs e)
            {
                // Reloads the current query only when it differs from the one last loaded, so unsaved
                // edits are kept when the box gets focus again.
                string 当前语句 = 数据表格主.def.sql查询.语句;
                if (当前语句 != 已载入语句)
                {
                    Text = 当前语句;
                    已载入语句 = 当前语句;
                }
                base.OnEnter(e);
            }
        }
    }
}
