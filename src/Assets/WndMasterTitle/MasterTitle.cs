/*
 * Runs the title window. InitDisplay, a coroutine, orders the title ids with SortTitle and spawns
 * one TitleItem per id into the normal or special panel, chosen by the title's type. Each spawned
 * item is recorded in ItemMap by id, the title in use is marked, and the player's name and an
 * animated character sprite are shown. ChangeSelectEffect swaps the selection held in titleItem,
 * and OnButtonUseTitle reads it to send a use request. UpdateDisplay fills one title's description
 * and bonus text, and UpdateTitleItem re-stacks the existing items in sortIdList order.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
public class MasterTitle : MasterWnd
{
	public UISprite aniMaster ;
	public UILabel lbHonorDesc ;
	public UILabel lbGetDesc ;
	public UILabel lbPersonName;
	public UILabel lbLeftTime;
	public UILabel lbAttrPlus;
	public UIPanel pnNormal;
	public UIPanel pnSpecial;
	public GameObject mObjTitleEffect;
	public UIImageButton btUseTitle;
	public GameObject btnClose;
	public UIScrollBar vScrollBar;
	public UISprite mSpTitle;
	/// <summary>
	/// Filled by the spawn callbacks in InitDisplay; UpdateTitleItem moves only the items it finds
	/// here.
	/// </summary>
	public  XMap<int,TitleItem> ItemMap = new XMap<int,TitleItem>();
	/// <summary>
	/// SortTitle sets this to the id whose data has bIsUse; it stays 0 when no title is in use.
	/// </summary>
	public int m_CurrUseTitleId = 0;  
	/// <summary>
	/// The selected item object, null until ChangeSelectEffect first runs; OnButtonUseTitle sends
	/// nothing while it is null.
	/// </summary>
	private GameObject titleItem = null;
	private List<int> sortIdList = new List<int> ();
	private static AssetBundleLoader.DelegateAtlas adl;
	void Start()
	{	
		m_CurrUseTitleId = 0;
		GlobalMethod.RegistObjectMessage(btUseTitle.gameObject, this.gameObject, "OnButtonUseTitle", UIButtonMessage.Trigger.OnClick, true);
		GlobalMethod.RegistObjectMessage(btnClose, this.gameObject, "OnButtonClose", UIButtonMessage.Trigger.OnClick, true);
	}
	void Update()
	{
	}
	void OnButtonClose()
	{
		// Closing destroys this window, clears Wnd and opens the WndItem window in its place.
		Destroy(this.gameObject);
		Wnd=null;
		MasterWnd.CreateNew("WndItem",null,null);
	}
	void UseTitle(int titleId){
		CMD_G_TitleUse data;
		data.dwUserID = PlayerInfo.m_dwGameID;
		data.iTitleID = titleId;
		// The request struct is packed into bytes and sent with MAIN_G_MASTER_EVENT_CITY and
		// SUB_G_TITLE_USE.
		byte[] bytes = Converter.Struct2Bytes<CMD_G_TitleUse>(data);
		HandleGameNetMessage.SendNetData(bytes, CMD_GAME.MAIN_G_MASTER_EVENT_CITY, CMD_GAME.SUB_G_TITLE_USE);
	}
	protected override IEnumerator InitDisplay()
	{
		yield return 1;//用yield实现帧内等待，避免长时间操作导致卡死
		SortTitle ();
		int normalIndex = 0;
		int specialIndex = 0;
		// normalIndex and specialIndex are captured by the spawn callbacks and advanced inside
		// them, so each panel stacks its items 45 units apart in the order the callbacks complete;
		// the third normal item to complete lands at y = -90.
		foreach (var titleId in sortIdList) {

			G_MasterTitle masterTitle = new G_MasterTitle();
			ScriptInfo.G_GetMasterTitle(titleId, ref masterTitle);
			switch ((TITLETYPE)(masterTitle.iType)) {
			case TITLETYPE.TITLETYPE_NORMAL:
				AssetBundleLoader.AddChild (pnNormal.gameObject, "DynamicPrefabs/TitleItem", null, (GameObject go) => {
					go.transform.localPosition = new Vector3 (0, -normalIndex * 45, -1);
					var item = go.GetComponent<TitleItem> ();
					item.UpdateTitleData(titleId);
					ItemMap.Add (titleId, item);
					normalIndex ++;});
				break;

			case TITLETYPE.TITLETYPE_SPECIAL:
				AssetBundleLoader.AddChild (pnSpecial.gameObject, "DynamicPrefabs/TitleItem", null, (GameObject go) => {
					go.transform.localPosition = new Vector3(0, -specialIndex * 45, -1);
					var item = go.GetComponent<TitleItem>();
					item.UpdateTitleData(titleId);
					ItemMap.Add(titleId, item);
					specialIndex ++;});
				break;
			}
			if (PlayerData.MyData.hasData(30, titleId)) {

				G_TitleData titleData = (G_TitleData)PlayerData.MyData[30, titleId];
				if (titleData.bIsUse) {
					TitleItem useItem;
                    // The effect and title sprite are applied only if the item for
                    // m_CurrUseTitleId is already in ItemMap when this check runs.
                    if (ItemMap.TryGetValue(m_CurrUseTitleId, out useItem)) {
						Vector3 effPos = new Vector3(5,10,-1);
						int layer = 0;
						bool isLoop = false;
						GlobalMethod.CreateEffectAnimation(useItem.gameObject,"DynamicPrefabs/UIEffects/ui_5036","5036_",effPos,layer,isLoop);

						AssetBundleLoader.LoadAtlas("Atlas/UI/UITitle_" + titleData.iTitleID, 
						                            mSpTitle, 
						                            (atlas,sp) => sp.MakePixelPerfect());
					}
				}
			}
		}
		CMD_G_MasterData masterData = TownMain.GetMasterInfo();
		// NGUI color markup: the name is drawn in that color, and [-] restores the previous color.
		lbPersonName.text = "[DD5402]" + masterData.cNickName + "[-]";

		// The occupation number appears twice in the path, so occupation 3 gives
		// .../Masters/3/ma3. Once the atlas loads, the sprite starts at daiji_1 and loops through
		// the daiji_ frames at 4 fps.
		AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleUnit/Masters/" + TownMain.MasterInfo.iOccupation.ToString()+ "/ma" + TownMain.MasterInfo.iOccupation.ToString(),  
		                            aniMaster,
		                            (atlas,sp)=>{
										sp.spriteName ="daiji_1";
										sp.MakePixelPerfect();
										UISpriteAnimationEx spila =sp.gameObject.AddComponent<UISpriteAnimationEx>();
										spila.mFPS =4;
										spila.m_bIsLoop = true;
										spila.namePrefix = "daiji_";
		});
		GuideArrow.Continue();
	}
	void OnButtonUseTitle(){
		// Without a selection a toast is shown; otherwise the same use request is sent whatever
		// state the item is in.
		if (titleItem == null) {
			Toast.Show(UILabelEx.Get("请选择有效的称号"), null, "DynamicPrefabs/UIToast/Toast");
			return;
		}
		TitleItem item = titleItem.GetComponent<TitleItem> ();
		UseTitle (item.m_titleId);
	}
	
	/// <summary>
	/// Only the three listed states change the button. TITLE_INACTIVE gets the bt_hui skin and the
	/// other two get bt_lv; TITLE_USED also changes the label.
	/// </summary>
	public void SetButtonEnable(TitleItem.TitleState state){
		switch(state){
		case TitleItem.TitleState.TITLE_INACTIVE:
			btUseTitle.GetComponentInChildren<UILabel>().text = UILabelEx.Get("使  用");
			GlobalMethod.SetImageButtonSkin(btUseTitle,"bt_hui", "bt_hui", "bt_hui");
			break;
		case TitleItem.TitleState.TITLE_ACTIVE:
			btUseTitle.GetComponentInChildren<UILabel>().text = UILabelEx.Get("使  用");
			GlobalMethod.SetImageButtonSkin(btUseTitle,"bt_lv", "bt_lv", "bt_lv");
			break;
		case TitleItem.TitleState.TITLE_USED:
			btUseTitle.GetComponentInChildren<UILabel>().text = UILabelEx.Get("取消使用");
			GlobalMethod.SetImageButtonSkin(btUseTitle,"bt_lv", "bt_lv", "bt_lv");
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Clears the previous selection's background sprite and flag but does not highlight the new
	/// object. It stores the new object and then resets the draggable panel on mObjTitleEffect.
	/// </summary>
	public void ChangeSelectEffect(GameObject gameobject){
		if(this.titleItem !=null)
		{
			TitleItem item = titleItem.GetComponent<TitleItem>();
			item.lbBg.spriteName = "win_xiaokuang";
			item.m_bSelect = false;
			item.lbBg.MakePixelPerfect();
		}
		titleItem = gameobject;
		mObjTitleEffect.GetComponent<UIDraggablePanel>().ResetPosition();
	}
	/// <summary>
	/// Builds three groups and keeps the source order inside each: titles in use, then titles that
	/// have data but are not in use, then titles without data. For source [5, 7, 9], where 9 is in
	/// use, 5 has data and 7 has none, the result is [9, 5, 7]. The method also sets
	/// m_CurrUseTitleId.
	/// </summary>
	public void SortTitle(){
		sortIdList.Clear ();
		var allTitle = (CMD_G_TitleList)PlayerData.GlobalData [30];
		List<int> notActiveList = new List<int>();
		List<int> activeList = new List<int>();
		foreach (var titleId in allTitle.iTitle) {
			if(PlayerData.MyData.hasData(30,titleId)){
				var titleData = (G_TitleData)PlayerData.MyData[30,titleId];
				if(titleData.bIsUse){
					m_CurrUseTitleId = titleData.iTitleID;
					sortIdList.Add(titleId);
				}else{
					activeList.Add(titleId);
				}
			}else{
				notActiveList.Add(titleId);
			}
		}
		foreach (var titleId in activeList) {
			sortIdList.Add(titleId);
		}
		foreach (var titleId in notActiveList) {
			sortIdList.Add(titleId);
		}
	}
	//获取完成的称号列表
	private int GetTitleList(ref int[] idList)
	{
		// Allocates an unmanaged buffer of idList.Length ints, lets the native lookup fill it,
		// copies back numTitle ints and frees the buffer in finally. An 8-element array gives a
		// 32-byte buffer, and numTitle must not exceed idList.Length.
		int size = Marshal.SizeOf(typeof(int));
		IntPtr intptr = Marshal.AllocHGlobal(idList.Length * size);
		int numTitle = 0;
		try
		{
			numTitle = ScriptInfo.G_GetMasterTitleList(ref intptr, idList.Length * size);
			Marshal.Copy(intptr, idList, 0, numTitle);

		}
		finally
		{
			Marshal.FreeHGlobal(intptr);
		}
		return numTitle;
	}
	
	public void UpdateTitleItem(){
		// iType 1 and iType 2 each keep their own running index, and titles of any other type are
		// not moved.
		int index_normal = 0;
		int index_special = 0;
		foreach (var titleId in sortIdList) {
			G_MasterTitle masterTitle = new G_MasterTitle();
			ScriptInfo.G_GetMasterTitle(titleId, ref masterTitle);
			TitleItem item;
			if(ItemMap.TryGetValue(titleId,out item))
			{
				if(masterTitle.iType == 1)
				{
					item.gameObject.transform.localPosition = new       Vector3(0,-index_normal*45,-1);
					index_normal ++;
				}
				else if(masterTitle.iType == 2)
				{
					item.gameObject.transform.localPosition = new Vector3(0,-index_special*45,-1);
					index_special ++;
				}
				
			}
		}
	}

	public void UpdateTime(string strTime)
	{
		lbLeftTime.text = "[692A00]" + strTime + "[-]";
	}

	public void UpdateDisplay(int titleId)
	{
		G_MasterTitle masterTitle = new G_MasterTitle();
		ScriptInfo.G_GetMasterTitle(titleId, ref masterTitle);
		string str = "[692A00]" + ChatInput.BytesToString(masterTitle.cDescript) + "[-]"; 
		lbHonorDesc.text = UILabelEx.Get(str);
		// Cleared first because every bonus line below is appended to it.
		lbAttrPlus.text = string.Empty;
		// Each integer bonus adds one line: a positive value gets an explicit plus, a negative
		// value keeps its own minus sign, and zero adds nothing.
		if(masterTitle.iStrength > 0)
		{
			lbAttrPlus.text += UILabelEx.Format("[692A00]力量:[-] [0F6F04]+{0} [-]\n", masterTitle.iStrength);
		}
		else if(masterTitle.iStrength < 0)
		{
			lbAttrPlus.text += UILabelEx.Format("[692A00]力量:[-] [0F6F04]{0} [-]\n", masterTitle.iStrength);
		}
		if(masterTitle.iIntellect > 0)
		{
			lbAttrPlus.text += UILabelEx.Format("[692A00]精神:[-] [0F6F04]+{0} [-]\n", masterTitle.iIntellect);
		}
		else if(masterTitle.iIntellect < 0)
		{
			lbAttrPlus.text += UILabelEx.Format("[692A00]精神:[-] [0F6F04]{0} [-]\n", masterTitle.iIntellect);
		}
		if(masterTitle.iSpirit > 0)
		{
			lbAttrPlus.text += UILabelEx.Format("[692A00]意志:[-] [0F6F04]+{0} [-]\n", masterTitle.iSpirit);
		}
		else if(masterTitle.iSpirit < 0)
		{
			lbAttrPlus.text += UILabelEx.Format("[692A00]意志:[-] [0F6F04]{0} [-]\n", masterTitle.iSpirit);
		}
		if(masterTitle.iAgility > 0)
		{
			lbAttrPlus.text += UILabelEx.Format("[692A00]体质:[-] [0F6F04]+{0} [-]\n", masterTitle.iAgility);
		}
		else if(masterTitle.iAgility < 0)
		{
			lbAttrPlus.text += UILabelEx.Format("[692A00]体质:[-] [0F6F04]{0} [-]\n", masterTitle.iAgility);
		}
		// Rate fields are fractions shown as percentages, and values within ±0.0001 count as zero;
		// 0.05 is shown as 5 with a plus, and 0.00005 is left out.
		if(masterTitle.fHitRate > 0.0001f)
		{
			lbAttrPlus.text += UILabelEx.Format("[692A00]命中率:[-] [0F6F04]+{0} %[-]\n", masterTitle.fHitRate * 100.0f);
		}
		else if(masterTitle.fHitRate < -0.0001f)
		{
			lbAttrPlus.text += UILabelEx.Format("[692A00]命中率:[-] [0F6F04]{0} %[-]\n", masterTitle.fHitRate * 100.0f);
		}
		if(masterTitle.fDodgeRate > 0.0001f)
		{
			lbAttrPlus.text += UILabelEx.Format("[692A00]闪避率:[-] [0F6F04]+{0} %[-]\n",  masterTitle.fDodgeRate * 100.0f);
		}
		else if(masterTitle.fDodgeRate < -0.0001f)
		{
			lbAttrPlus.text += UILabelEx.Format("[692A00]闪避率:[-] [0F6F04]{0} %[-]\n",  masterTitle.fDodgeRate * 100.0f);
		}
		if(masterTitle.fCritRate > 0.0001f)
		{
			lbAttrPlus.text += UILabelEx.Format("[692A00]暴击率:[-] [0F6F04]+{0} %[-]\n", masterTitle.fCritRate * 100.0f);
		}
		else if(masterTitle.fCritRate < -0.0001f)
		{
			lbAttrPlus.text += UILabelEx.Format("[692A00]暴击率:[-] [0F6F04]{0} %[-]\n", masterTitle.fCritRate * 100.0f);
		}
		if(masterTitle.fResilient > 0.0001f)
		{
			lbAttrPlus.text += UILabelEx.Format("[692A00]免爆:[-] [0F6F04]+{0} %[-]\n", masterTitle.fResilient * 100.0f);
		}
		else if(masterTitle.fResilient < -0.0001f)
		{
			lbAttrPlus.text += UILabelEx.Format("[692A00]免爆:[-] [0F6F04]{0} %[-]\n", masterTitle.fResilient * 100.0f);
		}
		if(masterTitle.iAttack > 0)
		{
			lbAttrPlus.text += UILabelEx.Format("[692A00]攻击力:[-] [0F6F04]+{0} [-]\n", masterTitle.iAttack);
		}
		else if(masterTitle.iAttack < 0)
		{
			lbAttrPlus.text += UILabelEx.Format("[692A00]攻击力:[-] [0F6F04]{0} [-]\n", masterTitle.iAttack);
		}
		if(masterTitle.iDefence > 0)
		{
			lbAttrPlus.text += UILabelEx.Format("[692A00]防御力:[-] [0F6F04]+{0} [-]\n", masterTitle.iDefence);
		}
		else if(masterTitle.iDefence < 0)
		{
			lbAttrPlus.text += UILabelEx.Format("[692A00]防御力:[-] [0F6F04]{0} [-]\n", masterTitle.iDefence);
		}
		if(masterTitle.iHealth > 0)
		{
			lbAttrPlus.text += UILabelEx.Format("[692A00]生命值:[-] [0F6F04]+{0} [-]\n", masterTitle.iHealth);
		}
		else if(masterTitle.iHealth < 0)
		{
			lbAttrPlus.text += UILabelEx.Format("[692A00]生命值:[-] [0F6F04]{0} [-]\n", masterTitle.iHealth);
		}
		if(masterTitle.fDmgIncPercent > 0.0001f)
		{
			lbAttrPlus.text += UILabelEx.Format("[692A00]伤害增加:[-] [0F6F04]+{0} %[-]\n", masterTitle.fDmgIncPercent * 100.0f);
		}
		else if(masterTitle.fDmgIncPercent < -0.0001f)
		{
			lbAttrPlus.text += UILabelEx.Format("[692A00]伤害增加:[-] [0F6F04]{0} %[-]\n", masterTitle.fDmgIncPercent * 100.0f);
		}
		if(masterTitle.fDmgDecPercent > 0.0001f)
		{
			lbAttrPlus.text += UILabelEx.Format("[692A00]伤害减免:[-] [0F6F04]+{0} %[-]\n", masterTitle.fDmgDecPercent * 100.0f);
		}
		else if(masterTitle.fDmgDecPercent < -0.0001f)
		{
			lbAttrPlus.text += UILabelEx.Format("[692A00]伤害减免:[-] [0F6F04]{0} %[-]\n", masterTitle.fDmgDecPercent * 100.0f);
		}
		if(masterTitle.fHealthPercent > 0.0001f)
		{
			lbAttrPlus.text += UILabelEx.Format("[692A00]生命加成:[-] [0F6F04]+{0} %[-]\n", masterTitle.fHealthPercent * 100.0f);
		}
		else if(masterTitle.fHealthPercent < -0.0001f)
		{
			lbAttrPlus.text += UILabelEx.Format("[692A00]生命加成:[-] [0F6F04]{0} %[-]\n", masterTitle.fHealthPercent * 100.0f);
		}
		// The acquisition text is converted and marked up the same way as the description.
		string getWay = "[692A00]" + ChatInput.BytesToString(masterTitle.cGetWay) + "[-]";
		lbGetDesc.text = UILabelEx.Get(getWay);
	}
	public void ChangeUseSprite(G_TitleData titleData){
		AssetBundleLoader.LoadAtlas("Atlas/UI/UITitle_" + titleData.iTitleID, 
		                            mSpTitle, 
		                            (atlas,sp) => sp.MakePixelPerfect());
	}
	public void UpdateTitleList (){
		// Reruns the whole InitDisplay coroutine, which sorts again and spawns a fresh set of
		// items.
		StartCoroutine (InitDisplay ());
	}

}
