/*
 * Drives a talent screen in which talents are grouped into pages. Each page shows one background
 * map sprite and the group's talent nodes at fixed slot positions, joined by line sprites.
 * InitDisplay loads the owned-talent dictionary and the group list, then picks a starting page:
 * the first group with an unowned talent, or the group holding SelectedTalent. InitPage loads the
 * node prefab and InitData builds the layout, while UpdateDisplay marks each node Active, Lock or
 * Awaken and selects one; a selection reaches ShowItemTip, which fills the cost slider, stat text,
 * skill slot and learn button. After a learn, AnimationGainTalent starts a chain of tween
 * callbacks that finishes the node and can turn the page, and the static helpers compute the next
 * talent and merged group bonuses without a window.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class MasterTalent : MasterWnd
{
    const int off_x = 0;
    const int off_y = 0;
    /// <summary>
    /// Total time of the grow-then-shrink pulse on a gained node; OnTweenArcFinished and
    /// OnTweenScaleLarge each use half, so at 0.6 each leg runs 0.3 seconds.
    /// </summary>
    const float scaleDura = 0.6f;
    /// <summary>
    /// Talent ID that, when nonzero, makes InitDisplay open the page holding it and UpdateDisplay
    /// click that node instead of the awakened one. InitDisplay sets it back to 0 after its first
    /// UpdateDisplay, so one request is used once.
    /// </summary>
    public static int SelectedTalent = 0;
    /// <summary>
    /// Keyed by talent ID; a present key means the player owns that talent. Filled in InitDisplay,
    /// so every method that reads it needs InitDisplay to have run first.
    /// </summary>
    XMap<Int64, System.ValueType> m_TalentData;
    /// <summary>
    /// Pool of node components reused across pages: index i holds the node for the i-th talent of
    /// the shown group, and entries past the group's count are hidden rather than destroyed.
    /// </summary>
    List<Talent> listTalent = new List<Talent>();
    /// <summary>
    /// Filled by GetTalentGroupList; only the first nGroup entries are meaningful, and currIdx
    /// indexes into them.
    /// </summary>
    public int[] TalentGroupIDs = new int[10];
    public int nGroup;
    /// <summary>
    /// Stays -1 until InitDisplay picks a page; afterwards OnButtonPrev and OnButtonNext stop at
    /// the ends, keeping it within 0..nGroup-1.
    /// </summary>
    public int currIdx = -1;
    GameObject goNextTalent;
    UIPanel pnDlg;
    /// <summary>
    /// Background sprite per page index. InitData clamps the page index to Count-1, so with eight
    /// names, pages 8 and above reuse the last one.
    /// </summary>
    static List<string> MapSpName = new List<string>
    {
        "om_zousidun",		// 拿盾牌的战士
        "om_sancha",		// 拿三叉戟的战士
        "om_zhanshengzhimao",// 战神之矛
        "om_shenlichangmao", // 神力长矛
        "om_yadiannaquanzhang",//牙典纳拳杖
        "om_dun",		    // 盾
        "om_leishengzhichui", // 雷神之锤
        "om_mingshenzhiren",  // 明神之刃
    };
    /// <summary>
    /// Local position of the background sprite, matched to MapSpName by index.
    /// </summary>
    static List<Vector3> MapV3 = new List<Vector3>
    {
        new Vector3( 0f, 0f, 0f),
        new Vector3( 0f, 0f, 0f),
        new Vector3( 0f, 0f, 0f),
        new Vector3( 0f, 30f, 0f),
        new Vector3( 0f, 30f, 0f),
        new Vector3( 0f, 0f, 0f),
        new Vector3( 0f, 0f, 0f),
        new Vector3( 0f, 0f, 0f),
    };
    /// <summary>
    /// Node slot positions indexed [map index, slot]. The row is chosen by the same clamped index
    /// as the background and the column by the node's order in the group. Each row has ten slots,
    /// and InitData also draws a line between each pair of consecutive slots.
    /// </summary>
    static Vector3[,] UnitsV3 = new Vector3[,] 
    {
        {
            new Vector3( 0f, -110f, -3f),  
            new Vector3( 55f, -60f, -3f),  
            new Vector3( 75f, 0f, -3f),  
            new Vector3( 80f, 70f, -3f),  
            new Vector3( 0f, 120f, -3f),  
            new Vector3( -80f, 70f, -3f),  
            new Vector3( -75f, 0f, -3f),  
            new Vector3( -55f, -60f, -3f),  
            new Vector3( 0f, -30f, -3f),  
            new Vector3( 0f, 40f, -3f),  
        },
        {
            new Vector3( -220f, -80f, -3f),  
            new Vector3( -160f, -20f, -3f),  
            new Vector3( -75f, -80f, -3f),  
            new Vector3( -35f, -18f, -3f),  
            new Vector3( -20f, 50f, -3f),  
            new Vector3( 60f, 18f, -3f),  
            new Vector3( 16f, -60f, -3f),  
            new Vector3( 150f, -12f, -3f),  
            new Vector3( 125f, 85f, -3f),  
            new Vector3( 210f, 72f, -3f),  
        },
        {
            new Vector3( -255f, -85f, -3f),  
            new Vector3( -210f, -40f, -3f),  
            new Vector3( -150f, -90f, -3f),  
            new Vector3( -80f, -25f, -3f),  
            new Vector3( 0f, -50f, -3f),  
            new Vector3( 10f, 60f, -3f),  
            new Vector3( 70f, 25f, -3f),  
            new Vector3( 135f, -30f, -3f),  
            new Vector3( 145f, 100f, -3f),  
            new Vector3( 225f, 80f, -3f),  
        },
        {
            new Vector3( -255f, -93f, -3f),  
            new Vector3( -200f, -70f, -3f),  
            new Vector3( -138f, -45f, -3f),  
            new Vector3( -80f, -20f, -3f),  
            new Vector3( -25f, -18f, -3f),  
            new Vector3( 15f, 65f, -3f),  
            new Vector3( 60f, -15f, -3f),  
            new Vector3( 100f, 50f, -3f),  
            new Vector3( 160f, 75f, -3f),  
            new Vector3( 230f, 100f, -3f),  
        },
        {
            new Vector3( -195f, -100f, -3f),  
            new Vector3( -155f, -40f, -3f),  
            new Vector3( -55f, -55f, -3f),  
            new Vector3( 0f, 5f, -3f),  
            new Vector3( 80f, -35f, -3f),  
            new Vector3( 155f, 5f, -3f),  
            new Vector3( 165f, 90f, -3f),  
            new Vector3( 80f, 145f, -3f),  
            new Vector3( 0f, 100f, -3f),  
            new Vector3( 80f, 50f, -3f),  
        },
        {
            new Vector3( 55f, -93f, -3f),  
            new Vector3( -40f, -95f, -3f),  
            new Vector3( -85f, -25f, -3f),  
            new Vector3( -50f, 30f, -3f),  
            new Vector3( -80f, 80f, -3f),  
            new Vector3( 5f, 110f, -3f),  
            new Vector3( 5f, -45f, -3f),  
            new Vector3( 90f, -25f, -3f),  
            new Vector3( 60f, 30f, -3f),  
            new Vector3( 90f, 80f, -3f),  
        },
        {
            new Vector3( -159f, -118f, -3f),  
            new Vector3( -90f, -85f, -30f),  
            new Vector3( -19f, -49f, -3f),  
            new Vector3( 51f, -14f, -3f),  
            new Vector3( 51f, 47f, -3f),  
            new Vector3( 51f, 113f, -3f),  
            new Vector3( 111f, 79f, -3f),  
            new Vector3( 158f, 39f, -3f),  
            new Vector3( 158f, -32f, -3f),  
            new Vector3( 131f, -97f, -3f),  
        },
        {
            new Vector3( -241f, -112f, -3f),  
            new Vector3( -175f, -73f, -3f),  
            new Vector3( -105f, -45f, -3f),  
            new Vector3( -71f, 37f, -3f),  
            new Vector3( -33f, -80f, -3f),  
            new Vector3( -20f, -13f, -3f),  
            new Vector3( 51f, 12f, -3f),  
            new Vector3( 118f, 12f, -3f),  
            new Vector3( 183f, 66f, -3f),  
            new Vector3( 253f, 115f, -3f),  
        },        
    };
    /// <summary>
    /// ID of the talent that UpdateDisplay last found unowned with its prerequisite met;
    /// OnButtonLearn and CheckTalentLearnable compare a requested ID against it.
    /// </summary>
    public static int NextTalent = 0;

    public UIImageButton btnLearn;

    public UIImageButton btnExtern;
    public UISprite spMap;
    public UILabel lbEffect;
    public UILabel lbTalent;
    public UILabel lbCaption;
    public UILabel lbGradeTips;
    public UISlider sliTalent;
    public SkillSlot skillLearn;
    public GameObject btnPrev;
    public GameObject btnNext;
    public GameObject pnTalent;

    /// <summary>
    /// Shared by the gain-animation callbacks: set in AnimationGainTalent and read by
    /// OnTweenArcFinished, OnAnimationEnd, OnTweenScaleLarge and OnTweenScaleSmall, so starting a
    /// second gain before the chain ends replaces them.
    /// </summary>
    TweenArc mTwArc;
    Talent mTal;

    // Use this for initialization
    void Awake()
    {
        // The guide arrow stays paused until InitDisplay has built the first page and calls
        // GuideArrow.Continue.
        GuideArrow.Pause();
        btnLearn.normalSprite = "bt_hui";
        btnLearn.hoverSprite = "bt_hui";
        btnLearn.pressedSprite = "bt_hui";
        // Assigning the target sprite directly makes the grey look show now, not only after a
        // hover or press.
        btnLearn.target.spriteName = btnLearn.normalSprite;        
    }

    void Start()
    {
        CheckMasterFunc();
        
        // Labels are cleared and the map hidden until InitDisplay has data to show.
        lbEffect.text = string.Empty;
        lbTalent.text = string.Empty;
        lbCaption.text = string.Empty;
        lbGradeTips.text = string.Empty;
        spMap.gameObject.SetActive(false);

        // Child panel placed at z -10 that ShowGroupAttr uses as the parent for the group dialog.
        pnDlg = NGUITools.AddChild<UIPanel>(this.gameObject);
        pnDlg.cachedTransform.localPosition = new Vector3(0, 0, -10);
    }
    void Update()
    {
    }    
    protected override System.Collections.IEnumerator InitDisplay()
    {
        // Owned talents and the group list are read before the yield; everything that touches
        // widgets comes after it.
        m_TalentData = PlayerData.MyData.GetDict((int)MASTER_DATA.TALENT);
        nGroup = ScriptInfo.GetTalentGroupList(ref TalentGroupIDs);

        int[] talents = new int[30];
        int nTalent;

        yield return 1;

        // Until a node is selected, the slider is full and shows current potential over 0;
        // ShowItemTip replaces both.
        sliTalent.sliderValue = 1f;
        sliTalent.GetComponentInChildren<UILabel>().text = PlayerData.MyData.GetData<CMD_G_MasterData>((int)MASTER_DATA.MASTER).iPotential + "/0";

        // Scans groups in order for unowned talents, and currIdx takes the group of the first one.
        // With SelectedTalent 0 the scan stops there. Otherwise it keeps going until
        // SelectedTalent is met among unowned talents. Example: group 0 all owned, group 1 has
        // unowned 101, group 2 has unowned 205, SelectedTalent 205: currIdx becomes 1 at talent
        // 101, then 2 at 205. If SelectedTalent is owned or absent, the page stays at the first
        // group with an unowned talent.
        bool bFound = false;
        for (int j = 0; j < nGroup; j++)
        {
            nTalent = ScriptInfo.GetTalentList(TalentGroupIDs[j], ref talents);
            for (int i = 0; i < nTalent; i++)
            {
                if (false == m_TalentData.ContainsKey(talents[i]))
                {
                    if (currIdx == -1)
                    {
                        currIdx = j;
                    }

                    if (SelectedTalent != 0)
                    {
                        if ( SelectedTalent == talents[i] )
                        {
                            currIdx = j;
                            bFound = true;
                            break;
                        }
                    }
                    else
                    {
                        bFound = true;
                        break;
                    }
                }
            }
            if (bFound)
            {
                break;
            }
        }

        // When every talent is owned nothing set currIdx, so the first page opens.
        if (currIdx == -1)
        {
            currIdx = 0;
        }

        // Greys the arrow at whichever end was reached; because of the else-if, a single-group
        // list greys only the previous arrow.
        if (currIdx == 0)
        {
            btnPrev.GetComponentInChildren<UISprite>().spriteName = "bt_jiantou2";
        }
        else if (currIdx == nGroup - 1)
        {
            btnNext.GetComponentInChildren<UISprite>().spriteName = "bt_jiantou2";
        }

        // InitData runs from the prefab-load callback inside InitPage.
        InitPage(currIdx);

        spMap.gameObject.SetActive(true);
        UpdateDisplay(null);
        // Consumes the request, so later UpdateDisplay calls fall back to clicking the awakened
        // node.
        SelectedTalent = 0;
        GuideArrow.Continue();

        // Click handlers are bound by method name only after the first page is set up.
        GlobalMethod.RegistObjectMessage(btnPrev, this.gameObject, "OnButtonPrev", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(btnNext, this.gameObject, "OnButtonNext", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(btnLearn.gameObject, this.gameObject, "OnButtonLearn", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(btnExtern.gameObject, this.gameObject, "ShowGroupAttr", UIButtonMessage.Trigger.OnClick, true);
    }

    #region 事件处理
    void OnButtonLearn()
    {
        // Talent.SelectedID holds the node chosen last, which ShowItemTip also described.
        int learnID = Talent.SelectedID;
        if (m_TalentData.ContainsKey(learnID))
        {
            Toast.Show(UILabelEx.Get("您已经激活了这个神器"), null, "DynamicPrefabs/UIToast/Toast");
            return;
        }

        List<G_TalentStatus> AryTS = Talent.getBase(learnID);
        // iTalentNum is stored negative, so negating it gives the potential to spend: -50 becomes
        // a requirement of 50.
        int talentNum = - AryTS[0].iTalentNum;
        int masterGrade = AryTS[0].iMasterGrade;

        // Requirements checked together: master level, potential points, and, if the chosen talent
        // is not the awakened one, owning NextTalent first. When learnID equals NextTalent,
        // camps[2] is left null.
        LackRes[] camps = new LackRes[3];
        camps[0] = new LackRes((int)ERES_IN_DATA.MASTERLV, 1, masterGrade);
        camps[1] = new LackRes((int)ERES_IN_DATA.BASEMATERIAL, (int)GameMaterial.gmPOTENTIAL, talentNum);
        if (learnID != NextTalent)
        {
            camps[2] = new LackRes((int)ERES_IN_DATA.MASTERTALENT, NextTalent, 1);
        }

        // The learn request goes out only when CalcLackResource returns true.
        if (MasterData.CalcLackResource(ref camps, true))
        {
            MasterMessage.Send("SendLearnTalent", null);
            GuidePrompt.RefreshPrompt("激活神器");
        }
    }
    void OnButtonPrev(GameObject go)
    {
        // On the first page there is nothing before it, so the click is ignored.
        if (currIdx == 0)
        {
            return;
        }

        currIdx--;
        InitPage(currIdx);
        UpdateDisplay(null);

        // Once stepped back, the previous arrow greys on page 0, and the next arrow sprite is
        // reset whenever a later page exists.
        if (currIdx == 0)
        {
            btnPrev.GetComponentInChildren<UISprite>().spriteName = "bt_jiantou2";
        }
        if (currIdx + 1 < nGroup)
        {
            btnNext.GetComponentInChildren<UISprite>().spriteName = "bt_iantou1";
        }
    }
    void OnButtonNext(GameObject go)
    {
        // On the last page the click is ignored; OnTweenScaleSmall depends on this when it calls
        // here after the final page is completed.
        if (currIdx == nGroup -1)
        {
            return;
        }
        currIdx++;
        InitPage(currIdx);
        UpdateDisplay(null);

        // Mirror of OnButtonPrev: greys the next arrow on the last page and resets the previous
        // arrow once past page 0.
        if (currIdx + 1 == nGroup)
        {
            btnNext.GetComponentInChildren<UISprite>().spriteName = "bt_jiantou2";
        }
        if (currIdx > 0)
        {
            btnPrev.GetComponentInChildren<UISprite>().spriteName = "bt_iantou1";
        }
    }
    void ShowGroupAttr()
    {
        // Opens the group dialog under pnDlg so it sits at that panel's forward z.
        TalentGroupDlg.Show(pnDlg.gameObject);
    }
    void InitPage(int startIdx)
    {
        // Loads the node prefab first, because InitData creates node copies from the same path
        // through AssetBundleLoader.AddChild.
        AssetBundleLoader.LoadPrefab("DynamicPrefabs/UIUnit/Talent", delegate(GameObject go) 
        {
            InitData(startIdx);
        });
    }

    void InitData(int startIdx)
    {
        // Sets currIdx again here, so a page built from the callback keeps the index it was asked
        // for.
        currIdx = startIdx;

        // Clamp example: page 9 with eight map names gives mapIdx 7, which also picks row 7 of
        // UnitsV3.
        int mapIdx = Mathf.Min(MapSpName.Count - 1, startIdx);
        spMap.spriteName = MapSpName[mapIdx];
        spMap.cachedTransform.localPosition = MapV3[mapIdx];
        spMap.MakePixelPerfect();
        // Starts transparent and fades in over 0.25 seconds.
        spMap.alpha = 0f;
        TweenAlpha.Begin(spMap.gameObject, 0.25f, 1);
        int[] talents = new int[30];
        int nTalent = ScriptInfo.GetTalentList(TalentGroupIDs[startIdx], ref talents);
        // idx counts only talents that have status rows, so slot positions stay packed when a
        // talent is skipped.
        int idx = 0;
        for (int i = 0; i < nTalent; i++)
        {
            List<G_TalentStatus> listStatus = new List<G_TalentStatus>();
            // A status count of zero means the talent has no data, so it gets no node.
            if (ScriptInfo.GetTalentStatus(talents[i], listStatus) == 0)
            {
                continue;
            }

            Talent unit = null;
            // The pool grows only when it holds exactly i nodes; otherwise the node at i is reused
            // and shown again.
            if (listTalent.Count == i)
            {
                GameObject go = AssetBundleLoader.AddChild("DynamicPrefabs/UIUnit/Talent", pnTalent);
                unit = go.GetComponent<Talent>();
                listTalent.Add(unit);
            }
            else
            {
                unit = listTalent[i];
                unit.gameObject.SetActive(true);
            }

            // The node is named by its talent ID because UpdateDisplay, ShowItemTip callers and
            // AnimationGainTalent locate nodes with FindChild on that string.
            unit.name = listStatus[0].iTalentID.ToString();
            unit.ID = listStatus[0].iTalentID;
            TweenPosition.Begin(unit.gameObject, 0.25f, UnitsV3[mapIdx, idx++]);
        }

        // Pooled nodes past this group's count are hidden so a shorter group shows no leftovers.
        for (int i = nTalent; i < listTalent.Count; i++)
        {
            listTalent[i].gameObject.SetActive(false);
        }

        // Line sprites borrow the atlas of the first node's sprite, so the pool must hold at least
        // one node by here.
        UIAtlas pnAtlas = listTalent[0].GetComponentInChildren<UISprite>().atlas;
        // Line j joins slot j-1 to slot j; it is found by the name "Line"+j and created only the
        // first time.
        for (int j = 1; j < nTalent; j++)
        {
            Vector3 op = UnitsV3[mapIdx, j - 1];
            Vector3 dp = UnitsV3[mapIdx, j];

            Transform transWnd = pnTalent.transform.FindChild("Line" + j);
            UISprite spLine = null;
            if (transWnd != null)
            {
                spLine = transWnd.GetComponent<UISprite>();
            }
            else
            {
                spLine = NGUITools.AddSprite(pnTalent, pnAtlas, "win_xian");
                // New lines start at scale 5x5, then tween to their final length.
                spLine.cachedTransform.localScale = new Vector3(5, 5, 1);
                spLine.name = "Line" + j;
            }
            spLine.depth = 1;
            // Planar distance between the two slots sets the line's x-scale. Example with row 0:
            // slot 0 at (0,-110) and slot 1 at (55,-60) give dx 55 and dy 50, sqrt(3025+2500) ≈
            // 74.3. The line is 74.3 by 5, centred at (27.5,-85,0) and rotated so its x axis
            // points from slot 0 to slot 1.
            float dis = (float)Math.Sqrt(Math.Pow(Math.Abs(op.x - dp.x), 2) + Math.Pow(Math.Abs(op.y - dp.y), 2));
            TweenScale.Begin(spLine.gameObject, 0.25f, new Vector3(dis, 5, 1));
            TweenPosition.Begin(spLine.gameObject, 0.25f, new Vector3((op.x + dp.x) / 2, (op.y + dp.y) / 2, 0));
            TweenRotation.Begin(spLine.gameObject, 0.25f, Quaternion.FromToRotation(Vector3.right, dp - op));
        }
    }
    public override void UpdateDisplay(System.Object obj)
    {
        List<G_TalentGroup> tg = new List<G_TalentGroup>();
        // The caption comes from the first row returned for the current group.
        if (ScriptInfo.GetTalentGroup(TalentGroupIDs[currIdx], tg) > 0)
        {
            lbCaption.text = UILabelEx.Get(ChatInput.BytesToString(tg[0].strName));
        }

        int[] talents = new int[30];
        int nTalent = ScriptInfo.GetTalentList(TalentGroupIDs[currIdx], ref talents);
        List<G_TalentStatus> st = new List<G_TalentStatus>();

        // The lock tip is decided by the group's first talent, so a nonempty group is required; it
        // shows when that talent's master grade exceeds the player's.
        ScriptInfo.GetTalentStatus(talents[0], st);
        if( st[0].iMasterGrade > TownMain.GetMasterInfo().iGrade )
        {
            lbGradeTips.text = UILabelEx.Format("领主等级达到[FF0000]{0}[-]后开放", st[0].iMasterGrade);
        }
        else
        {
            lbGradeTips.text = string.Empty;
        }

        // State per talent: owned becomes Active. Unowned with a nonzero iPrevID that is not owned
        // becomes Lock. Any other unowned talent becomes Awaken. Example: 102 with prerequisite
        // 101 is Awaken once 101 is owned and Lock before that.
        for (int i = 0; i < nTalent; i++)
        {
            if (m_TalentData.ContainsKey(talents[i]))
            {
                foreach(Talent unobj in listTalent)
                {
                    if (unobj.name == talents[i].ToString())
                    {
                        unobj.Status = (int)Talent.StatusType.Active;
                    }
                }
            }
            else
            {
                st = new List<G_TalentStatus>();
                ScriptInfo.GetTalentStatus(talents[i], st);
                if (st[0].iPrevID != 0 && false == m_TalentData.ContainsKey(st[0].iPrevID))
                {
                    foreach (Talent unobj in listTalent)
                    {
                        if (unobj.name == talents[i].ToString())
                        {
                            unobj.Status = (int)Talent.StatusType.Lock;
                        }
                    }
                    continue;
                }

                // If several talents qualify, the last one processed is kept as NextTalent.
                NextTalent = talents[i];
                goNextTalent = pnTalent.transform.FindChild(talents[i].ToString()).gameObject;
                goNextTalent.GetComponent<Talent>().Status = (int)Talent.StatusType.Awaken;

                // With no requested talent, each awakened node is clicked in turn, so the last
                // click sets the shown selection.
                if (SelectedTalent == 0)
                {
                    goNextTalent.SendMessage("OnClick");
                }
            }
        }

        if (SelectedTalent != 0)
        {
            // A requested talent is clicked after the loop and wins over the awakened one; its
            // node must be on this page for FindChild to return it.
            pnTalent.transform.FindChild(SelectedTalent.ToString()).gameObject.SendMessage("OnClick");
        }
    }
    public override void ShowItemTip(System.Object obj)
    {
        // SkillSlot selections show the skill tip; anything that is not a Talent then stops at the
        // null check below.
        if (obj is SkillSlot)
        {
            SkillSlot slot = obj as SkillSlot;
            if (slot.Obj)
            {
                SkillTip.Show(Unit.goTemp, slot.Obj as Skill);
            }
        }
        Talent talentobj = obj as Talent;
        if (talentobj == null)
        {
            return;
        }

        UILabel label = lbEffect;
        List<G_TalentStatus> ls = talentobj.getBase();
        if (ls.Count > 0)
        {
            int nMasterPT = TownMain.GetMasterInfo( ).iPotential;
            G_TalentStatus info = ls[0];
            // Red when potential is below the cost. Example: potential 30 and iTalentNum -50 give
            // -20, so red; the slider is 30/50 = 0.6 and reads "30/50".
            string strFormat = (nMasterPT + info.iTalentNum < 0) ? "[FF0000]" : "[00FF00]";
            sliTalent.sliderValue = (float)nMasterPT / (float)( - info.iTalentNum );
            sliTalent.GetComponentInChildren<UILabel>().text = nMasterPT.ToString() + "/" + -info.iTalentNum;
            lbTalent.text = UILabelEx.Format("[00FF00]【{0}】[-]\\n需要", UILabelEx.Get( Converter.RealTrim(ref info.strName)))
                + strFormat + (-info.iTalentNum) + UILabelEx.Get("[-]潜能点");
            label.text = GlobalMethod.getIDStr(info.iTalentID);
            // Rows with iTargetID 1..10 apply only when it matches the player's occupation; rows
            // with any other target always show.
            foreach (G_TalentStatus gts in ls)
            {
                if (gts.iTargetID < 11 && gts.iTargetID > 0)
                {
                    if (gts.iTargetID != TownMain.MasterInfo.iOccupation)
                    {
                        continue;
                    }
                }
                
                // Each nonzero stat adds one line; float stats count as zero within 0.000001, and
                // the number passed selects the stat's label in strTalentStat.
                if (gts.iHealth != 0)
                {
                    label.text = label.text + "\n" + strTalentStat(13, gts.iHealth);
                }
                if (gts.iMana != 0)
                {
                    label.text = label.text + "\n" + strTalentStat(15,gts.iMana);
                }
                if (gts.iStrength != 0)
                {
                    label.text = label.text + "\n" + strTalentStat(18, gts.iStrength);
                }
                if (gts.iAgility != 0)
                {
                    label.text = label.text + "\n" + strTalentStat(19, gts.iAgility);
                }
                if (gts.iIntellect != 0)
                {
                    label.text = label.text + "\n" + strTalentStat(20, gts.iIntellect);
                }
                if (gts.iSpirit != 0)
                {
                    label.text = label.text + "\n" + strTalentStat(21, gts.iSpirit);
                }
                if (gts.iAttack != 0)
                {
                    label.text = label.text + "\n" + strTalentStat(16, gts.iAttack);
                }
                if (gts.iDefence != 0)
                {
                    label.text = label.text + "\n" + strTalentStat(17, gts.iDefence);
                }
                if (Mathf.Abs(gts.fHitRate) > 0.000001f)
                {
                    label.text = label.text + "\n" + strTalentStat(22, gts.fHitRate);
                }
                if (Mathf.Abs(gts.fDodgeRate) > 0.000001f)
                {
                    label.text = label.text + "\n" + strTalentStat(23, gts.fDodgeRate);
                }
                if (Mathf.Abs(gts.fCritRate) > 0.000001f)
                {
                    label.text = label.text + "\n" + strTalentStat(24, gts.fCritRate);
                }
                if (Mathf.Abs(gts.fResilient) > 0.000001f)
                {
                    label.text = label.text + "\n" + strTalentStat(25, gts.fResilient);
                }
                if (Mathf.Abs(gts.fHealthPercent) > 0.000001f)
                {
                    label.text = label.text + "\n" + strTalentStat(14, gts.fHealthPercent);
                }
                if (Mathf.Abs(gts.fDmgIncPercent) > 0.000001f)
                {
                    label.text = label.text + "\n" + strTalentStat(26, gts.fDmgIncPercent);
                }
                if (Mathf.Abs(gts.fDmgDecPercent) > 0.000001f)
                {
                    label.text = label.text + "\n" + strTalentStat(27, gts.fDmgDecPercent);
                }
                if (gts.iHPRecover != 0) 
                {
                    label.text += "\n"+strTalentStat(41, gts.iHPRecover); 
                }
                if (gts.iMPRecover != 0) 
                {
                    label.text += "\n" + strTalentStat(42, gts.iMPRecover);
                }
                G_SkillMain skill;
                skill = new G_SkillMain();
                // With several rows, the last row decides whether the skill slot is shown.
                if (ScriptInfo.GetSkillMain( gts.iSkillID, ref skill ) != 0)
                {
                    skillLearn.gameObject.SetActive(true);
                    CMD_G_SkillData sd = new CMD_G_SkillData();
                    sd.iID = skill.iID;
                    skillLearn.AddObj(sd, null);
                }
                else
                {
                    skillLearn.gameObject.SetActive(false);
                }
            }
        }
        // The learn button turns green only when the node is Awaken and potential covers the cost
        // (slider at 1 or more); otherwise it is grey.
        if (talentobj.Data.iStatus == (int)Talent.StatusType.Awaken && sliTalent.sliderValue >= 1)
        {
            btnLearn.normalSprite = "bt_lv";
            btnLearn.hoverSprite = "bt_lv";
            btnLearn.pressedSprite ="bt_cheng";
        }
        else
        {
            btnLearn.normalSprite = "bt_hui";
            btnLearn.hoverSprite = "bt_hui";
            btnLearn.pressedSprite = "bt_hui";
        }

        btnLearn.target.spriteName = btnLearn.normalSprite; 
    }
    /// <summary>
    /// Second stage after the arc: a one-shot animation plays on the arc sprite at 11 fps, and its
    /// end handler cleans up, while the node grows to 1.2 over half of scaleDura.
    /// </summary>
    void OnTweenArcFinished(UITweener tw)
    {
        UISpriteAnimationEx uieff;
        uieff = tw.gameObject.AddComponent<UISpriteAnimationEx>();
        uieff.SetCurSprite("4015_2_", false, OnAnimationEnd);
        uieff.AniOnce();
        uieff.mFPS = 11;

        TweenScale twLarge = mTal.gameObject.AddComponent<TweenScale>();
        twLarge.from = mTal.transform.localScale;
        twLarge.to = new Vector3(1.2f, 1.2f, 1.0f);
        twLarge.duration = scaleDura / 2;
        twLarge.onFinished = OnTweenScaleLarge;
    }
    void OnAnimationEnd(GameObject go)
    {
        // Removes the arc sprite and gives back the learn button's collider that
        // AnimationGainTalent disabled.
        GameObject.Destroy(mTwArc.gameObject);

        GlobalMethod.SetColliderEnable(btnLearn.gameObject, true, true);
    }
    void OnTweenScaleLarge(UITweener tw)
    {
        TweenScale twSmall = mTal.gameObject.AddComponent<TweenScale>();
        twSmall.from = mTal.transform.localScale;
        twSmall.to = Vector3.one;
        twSmall.duration = scaleDura / 2;
        twSmall.onFinished = OnTweenScaleSmall;
        // The finished tween component is destroyed so repeated gains do not stack TweenScale
        // components on the node.
        GameObject.Destroy(tw);
    }
    void OnTweenScaleSmall(UITweener tw)
    {
        // Only after the pulse does the node become Active.
        mTal.Status = (int)Talent.StatusType.Active;
        GameObject.Destroy(tw);

        // If every node in the pool is Active, hidden ones included, the view moves to the next
        // page; OnButtonNext ignores this on the last page.
        foreach (Talent obj in listTalent)
        {
            if (obj.Status != (int)Talent.StatusType.Active)
            {
                return;
            }
        }
        OnButtonNext(null);
    }
    #endregion

    #region 使用客户方法
    public void AnimationGainTalent(int talentID)
    {
        // Finds the node by its talent-ID name, so the talent must be on the page currently shown.
        mTal = pnTalent.transform.FindChild(talentID.ToString()).GetComponent<Talent>();

        // The arc runs from the slider's parent, pulled 3 units toward the camera, to just in
        // front of the node.
        Vector3 src = sliTalent.transform.parent.localPosition + new Vector3(0, 0, -3);
        Vector3 dst = mTal.transform.localPosition - new Vector3(0, 0, 1);
        // The sprite is created without an atlas. The tween is attached in the atlas-load
        // callback, and only if the sprite still exists then.
        UISprite sp = NGUITools.AddSprite(pnTalent, null, "4015_1");

        AssetBundleLoader.LoadAtlas("DynamicPrefabs/UIEffects/ui_4015", sp, delegate(UIAtlas atlas, UISprite s)
        {
            if (s)
            {
                mTwArc = s.gameObject.AddComponent<TweenArc>();
                mTwArc.from = src;
                mTwArc.to = dst;
                mTwArc.duration = 1.0f;
                mTwArc.onFinished = OnTweenArcFinished;
                mTwArc.directToDest = true;
                mTwArc.method = UITweener.Method.EaseInOut;
            }
        });

        // The node stays Awaken during the flight, and the learn button's collider stays off until
        // OnAnimationEnd.
        mTal.Status = (int)Talent.StatusType.Awaken;
        GlobalMethod.SetColliderEnable(btnLearn.gameObject, false, true);

        G_TalentStatus info = mTal.getBase()[0];
        AudioMain.PlaySoundAudio(AudioMain.AUDIO_NAME_ARMYUP, AudioMain.STYLE.New);
        Toast.Show(UILabelEx.Format("获得[00FF00]{0}[-]", UILabelEx.Get(Converter.RealTrim(ref info.strName))), null, "DynamicPrefabs/UIToast/Toast");
    }
    /// <summary>
    /// Returns the potential left after paying the cost (iTalentNum is negative) and rewrites
    /// iTalentID: -1 with result 0 if already owned, 0 if it is the awakened NextTalent, or
    /// NextTalent's ID when another talent must come first. Example: potential 40, cost -50 gives
    /// -10, i.e. 10 short.
    /// </summary>
    public int CheckTalentLearnable(ref int iTalentID)
    {
        if (m_TalentData.ContainsKey(iTalentID))
        {
            iTalentID = -1;
            return 0;
        }

        int iTalentNum = 0;
        List<G_TalentStatus> ls = new List<G_TalentStatus>();
        ScriptInfo.GetTalentStatus( iTalentID, ls);
        if (ls != null)
        {
            if (iTalentID == NextTalent)
            {
                iTalentID = 0;
            }
            else
            {
                iTalentID = NextTalent;
            }
            iTalentNum = ls[0].iTalentNum + TownMain.MasterInfo.iPotential;
           
        }
        return iTalentNum;
    }
    /// <summary>
    /// Static scan over groups in order for the first unowned talent that has status rows. id gets
    /// its ID, negated when the player's grade is too low, and the raw negative iTalentNum is
    /// returned. Returns 0 with id 0 when nothing qualifies.
    /// </summary>
    public static int GetNextTalentNum(out int id)
    {
        int[] tgids = new int[10];
        int nTG = ScriptInfo.GetTalentGroupList(ref tgids);

        id = 0;
        int[] talents = new int[30];
        int nTalent;
        for (int i = 0; i < nTG; i++)
        {
            nTalent = ScriptInfo.GetTalentList(tgids[i], ref talents);
            for (int j = 0; j < nTalent; j++)
            {
                if (false == PlayerData.MyData.hasData((int)MASTER_DATA.TALENT, talents[j]))
                {
                    List<G_TalentStatus> ls = new List<G_TalentStatus>();
                    if ( ScriptInfo.GetTalentStatus(talents[j], ls) > 0)
                    {
                        id = ls[0].iTalentID;
                        if( ls[0].iMasterGrade > TownMain.MasterInfo.iGrade )
                        {
                            id = -id;
                        }

                        return ls[0].iTalentNum;
                    }
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Looks the stat ID up in GWord.dictAttrType for its label; an unknown ID yields an empty
    /// string, though callers still add the newline.
    /// </summary>
    private static string strTalentStat(int statID, float statValue) 
    {
        string b;
        if (GWord.dictAttrType.TryGetValue(statID, out b)) 
        {
            string sValue = EquipmentTip.AttrFormat(statID, statValue, false);
            return "[FFEEAC]" + UILabelEx.Get(b) + "：[-][00FF00]+" + sValue + "[-]"; 
        }
        return string.Empty;
    }
    /// <summary>
    /// Same lookup as strTalentStat, but the label and value share one colour, for the group
    /// summary.
    /// </summary>
    private static string strGroupStat(int statID, float statValue)
    {
        string b;
        if (GWord.dictAttrType.TryGetValue(statID, out b))
        {
            string sValue = EquipmentTip.AttrFormat(statID, statValue, false);
            return "[0E7300]" + UILabelEx.Get(b) + "： +" + sValue + "[-]";
        }
        return string.Empty;
    }
    /// <summary>
    /// Merges rows from all given groups by iTargetID, summing each stat, and emits one text block
    /// per target. Example: two groups that both give target 3 an iAttack of 10 and 15 produce one
    /// block with 25.
    /// </summary>
    public static string MakeGroupAttr(int[] groupIDs)
    {
        List<G_TalentGroup> targetInfo = new List<G_TalentGroup>();
        XMap<int, System.Object> mapGroup = new XMap<int, System.Object>();
        foreach (int ggid in groupIDs)
        {
            // Cleared each pass so only this group's rows are iterated.
            targetInfo.Clear();
            if (0 < ScriptInfo.GetTalentGroup(ggid, targetInfo))
            {
                foreach (G_TalentGroup gtg in targetInfo)
                {
                    System.Object obj = null;
                    G_TalentGroup tg;
                    if (false == mapGroup.TryGetValue(gtg.iTargetID, out obj))
                    {
                        tg = new G_TalentGroup(); tg.iTargetID = gtg.iTargetID;
                    }
                    else
                    {
                        tg = (G_TalentGroup)obj; 
                    }       
                  
                    if (gtg.iHealth != 0) { tg.iHealth += gtg.iHealth; }
                    if (gtg.iMana != 0) { tg.iMana += gtg.iMana; }
                    if (gtg.iStrength != 0) { tg.iStrength += gtg.iStrength; }
                    if (gtg.iAgility != 0) { tg.iAgility += gtg.iAgility; }
                    if (gtg.iIntellect != 0) { tg.iIntellect += gtg.iIntellect; }
                    if (gtg.iSpirit != 0) { tg.iSpirit += gtg.iSpirit; }
                    if (gtg.iAttack != 0) { tg.iAttack += gtg.iAttack; }
                    if (gtg.iDefence != 0) { tg.iDefence += gtg.iDefence; }
                    if (Mathf.Abs(gtg.fHitRate) > 0.000001f) { tg.fHitRate += gtg.fHitRate; }
                    if (Mathf.Abs(gtg.fDodgeRate) > 0.000001f) { tg.fDodgeRate += gtg.fDodgeRate; }
                    if (Mathf.Abs(gtg.fCritRate) > 0.000001f) { tg.fCritRate += gtg.fCritRate; }
                    if (Mathf.Abs(gtg.fResilient) > 0.000001f) { tg.fResilient += gtg.fResilient; }
                    if (Mathf.Abs(gtg.fHealthPercent) > 0.000001f) { tg.fHealthPercent += gtg.fHealthPercent; }
                    if (Mathf.Abs(gtg.fDmgIncPercent) > 0.000001f) { tg.fDmgIncPercent += gtg.fDmgIncPercent; }
                    if (Mathf.Abs(gtg.fDmgDecPercent) > 0.000001f) { tg.fDmgDecPercent += gtg.fDmgDecPercent; }
                    if (gtg.iHPRecover != 0) { tg.iHPRecover += gtg.iHPRecover; }
                    if (gtg.iMPRecover != 0) { tg.iMPRecover += gtg.iMPRecover; }               

                    // The summed value is stored back under its target ID, replacing an existing
                    // entry or adding a new one.
                    if (mapGroup.ContainsKey(gtg.iTargetID))
                    {
                        mapGroup[tg.iTargetID] = tg;
                    }
                    else
                    {
                        mapGroup.Add(tg.iTargetID, tg);
                    }
                }
            }
        }

        string sRtn = string.Empty;
        foreach (G_TalentGroup rtg in mapGroup.Values)
        {
            // Each block opens with the target's name from Talent.TargetMap, then one line per
            // nonzero summed stat.
            sRtn += UILabelEx.Format("[692A00]{0}获得:[-]", UILabelEx.Get(Talent.TargetMap[rtg.iTargetID]));
            if (rtg.iHealth != 0)
            {
                sRtn += "\n" + strGroupStat(13, rtg.iHealth);
            }
            if (rtg.iMana != 0)
            {
                sRtn += "\n" + strGroupStat(15, rtg.iMana);
            }
            if (rtg.iStrength != 0)
            {
                sRtn += "\n" + strGroupStat(18, rtg.iStrength);
            }
            if (rtg.iAgility != 0)
            {
                sRtn += "\n" + strGroupStat(19, rtg.iAgility);
            }
            if (rtg.iIntellect != 0)
            {
                sRtn += "\n" + strGroupStat(20, rtg.iIntellect);
            }
            if (rtg.iSpirit != 0)
            {
                sRtn += "\n" + strGroupStat(21, rtg.iSpirit);
            }
            if (rtg.iAttack != 0)
            {
                sRtn += "\n" + strGroupStat(16, rtg.iAttack);
            }
            if (rtg.iDefence != 0)
            {
                sRtn += "\n" + strGroupStat(17, rtg.iDefence);
            }
            if (Mathf.Abs(rtg.fHitRate) > 0.000001f)
            {
                sRtn += "\n" + strGroupStat(22, rtg.fHitRate);
            }
            if (Mathf.Abs(rtg.fDodgeRate) > 0.000001f)
            {
                sRtn += "\n" + strGroupStat(23, rtg.fDodgeRate);
            }
            if (Mathf.Abs(rtg.fCritRate) > 0.000001f)
            {
                sRtn += "\n" + strGroupStat(24, rtg.fCritRate);
            }
            if (Mathf.Abs(rtg.fResilient) > 0.000001f)
            {
                sRtn += "\n" + strGroupStat(25, rtg.fResilient);
            }
            if (Mathf.Abs(rtg.fHealthPercent) > 0.000001f)
            {
                sRtn += "\n" + strGroupStat(14, rtg.fHealthPercent);
            }
            if (Mathf.Abs(rtg.fDmgIncPercent) > 0.000001f)
            {
                sRtn += "\n" + strGroupStat(26, rtg.fDmgIncPercent);
            }
            if (Mathf.Abs(rtg.fDmgDecPercent) > 0.000001f)
            {
                sRtn += "\n" + strGroupStat(27, rtg.fDmgDecPercent);
            }
            if (rtg.iHPRecover != 0) 
            {
                sRtn += "\n" + strGroupStat( 41, rtg.iHPRecover); 
            }
            if (rtg.iMPRecover != 0) 
            {
                sRtn += "\n" + strGroupStat( 42, rtg.iMPRecover);
            }
   
            G_SkillMain skill;
            
            skill = new G_SkillMain();
            ScriptInfo.GetSkillMain(rtg.iSkillID, ref skill);
            if (rtg.iSkillID != 0)
            {
                sRtn += "\n技能[" + Converter.RealTrim(ref skill.szName) + "]";
            }

            skill = new G_SkillMain();
            if (ScriptInfo.GetSkillMain(rtg.iSkillID, ref skill) != 0)
            {
                sRtn += "\n[00ffff]" + Converter.RealTrim(ref skill.szDesc);
            }

            // A blank line separates one target's block from the next.
            sRtn += "\n\n";
        }

        return sRtn;
    }
    #endregion
}
