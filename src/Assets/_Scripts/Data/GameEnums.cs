/// <summary>
/// Game-wide enumerations for movement, pets, rooms, seeks, teams, sacrifices, PvP and world boss
/// states, each with explicit integer values. In places the declaration order does not follow the
/// values: SeatState lists Occupy = 2 before MyOccupy = 1, and WorldBossRewardType lists LastStraw
/// = 3 before Join = 2. PET_EVENT_TYPE reuses values across its groups. For example,
/// PET_BORN_TYPE_NORMAL, PET_STATUS_INCUBATION, PET_FIGHT_ON, PET_REBORN_NORMAL and PET_FEED_NORMAL
/// all equal 1. Such names compare equal, cannot be separate cases in one switch, and ToString on 1
/// cannot tell which one was meant. ServerClanPvPState goes past 255, so it needs the default int
/// storage.
/// </summary>
public enum MoveState
{
    Non = 0,
    Creating1 = 1,
    Creating2 = 2,
    Creating3 = 3,
    FallOn = 4,
    Moving = 5,
    End = 6,
}

public enum PET_EVENT_TYPE
{
    PET_BORN_TYPE_NORMAL = 1,
    PET_BORN_TYPE_PAY = 2,
    PET_STATUS_IDLE = 0,
    PET_STATUS_INCUBATION = 1,
    PET_STATUS_TRAIN = 2,
    PET_FIGHT_OFF = 0,
    PET_FIGHT_ON = 1,
    PET_REBORN_NORMAL = 1,
    PET_REBORN_ADVANCE = 2,
    PET_FEED_NORMAL = 1,
    PET_FEED_ADVANCE = 2,
}

public enum RefreshRoomState
{
    NULL = 0,
    CountTime = 1,
    SendRefresh = 2,
    WaitMessage = 3,
}

public enum RollEventType
{
    EventType_Dice = 0,
    EventType_Reward = 1,
    EventType_Task = 2,
    EventType_Fight = 3,
}

public enum SacrificeInterfaceType
{
    NULL = 0,
    MAIN = 1,
    SUB = 2,
}

public enum SacrificeType
{
    FengShouNvShen = 1,
    ZhiHuiNvShen = 2,
    XinYunNvShen = 3,
}

public enum SeatState
{
    Empty = 0,
    Occupy = 2,
    MyOccupy = 1,
}

public enum SeekOperateType
{
    SeekOperateType_GivePresent = 1,
    SeekOperateType_Speed = 2,
    SeekOperateType_Plunder = 3,
    SeekOperateType_Kidnap = 4,
}

public enum SeekStatus
{
    SeekStatus_NoSeek = 0,
    SeekStatus_Seeked = 1,
}

public enum SeekType
{
    SeekType_None = 0,
    SeekType_Friend = 1,
    SeekType_Spite = 2,
}

public enum ServerClanPvPState
{
    Final_Eight = 0,
    Final_Four = 1,
    Final_Two = 2,
    Final_One = 3,
    Seat_Fight = 4,
    Seat_Fight_Before = 5,
    Close = 255,
    Waiting = 256,
    Last = 257,
}

public enum SocialType
{
    Friend = 0,
    BlackList = 1,
    FriendRequest = 2,
    Team = 3,
    FriendPush = 4,
    Social = 5,
    InviteFriendFighting = 22,
    InviteTeamFighting = 23,
    InviteAuto = 27,
    TeamUserOnwer = 28,
    TeamUser = 29,
    NULL = 30,
}

public enum SpritControl
{
    eNon = 0,
    eFrame = 1,
    eTime = 2,
    eDestination = 3,
}

internal enum TITLETYPE
{
    TITLETYPE_NORMAL = 1,
    TITLETYPE_SPECIAL = 2,
}

internal enum TeamBoxIndex
{
    TeamBoxIndex_One = 0,
    TeamBoxIndex_Two = 1,
    TeamBoxIndex_Three = 2,
    TeamBoxIndex_Four = 3,
}

public enum TeamFlagType
{
    TeamFlagType_Saintess = 1,
    TeamFlagType_Other = 2,
}

public enum TeamRoomEnum
{
    CREATE = 0,
    JOIN = 1,
    POSITION = 2,
    SCENE_CHANGE = 3,
    IN_ROOM = 4,
    NULL = 5,
}

public enum TeamWindowEnum
{
    NULL = 0,
    RoomList = 1,
    Room = 2,
}

internal enum TimesType
{
    TimesType_None = 0,
    TimesType_Give = 1,
    TimesType_Reward = 2,
}

public enum TrusteeshipState
{
    START = 0,
    PLAYING = 1,
    END = 2,
    STOP = 3,
    CANCLE = 4,
    NULL = 5,
    WAIT = 6,
}

public enum UserTipsType
{
    MASTER_GRADE_UPGRADE = 0,
    MASTER_RANK_UPGRADE = 1,
    BUILDING_UPGRADE = 2,
}

internal enum ValidateError
{
    ValidateLost = 0,
    ValidateFinish = 1,
}

public enum WorldBossActivityState
{
    Open = 0,
    Waiting = 1,
    Close = 2,
}

public enum WorldBossRewardType
{
    Ranking = 1,
    LastStraw = 3,
    Join = 2,
}
