/*
 * A list entry for one daily quest. Init stores the server record and looks up the quest
 * definition through Base. It fills in a default target count, clamps progress, and writes the
 * name, description, progress and activity reward into the label and the icon sprite. The pressed
 * entry is kept in one static field shared by all entries, and a click calls Toggle(true).
 */
using UnityEngine;

public class QuestEntry : Unit
{
    public const float width = 215;
    public const float height = 85;

    public UISprite spIcon;
    public UILabel lbQuest;

    static Unit mPressed;
    CMD_G_DailyQuestData mData;

    public static Unit goPressed
    {
        get { return mPressed; }
        protected set { mPressed = value; }
    }
    public override Unit GetPressed { get { return goPressed; } protected set { goPressed = value; } }

    public CMD_G_DailyQuestData Quest { get { return mData; } }

    /// <summary>
    /// The parent must have a UIDraggablePanel so that dragging this entry scrolls the list.
    /// </summary>
    void Start()
    {
        // Drag menu
        gameObject.AddComponent<UIDragPanelContents>().draggablePanel =
            transform.parent.GetComponent<UIDraggablePanel>();
    }
		void Update()
	{

	}
	void OnClick()
	{
		Toggle(true);
	}

    /// <summary>
    /// Each access runs a new table lookup and returns a new struct.
    /// </summary>
    public G_DailyQuest Base
    {
        get
        {
            G_DailyQuest	quest = new G_DailyQuest();
            ScriptInfo.GetDailyQuestData(mData.iQuestID, ref quest);
            return quest;
        }
    }
	public void Init(CMD_G_DailyQuestData data)
	{
		mData = data;
        var quest = Base;
        // A zero target counts as not set, so the definition's completion count is used.
        if (mData.iFinish == 0)
        {
            mData.iFinish = quest.iCompleteTimes;
        }
        // Progress above the target is logged and clamped, so the label never reads 5/3.
        if (mData.iCurrent > mData.iFinish)
        {
            UnityEngine.Debug.LogError("Quest Data exception [" + 
                mData.iQuestID + "]" + mData.iCurrent
                + "/" + mData.iFinish);
            mData.iCurrent = mData.iFinish;
        }
        // The text is white only when the quest is complete and grey otherwise.
        lbQuest.color = (mData.iCurrent == mData.iFinish) ? Color.white : Color.grey;
        lbQuest.text = UILabelEx.Get(Converter.RealTrim(ref quest.szSubQuestName)) + "\n" +
            UILabelEx.Get(Converter.RealTrim(ref quest.szSubQuestDesc)) + "\n" +
            mData.iCurrent + "/" + mData.iFinish + "(" + UILabelEx.Get("活跃度")
            + "+" + quest.iActiveReward
            +")";
        spIcon.spriteName = "mi_" + quest.iIconID;
	}
}
