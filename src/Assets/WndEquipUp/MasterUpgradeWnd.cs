/*
 * Shows a popup for one grade that lists everything unlocked at that grade as a row of slots
 * cloned from the goSlot template. Start wires the confirm button to close the popup and shows the
 * grade number. It then fills the row in a fixed order: buildings whose required grade matches,
 * then main functions, then sub functions from the player's function-open data. The shared counter
 * n places each clone 90 units to the right of the previous one. iGrade must already be set
 * through Init when Start runs, because every fill step filters by it.
 */
using UnityEngine;
using System;
public class MasterUpgradeWnd : PopupWnd 
{
	public int iGrade;
	public Number numGrade;
	public UIImageButton btnConfirm;
	public UIPanel pnFunc;
	public GameObject goSlot;

	/// <summary>
	/// Maps a function type to "label key|atlas path|sprite name". InitMainFunc splits the value on
	/// '|' and reads the second and third parts, so each value needs at least three parts. Types
	/// that are not listed get no slot.
	/// </summary>
	static readonly XMap<int, string> dictMainFunc = new XMap<int, string>() {
		{1, "首次充值奖励|Atlas/UI/UIMain|sys_14"},
		{2, "VIP奖励|Atlas/UI/UIMain/|sys_15"},
		{3, "活动|Atlas/UI/UIMain|sys_16"},
		{4, "签到/活跃度|Atlas/UI/UIMain|sys_17"},
		{5, "副本|Atlas/UI/UIMain|sys_18"},
		{7, "背包|Atlas/UI/UIMain|sys_7"},
		{8, "技能|Atlas/UI/UIMain|sys_8"},
		{9, "阵法|Atlas/UI/UIMain|sys_9"},
		{10, "战队|Atlas/UI/UIMain|sys_20"},
		{11, "商城|Atlas/UI/UIMain|sys_11"},
		{12, "设置|Atlas/UI/UIMain|sys_13"},
		{13, "聊天|Atlas/UI/UIMain|sys_21"},
		{15, "好友|Atlas/UI/UIMain|sys_12"},
		{16, "组队|Atlas/UI/UIMain|sys_23"},
		{17, "在线奖励|Atlas/UI/UIMain|sys_24"},
		{18, "排行榜|Atlas/UI/UIMain|sys_28"},
	};

	/// <summary>
	/// Uses the same three-part layout as dictMainFunc, but here the first part also becomes the
	/// slot's localized label.
	/// </summary>
	static readonly XMap<int, string> dictSubFunc = new XMap<int, string>() {
		{101, "神器|DynamicPrefabs/Icon/TaskIcon|mi_18"},
		{102, "称号|DynamicPrefabs/Icon/TaskIcon|mi_31"},
		{103, "附魔|DynamicPrefabs/Icon/TaskIcon|mi_37"},
		{105, "头衔|DynamicPrefabs/Icon/TaskIcon|mi_37"},
		{201, "强化|DynamicPrefabs/Icon/TaskIcon|mi_24"},
		{202, "洗炼|DynamicPrefabs/Icon/TaskIcon|mi_25"},
		{203, "镶嵌|DynamicPrefabs/Icon/TaskIcon|mi_26"},
		{204, "合成|DynamicPrefabs/Icon/TaskIcon|mi_36"},
		{401, "签到|DynamicPrefabs/Icon/TaskIcon|mi_30"},
		{402, "活跃度|DynamicPrefabs/Icon/TaskIcon|mi_41"},
		{502, "黑市|DynamicPrefabs/Icon/TaskIcon|mi_7"},
	};

	/// <summary>
	/// Index of the next slot, shared by all three fill methods. Slot k sits at x = k * 90, so two
	/// buildings followed by one main function land at 0, 90 and 180.
	/// </summary>
	int n = 0;

	void Awake ()
	{
		transform.localPosition += new Vector3(0, 10, 0);
	}

	// Use this for initialization
	void Start () 
	{
		GlobalMethod.RegistObjectMessage(btnConfirm.gameObject, this.gameObject, "OnClose", UIButtonMessage.Trigger.OnClick, true);

		InitStat();
		InitBuilding();
		InitMainFunc();
		InitSubFunc();

		// The template is hidden only after every clone exists, so the clones keep the active
		// state it had when they were copied.
		goSlot.SetActive(false);

		AudioMain.PlaySoundAudio(AudioMain.AUDIO_NAME_MASTER_UP, AudioMain.STYLE.New);
	}

	// Update is called once per frame
	void Update () {}

	void InitStat()
	{
		numGrade.SetValue(iGrade.ToString());
	}

	void InitMainFunc()
	{
		var dict = PlayerData.MyData.GetDict((int)MASTER_DATA.FUNCTION_OPEN);
		 
		foreach(CMD_G_FunctionOpen func in dict.Values) 
		{
			if(func.iGrade == iGrade && dictMainFunc.ContainsKey(func.iType)) 
			{
				string[] ss = dictMainFunc[func.iType].Split('|');

				GameObject go = NGUITools.AddChild(pnFunc.gameObject, goSlot);
				
				Transform trans = go.transform;
				
				UISprite icon = trans.Find("Icon").GetComponent<UISprite>();
				
				UILabel lab = trans.Find("Label").GetComponent<UILabel>();
				
				trans.localPosition = new Vector3(n++ * 90f, 0, 0);

				// The atlas loads asynchronously, so the sprite name and its pixel-perfect size
				// are applied only in the callback; ss is declared inside the loop, so each
				// callback keeps its own parts.
				AssetBundleLoader.LoadAtlas(ss[1], icon, (atlas, s) => {
                    s.spriteName = ss[2];
                    s.MakePixelPerfect();
				});

				// Main-function slots show the icon only.
				lab.text = string.Empty;
			}
		}
			
	}

	void InitSubFunc()
	{
		var dict = PlayerData.MyData.GetDict((int)MASTER_DATA.FUNCTION_OPEN);
		
		foreach(CMD_G_FunctionOpen func in dict.Values) 
		{
			if(func.iGrade == iGrade && dictSubFunc.ContainsKey(func.iType)) 
			{
				string[] ss = dictSubFunc[func.iType].Split('|');

				GameObject go = NGUITools.AddChild(pnFunc.gameObject, goSlot);
				
				Transform trans = go.transform;
				
				UISprite icon = trans.Find("Icon").GetComponent<UISprite>();

				UILabel lab = trans.Find("Label").GetComponent<UILabel>();

				trans.localPosition = new Vector3(n++ * 90f, 0, 0);

				AssetBundleLoader.LoadAtlas(ss[1], icon, (atlas, s) => {
					s.spriteName = ss[2];
					s.MakePixelPerfect();
				});

				lab.text = UILabelEx.Get(ss[0]);
			}
		}
		
	}

	void InitBuilding()
	{
		foreach(BuildingDataInfo bdi in BuildingManager.buildingDataList.Values)
		{
			G_Building tagBuilding = new G_Building();
			// Looks up each building's static data by id into a fresh struct; a building gets a
			// slot only when its iMasterGrade equals iGrade.
			ScriptInfo.GetBuildingData(bdi.iBuildingID, ref tagBuilding);
			
			if(tagBuilding.iMasterGrade == iGrade)
			{
				GameObject go = NGUITools.AddChild(pnFunc.gameObject, goSlot);
				
				Transform trans = go.transform;
				
				UISprite icon = trans.Find("Icon").GetComponent<UISprite>();

				UILabel lab = trans.Find("Label").GetComponent<UILabel>();
				
				trans.localPosition = new Vector3(n++ * 90f, 0, 0);

				bdi.GetBuildingAtlas((atlas)=>{icon.atlas = (UIAtlas)atlas;}, -1);

				GlobalMethod.ScaleSprite(icon, 0f, 59f);

				// The label key is the E_BuildingID enum name of the building id.
				lab.text = UILabelEx.Get(((E_BuildingID)bdi.iBuildingID).ToString());
			}
		}
	}

	protected override void Init(object param)
	{
		transform.localPosition = new Vector3(0, 0, 0);
		// param must be a boxed int, as Create passes; any other type makes this cast throw.
		iGrade = (int)param;
		base.Init(param);
	}

	public static void Create(int iGrade)
	{
		PopupWnd.Create("DynamicPrefabs/WndMasterUpgrade", iGrade, false);
	}

	protected override void OnDestroy()
	{
		AssetBundleLoader.UnloadAssetBundle("ui_4008_2.Texture", false);
		base.OnDestroy();
	}
}
