/// <summary>
/// 连接服务器成功后的回调
/// </summary>
public delegate void ConnectedCallBack();
