/*
 * Plays a frame animation on the UISprite of the same object by cycling through the atlas sprites
 * whose names start with the prefix, in sorted name order. The frame list is rebuilt whenever the
 * prefix changes or the sprite is first found. Update advances frames at mFPS and, when not
 * looping, hands off to Finish, which shows the default sprite and fires the one-shot callback.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 序列帧动画: 按 mFPS 依次显示图集中以 namePrefix 开头的图片.
/// m_bIsLoop 为 false 时播完一遍停在默认图片(SetDefaultSprite), 并调用结束回调.
/// </summary>
public class UISpriteAnimationEx : MonoBehaviour
{
	public delegate void OnFinished(GameObject go);

	public int mFPS = 30;
	public bool m_bIsLoop = true;

	string mPrefix = "";
	string mDefaultSprite;
	OnFinished mOnFinished;

	UISprite mSprite;
	List<string> mSpriteNames = new List<string>();
	float mDelta;
	int mIndex;
	/// <summary>
	/// Starts true, so a new component plays as soon as it updates.
	/// </summary>
	bool mActive = true;

	public string namePrefix
	{
		get { return mPrefix; }
		set
		{
			if (mPrefix != value)
			{
				mPrefix = value;
				RebuildSpriteList();
			}
		}
	}

	/// <summary>
	/// 播放以 strPrefix 开头的序列帧
	/// </summary>
	public void SetCurSprite(string strPrefix, bool bLoop, OnFinished onFinished)
	{
		m_bIsLoop = bLoop;
		mOnFinished = onFinished;
		mPrefix = strPrefix;
		RebuildSpriteList();
		Play();
	}

	/// <summary>
	/// 播放结束后显示的图片
	/// </summary>
	public void SetDefaultSprite(string strName)
	{
		mDefaultSprite = strName;
	}

	/// <summary>
	/// 只播放一遍
	/// </summary>
	public void AniOnce()
	{
		m_bIsLoop = false;
		Play();
	}

	void Play()
	{
		mIndex = 0;
		mDelta = 0f;
		mActive = true;
	}

	void Start()
	{
		RebuildSpriteList();
	}

	void Update()
	{
		if (!mActive || mFPS <= 0)
		{
			return;
		}

		if (mSprite == null)
		{
			RebuildSpriteList();
		}

		mDelta += Time.deltaTime;
		float rate = 1f / mFPS;
		// Catches up on several frames when one frame takes long; e.g. at 30 FPS a 0.1 s delta
		// advances three frames.
		while (mActive && mDelta >= rate)
		{
			mDelta -= rate;
			if (mIndex >= mSpriteNames.Count)
			{
				// An empty frame list ends playback even when looping.
				if (m_bIsLoop && mSpriteNames.Count > 0)
				{
					mIndex = 0;
				}
				else
				{
					Finish();
					return;
				}
			}
			if (mSprite != null)
			{
				mSprite.spriteName = mSpriteNames[mIndex];
				mSprite.MakePixelPerfect();
			}
			++mIndex;
		}
	}

	void Finish()
	{
		mActive = false;
		if (mSprite != null && !string.IsNullOrEmpty(mDefaultSprite))
		{
			mSprite.spriteName = mDefaultSprite;
			mSprite.MakePixelPerfect();
		}
		if (mOnFinished != null)
		{
			OnFinished fun = mOnFinished;
			// Cleared before the call so a callback that starts a new animation keeps its own new
			// callback.
			mOnFinished = null;
			fun(gameObject);
		}
	}

	void RebuildSpriteList()
	{
		if (mSprite == null)
		{
			mSprite = GetComponent<UISprite>();
		}
		mSpriteNames.Clear();
		if (mSprite != null && mSprite.atlas != null)
		{
			foreach (UIAtlas.Sprite sp in mSprite.atlas.spriteList)
			{
				// An empty prefix matches every sprite in the atlas.
				if (string.IsNullOrEmpty(mPrefix) || sp.name.StartsWith(mPrefix))
				{
					mSpriteNames.Add(sp.name);
				}
			}
			mSpriteNames.Sort();
		}
	}
}
