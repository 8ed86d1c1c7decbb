/*
 * Converts a network message struct to bytes for sending, by passing it to Converter.Struct2Bytes.
 */
using System;

namespace Engine.Serialize
{
    /// <summary>
    /// 网络消息结构体的序列化
    /// </summary>
    public static class StructTool
    {
        /// 结构体转成发送用的字节流
        public static byte[] BytesFromStruct<T>(T st) where T : struct
        {
            return Converter.Struct2Bytes<T>(st);
        }
    }
}
