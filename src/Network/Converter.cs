/*
 * Converts between network structs and byte arrays through Marshal, using each type's
 * StructLayout. It also turns zero-terminated UTF-8 bytes into strings. Single structs pass
 * through a temporary unmanaged buffer of Marshal.SizeOf bytes. The array, offset and append
 * helpers are built on the single-struct calls, so each struct's layout decides how many bytes it
 * takes and where the next one starts.
 */
using UnityEngine;
using System;
using System.Text;
using System.Runtime.InteropServices;

/// <summary>
/// 网络结构体与字节流之间的转换(按 StructLayout 用 Marshal 编排, 字符串为 UTF-8 以 0 结尾).
/// </summary>
public class Converter
{
	/// 结构体 -> 字节流
	public static byte[] Struct2Bytes<T>(T obj)
	{
		object box = obj;
		int size = Marshal.SizeOf(box);
		byte[] bytes = new byte[size];
		IntPtr ptr = Marshal.AllocHGlobal(size);
		try
		{
			// 先清零, 未赋值的定长数组/字符串按 0 发送
			Marshal.Copy(bytes, 0, ptr, size);
			// fDeleteOld is false because the freshly allocated buffer holds no earlier structure
			// whose references would need releasing.
			Marshal.StructureToPtr(box, ptr, false);
			Marshal.Copy(ptr, bytes, 0, size);
		}
		finally
		{
			// The free sits in finally, so the unmanaged buffer is released even when marshaling
			// throws.
			Marshal.FreeHGlobal(ptr);
		}
		return bytes;
	}

	/// 结构体数组 -> 字节流(逐个相连)
	public static byte[] Structs2Bytes<T>(T[] objs)
	{
		if (objs == null || objs.Length == 0)
			return new byte[0];
		// Every element takes the same width. For example, three elements of 12 bytes give a
		// 36-byte array, with element i at i*12.
		int size = Marshal.SizeOf(typeof(T));
		byte[] bytes = new byte[size * objs.Length];
		for (int i = 0; i < objs.Length; ++i)
		{
			byte[] one = Struct2Bytes<T>(objs[i]);
			Array.Copy(one, 0, bytes, i * size, size);
		}
		return bytes;
	}

	/// 字节流 -> 结构体(数据不足时其余按 0)
	public static T Bytes2Struct<T>(byte[] data)
	{
		return Bytes2Struct<T>(data, 0);
	}

	/// 字节流从 offset 起 -> 结构体
	public static T Bytes2Struct<T>(byte[] data, int offset)
	{
		return (T)Bytes2Struct(data, offset, typeof(T));
	}

	/// 字节流从 offset 起 -> 指定类型的结构体
	public static object Bytes2Struct(byte[] data, int offset, Type type)
	{
		int size = Marshal.SizeOf(type);
		byte[] buffer = new byte[size];
		if (data != null && offset < data.Length)
		{
			// A short input is zero-padded. For example, with size 16, a 10-byte array and offset
			// 4, only 6 bytes are copied and the last 10 stay 0. A null array or an offset past
			// the end yields an all-zero struct.
			Array.Copy(data, offset, buffer, 0, Math.Min(size, data.Length - offset));
		}
		IntPtr ptr = Marshal.AllocHGlobal(size);
		try
		{
			Marshal.Copy(buffer, 0, ptr, size);
			return Marshal.PtrToStructure(ptr, type);
		}
		finally
		{
			Marshal.FreeHGlobal(ptr);
		}
	}

	/// 字节流从 offset 起 -> 结构体数组(个数为剩余长度 / 结构体大小)
	public static T[] Bytes2Structs<T>(byte[] data, int offset = 0)
	{
		int size = Marshal.SizeOf(typeof(T));
		if (data == null || offset >= data.Length || size <= 0)
			return new T[0];
		// Integer division drops a trailing partial record. For example, 25 bytes after offset
		// with size 8 give 3 structs, and the last byte is ignored.
		int count = (data.Length - offset) / size;
		T[] result = new T[count];
		for (int i = 0; i < count; ++i)
		{
			result[i] = Bytes2Struct<T>(data, offset + i * size);
		}
		return result;
	}

	/// 把 value 的字节追加到 buffer 末尾(buffer 为空时新建)
	public static void Pack<T>(ref byte[] buffer, T value)
	{
		byte[] add = Struct2Bytes<T>(value);
		if (buffer == null)
		{
			buffer = add;
			return;
		}
		// A new array is allocated on each append, so earlier references to buffer keep the old
		// contents.
		byte[] result = new byte[buffer.Length + add.Length];
		Array.Copy(buffer, 0, result, 0, buffer.Length);
		Array.Copy(add, 0, result, buffer.Length, add.Length);
		buffer = result;
	}

	/// 字节流开头的 int
	public static int Bytes2Int(byte[] data, int offset = 0)
	{
		if (data == null || data.Length < offset + 4)
			return 0;
		// The bytes are read in the machine's own byte order. Fewer than 4 bytes from offset
		// return 0.
		return BitConverter.ToInt32(data, offset);
	}

	/// 以 0 结尾的 UTF-8 字节 -> 字符串
	public static string Bytes2String(byte[] data)
	{
		if (data == null)
			return string.Empty;
		// Text ends at the first zero byte. If there is none, the whole array is decoded.
		int len = Array.IndexOf<byte>(data, 0);
		if (len < 0)
			len = data.Length;
		return Encoding.UTF8.GetString(data, 0, len);
	}

	/// 去掉字符串第一个 0 之后的内容和首尾空白
	public static string RealTrim(string str)
	{
		if (str == null)
			return string.Empty;
		// Anything after the first NUL character is dropped before whitespace is trimmed.
		int end = str.IndexOf('\0');
		if (end >= 0)
			str = str.Substring(0, end);
		return str.Trim();
	}

	/// 同上, 并把结果写回
	public static string RealTrim(ref string str)
	{
		str = RealTrim(str);
		return str;
	}

	/// 以 0 结尾的 UTF-8 字节 -> 去掉首尾空白的字符串
	public static string RealTrim(byte[] data)
	{
		return Bytes2String(data).Trim();
	}

	public static string RealTrim(ref byte[] data)
	{
		return RealTrim(data);
	}
}
