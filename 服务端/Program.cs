/*
 * Runs a TCP server that tracks an expiry day count for each user. Main loads the user table and
 * the recharge-code table from binary files, starts a listener, and then reads console commands
 * that mint recharge codes. Every accepted connection gets its own thread, which reads one
 * request, finds or registers the user, may apply a code or a referral, and replies with the days
 * left. The 用户们 list and the 充值码 array mirror files of the same names, and each change is written
 * to both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.IO;
using System.Security.Cryptography;

namespace 服务端
{
    class Program
    {
        /// <summary>
        /// Cursor into 充值码 used by 生成充值码; it starts at zero, so the first search begins at offset
        /// 2.
        /// </summary>
        static int 指针 = 0;
        static Thread 监听线程 = null;
        static Socket 服务端 = null;
        static List<Socket> Socket们 = new List<Socket>();

        static List<用户> 今天用户们;
        static List<用户> 用户们;
        /// <summary>
        /// Recharge-code table of 10240 bytes viewed as 2-byte slots, where a slot whose first byte
        /// is zero is treated as free.
        /// </summary>
        static byte[] 充值码;

        static void Main(string[] args)
        {
            int k;
            using (FileStream 文件 = new FileStream("用户们", FileMode.Open))
            {
                byte[] file = new byte[文件.Length];
                // Each user record is 29 bytes: a 4-byte referrer index, 21 name bytes and a
                // 4-byte expiry day count. A user's list index equals its record number, so the
                // offsets used later (index*29, and +25 for the expiry) depend on this layout.
                用户们 = new List<用户>((int)文件.Length / 29);
                文件.Read(file, 0, (int)文件.Length);
                int 指针 = 0;
                while (指针 < 文件.Length)
                {
                    用户 u = new 用户();
                    u.推荐人 = BitConverter.ToInt32(file, 指针);
                    指针 += 4;
                    u.名称 = new byte[21];
                    for (k = 0; k < 21; ++k) u.名称[k] = file[指针++];
                    u.到期时间 = BitConverter.ToInt32(file, 指针);
                    指针 += 4;
                    用户们.Add(u);
                }
            }

            充值码 = new byte[1024 * 10];
            try
            {
                using (FileStream 文件 = new FileStream("充值码", FileMode.Open))
                {
                    // A file shorter than the array leaves the remaining bytes zero, so they count
                    // as free slots.
                    文件.Read(充值码, 0, (int)文件.Length);
                }
            }
            catch
            {
                using (FileStream 文件 = new FileStream("充值码", FileMode.Create))
                {
                }
            }

            启动();
            while (true)
            {
                k = Console.Read();
                // If the first character has code 99, the rest of the line is read as a count;
                // that many codes are minted and appended with a timestamp to 充值码.txt, which is
                // then opened. Code 101 ends the loop and the program.
                if (k == 99)
                {
                    string ss = Console.ReadLine();
                    byte[] b;
                    try
                    {
                        b = Encoding.Default.GetBytes(DateTime.Now.ToString() + "\r\n" + ss + "个\r\n" + 生成充值码(int.Parse(ss)));
                    }
                    catch (System.Exception ex)
                    {
                        Console.WriteLine(ex);
                        continue;
                    }
                    using (FileStream 文件 = new FileStream("充值码.txt", FileMode.Open))
                    {
                        文件.Position = 文件.Length;
                        文件.Write(b, 0, b.Length);
                    }
                    System.Diagnostics.Process.Start("充值码.txt");
                }
                else if (k == 101) break;
            }
        }

        /// <summary>
        /// For each code it advances the cursor two bytes, wraps to 2 past the end, and scans
        /// forward to a slot whose first byte is zero. It then fills that slot with two random
        /// bytes, in memory and in the file. Each output line holds the 16-bit value and its
        /// offset, each padded to five digits; value 1234 at offset 6 gives 0123400006.
        /// </summary>
        static string 生成充值码(int 数量)
        {
            string str = "";
            using (FileStream 文件 = new FileStream("充值码", FileMode.Open))
            {
                RandomNumberGenerator ran = RandomNumberGenerator.Create();
                while (数量-- > 0)
                {
                    指针 += 2;
                    if (指针 > 充值码.Length)
                    {
                        指针 = 2;
                    }
                    while (指针 < 充值码.Length)
                    {
                        if (充值码[指针] == 0)
                        {
                            break;
                        }
                        指针 += 2;
                    }
                    byte[] r = new byte[2];
                    ran.GetBytes(r);
                    ushort num = BitConverter.ToUInt16(r, 0);
                    byte[] b = BitConverter.GetBytes(num);
                    充值码[指针] = b[0];
                    充值码[指针 + 1] = b[1];
                    文件.Seek(指针, SeekOrigin.Begin);
                    文件.Write(b, 0, 2);
                    str += num.ToString("D" + 5) + 指针.ToString("D" + 5) + "\r\n";
                }
                return str;
            }
        }

        /// <summary>
        /// Listens on port 12350 on all IPv4 interfaces; if binding fails the exception is printed
        /// and no listener starts, while Main still enters its console loop.
        /// </summary>
        static void 启动()
        {
            //socket初始化
            服务端 = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                服务端.Bind(new IPEndPoint(IPAddress.Any, 12350));
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex);
                return;
            }
            服务端.Listen(1000);
            监听线程 = new Thread(监听客户端连接请求);
            监听线程.IsBackground = true;
            监听线程.Start();
            Console.WriteLine("服务器启动监听成功～");
        }

        //监听客户端连接
        static void 监听客户端连接请求()
        {
            while (true)
            {
                // Accept blocks until a client connects, and each connection is handled on a new
                // thread.
                new Thread(处理客户端请求).Start(服务端.Accept());
            }
        }

        /// <summary>
        /// 处理客户端请求
        /// </summary>
        /// <param name="o"></param>
        static void 处理客户端请求(object o)
        {
            Socket soc = (Socket)o;
            Console.WriteLine(DateTime.Now.ToString("HH:mm") + "  " + soc.RemoteEndPoint.ToString());
            // Request layout used below: bytes 0 to 20 hold the name, bytes 25 and 26 a code
            // value, and bytes 27 and 28 an offset or referrer index. The same 35-byte buffer is
            // reused for the reply.
            byte[] buff = new byte[35];
            int len;
            try
            {
                len = soc.Receive(buff);
            }
            catch (System.Exception ex)
            {
                Console.WriteLine("异常：" + ex.Message);
                return;
            }
            Console.WriteLine(DateTime.Now.ToString("HH:mm"));
            用户 name = null;
            int i = 0;
            // A user matches when every byte agrees up to and including the first zero byte of the
            // request name, over at most 21 bytes.
            foreach (用户 n in 用户们)
            {
                for (i = 0; i < 21; ++i)
                {
                    if (n.名称[i] != buff[i])
                    {
                        break;
                    }
                    if (buff[i] == 0)
                    {
                        name = n;
                        break;
                    }
                }
                if (buff[i] == 0)
                {
                    break;
                }
            }
            if (name == null)
            {
                name = new 用户();
                name.名称 = new byte[21];
                using (FileStream 文件 = new FileStream("用户们", FileMode.Open))
                {
                    // For a new user, the byte at offset 16 gives how many leading request bytes
                    // become the name, and it must lie between 6 and 20.
                    i = buff[16];
                    if (i < 6 || i > 20)
                    {
                        Console.WriteLine("错误的微信号:" + Encoding.Default.GetString(buff));
                        return;
                    }
                    // Copies from the last byte down to index 0 and rejects the whole request if
                    // any byte is below 44.
                    while (--i >= 0)
                    {
                        if (buff[i] < 44) //介于0~9 A~Z a~z
                        {
                            Console.WriteLine("错误的微信号:" + Encoding.Default.GetString(buff));
                            return;
                        }
                        name.名称[i] = buff[i];
                    }
                    // A new user starts with referrer -1 and an expiry two days past today,
                    // counted in whole days from the base date used throughout this file.
                    name.推荐人 = -1;
                    name.到期时间 = (int)(DateTime.Now - new DateTime(2018, 1, 1)).TotalDays + 2;
                    文件.Seek(0, SeekOrigin.End);
                    文件.Write(BitConverter.GetBytes(name.推荐人), 0, 4);
                    文件.Write(name.名称, 0, 21);
                    文件.Write(BitConverter.GetBytes(name.到期时间), 0, 4);
                    用户们.Add(name);
                    Console.WriteLine(用户们.IndexOf(name) + "新用户！" + Encoding.Default.GetString(name.名称));
                }
            }
            // In a 29-byte request, nonzero bytes 25 and 26 are a code checked against the slot at
            // the offset in bytes 27 and 28. If both bytes are zero, that offset is instead taken
            // as a referrer's user index.
            if (len == 29) //充值
            {
                Console.WriteLine(用户们.IndexOf(name) + "充值" + Encoding.Default.GetString(name.名称));
                i = BitConverter.ToUInt16(buff, 27);
                if (i >= 0)
                {
                    if (buff[25] != 0 || buff[26] != 0)
                    {
                        if (i + 1 < 充值码.Length && 充值码[i] == buff[25] && 充值码[i + 1] == buff[26])
                        {
                            // An expiry already in the past is first raised to today, so the 31
                            // days count from now; with expiry 100 and today 120 the result is
                            // 151.
                            if (name.到期时间 < (int)(DateTime.Now - new DateTime(2018, 1, 1)).TotalDays)
                                name.到期时间 = (int)(DateTime.Now - new DateTime(2018, 1, 1)).TotalDays;
                            name.到期时间 += 31;
                            using (FileStream 文件 = new FileStream("用户们", FileMode.Open))
                            {
                                文件.Seek(用户们.IndexOf(name) * 29 + 4 + 21, SeekOrigin.Begin);
                                文件.Write(BitConverter.GetBytes(name.到期时间), 0, 4);
                            }
                            // Zeroing the slot's first byte, in memory and on disk, marks it free
                            // for 生成充值码.
                            充值码[i] = 0;
                            using (FileStream 文件 = new FileStream("充值码", FileMode.Open))
                            {
                                文件.Seek(i, SeekOrigin.Begin);
                                文件.WriteByte(0);
                            }
                            Console.WriteLine(用户们.IndexOf(name) + "充值成功！" + Encoding.Default.GetString(name.名称));
                        }
                    }
                    else
                    {
                        // Applies only while the requester has no referrer, and only for a
                        // different existing user. The requester gains 2 days and the referrer 10,
                        // each counted from today if already expired.
                        if (name.推荐人 < 0 && 用户们.IndexOf(name) != i && i >= 0 && i < 用户们.Count)
                        {
                            if (name.到期时间 < (int)(DateTime.Now - new DateTime(2018, 1, 1)).TotalDays)
                                name.到期时间 = (int)(DateTime.Now - new DateTime(2018, 1, 1)).TotalDays;
                            name.到期时间 += 2;
                            if (用户们[i].到期时间 < (int)(DateTime.Now - new DateTime(2018, 1, 1)).TotalDays)
                                用户们[i].到期时间 = (int)(DateTime.Now - new DateTime(2018, 1, 1)).TotalDays;
                            用户们[i].到期时间 += 10;
                            name.推荐人 = i;
                            using (FileStream 文件 = new FileStream("用户们", FileMode.Open))
                            {
                                文件.Seek(用户们.IndexOf(name) * 29, SeekOrigin.Begin);
                                文件.Write(BitConverter.GetBytes(i), 0, 4);
                                文件.Seek(用户们.IndexOf(name) * 29 + 4 + 21, SeekOrigin.Begin);
                                文件.Write(BitConverter.GetBytes(name.到期时间), 0, 4);
                                文件.Seek(i * 29 + 4 + 21, SeekOrigin.Begin);
                                文件.Write(BitConverter.GetBytes(用户们[i].到期时间), 0, 4);
                            }
                            Console.WriteLine(i + "分享成功！" + Encoding.Default.GetString(name.名称));
                        }
                    }
                }
            }
            else if (len == 27)
            {
                // A 27-byte request only logs the 16-bit value in bytes 25 and 26.
                Console.WriteLine(用户们.IndexOf(name) + "  " + Encoding.Default.GetString(name.名称) + "::" + BitConverter.ToUInt16(buff, 25).ToString());
            }
            int leftDay = name.到期时间 - (int)(DateTime.Now - new DateTime(2018, 1, 1)).TotalDays;
            // Users with no days left get no reply.
            if (leftDay <= 0) return;
            // The reply overwrites the first 14 bytes: bytes 0 to 3 hold the days left, 4 to 7 the
            // integer 200, 8 to 11 the user index, 12 the value 5, and 13 whether a referrer is
            // set. The remaining request bytes go back unchanged.
            byte[] lf = BitConverter.GetBytes(leftDay);
            buff[0] = lf[0];
            buff[1] = lf[1];
            buff[2] = lf[2];
            buff[3] = lf[3];
            lf = BitConverter.GetBytes(200);
            buff[4] = lf[0];
            buff[5] = lf[1];
            buff[6] = lf[2];
            buff[7] = lf[3];
            lf = BitConverter.GetBytes((uint)用户们.IndexOf(name));
            buff[8] = lf[0];
            buff[9] = lf[1];
            buff[10] = lf[2];
            buff[11] = lf[3];
            buff[12] = 5;
            lf = BitConverter.GetBytes(name.推荐人 != -1);
            buff[13] = lf[0];
            try
            {
                soc.Send(buff);
                Console.WriteLine(用户们.IndexOf(name) + "  " + Encoding.Default.GetString(name.名称) + "还剩:" + leftDay.ToString());
            }
            catch (System.Exception ex)
            {
                Console.WriteLine("异常：" + ex.Message);
                return;
            }
        }
    }
}
