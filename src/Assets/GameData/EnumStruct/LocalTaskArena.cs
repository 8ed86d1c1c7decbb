/**
 * 
 * @file LocalTaskArena.cs
 * 
 * @type struct
 * @class LocalTaskArena
 * @brief 竞技场任务的本地数据保存结构体
 * 
 * @date 2013-10-12
*/
/// <summary>
/// 竞技场任务类型
/// </summary>
public struct LocalTaskArena
{
	/// <summary>
	/// A default-constructed instance holds iType 0.
	/// </summary>
	public int iType; //任务类型
}


/**
 * 
 * @file LocalTaskCity.cs
 * 
 * @type struct
 * @class LocalTaskCity
 * @brief 城池任务的本地数据保存结构体
 * 
 * @date 2013-10-12
*/
/// <summary>
/// 城池任务类型
/// </summary>
public struct LocalTaskCity
{
	public int iType; //任务类型
}

/**
 * 
 * @file LocalTaskDuplicate.cs
 * 
 * @type struct
 * @class LocalTaskDuplicate
 * @brief 副本任务的本地数据保存结构体
 * 
 * @date 2013-10-12
*/
/// <summary>
/// 副本任务类型
/// </summary>
public struct LocalTaskDuplicate
{
	/// <summary>
	/// LocalTaskDuplicate, LocalTaskItem and LocalTaskUpgrade share this iType plus iGrade shape.
	/// </summary>
	public int iType;		//任务类型
	public int iGrade;		//第几关
}


/**
 * 
 * @file LocalTaskFight.cs
 * 
 * @type struct
 * @class LocalTaskFight
 * @brief 战斗任务的本地数据保存结构体
 * 
 * @date 2013-10-12
*/
/// <summary>
/// 战斗任务类型
/// </summary>
public struct LocalTaskFight
{
	public int iType; //任务类型
}


/**
 * 
 * @file LocalTaskItem.cs
 * 
 * @type struct
 * @class LocalTaskItem
 * @brief 物品任务的本地数据保存结构体
 * 
 * @date 2013-10-12
*/
/// <summary>
/// 物品任务类型
/// </summary>
public struct LocalTaskItem
{
	public int iType;   //任务类型
	public int iGrade;		//第几关
}


/**
 * 
 * @file LocalTaskPotential.cs
 * 
 * @type struct
 * @class LocalTaskPotential
 * @brief 潜能任务的本地数据保存结构体
 * 
 * @date 2013-10-12
*/
/// <summary>
/// 潜能任务类型
/// </summary>
public struct LocalTaskPotential
{
	public int iType; //任务类型
}


/**
 * 
 * @file LocalTaskProduct.cs
 * 
 * @type struct
 * @class LocalTaskProduct
 * @brief 产出任务的本地数据保存结构体
 * 
 * @date 2013-10-12
*/
/// <summary>
/// 产出任务类型
/// </summary>
public struct LocalTaskProduct
{
	/// <summary>
	/// LocalTaskProduct has no iType, unlike every other local task struct here.
	/// </summary>
	public int   iBID; //建筑id
	public int   iProductID;//产出id
	/// <summary>
	/// iSpeed is an int, so a fractional rate cannot be stored.
	/// </summary>
	public int	iSpeed; // 产出倍率
}


/**
 * 
 * @file LocalTaskSmithy.cs
 * 
 * @type struct
 * @class LocalTaskSmithy
 * @brief 装备任务的本地数据保存结构体
 * 
 * @date 2013-10-12
*/
/// <summary>
/// 装备任务类型
/// </summary>
public struct LocalTaskSmithy
{
	public int iType; //任务类型
}

/**
 * 
 * @file LocalTaskUpgrade.cs
 * 
 * @type struct
 * @class LocalTaskUpgrade
 * @brief 升级任务的本地数据保存结构体
 * 
 * @date 2013-10-12
*/
/// <summary>
/// 升级任务类型
/// </summary>
public struct LocalTaskUpgrade
{
	public int iType; //任务类型
	public int iGrade;
}
