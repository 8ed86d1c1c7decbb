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

	// Use this for initialization
	void Start ()
    {
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
