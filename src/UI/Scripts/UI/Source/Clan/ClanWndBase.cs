using UnityEngine;

public class ClanWndBase : MasterWnd {
    protected const int MONSTER_GRP_SCENE_ID = 1;

    public UIPanel pnClip;

    Transform mTrans;
    public Transform cachedTransform
    {
        get
        {
            if (mTrans == null)
            {
                mTrans = transform;
            }
            return mTrans;
        }
    }

    /// 窗口的临时面板(Unit.goTemp): 提示、菜单、对话框放在这里
    protected override void Init(object param = null)
    {
        Unit.CreateSubPanel(gameObject);
        base.Init(param);
    }

    /// 框架的页签(frame/Button1, Button2 ...)各打开哪个窗口; 预制没有给出时补上, 本窗口的页签为选中的
    protected void InitTabs(string frame, params string[] wnds)
    {
        for (int i = 0; i < wnds.Length; i++)
        {
            ButtonWnd btn = cachedTransform.Find(frame + "/Button" + (i + 1)).GetComponent<ButtonWnd>();
            if (string.IsNullOrEmpty(btn.StrWnd))
            {
                btn.StrWnd = wnds[i];
                btn.startsChecked = wnds[i] == mPath;
            }
        }
    }

	// Use this for initialization
	void Start ()
    {
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
