/// <summary>
/// A lone user ID; as a C# struct it is laid out in order by default, even without a StructLayout
/// attribute.
/// </summary>
public struct CMD_G_NoFightingRecord
{
    public uint dwUserID;
}
