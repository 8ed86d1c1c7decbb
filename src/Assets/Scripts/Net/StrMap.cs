using System.Collections.Generic;

/// <summary>
/// 以字符串为键的表
/// </summary>
public class StrMap<T> : Dictionary<string, T>
{
}
