using UnityEngine;

/// <summary>
/// 沿弧线从 from 移到 to (本地坐标). directToDest 为真时弧线直接落在 to, 否则越过 to 再落回.
/// </summary>
public class TweenArc : UITweener
{
    public Vector3 from;
    public Vector3 to;
    public float height = 100f;     // 弧线的高度
    public bool directToDest = false;

    Transform mTrans;

    public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        Vector3 pos = from * (1f - factor) + to * factor;
        float arc = directToDest ? Mathf.Sin(Mathf.PI * factor) : Mathf.Sin(Mathf.PI * factor * 0.75f) - factor * Mathf.Sin(Mathf.PI * 0.75f);
        pos.y += height * arc;
        cachedTransform.localPosition = pos;
    }
}
