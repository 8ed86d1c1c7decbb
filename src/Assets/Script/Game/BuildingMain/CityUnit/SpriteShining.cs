/*
 * Swaps a sprite's atlas between a normal and a highlight atlas every m_fInterval seconds, and
 * puts the normal atlas back when destroyed.
 */
using UnityEngine;

/// <summary>
/// 建筑闪光: 图片在原图集和高亮图集之间来回切换, 移除时恢复原图集.
/// </summary>
public class SpriteShining : MonoBehaviour
{
	public float m_fInterval = 0.5f;

	private UISprite m_sprite;
	private UIAtlas m_atlasNormal;
	private UIAtlas m_atlasShining;
	private float m_fTime;
	private bool m_bShining;

	/// <summary>
	/// 在 go 的图片上开始闪光, iStartIndex 为 1 时先显示高亮图集
	/// </summary>
	public static SpriteShining StartShining(GameObject go, UIAtlas atlasNormal, UIAtlas atlasShining, int iStartIndex)
	{
		// Reusing the component resets the timer and the atlases, so a repeated call restarts the
		// cycle.
		SpriteShining shining = go.GetComponent<SpriteShining>();
		if (shining == null)
		{
			shining = go.AddComponent<SpriteShining>();
		}
		shining.m_sprite = go.GetComponent<UISprite>();
		shining.m_atlasNormal = atlasNormal;
		shining.m_atlasShining = atlasShining;
		shining.m_fTime = 0;
		shining.SetShining(iStartIndex == 1);
		return shining;
	}

	void Update()
	{
		m_fTime += Time.deltaTime;
		if (m_fTime >= m_fInterval)
		{
			m_fTime = 0;
			SetShining(!m_bShining);
		}
	}

	void SetShining(bool bShining)
	{
		m_bShining = bShining;
		if (m_sprite != null)
		{
			// Without a highlight atlas, the sprite stays on the normal atlas while the flag keeps
			// toggling.
			m_sprite.atlas = bShining && m_atlasShining != null ? m_atlasShining : m_atlasNormal;
		}
	}

	void OnDestroy()
	{
		if (m_sprite != null)
		{
			m_sprite.atlas = m_atlasNormal;
		}
	}
}
