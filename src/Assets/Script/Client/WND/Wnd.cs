// 窗口的命名空间: 部分窗口脚本写有 "using Wnd;", 窗口类本身(MasterWnd, PopupWnd ...)在全局命名空间.
namespace Wnd
{
}
