/*
 * Shows what a clan boss fight paid out: resource totals as text, and a normal and a VIP row of
 * six chests that each hold at most one claimed item. InitDisplay clones the two template entries
 * into twelve indexed entries and fills them from cached clan data. UpdateDisplay also places
 * single claims that arrive as FightTeamSummonItem arrays. The shared ClanData.m_bTimeBoss flag
 * picks the normal or the time-boss data stores.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class ClanRelicReward : ClanWndBase {
	/// <summary>
	/// Chests per row. Normal entries get indices 0 to 5 and VIP entries 6 to 11, so listEntry ends
	/// up holding 12 entries.
	/// </summary>
	private const int CHEST_CNT = 6;

	public UILabel lbBossName;
	public UILabel lbReward;
	public RelicRewardEntry normalEntry;
	public RelicRewardEntry vipEntry;

	private List<RelicRewardEntry> listEntry = new List<RelicRewardEntry>();

	void Start() {
		lbBossName.text = string.Empty;
		lbReward.text = string.Empty;
		normalEntry.gameObject.SetActive(false);
		vipEntry.gameObject.SetActive(false);
	}

	void Update() {
	}

	protected override IEnumerator InitDisplay() {
		// Waits one frame before building the rows.
		yield return 1;
		normalEntry.gameObject.SetActive(true);
		normalEntry.index = 0;
		listEntry.Add(normalEntry);
		for (int i = 1; i < CHEST_CNT; i++) {
			// Each clone goes under the template's parent and is offset 115 units per slot, so
			// slot 5 lands at x = 575.
			GameObject go = NGUITools.AddChild(normalEntry.cachedTransform.parent.gameObject, normalEntry.gameObject);
			RelicRewardEntry entry = go.GetComponent<RelicRewardEntry>();
			entry.index = i;
			entry.cachedTransform.localPosition = new Vector3(i * 115, 0f, 0f);
			listEntry.Add(entry);
		}
		vipEntry.gameObject.SetActive(true);
		vipEntry.index = CHEST_CNT;
		listEntry.Add(vipEntry);
		for (int i = 1; i < CHEST_CNT; i++) {
			GameObject go = NGUITools.AddChild(vipEntry.cachedTransform.parent.gameObject, vipEntry.gameObject);
			RelicRewardEntry entry = go.GetComponent<RelicRewardEntry>();
			entry.index = i + CHEST_CNT;
			entry.cachedTransform.localPosition = new Vector3(i * 115, 0f, 0f);
			listEntry.Add(entry);
		}
		// Passing null takes the else branch, which fills chests from the cached dictionaries.
		UpdateDisplay(null);
	}

	public override void UpdateDisplay(object obj) {
		if (obj is FightTeamSummonItem[]) {
			FightTeamSummonItem[] items = (FightTeamSummonItem[])obj;
			FightTeamSummonItem data = items[0];
			// Only the first array element is read. A chest is filled once, because dwPlayer stays
			// nonzero after a claim, and a zero item ID is ignored.
			if (data.iChestIndex < listEntry.Count && listEntry[data.iChestIndex].dwPlayer == 0 && data.iItemID != 0) {
				listEntry[data.iChestIndex].Toggle(true);
				listEntry[data.iChestIndex].dwPlayer = data.dwUserID;
				ItemSlot.Create(listEntry[data.iChestIndex].gameObject, 0, data.iItemID, data.iCount, s => {
					s.cachedTransform.localPosition = new Vector3(0f, 0f, -1f);
				});
			}
		}
		else {
			// Type 1 reads the normal boss table and type 2 the time-boss table, matching the
			// summon info picked below.
			int type = 1;
			CMD_G_FightTeamHelpSummonInfo info = ClanData.MyData.GetData<CMD_G_FightTeamHelpSummonInfo>(ClanData.SDIC.ALERT);
			if (ClanData.m_bTimeBoss)
			{
				type = 2;
				info = ClanData.MyData.GetData<CMD_G_FightTeamHelpSummonInfo>(ClanData.SDIC.TIMEBOSSHELP);
			}
			G_FightTeamUpgrade ftUpgrade = FightTeamStructs.GetFightTeamUpgrade(info.iBossIndex, type);
			G_MonsterBaseInfo boss = ClanRelicView.GetBossData(ref ftUpgrade);
			lbBossName.text = Converter.Bytes2String(boss.cName);
			// In time-boss mode no reward text is built, so lbReward keeps the empty text set in
			// Start.
			if (!ClanData.m_bTimeBoss) {
				XMap<long, ValueType> dictReward = ClanData.MyData.GetDict(ClanData.SDIC.RESOURCES);
				StringBuilder sb = new StringBuilder("您本次获得");
				foreach (KeyValuePair<long, ValueType> res in dictReward) {
					if (res.Key != 0 && (int)res.Value != 0) {
						// Each nonzero resource adds its name, a coloured "+count" and a
						// separator, giving "...A+10、B+5、" before the trailing separator is
						// trimmed.
						sb.AppendFormat("{0}[FFF6BB]+{1}[-]、", (GWord.dictResType[(int)res.Key]), (int)res.Value);
					}
				}
				lbReward.text = sb.ToString().TrimEnd('、');
			}

			XMap<long, ValueType> dictChest = ClanData.MyData.GetDict(ClanData.SDIC.REWARDITEMS);
			if (ClanData.m_bTimeBoss)
				dictChest = ClanData.MyData.GetDict(ClanData.SDIC.TIMEBOSSITEM);

			// Uses the same guard as the single-claim path, so chests that are already claimed are
			// never filled twice.
			foreach (FightTeamSummonItem res in dictChest.Values) {
				if (res.iChestIndex < listEntry.Count && listEntry[res.iChestIndex].dwPlayer == 0 && res.iItemID != 0) {
					listEntry[res.iChestIndex].Toggle(true);
					listEntry[res.iChestIndex].dwPlayer = res.dwUserID;
					ItemSlot.Create(listEntry[res.iChestIndex].gameObject, 0, res.iItemID, res.iCount, s => {
						s.cachedTransform.localPosition = new Vector3(0f, 0f, -1f);
					});
				}
			}
		}
	}
}
