// CMD_G_UpdataArmyInfo 里的兵种信息即 CMD_G_ArmyInfo
global using ArmyInfo = CMD_G_ArmyInfo;
