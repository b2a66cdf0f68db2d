/*
 * Holds a second database helper, opened by the static constructor on 收钱快报数据库.sqlite in a 数据库
 * folder under the current directory; Bytes编号表 stores through it. Objects waiting for insert or
 * update sit in two static lists until 保存 writes them in bulk. GetPropertiesNadkey splits a type's
 * public properties into an int primary key and its other read-write properties.
 */
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace 数据库 {
    public class 数据基础功能 {
        public static System.Collections.Generic.List<object> 主需要保存变化记录s;
        public static System.Collections.Generic.List<object> 主需要添加变化记录s;
        public static SQLiteHelper SQLite;
        static 数据基础功能() {
            主需要保存变化记录s = new System.Collections.Generic.List<object>();
            主需要添加变化记录s = new System.Collections.Generic.List<object>();
            // The current directory is read once, when the class is first used.
            var dir = System.IO.Path.Combine(Environment.CurrentDirectory, "数据库");
            System.IO.Directory.CreateDirectory(dir);
            SQLite = new SQLiteHelper(dir+ "\\收钱快报数据库.sqlite", SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create);
        }
       

        public class PropertiesNadKey : System.Collections.Generic.List<System.Reflection.PropertyInfo> {
            public System.Reflection.PropertyInfo Key;
            public PropertiesNadKey(int capacity) : base(capacity) { }
            internal void Set对象号(object o, int 对象号) {
                if (Key != null) Key.SetValue(o, 对象号, null);
            }
        }
        public static PropertiesNadKey GetPropertiesNadkey(Type type) {
            var 属性s = type.GetProperties(BindingFlags.Public
                | BindingFlags.Instance);
            PropertiesNadKey 列s = new PropertiesNadKey(属性s.Length);
            foreach (var pro in 属性s)
                if (pro.PropertyType == typeof(int) && pro.GetCustomAttributes(typeof(PrimaryKeyAttribute), true).Length > 0) {
                    列s.Key = pro;
                }
                else if (pro.GetCustomAttributes(typeof(IgnoreAttribute), true).Length > 0) {
                    continue;
                }
                else if (pro.CanWrite && pro.CanRead) 列s.Add(pro);
            return 列s;

        }

        public static void 添加保存(object o) {
            // Contains uses Equals, so an object already queued is not added twice.
            if (!主需要保存变化记录s.Contains(o)) 主需要保存变化记录s.Add(o);
        }

        public static void 保存() {
            // Each list is swapped before writing, so objects queued during the write wait for the
            // next call; inserts run before updates.
            var 添加s = 主需要添加变化记录s;
            主需要添加变化记录s = new System.Collections.Generic.List<object>();
            SQLite.InsertAll(添加s);
            var 修改s = 主需要保存变化记录s;
            主需要保存变化记录s = new System.Collections.Generic.List<object>();
            SQLite.UpdateAll(修改s);
        }
    }
}
