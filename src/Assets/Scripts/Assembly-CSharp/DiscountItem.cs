/*
 * One discounted item entry. Create packs the item id and both prices into a private struct passed
 * through AddChild, and Ready unpacks it, names the object and calls Init. Init looks up the item
 * definition, puts one copy in the slot and writes the name and both formatted prices.
 */
using System;
using UnityEngine;

public class DiscountItem : MonoBehaviour {

	public ItemSlot m_slot;
	public UILabel m_lbName;
	public UILabel m_lbOldPrice;
	public UILabel m_lbNewPrice;

	private struct Param {
		public int iPropID;
		public int iOldPrice;
		public int iNewPrice;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static void Create(UnityEngine.GameObject parent, int iPropID, int iOldPrice, int iNewPrice) {
	
		Param param = new Param();
		param.iPropID = iPropID;
		param.iOldPrice = iOldPrice;
		param.iNewPrice = iNewPrice;
		
		parent.AddChild("DynamicPrefabs/Activities/DiscountItem", param);
	}
	
	private void Ready(object param) {
		Param p = (Param)param;
		// The object's name becomes the item id as text; for example, id 1005 gives "1005".
		base.name = p.iPropID.ToString();
		Init(p.iPropID, p.iOldPrice, p.iNewPrice);
	}
	
	void Init(int iPropID, int iOldPrice, int iNewPrice) {
	
		G_ItemBase json = new G_ItemBase();
		ScriptInfo.GetItemBase(iPropID, ref json);
		// A zero id after the lookup means no definition was found. A toast then shows the
		// requested id and the slot and labels are left unfilled.
		if (0 == json.iID) {
			Toast.Show("错误的商品ID = " + iPropID, null, "DynamicPrefabs/UIToast/Toast");
			return;
		}
		
		CMD_G_ItemData data = new CMD_G_ItemData();
		data.iID = iPropID;
		data.iCount = 1;
		m_slot.AddObj(data, null);

		// The item name is stored as UTF-8 bytes; it is decoded, and then RealTrim is applied to
		// the result.
		m_lbName.text = Converter.RealTrim(System.Text.Encoding.UTF8.GetString(json.szName));
		m_lbOldPrice.text = GlobalMethod.FormatValue(iOldPrice);
		m_lbNewPrice.text = GlobalMethod.FormatValue(iNewPrice);
	}

}
