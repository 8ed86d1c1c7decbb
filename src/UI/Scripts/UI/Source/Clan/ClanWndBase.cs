using UnityEngine;

public class ClanWndBase : MasterWnd {
    protected const int MONSTER_GRP_SCENE_ID = 1;

    public UIPanel pnClip;

    Transform mTrans;
    /// <summary>
    /// The transform is looked up once and reused afterwards.
    /// </summary>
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
        // The sub panel is created before base.Init runs, so it already exists during
        // initialisation.
        Unit.CreateSubPanel(gameObject);
        base.Init(param);
    }

	// Use this for initialization
	void Start ()
    {
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
