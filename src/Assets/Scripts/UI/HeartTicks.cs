/*
 * Keeps at most one registered object that sends an empty-payload heartbeat each time ten seconds
 * have accumulated.
 */
using UnityEngine;

/// <summary>
/// 心跳：战斗中没有别的请求，每隔 HEART_TIME 秒向游戏服务器发一次 MAIN_G_HEART_BEAT 保持连接。
/// RegisterHeart 在当前场景里登记一个心跳，场景切换时随之结束。
/// </summary>
public class HeartTicks : MonoBehaviour
{
    public const float HEART_TIME = 10.0f;

    private static HeartTicks m_Instance;
    private float m_fTimer = 0.0f;

    public static void RegisterHeart()
    {
        if (m_Instance != null)
            return;
        m_Instance = new GameObject("HeartTicks").AddComponent<HeartTicks>();
    }

    void Update()
    {
        m_fTimer += Time.deltaTime;
        if (m_fTimer < HEART_TIME)
            return;
        // Resetting to zero instead of subtracting drops the leftover time, so beats are always at
        // least ten seconds apart.
        m_fTimer = 0.0f;
        HandleGameNetMessage.SendNetData(new byte[0], (uint)CMD_GAME.MAIN_G_HEART_BEAT, 0);
    }

    void OnDestroy()
    {
        // The identity check lets only the registered instance clear the static field, so the next
        // scene can register again.
        if (m_Instance == this)
            m_Instance = null;
    }
}
