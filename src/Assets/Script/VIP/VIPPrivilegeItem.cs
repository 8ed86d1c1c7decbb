/*
 * List entry for one VIP privilege. CreateItem loads the prefab under a parent with the privilege
 * id, and Ready receives that id, renames the object and has InitItem fill the icon and
 * description from the privilege table. Pressing the entry shows the description again as a tip.
 */
using Wnd;
using UnityEngine;
public class VIPPrivilegeItem : MonoBehaviour
{
	private const int ICON_SIZE = 60;
	public UISprite	m_spIcon;
	public UILabel m_lbDesc;
	int m_iPrivilegeID;

	void Start ()
	{

	}

	void Update ()
	{

	}

	void Ready(object param)
	{
		int id = (int)param;
		this.name = "Privilege" +id;
		InitItem(id);
	}

	public static void CreateItem(GameObject go,int iPrivilegeID,AssetBundleLoader.DelegateAdded onFinish)
	{
		AssetBundleLoader.AddChild(go,
		                           "DynamicPrefabs/VIP/VIPPrivilegeItem",
		                           iPrivilegeID,onFinish);
	}

	void InitItem(int iPrivilegeID)
	{
		m_iPrivilegeID = iPrivilegeID;
		G_VipPrivilege priInfo = new G_VipPrivilege();
		ScriptInfo.GetVipPrivilege(iPrivilegeID,ref priInfo);
		// Only building-type privileges change the atlas. The building type comes from the float
		// property truncated to int, and the atlas arrives later through a callback.
		switch ((E_VIP_Define)priInfo.iPriType)
		{
		case E_VIP_Define.VIP_PRIVILEGE_BUILD:
			int iBuildingType = (int)priInfo.fPriProperty;
			BuildingManager.GetBuildingAtlas(BuildingDataInfo.GetBuildingType(iBuildingType),5,delegate(object atlas){
				m_spIcon.atlas = (UIAtlas)atlas;
			});
			break;
		default:
			break;
		}

		GlobalMethod.AdjustIconSize(m_spIcon,ICON_SIZE,ICON_SIZE,false);
		m_lbDesc.text = GlobalMethod.getIDStr(iPrivilegeID)+Converter.RealTrim(priInfo.cPrides);

		// Adds a collider sized to the widget so that OnPress can be received.
		NGUITools.AddWidgetCollider(this.gameObject);
	}

	void OnPress(bool pressed)
	{
		if (pressed)
		{
			G_VipPrivilege priInfo = new G_VipPrivilege();
			ScriptInfo.GetVipPrivilege(m_iPrivilegeID,ref priInfo);
			PressTip.Show(Converter.RealTrim(priInfo.cPrides));
		}
	}
}
