/*
 * Fills one gift card from a reward group and tracks whether the player has ticked it. Init reads
 * four resource slots and two item slots, adds one description line per non-empty slot, and takes
 * the icon and count from the first non-empty one. OnSureClick flips the selection flag and shows
 * or hides the tick sprite. GivePresentWnd reads the card back through GetPresentId and IsSelect.
 */
using UnityEngine;

public class GivePresentItem : MonoBehaviour {
	public UISprite mSpIcon;
	public UISprite mSpSure;
	public UILabel mLbNum;
	public UILabel mLbPresentDesc;
	private bool mbSelect;
	private int mPresentId;
	// Use this for initialization
	void Start () {
		// The tick starts hidden, which matches mbSelect's default of false.
		mSpSure.gameObject.SetActive( false );
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void Init(G_CostRewardGroup crg)
	{
		mPresentId = crg.iGroupID;
		bool con = false;
		int tempNum = 0;
		int tempIconIndex = 1;
		for(int i = 0; i < 4; i++ )
		{
			if(crg.res[i].iID != 0)
			{
				tempNum ++;
				if(!con)
				{
					// Copy of i so the atlas callback, which can run later, reads this slot and
					// not the loop's final index.
					int resIndex = i;
					AssetBundleLoader.LoadAtlas("Atlas/UI/UICommon",mSpIcon,delegate(UIAtlas atlas, UISprite psp){
						mSpIcon.spriteName = PropItem.GetIconName((E_PropItemType)crg.res[resIndex].iID);
						// Only resource icons are scaled to 50; item icons keep the sprite's own
						// scale.
						mSpIcon.transform.localScale = new Vector3(50,50,1);
					});
					con = true;
					tempIconIndex = crg.res[i].iNum;
				}
				mLbPresentDesc.text += PropItem.m_itemName[crg.res[i].iID] + " X " + crg.res[i].iNum.ToString() + "\n";
			}
		}

		for(int k = 0; k < 2; k++)
		{
			if(crg.item[k].iID != 0)
			{
				G_ItemBase itemBase = new G_ItemBase();
				ScriptInfo.GetItemBase(crg.item[k].iID, ref itemBase);

				tempNum++;
				if(!con)
				{
					AssetBundleLoader.LoadAtlas("DynamicPrefabs/Icon/ICOItem",mSpIcon,delegate(UIAtlas atlas, UISprite psp){
						mSpIcon.spriteName = ChatInput.BytesToString(itemBase.szIcon);
					});
					con = true;
					tempIconIndex = crg.item[k].iNum;
				}
				mLbPresentDesc.text += ChatInput.BytesToString(itemBase.szName) + " X " + crg.item[k].iNum.ToString() + "\n";
			}
		}

		// The label shows the amount only when the group holds exactly one entry: one resource
		// with iNum 200 shows "200", while two entries show "1". An empty group also shows "1",
		// because tempIconIndex starts at 1.
		if(tempNum > 1)
		{
			mLbNum.text = "1";
		}
		else
		{
			mLbNum.text = tempIconIndex.ToString();
		}
	}

	public int GetPresentId()
	{
		return mPresentId;
	}
	
	public bool IsSelect()
	{
		return mbSelect;
	}

	void OnSureClick()
	{
		mbSelect = !mbSelect;
		if(mbSelect)
		{
			mSpSure.gameObject.SetActive( true );
		}
		else
		{
			mSpSure.gameObject.SetActive( false );
		}
	}
}
