/*
 * Fills a building header panel with the building's grade and its name from the building type
 * table.
 */
using UnityEngine;

public class PanelHeadItem : MonoBehaviour {

    public UILabel       m_lbName;
    public Number        m_numLevel;

	// Use this for initialization
	void Start () 
    {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetHeadInfo(int iBuildingType,int iBuildingGrade)
    {
        m_numLevel.SetValue(iBuildingGrade.ToString());
        Debug.Log((E_BuildingType)iBuildingType);
        G_BuildingType  gBuilding=new G_BuildingType();
        ScriptInfo.GetBuildingTypeData(iBuildingType, ref gBuilding);
        // The name arrives as UTF-8 bytes padded with NUL characters, and TrimEnd strips that
        // padding.
        m_lbName.text = System.Text.Encoding.UTF8.GetString(gBuilding.strName).TrimEnd('\0');
    }
}
