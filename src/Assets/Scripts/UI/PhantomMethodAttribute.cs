using System;

namespace Phantom
{
    /// <summary>
    /// Phantom 的方法标记: 只做记号, 运行时不起作用.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = false)]
    public class PhantomMethodAttribute : Attribute
    {
    }
}
