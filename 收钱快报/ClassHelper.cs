using System;
using System.Linq;

namespace 收钱快报
{
    /// <summary>
    /// 运行时生成带公共属性的类型（供 SQLite 按查询的列映射）
    /// </summary>
    public static class ClassHelper
    {
        public class CustPropertyInfo
        {
            public CustPropertyInfo(Type 类型, string 属性名) { this.类型 = 类型; this.属性名 = 属性名; }
            public Type 类型 { get; }
            public string 属性名 { get; }
        }
        static readonly System.Reflection.Emit.ModuleBuilder 模块 = AppDomain.CurrentDomain
            .DefineDynamicAssembly(new System.Reflection.AssemblyName("动态类型"), System.Reflection.Emit.AssemblyBuilderAccess.Run)
            .DefineDynamicModule("动态类型");
        /// <summary>
        /// WCF 数据协定类型的普通副本（同名同类型的公共属性），SQLite 可以映射
        /// </summary>
        public static Type WPC类型转换为sql类型<T>()
            => 创造Type(typeof(T).Name, typeof(T).GetProperties().Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
                                                 .Select(p => new CustPropertyInfo(p.PropertyType, p.Name)).ToArray());
        /// <summary>
        /// 复制成另一个类型的对象：同名、同类型的可读写属性逐个复制
        /// </summary>
        public static object CloneObject(this object 源, Type 目标类型)
        {
            var 目标 = Activator.CreateInstance(目标类型);
            foreach (var p in 目标类型.GetProperties().Where(p => p.CanWrite))
            {
                var q = 源.GetType().GetProperty(p.Name);
                if (q != null && q.CanRead && p.PropertyType.IsAssignableFrom(q.PropertyType)) p.SetValue(目标, q.GetValue(源, null), null);
            }
            return 目标;
        }
        public static Type 创造Type(string 类名, CustPropertyInfo[] 属性s)
        {
            var tb = 模块.DefineType(类名, System.Reflection.TypeAttributes.Public | System.Reflection.TypeAttributes.Class);
            tb.DefineDefaultConstructor(System.Reflection.MethodAttributes.Public);
            foreach (var p in 属性s)
            {
                var f = tb.DefineField("_" + p.属性名, p.类型, System.Reflection.FieldAttributes.Private);
                var pb = tb.DefineProperty(p.属性名, System.Reflection.PropertyAttributes.None, p.类型, null);
                var attrs = System.Reflection.MethodAttributes.Public | System.Reflection.MethodAttributes.SpecialName | System.Reflection.MethodAttributes.HideBySig;
                var g = tb.DefineMethod("get_" + p.属性名, attrs, p.类型, Type.EmptyTypes);
                var il = g.GetILGenerator(); il.Emit(System.Reflection.Emit.OpCodes.Ldarg_0); il.Emit(System.Reflection.Emit.OpCodes.Ldfld, f); il.Emit(System.Reflection.Emit.OpCodes.Ret);
                var s = tb.DefineMethod("set_" + p.属性名, attrs, null, new[] { p.类型 });
                il = s.GetILGenerator(); il.Emit(System.Reflection.Emit.OpCodes.Ldarg_0); il.Emit(System.Reflection.Emit.OpCodes.Ldarg_1); il.Emit(System.Reflection.Emit.OpCodes.Stfld, f); il.Emit(System.Reflection.Emit.OpCodes.Ret);
                pb.SetGetMethod(g); pb.SetSetMethod(s);
            }
            return tb.CreateType();
        }
    }
}
