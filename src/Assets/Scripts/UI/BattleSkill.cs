/*
 * Pulses the icon's scale with coroutines on this component. CastOnce restarts a single pulse;
 * AnimateNewSkill, which the caller must start, waits and then runs three pulses back to back.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 战斗界面下方领主的技能图标：施放时闪一下，新学会的技能放大提示
/// </summary>
public class BattleSkill : MonoBehaviour
{
    private const float CAST_TIME = 0.3f;
    private const float CAST_SCALE = 1.3f;

    /// <summary>
    /// 施放一次：图标放大后恢复
    /// </summary>
    public void CastOnce()
    {
        // Stops any pulse already running, so two coroutines never drive localScale at once.
        StopAllCoroutines();
        StartCoroutine(Flash(CAST_TIME, CAST_SCALE));
    }

    /// <summary>
    /// 新技能提示：等 delay 秒后连闪三次
    /// </summary>
    public IEnumerator AnimateNewSkill(float delay)
    {
        yield return new WaitForSeconds(delay);
        for (int i = 0; i < 3; i++)
            yield return StartCoroutine(Flash(CAST_TIME, CAST_SCALE));
    }

    IEnumerator Flash(float time, float scale)
    {
        float timer = 0f;
        while (timer < time)
        {
            timer += Time.deltaTime;
            // The scale follows half a sine wave: 1.0 at the start, 1.3 at 0.15 s, and back to 1.0
            // at 0.3 s.
            float s = 1f + (scale - 1f) * Mathf.Sin(Mathf.PI * Mathf.Clamp01(timer / time));
            transform.localScale = new Vector3(s, s, 1f);
            yield return null;
        }
        // Resets exactly, because the last frame's clamped value may not land on 1.
        transform.localScale = Vector3.one;
    }
}
