/*
 * Fades the registered sprites between full alpha and m_fMinAlpha along a cosine, and restores
 * full alpha when the component is removed.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 选中建筑时图片一明一暗地闪
/// </summary>
public class SpriteBlink : MonoBehaviour
{
	public float m_fSpeed = 2;
	public float m_fMinAlpha = 0.5f;

	private List<UISprite> m_sprites = new List<UISprite>();
	private float m_fTime;

	public void AddSprite(UISprite sprite)
	{
		if (sprite != null && !m_sprites.Contains(sprite))
		{
			m_sprites.Add(sprite);
		}
	}

	void Update()
	{
		m_fTime += Time.deltaTime * m_fSpeed;
		// Example: with a minimum of 0.5, alpha is 1 at time 0 and 0.5 when m_fTime reaches 1,
		// which takes half a second at speed 2.
		float fAlpha = m_fMinAlpha + (1 - m_fMinAlpha) * (Mathf.Cos(m_fTime * Mathf.PI) + 1) / 2;
		foreach (UISprite sprite in m_sprites)
		{
			if (sprite != null)
			{
				sprite.alpha = fAlpha;
			}
		}
	}

	void OnDestroy()
	{
		foreach (UISprite sprite in m_sprites)
		{
			if (sprite != null)
			{
				sprite.alpha = 1;
			}
		}
	}
}
