/*
 * Fixed-size layout of a user header and scalar counters, followed by fixed-length arrays of
 * nested structs that the marshaler copies inline. Each array should be allocated with exactly its
 * SizeConst entries. Field order and widths must match the other side byte for byte.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_EnterTown_Others_Suc
{
    public uint dwUserID;
    /// <summary>
    /// ByValTStr with SizeConst 32 reserves 32 inline characters, one of them for the terminator,
    /// so names longer than 31 characters are cut.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string cUserName;
    public int iOccupation;
    public int iLevel;
    public int iDiamond;
    public int iMoney;
    public int iFood;
    public int iWorker;
    public int iMaxWorker;
    public int iStamina;
    public int iVip;
    public int iFightingPower;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
    public TeamSeek[] aTeam; 

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
    public KidnapInfo[] aSaintessInfo;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
    public KidnapInfo[] aFarmerInfo;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
    public KidnapInfo[] aPetInfo;
    /// <summary>
    /// aPetId holds 32 ints, or 128 bytes, while aPetInfo above holds only 10 entries.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
    public int[] aPetId;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
    public CMD_G_BuildingData[] building;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
    public CMD_G_UpgradeBuildingData[] updateBuilding;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
    public CMD_G_ProductingBuildingData[] productBuildingBuf;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
    public int[] iOpenFunction; //新功能模块开启 为空代表没用打开的
    public int iSaintessNum;
}
