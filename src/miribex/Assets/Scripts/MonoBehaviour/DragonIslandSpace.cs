/*
 * Fetches integer lists from the script config through an unmanaged buffer. Each method allocates
 * room for as many ints as the caller's array holds and lets the config call fill it. It then
 * copies the returned count of ints into the array and frees the buffer.
 */
using System;
using System.Runtime.InteropServices;

public class DragonIslandSpace
{
    public static int GetPointIdList (ref int[] idList)
    {
        int iSize = System.Runtime.InteropServices.Marshal.SizeOf (typeof(int));
        System.IntPtr bytes = System.Runtime.InteropServices.Marshal.AllocHGlobal (idList.Length * iSize);
        int iCount = 0;
        // The size passed in is in bytes, so a 10-element array gives 40, while the returned count
        // is used as the number of ints to copy.
        iCount = ScriptInfo.G_GetAllPointID (ref bytes, idList.Length * iSize);
        System.Runtime.InteropServices.Marshal.Copy (bytes, idList, 0, iCount);
		System.Runtime.InteropServices.Marshal.FreeHGlobal(bytes);
        return iCount;
    }

    //获取宝箱条件列表
    public static int GetBoxConditionList (BoxType boxType, ref int[] conditionList)
    {
        int iSize = System.Runtime.InteropServices.Marshal.SizeOf (typeof(int));
        System.IntPtr bytes = System.Runtime.InteropServices.Marshal.AllocHGlobal (conditionList.Length * iSize);
        int iCount = 0;
        iCount = ScriptInfo.G_GetAllChestLimit ((int)boxType, ref bytes, conditionList.Length * iSize);
        System.Runtime.InteropServices.Marshal.Copy (bytes, conditionList, 0, iCount);
        System.Runtime.InteropServices.Marshal.FreeHGlobal (bytes);
        return iCount;
    }
}
