/*
 * Small value-type records for reminders, resource counts, speed-ups, teams, chat and workers.
 * Copying one copies its fields, but array and object fields still point at the same instances.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public struct RemindData
{
    public bool flag;
    public UISpriteAnimationEx spEffect;
    public GameObject go;
}

public struct ResAmount
{
    public int iID;
    public int iCount;
}

public struct SelectUser
{
    public uint userID;
}

public struct SpeedStructParam
{
    public int iBuildingID;
    public int iCostDia;
}

public struct SpeedUpDownInfo
{
    public float fs;
    public float fv;
    public float fa;
}

public struct TeamItem
{
    public int iID;
    public int iNum;
}

/// <summary>
/// Has the same fields as TeamItem, but it is a distinct type, so a value of one cannot be assigned
/// to the other.
/// </summary>
public struct TeamResoure
{
    public int iID;
    public int iNum;
}

public struct TeamUserStruct
{
    public uint dwUserID;
    /// <summary>
    /// When marshaled, the name fills a fixed 32-byte inline buffer that keeps room for a
    /// terminator, so at most 31 characters survive.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string cUserName;
    public int iGrade;
    public int iOccupation;
    public int iFightingPower;
    public int status;
    public bool isRoomOnwer;
    /// <summary>
    /// Unlike cUserName, this array has no MarshalAs size, and a default-constructed value leaves
    /// it null.
    /// </summary>
    public CMD_G_ItemData[] EquipedElmData;
    public int iTitleId;
}

public struct TypeValueItem
{
    public int iType;
    public float fValue;
}

public struct WholeChat
{
    public string chatTxt;
    public string userName;
    public string aimName;
    public uint userID;
    public uint aimID;
    public bool privateFlag;
    public ChatChannelType type;
}

public struct WorkerInfo
{
    public E_WorkerMainState mainState;
    public E_WorkerSubState subState;
    public int iEventID;
    public int iAwardID;
    public int iEventIndex;
    public BuildingModel building;
    public E_WorkerType eWorkerType;
    public string strEventIcon;
    public int iLocalID;
    public E_WorkerMainState oldMainState;
}

public struct WorkerTaskNode
{
    public int iBuildingID;
    public E_GoToWorkType eType;
    public E_WorkerMainState eState;
}
