// 替身: 第一次提交的文件 using 了、却没有用到其中任何类型的命名空间，只须存在：
// Utils.Json（TtdtControl、WugwanControl：所用的 JsonData/JsonMapper 来自 LitJson），
// ProtocolBuffer（IFengControl、IPhoneSDKControl）。
namespace Utils.Json { }
namespace ProtocolBuffer { }
