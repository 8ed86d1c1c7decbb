/*
 * Shows one gift cell and its count. Resource icons come from the common atlas and item icons from
 * the item icon atlas, both scaled to 45.
 */
using UnityEngine;

public class PresentItem : MonoBehaviour {
	public UISprite mSpIcon;
	public UILabel mLbNum;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Init(PresentType iPresentType, int iPresentId, int iNum)
	{
		if(iPresentType == PresentType.PresentType_Res)
		{
			AssetBundleLoader.LoadAtlas("Atlas/UI/UICommon",mSpIcon,delegate(UIAtlas atlas, UISprite psp){
				mSpIcon.spriteName = PropItem.GetIconName((E_PropItemType)iPresentId);
				mSpIcon.transform.localScale = new Vector3(45,45,1);
			});
		}
		else if(iPresentType == PresentType.PresentType_Item)
		{
			AssetBundleLoader.LoadAtlas("DynamicPrefabs/Icon/ICOItem",mSpIcon,delegate(UIAtlas atlas, UISprite psp){
				// The item record is looked up inside the callback, only after the atlas has
				// loaded.
				G_ItemBase ibase = new G_ItemBase();
				ScriptInfo.GetItemBase(iPresentId, ref ibase);
				mSpIcon.spriteName = Converter.Bytes2String(ibase.szIcon);
				mSpIcon.transform.localScale = new Vector3(45,45,1);
			});
		}
		// A count of zero leaves the label as the prefab set it. Other counts show as absolute
		// values, so -30 shows as 30.
		if(iNum != 0)
		{
			mLbNum.text = Mathf.Abs(iNum).ToString();
		}
	}
}
