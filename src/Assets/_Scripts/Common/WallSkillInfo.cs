/*
 * Copies wall skill ids from the script layer into idList through an unmanaged buffer sized to
 * idList in bytes, and returns the count the native call reports.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

public class WallSpace
{
    public static int GetSkillList(ref int[] idList)
    {
        int sizeofInt = Marshal.SizeOf(typeof(int));
        IntPtr strHandle = Marshal.AllocHGlobal(idList.Length * sizeofInt);
        int nTemp = ScriptInfo.G_GetAllWallSkillId(ref strHandle, idList.Length * sizeofInt);
        // The returned value is used as the number of ints to copy, so it must not exceed
        // idList.Length.
        Marshal.Copy(strHandle, idList, 0, nTemp);
        Marshal.FreeHGlobal(strHandle);
        return nTemp;
    }
}
