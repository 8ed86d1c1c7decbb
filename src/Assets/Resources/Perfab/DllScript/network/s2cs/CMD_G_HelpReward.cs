/// <summary>
/// Embeds a CMD_G_NormalReward (a uint and eight ints, 36 bytes) followed by a uint, 40 bytes in
/// all; with no StructLayout attribute it still gets C#'s default sequential struct layout.
/// </summary>
public struct CMD_G_HelpReward
{
    public CMD_G_NormalReward normalReward;
    public uint dwF_ID; //用户ID

}
