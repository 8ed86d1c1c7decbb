/*
 * Scans the stage tables for stages whose entrance resource equals this building's type. It adds
 * one list item per stage, named "Stage" plus its index, and a click maps back to that index by
 * parsing the name. SelectStage writes the zero-based world, stage and difficulty statics and
 * redraws the stage label, so the sweep window uses whatever the last selection was.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 副本关卡窗口(点城镇的副本建筑打开, 是当前的 WndBase.wnd, 扫荡窗口开在它上面, 扫荡中回城时关掉它):
/// 列出从这个建筑进入的关卡(战斗场景表的入口资源ID = 建筑类型), 点关卡选中它, 难度按钮换难度, 扫荡按钮打开扫荡窗口(WndTrusteeship).
/// 选中的区域(DuplicateWorldMap)、关卡和难度(都从0数)记在静态变量里, 扫荡窗口按它们扫荡.
/// </summary>
public class DuplicateScenario : SocialWnd
{
	public const string PATH = "BuildingPanel/DuplicateScenario";
	public const string ITEM_PATH = "DynamicPrefabs/BuildingPanel/DuplicateStageItem";
	public const string TRUSTEESHIP_PATH = "WndTrusteeship";

	public static int sceneSelectID;	//选中的关卡
	public static int iDifficultyCur;	//选中的难度

	public UILabel m_lbName;			//建筑名称
	public UIGrid m_grid;				//关卡列表
	public UILabel m_lbStage;			//选中的关卡: 名称、难度、体力
	public GameObject m_btnDifficulty;	//换难度
	public GameObject m_btnTrusteeship;	//扫荡

	/// <summary>
	/// Difficulty-0 rows of the matching stages, in world then scene order; a position here is the
	/// number in an item's name.
	/// </summary>
	private List<G_FightingScene> m_stages = new List<G_FightingScene>();
	private int m_iStage;

	/// 打开副本建筑的关卡窗口(关掉当前的 WndBase 窗口)
	public static void Create(int iBuildingID)
	{
		SocialWnd.Create(PATH, true, 0, null, iBuildingID);
	}

	//退出游戏时清除
	public static new void Destroy()
	{
		sceneSelectID = 0;
		iDifficultyCur = 0;
	}

	protected override IEnumerator InitDisplay()
	{
		// mParam holds the building ID that Create passed on.
		BuildingDataInfo building = BuildingManager.GetBuildingData((int)mParam);
		m_lbName.text = UILabelEx.Get(building.strBuildingName);
		GlobalMethod.RegistObjectMessage(m_btnDifficulty, gameObject, "OnButtonDifficulty", UIButtonMessage.Trigger.OnClick, true);
		GlobalMethod.RegistObjectMessage(m_btnTrusteeship, gameObject, "OnButtonTrusteeship", UIButtonMessage.Trigger.OnClick, true);

		//各区域的关卡里入口是这个建筑的
		G_WorldScene world = new G_WorldScene();
		// Worlds are read from 1 until GetWorldScene returns 0 or less, so a gap in world IDs ends
		// the scan.
		for (int w = 1; ScriptInfo.GetWorldScene(w, ref world) > 0; ++w)
		{
			for (int s = 1; s <= world.iSceneNum; ++s)
			{
				G_FightingScene scene = new G_FightingScene();
				if (ScriptInfo.GetFightingScene(w, s, 0, ref scene) > 0 && scene.iEntranceResID == building.iBuildingType)
				{
					// The index is taken before Add and captured together with this iteration's
					// own scene, so the load callback names and labels the right item whenever it
					// runs.
					int index = m_stages.Count;
					m_stages.Add(scene);
					AssetBundleLoader.AddChild(m_grid.gameObject, ITEM_PATH, null, delegate(GameObject go)
					{
						go.name = "Stage" + index;
						go.GetComponentInChildren<UILabel>().text = UILabelEx.Get(ChatInput.BytesToString(scene.cSceneName));
						GlobalMethod.RegistObjectMessage(go, gameObject, "ClickStage", UIButtonMessage.Trigger.OnClick, true);
					});
				}
			}
		}
		m_grid.Reposition();

		// With no matching stages both buttons hide and the statics keep their previous values.
		m_btnDifficulty.SetActive(m_stages.Count > 0);
		m_btnTrusteeship.SetActive(m_stages.Count > 0);
		if (m_stages.Count > 0)
		{
			SelectStage(0, 0);
		}
		yield break;
	}

	void SelectStage(int index, int iDifficulty)
	{
		G_FightingScene scene = m_stages[index];
		m_iStage = index;
		// Table IDs start at 1 and the statics at 0: world 2, scene 3 is stored as 1 and 2.
		DuplicateWorldMap.entryWorldSceneID = scene.iWorldSceneID - 1;
		sceneSelectID = scene.iSceneID - 1;
		iDifficultyCur = iDifficulty;
		// Re-reads the row at the chosen difficulty so the label shows that difficulty's name,
		// count and stamina.
		ScriptInfo.GetFightingScene(scene.iWorldSceneID, scene.iSceneID, iDifficultyCur, ref scene);
		m_lbStage.text = UILabelEx.Format("{0}\n难度 {1}/{2}\n体力 {3}", UILabelEx.Get(ChatInput.BytesToString(scene.cSceneName)),
		                                  iDifficultyCur + 1, scene.iDifficultyNum, Mathf.Abs(scene.iPphysical));
	}

	void ClickStage(GameObject go)
	{
		// Item "Stage3" gives index 3; picking a stage always resets the difficulty to the first.
		SelectStage(int.Parse(go.name.Substring("Stage".Length)), 0);
	}

	void OnButtonDifficulty()
	{
		// Cycles through difficulties: with 3 it goes 0, 1, 2, then back to 0. Max(1, ...) avoids
		// a modulo by zero when the count is 0.
		SelectStage(m_iStage, (iDifficultyCur + 1) % Mathf.Max(1, m_stages[m_iStage].iDifficultyNum));
	}

	void OnButtonTrusteeship()
	{
		MasterWnd.Create(TRUSTEESHIP_PATH);
	}
}
