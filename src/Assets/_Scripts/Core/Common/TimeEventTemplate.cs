using ProtoBuf;

/// <summary>
/// 定时事件的模板数据(protobuf 序列化)
/// </summary>
[ProtoContract]
public class TimeEventTemplate
{
}
