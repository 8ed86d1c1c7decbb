/*
 * Runs the opening story screen. A second after Start it looks up the 片头动画 script for the current
 * step and types its text into mLabelStory. Clicks either finish the typing or advance a step, the
 * back button steps back, and when a step has no script the battle is requested through
 * DuplicateMessage. LateUpdate watches DuplicateMessage.flagBattle and, once it is set, spawns the
 * battle loading prefab and switches to the Battle scene.
 */
using UnityEngine;
using Engine;
using PVP;
using System.Collections;
using System.Collections.Generic;

public class OpeningStory : MonoBehaviour
{
    public LabelStory mLabelStory; //文字
    public GameObject mButtonSkip;      //跳过
    public GameObject mButtonBack;     //上一步
    public GameObject mButtonBattle;    //直接战斗
    public UISprite mSpriteCircle;      //圆形激活按钮
    public UISprite mSpriteHand;      //箭头激活按钮
    /// <summary>
    /// Steps are 1-based keys of the 片头动画 script; Create sets this from its step argument.
    /// </summary>
    public int mStep = 1;               //当前步骤
    private int mStepMax = 33;          //总步
    private bool mIsStart = false;      //是否已经开始
    public static bool mIsExit = false; //移除战斗界面
    private bool bClick = false;

    void Start()
    {
       
        StartCoroutine(WaitToStart(1.0f));
    }

    void Update()
    {
        if (!mIsStart)
        {
            return;
        }

        //旋转
        if (mLabelStory.IsEnd())
        {
            // With the text complete the spinner is hidden and the hand shown to invite a click;
            // while typing it is the other way round.
            mSpriteCircle.gameObject.SetActive(false);
            mSpriteHand.gameObject.SetActive(true);
        }
        else
        {
            mSpriteCircle.gameObject.SetActive(true);
            mSpriteHand.gameObject.SetActive(false);
        }

        // 360 degrees times the frame time makes one full turn per second.
        mSpriteCircle.cachedTransform.Rotate(new Vector3(0, 0, 360 * Time.deltaTime));
    }

    void LateUpdate()
    {
        // Nothing happens while ScreenCapture.CaptureFlag is set, so loading waits until the
        // capture ends.
        if(DuplicateMessage.flagBattle && !ScreenCapture.CaptureFlag)
        {
            DuplicateMessage.flagBattle = false;    //只能让战斗初始化一次
            AssetBundleLoader.AddChild(null, "DynamicPrefabs/LoadBattle", null, delegate(GameObject go)
            {
                go.transform.localPosition = new Vector3(0f, 0f, -1.8f);
                DontDestroyOnLoad(go);
   
                BattleMain.m_BattleType = BattleMain.BattleType.Scene;
                BattleMain.m_bMultiplayerBattle = false;
                BattleMain.m_iSceneBg = 5;
                

                // If Loading already targets Battle the scene is loaded directly instead of
                // through Loading.LoadLevel.
                if(Loading.NextLevelName != "Battle")
                {
                    Loading.LoadLevel("Battle");
                }
                else
                {
                    Application.LoadLevel("Battle");
                }
                
            });
        }
    }

    IEnumerator WaitToStart(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        StoryStep();

        mIsStart = true;
    }

    //显示第几步
    private bool StoryStep()
    {
        Init();
        GuideDialog.Param param = new GuideDialog.Param();

        if (GuideStoryChapter.FindStroyScript(ref param, GuideStory.Cond.片头动画, mStep))
        {
            mLabelStory.SetText(param.content, 0.05f);

            return true;
        }
        return false;
    }


    void Init()
    {
        GlobalMethod.RegistObjectMessage(this.mButtonBattle, base.gameObject, "ButtonBattle", UIButtonMessage.Trigger.OnClick, true);
    }

    /// <summary>
    /// 直接战斗
    /// </summary>
    void ButtonBattle()
    {
        // mStep becomes 33 and ButtonSkip raises it to 34, so the battle loads unless a script
        // exists for step 34.
        mStep = mStepMax;
        ButtonSkip();
    }

    //跳过
    void ButtonSkip()
    {
        ++this.mStep;
        // bClick keeps repeated clicks past the last step from requesting the battle more than
        // once.
        if (!this.StoryStep() && !bClick)
        {
            Debug.LogError("++++++++++++++++++++++++++");
            this.bClick = true;
            DuplicateMessage.LoadBattle();
        }
    }

    //上一步
    void ButtonBack()
    {
        if (mStep > 1)
        {
            --mStep;
            StoryStep();
        }
        
    }

    /// <summary>
    /// Clicks are ignored until the first step is shown; afterwards a click finishes the typing, or
    /// advances if the text is already complete.
    /// </summary>
    void OnClick()
    {
        if (!mIsStart)
        {
            return;
        }
        if (this.mLabelStory.IsEnd())
        {
            ButtonSkip();
            return;
        }
        this.mLabelStory.DisplayText();
    }

    public static void Create(int step = 1, GameObject parent = null)
    {
        if (parent == null)
        {
            parent = GameObject.Find("PanelUI 1 Window");
        }
        AssetBundleLoader.AddChild(parent, "DynamicPrefabs/WindowPrefab/OpeningStory", null, delegate(GameObject go)
        {
            if (go != null)
            {
                go.GetComponent<OpeningStory>().mStep = step;
                mIsExit = true;
            }
        });
    }

}
