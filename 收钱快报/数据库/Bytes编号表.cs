/*
 * Gives each distinct byte array a sequential int number, stored in a SQLite table through
 * 数据基础功能.SQLite. The static constructor loads every row into the in-memory list 主. Lookups scan
 * that list; on a miss, New appends the value, numbers it by list count and inserts it.
 */
using SQLite;
using System.Collections.Generic;

namespace 数据库
{
    public class Bytes编号表
    {
        public static List<Bytes编号表> 主;
        static Bytes编号表()
        {

            主 = 数据基础功能.SQLite.恢复ListAll<Bytes编号表>(null);
        }
        [PrimaryKey]
        public int 编号 { get; set; }
        /// <summary>
        /// 二进制内容
        /// </summary>        
        public byte[] 值 { get; set; }

        public static string Tostring(int 编号)
        {
            return ByteConvertHelper.ToString(主[编号-1].值);
        }

        public static int 取编号(object 值)
        {
            return 取编号(ByteConvertHelper.ToBytes(值));
        }
        public unsafe static int 取编号(int 值)
        {
            foreach (var b in 主)
            {
                if (b.值.Length == 4) 
                    fixed (byte* d = b.值) {
                        // Only four-byte values are compared, read as an int in machine byte
                        // order.
                        if (*(int*)d == 值) return b.编号; 
                    }
            }
            return New(ByteConvertHelper.ToBytes((object)值)).编号;

        }
        public static int 取编号(byte[] 值)
        {
            var ret = 主.Find(a => 基础功能.等于(a.值, 值));
            if (ret==null)
            {
                ret = New(值);
            }

            return ret.编号;
        }

        private static Bytes编号表 New(byte[] 值)
        {
            Bytes编号表 E = new Bytes编号表() { 值 = 值 };
            主.Add(E);
            // Numbers run 1, 2, 3 by list position, which is why Tostring reads entry 编号-1: with 3
            // entries loaded, the next value gets 4.
            E.编号 = 主.Count;
            数据基础功能.SQLite.Insert(E);
            return E;
        }
    }
}
