using System;

/// <summary>
/// 操作不能进行的原因: 抛出后在 catch 中 Handle() 用 Toast 提示给玩家.
/// </summary>
public class ToastException : Exception
{
    public ToastException(string message)
        : base(message)
    {
    }

    /// 提示玩家
    public void Handle()
    {
        Toast.Show(Message);
    }
}
