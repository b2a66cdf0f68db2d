/*
 * Keeps a shared queue of deferred actions that 空闲 runs one per call, and uses it so a visible,
 * non-topmost window that is activated or pressed on its frame later checks whether it is
 * overlapped. If it is, the window becomes TopMost; otherwise TopMost goes back to 置顶.
 * Deactivation also restores 置顶, except for dialogs or windows whose owner is topmost.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using windows.Properties;

namespace 收钱快报
{
    public class 收钱快报窗口类 : 基础窗口类
    {
        public 收钱快报窗口类() { Icon = Resources.favicon_201802230234064;
            base.Font = 主题.字体; }
        public static void 添加唯一空闲执行(Action a)
        {
            // 后台线程也往这里排，和界面线程的 空闲 用同一把锁
            lock (空闲事情s)
            {
            if (空闲事情s.Count > 0)
            {
                // An action with the same method and target replaces the queued one in place and
                // keeps its position, so repeated requests from one form collapse into a single
                // pending entry.
                int i = 空闲事情s.FindIndex(A => { return A.Method == a.Method && A.Target == a.Target; });
                if (i >= 0)
                {
                    空闲事情s[i] = a;
                    return;
                }
            }
            空闲事情s.Add(a);
            }
        }
        public static void 空闲(object sender, EventArgs e)
        {
            Action a;
            lock (空闲事情s)
            {
                if (空闲事情s.Count == 0) return;
                a = 空闲事情s[0];
                空闲事情s.RemoveAt(0);
            }
            // The action is removed before it runs, and exceptions are swallowed, so a failing
            // action is dropped and never retried.
            try { a(); } catch (Exception) { }
        }
        static List<Action> 空闲事情s = new List<Action>();
        [DesignOnly(true)]
        public new Icon Icon { get => base.Icon; set => base.Icon = value; }
        [DesignOnly(true)]
        public new Font Font => base.Font;
        public bool IsActive;
        public new void 激活窗口()
        {
            base.激活窗口();
            检查遮挡();
        }
        protected override void OnActivated(EventArgs e)
        {
            if (isDialog && !当前窗口.IsDisposed)
            {
                当前窗口.Focus();
                return;
            }
            检查遮挡();
            base.OnActivated(e);
        }
        void 检查遮挡()
        {
            IsActive = true;
            if (TopMost || (isDialog) || !Visible) return;
            添加唯一空闲执行(() =>
            {
                try
                {
                    延时(150);
                    // The check is skipped if the form was disposed or lost activation during the
                    // wait, since OnDeactivate clears IsActive.
                    if (this.IsDisposed || IsActive == false) return;
                    if (IsOverlapped(this))
                    {
                        TopMost = true;
                        return;
                    }
                    TopMost = 置顶;
                }
                catch (InvalidOperationException) { }
            });
        }

        public bool 置顶 { get; set; }
        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            IsActive = false;
            if (Owner != null && Owner.TopMost) return;
            if (isDialog) return;
            TopMost = 置顶;
        }
        protected override void WndProc(ref Message m)
        {
            // 0xA1 is WM_NCLBUTTONDOWN, a mouse press on the non-client area such as the title
            // bar.
            if (m.Msg == 0xA1) 检查遮挡();
            base.WndProc(ref m);
        }
    }
}
