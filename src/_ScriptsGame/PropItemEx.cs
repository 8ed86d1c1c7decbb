/*
 * Shows a reward or cost value as an icon plus a count label. SetInfo picks the atlas and sprite
 * from the value's type, item or resource. It then builds the label from the count, an optional
 * separator string and an optional name. Any other type sets neither icon nor label. The icon's
 * depth is set to 10 at the end in every case.
 */
using UnityEngine;

public class PropItemEx : PropItem {

	public UILabel mLbCount;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetInfo( G_NomalValue gvalue, int iX = 0, int iY = 0, string strIndex = "",bool bName = true )
	{
		m_value = gvalue;
		// The sprite and label are found in the children when they are not assigned, so the prefab
		// can leave them empty.
		if( m_propIconSprite == null )
		{
			m_propIconSprite = this.GetComponentInChildren<UISprite>();
		}
		
		if( mLbCount == null )
		{
			mLbCount = GetComponentInChildren< UILabel >();
		}
		
		switch((ENUM_NOMAL_VALUE_TYPE)gvalue.iType )
		{
		case ENUM_NOMAL_VALUE_TYPE.VALUE_TYPE_ITEM:
			G_ItemBase ibase = new G_ItemBase();
			bool bget = ScriptInfo.GetItemBase( gvalue.iID, ref ibase );
			// A missing item is only logged, and the code carries on with the default item record
			// for the icon and name.
			if( bget == false )
			{
				Debug.LogError( "error item id =" + gvalue.iID );
			}

			// Items listed in m_costItemName use a named sprite from the common atlas instead of
			// their own icon.
			if(m_costItemName.ContainsKey(gvalue.iID))
			{
				AssetBundleLoader.LoadAtlas("Atlas/UI/UICommon", m_propIconSprite, delegate(UIAtlas stlas, UISprite sp) {
					m_propIconSprite.spriteName = m_costItemName[ gvalue.iID ];
					SetSpSize(iX, iY);
				});
			}
			else
			{
				AssetBundleLoader.LoadAtlas("DynamicPrefabs/Icon/ICOItem", m_propIconSprite, delegate(UIAtlas atlas, UISprite sp) {
					m_propIconSprite.spriteName = Converter.RealTrim(System.Text.Encoding.UTF8.GetString( ibase.szIcon ));
					SetSpSize( iX, iY );
				});
			}

			// With an empty strIndex the label shows only the count. With strIndex and bName it
			// shows name, strIndex, then count. With strIndex and no name it shows strIndex, then
			// the count made positive.
			if( strIndex == string.Empty )
			{
				SetLabelNum( GlobalMethod.FormatValue(gvalue.iCount) );
			}
			else if(bName)
			{
				SetLabelNum( Converter.RealTrim(System.Text.Encoding.UTF8.GetString( ibase.szName ))+ strIndex + GlobalMethod.FormatValue(gvalue.iCount));
			}
			else
			{
				SetLabelNum( strIndex + GlobalMethod.FormatValue(Mathf.Abs(gvalue.iCount)));
			}
			break;
		case ENUM_NOMAL_VALUE_TYPE.VALUE_TYPE_RES:
			AssetBundleLoader.LoadAtlas( "Atlas/UI/UICommon", m_propIconSprite, delegate(UIAtlas atlas, UISprite sp) {
				m_propIconSprite.spriteName = PropItem.GetIconName( ( E_PropItemType )gvalue.iID );
			    SetSpSize( iX, iY );
			});

			// Resource counts use plain ToString, not FormatValue. For example, strIndex "x" with
			// no name and a count of -5 gives "x5".
			if( strIndex == string.Empty )
			{
				SetLabelNum( gvalue.iCount.ToString() );
			}
			else if(bName)
			{
				SetLabelNum( PropItem.m_itemName[ gvalue.iID ] + strIndex + gvalue.iCount.ToString() );
			}
			else
			{
				SetLabelNum( strIndex + Mathf.Abs(gvalue.iCount));
			}
			break;
		default:
			break;
		}
		//设置layer
		m_propIconSprite.depth = 10;
	}
	
	//设置数目
	private void SetLabelNum( string str )
	{
		// If no label was found or assigned, the text is dropped without error.
		if( mLbCount != null )
		{
			mLbCount.text = str;
		}
	}

}
