// GSTR.cs 以 using SPELLFORCE; 引用的命名空间
namespace SPELLFORCE
{
}
