/// <summary>
/// User ID and index, 8 bytes, in C#'s default sequential struct layout.
/// </summary>
public struct CMD_G_PetRename
{
    public uint dwUserID;
    public int iIndex; //下标
};
