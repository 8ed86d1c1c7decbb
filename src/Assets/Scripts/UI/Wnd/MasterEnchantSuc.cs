/*
 * Shows the result panel after an enchant upgrade. Create loads the prefab through the base class,
 * calls Init(ed) on the new object and clears pending toasts. Init shows the old and new grade and
 * the attribute value at each grade, both read from the upgrade table for the enchant's rule.
 */
using UnityEngine;

public class MasterEnchantSuc : TowerBasePanel
{
    public UILabel lbOldGrade;
    public UILabel lbNewGrade;
    public UILabel lbName;
    public UILabel lbOldValue;
    public UILabel lbNewValue;

    void Start()
    {
    }

	void Update()
    {
    }

    public static void Create(GameObject parent, CMD_G_EnchantData ed)
    {
        Create("DynamicPrefabs/UIUnit/MasterEnchantSuc", parent, delegate (GameObject go) {
            MasterEnchantSuc component = go.GetComponent<MasterEnchantSuc>();
            component.Init(ed);
        });
        Toast.ClearToasts();
    }

    protected override void Init()
    {
        GlobalMethod.RegistObjectMessage(this.m_btExit, base.gameObject, "ClickExit", UIButtonMessage.Trigger.OnClick, true);
        MasterWnd.InitCollider(this.gameObject, string.Empty, true);
        base.transform.localPosition = new Vector3(0f, 0f, -5f);
    }

    public void Init(CMD_G_EnchantData ed)
    {
        // The incoming grade is taken as the old one: 3 in shows old grade 3 and new grade 4, and
        // each grade is looked up in the upgrade table.
        ed.iGrade++;
        G_EnchantData data = new G_EnchantData();
        EnchantStructs.GetEnchantData(ed.iBID, ed.iIDX, ref data);
        G_EnchantUpgrade upgrade = new G_EnchantUpgrade();
        // One upgrade struct is reused, so the old value is copied out before the second lookup
        // overwrites it.
        EnchantStructs.GetEnchantUpgrade(data.iRuleID, ed.iGrade - 1, ref upgrade);
        float fAttrValue = upgrade.fAttrValue;
        EnchantStructs.GetEnchantUpgrade(data.iRuleID, ed.iGrade, ref upgrade);
        float num2 = upgrade.fAttrValue;
        this.lbOldGrade.text = (ed.iGrade - 1).ToString();
        this.lbOldValue.text = EquipmentTip.AttrFormat(data.iAID, fAttrValue, false);
        string key = string.Empty;
        // On an unknown attribute ID, TryGetValue sets key to null, not to the empty string
        // assigned above.
        GWord.dictAttrType.TryGetValue(data.iAID, out key);
        this.lbName.text = "[ff8b00]" + UILabelEx.Get(key) + ":[-]";
        this.lbNewGrade.text = "[2dcf22]" + ed.iGrade + "[-]";
        this.lbNewValue.text = "[2dcf22]+" + EquipmentTip.AttrFormat(data.iAID, num2, false);
    }
}
