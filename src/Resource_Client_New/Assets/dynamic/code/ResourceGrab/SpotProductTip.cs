/*
 * Shows floating +N output tips over the main UI's clan button and stacks them while several are
 * alive. The static Create either shows a tip at once or, when MainUI is not up yet, adds the
 * count to a saved total that the next Create folds in. Each tip rises, fades and then destroys
 * itself. A static list keeps live tips in order, and when one is removed the rest move to close
 * the gap.
 */
using UnityEngine;

/// <summary>
/// 资源点产出提示特效
/// </summary>
public class SpotProductTip : MonoBehaviour
{
    public PropItem m_prop;

    /// <summary>
    /// Output counted while MainUI was missing, held until it can be shown.
    /// </summary>
    private static int m_iTotalCount = 0;
    private static System.Collections.Generic.List<SpotProductTip> m_tipList = new System.Collections.Generic.List<SpotProductTip>();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public static void Create(G_NomalValue nValue)
    {
        // A zero count only flushes the saved total. For example, saving 10 and then 5 leaves 15;
        // a later call with 20 shows +35 and resets the total.
        if (nValue.iCount == 0)
        {
            //派发保存值
            if (null != MainUI.Singleton && 0 != m_iTotalCount)
            {
                nValue.iCount = m_iTotalCount;
                Create(MainUI.Singleton.btnClan.gameObject, nValue);
                m_iTotalCount = 0;
            }
        }
        else
        {
            if (null != MainUI.Singleton)
            {
                nValue.iCount += m_iTotalCount;
                Create(MainUI.Singleton.btnClan.gameObject, nValue);
                m_iTotalCount = 0;
            }
            else
            {
                m_iTotalCount += nValue.iCount;
            }
        }
    }
    public static void Create(GameObject parent, G_NomalValue nValue)
    {
        AssetBundleLoader.AddChild(parent, "DynamicPrefabs/ResourceGrab/SpotProductTip", nValue);
    }
    private void Ready(object param)
    {
        Init((G_NomalValue)param);
    }

    private void Init(G_NomalValue nValue)
    {
        m_prop.SetInfoNew(nValue, 30, 30, "+", false);

        // 启动飘动
        TweenPosition tp = gameObject.AddComponent<TweenPosition>();
        // Each live tip pushes a new one 25 units lower. With two tips alive, the new one moves
        // from y 0 to y 30.
        tp.from = new Vector3(0, 50 - 25 * m_tipList.Count, -10);
        tp.to = new Vector3(0, 80 - 25 * m_tipList.Count, -10);
        tp.duration = 1.0f;
        tp.onFinished = OnPopFinished;

        Debug.Log("Init");

        m_tipList.Add(this);
    }

    private void OnPopFinished(UITweener tween)
    {

        // The rise tween is removed first. The fade then waits one second and lasts half a second.
        Destroy(tween);

        TweenColor tc = gameObject.AddComponent<TweenColor>();
        tc.from = new Color(1, 1, 1, 1);
        tc.to = new Color(1, 1, 1, 0);
        tc.duration = 0.5f;
        tc.delay = 1.0f;
        tc.onFinished = OnColorFinished;
    }

    private void OnColorFinished(UITweener tween)
    {
        Destroy(gameObject);
    }

    private void OnDestroy()
    {
        // Remaining tips get new indices in list order, which closes the gap.
        m_tipList.Remove(this);
        int index = 0;
        foreach(SpotProductTip sp in m_tipList)
        {
            sp.ReSort(index++);
        }

        Debug.Log("oNdESTROY");
    }

    private void ReSort(int iIndex)
    {
        TweenPosition tp = gameObject.GetComponent<TweenPosition>();

        if (null == tp)
        {
            tp = gameObject.AddComponent<TweenPosition>();
        }


        tp.from = transform.localPosition;
        tp.to = new Vector3(0, 80 - 25 * iIndex, -10);
        tp.duration = 0.5f;
        // After moving to its new slot, the tip fades again, as it did after its first rise.
        tp.onFinished = OnPopFinished;
        tp.Reset();
    }

    public static void ClearSaveInfo()
    {
        // Drops any saved count that has not been shown yet.
        m_iTotalCount = 0;
    }

}
