//! 训练开始
//! MID_G_Pet_TrainRequest
public struct CMD_G_PetTrainRequest
{
    public uint dwUserID;       //! 玩家ID
    /// <summary>
    /// The same iIndex names this training slot in CMD_G_PetTrainOver, CMD_G_PetTrainSpeedDiamod
    /// and CMD_G_PetTrainSuc, so all four must agree.
    /// </summary>
    public int iIndex;         //! 训练索引
    public int iTrainType;     //! 训练类型 1=1小时，2=2小时
}

//! 训练结束
//! MID_G_Pet_TrainOver
public struct CMD_G_PetTrainOver
{	
	public uint dwUserID;	//! 玩家ID
    public int iIndex;     //! 训练索引
	public int iGold;		//! 获得金币
    public int iDiamod;    //! 获得钻石
	public int iGrade;		//! 获得兽等级经验
	public int iXp;		//! 获得兽基础经验
    public int iCivilGrade; //! 获得文明等级经验
    public int iCivil;      //! 获得文明
	public int iWorker;	//! 奖励的农民数量
}

//! 完成值钻石数量
//! MID_G_Pet_TrainSpeedDiamod
public struct CMD_G_PetTrainSpeedDiamod
{
    public uint dwUserID;      //! 玩家ID
    public int iIndex;        //! 训练索引
    public int iNeedDiamod;   //! 要的钻石
}

//! 完成训练
//! MID_G_Pet_TrainSuc
public struct CMD_G_PetTrainSuc
{
    public uint dwUserID;       //! 玩家ID
    public int iIndex;         //! 训练索引
	public int iWorker;			//! 农民【增加】
	public int iFood;			//! 原料【增加】
}
