/*
 * A clan window base whose CalcStatus shows the number of pending clan applications as the tip on
 * the ClanFrame/Button2 button.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClanWndSeek : ClanWndBase {
    protected int nEntry;

    protected List<Unit> listEntry = new List<Unit>();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    protected void CalcStatus()
    {
        ButtonWnd btnApply = cachedTransform.Find("ClanFrame/Button2").GetComponent<ButtonWnd>();
        XMap<long, System.ValueType> dict = ClanData.GlobalData.GetDict(GameConst.APPLY_MANAGE);
        // A missing or empty application map shows a single space instead of 0, while any other
        // count shows as its number.
        int iCount = (dict == null ? 0 : dict.Count);
        btnApply.Tip = (iCount == 0 ? " " : iCount.ToString());
    }
}
