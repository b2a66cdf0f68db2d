/*
 * Hands out new object numbers from a running counter. 创建对象 raises Max对象编号, passes the new number
 * and the given type number to 存对象类型, and returns that number. The nested types hold only private
 * fields.
 */
using System;
using System.Collections.Generic;

public class 持久数据
{
	private enum 基础类型
	{
		Bool, Byte, Sbyte, Short, Ushort, Char,
		Int, Uint, Long, Ulong,
		Float, Double, Decimal,
		DateTime, TimeSpan
	}

	private enum 数据to类型
	{
		类型to基类型=0, 对象to类型=1
	}

	public class 对象
	{
		public uint 编号, 类型号;
	}

	private class 类型
	{
		private uint 基类型号, 编号;

		private class 属性
		{
			private long 名称号;
			private uint 类型号;
		}
	}

	private class 数据编号
	{
		private int 文件起始位置, 文件长度;
		private long 编号;
		private byte[] 数据;
		private int 长度;

		private long Get(byte[] 数据)
		{
			return 0;
		}

		private class 位置索引
		{
			private int 储存位置, 数据程度;
		}
	}

	private class 存取器
	{
		private int 类型;

		private void Put(uint lx,uint key,uint value)
		{

		}
	}

	private class 一条记录
	{
		private uint 对象号;
		private uint 属性号;
		private long 数据号;
	}

	private class List
	{

	}

	/// <summary>
	/// Starts at 0 and is raised before use, so the first object created gets number 1.
	/// </summary>
	private uint Max对象编号;

	public 持久数据()
	{
		
	}

	public uint 创建对象(uint 类型号)
	{
		Max对象编号++;
		存对象类型(Max对象编号, 类型号);
		return Max对象编号;
	}


	private void 存对象类型(uint 对象号,uint 类型号)
	{

	}

	private uint 取对象类型(uint 对象号)
	{
		return 0;
	}

	private int 订阅(int 订阅者, ulong 号)//数据号或对象号
	{


		return 0;
	}

	private void 取消订阅(int 订阅者, ulong 号)
	{

	}
}
