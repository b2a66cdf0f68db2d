using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using 收钱快报;
using Xunit;
using 设置类 = 微信支付宝收款语音播报.Properties.Settings;

namespace 测试.主程序
{
    /// <summary>
    /// 客显屏与到账触发按键：COM 口用 socat 建的一对 pty 代替（一端 客显端，另一端 监听端，写进一端的从另一端读出）。
    /// 每个测试开一对新的，结束时把改过的设置、配置、客显复原，再结束 socat。
    /// </summary>
    [Collection("主程序")]
    public class 客显测试 : IDisposable
    {
        readonly 程序实例 程序;
        readonly string 目录 = Path.Combine(Path.GetTempPath(), "pty" + Guid.NewGuid().ToString("N"));
        readonly string 客显端, 监听端;
        readonly Process socat;

        static 设置类 设置 => 设置类.Default;
        readonly bool 原POS顾客显示器, 原到账触发按键, 原必须相同;
        readonly string 原客显端口, 原物理顾显端口;
        readonly CustomerDisplay 原客显;
        readonly float 原客显金额;
        readonly 指示灯状态 原指示灯;

        public 客显测试(程序实例 f)
        {
            程序 = f;
            原POS顾客显示器 = 设置.POS顾客显示器;
            原到账触发按键 = 设置.到账触发按键;
            原客显端口 = 设置.客显端口;
            原物理顾显端口 = 配置.def.物理顾显端口;
            原必须相同 = 配置.def.到账触发程序_必须与应收金额相同才执行;
            原客显 = CustomerDisplay.display;
            原客显金额 = 到账触发按键功能.金额;
            原指示灯 = 到账触发按键功能.指示灯状态;
            Directory.CreateDirectory(目录);
            客显端 = Path.Combine(目录, "display");
            监听端 = Path.Combine(目录, "listen");
            socat = Process.Start(new ProcessStartInfo("socat", "-d -d pty,raw,echo=0,link=" + 客显端 + " pty,raw,echo=0,link=" + 监听端)
            { UseShellExecute = false, RedirectStandardError = true });
            socat.ErrorDataReceived += (s, e) => { };
            socat.BeginErrorReadLine();
            程序实例.等到(() => File.Exists(客显端) && File.Exists(监听端), 10, "socat 没有建好 pty");
            Assert.False(设置.自动创建虚拟串口);
        }

        public void Dispose()
        {
            配置.def.物理顾显端口 = 原物理顾显端口;
            配置.def.到账触发程序_必须与应收金额相同才执行 = 原必须相同;
            程序实例.界面(() =>
            {
                设置.到账触发按键 = 原到账触发按键; // 关掉监听
                设置.POS顾客显示器 = 原POS顾客显示器;
                设置.客显端口 = 原客显端口;
                主窗口类.Def.comboBox6.Items.Remove(客显端);
                return 0;
            });
            // 关掉测试里打开的客显端口，换回原来的客显
            CustomerDisplay.创建(null);
            CustomerDisplay.display = 原客显;
            到账触发按键功能.金额 = 原客显金额;
            到账触发按键功能.指示灯状态 = 原指示灯;
            try { socat.Kill(); socat.WaitForExit(5000); } catch (InvalidOperationException) { }
            socat.Dispose();
            try { Directory.Delete(目录, true); } catch (IOException) { }
        }

        /// <summary>像店里那样开启到账触发按键：不自动建虚拟串口时程序监听 物理顾显端口</summary>
        void 开启到账触发按键()
        {
            配置.def.物理顾显端口 = 监听端;
            程序实例.界面(() => 设置.到账触发按键 = true);
        }

        /// <summary>执行 做 的时候到账触发按键记下的日志</summary>
        static string[] 日志(Action 做)
        {
            var 行s = new System.Collections.Concurrent.ConcurrentQueue<string>();
            Action<string> 记 = 行s.Enqueue;
            到账触发按键配置.新日志 += 记;
            try { 做(); }
            finally { 到账触发按键配置.新日志 -= 记; }
            return 行s.ToArray();
        }

        [Fact]
        public void 收款金额送到客显串口_到账触发按键从串口读回金额()
        {
            开启到账触发按键();
            // 开着 POS顾客显示器 时在客显端口列表里选 pty 的一端，程序就换用它
            程序实例.界面(() =>
            {
                设置.POS顾客显示器 = true;
                主窗口类.Def.comboBox6.Items.Add(客显端);
                主窗口类.Def.comboBox6.SelectedItem = 客显端;
                return 0;
            });

            var 记录 = 收款记录类.创建();
            记录.类型 = "微信收款到账";
            记录.金额 = 12.5m;
            记录.状态 = "成功";
            记录.创建时间 = 记录.到账时间 = DateTime.Now;
            Assert.True(收款记录处理队列.播报收款处理(记录));
            // 客显屏收到 ESC Q A 12.5 CR；监听的一端收到后解析出客显金额。
            // （客显端口不是监听的端口时程序还把收到的数据转发给客显，这里客显连着监听端，同一金额会反复解析，测试完就关掉监听）
            程序实例.等到(() => 到账触发按键功能.金额 == 12.5f, 10, "到账触发按键没有从客显数据读回金额");
            Assert.Contains(到账触发按键配置.日志, l => l.EndsWith(":12.5元"));
        }

        [Fact]
        public void 设置页勾选到账时按键_到账时按下配置的键_取消勾选就不按()
        {
            配置.def.物理顾显端口 = 监听端;
            配置.def.到账触发程序_必须与应收金额相同才执行 = false;
            var 框 = 程序实例.界面(() => (CheckBox)主窗口类.Def.Controls.Find("到账触发按键选择框", true).Single());
            Assert.DoesNotContain(到账触发按键配置.按键s, a => a.按键 == Keys.F8);
            var 键 = 到账触发按键配置.添加按键(Keys.F8, 0);
            try
            {
                // 在设置页上勾选
                程序实例.界面(() => 主窗口类.Def.选项卡.SelectedTab = 主窗口类.Def.tabPage设置);
                程序实例.界面(() => 框.Checked = true);
                Assert.True(设置.到账触发按键);
                Assert.Contains(日志(() => 自动收银.到账处理(null, "微信收款到账", 3m)), l => l.EndsWith("按下F8"));
                程序实例.界面(() => 框.Checked = false);
                Assert.False(设置.到账触发按键);
                Assert.DoesNotContain(日志(() => 自动收银.到账处理(null, "微信收款到账", 3m)), l => l.Contains("按下"));
            }
            finally
            {
                到账触发按键配置.删除按键(键);
                程序实例.界面(() => 主窗口类.Def.选项卡.SelectedTab = 主窗口类.Def.tabPage记录);
            }
        }

        [Fact]
        public void 要求与客显应收金额相同时_金额不同不按键_相同且是合计才按键()
        {
            配置.def.到账触发程序_必须与应收金额相同才执行 = true;
            开启到账触发按键();
            // 像配置窗口那样：先列出已配置的键（第一次读时建表），再添加一个
            Assert.DoesNotContain(到账触发按键配置.按键s, a => a.按键 == Keys.F9);
            var 键 = 到账触发按键配置.添加按键(Keys.F9, 0);
            try
            {
                // 收银软件（这里由测试代替）在客显上显示合计 25.00：ESC s 2，ESC Q A 25.00 CR
                using (var 收银软件 = new FileStream(客显端, FileMode.Open, FileAccess.Write))
                {
                    var 数据 = Encoding.ASCII.GetBytes("\u001bs2\u001bQA25.00\r");
                    收银软件.Write(数据, 0, 数据.Length);
                }
                程序实例.等到(() => 到账触发按键功能.金额 == 25f && 到账触发按键功能.指示灯状态 == 指示灯状态.合计, 10, "没有读到客显的合计金额");

                var 不同 = 日志(() => 自动收银.到账处理(null, "微信收款到账", 20m));
                Assert.Contains(不同, l => l.EndsWith("到账金额与客显不同"));
                Assert.DoesNotContain(不同, l => l.Contains("按下"));

                Assert.Contains(日志(() => 自动收银.到账处理(null, "微信收款到账", 25m)), l => l.EndsWith("按下F9"));

                // 串口数据分几次读到：ESC 单独一次，金额分在两次里
                using (var 收银软件 = new FileStream(客显端, FileMode.Open, FileAccess.Write))
                    foreach (var 段 in new[] { "\u001b", "QA3", "0.00\r" })
                    {
                        收银软件.Write(Encoding.ASCII.GetBytes(段), 0, 段.Length);
                        收银软件.Flush();
                        System.Threading.Thread.Sleep(300);
                    }
                程序实例.等到(() => 到账触发按键功能.金额 == 30f, 10, "没有读到分几次送来的客显金额");
            }
            finally
            {
                到账触发按键配置.删除按键(键);
            }
        }
    }
}
