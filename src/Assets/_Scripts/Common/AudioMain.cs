/*
 * Plays background music and short sound effects on one persistent object that is created on first
 * use. Music uses a looping source kept in mMusic. Each effect reuses any other idle source on the
 * object or adds a new one, so sources grow only to the largest number of effects that overlap.
 * bMusicOn and bSoundOn gate playback, and LastSound records the requested name even when sound is
 * off.
 */
using UnityEngine;

/// <summary>
/// 声音: 背景音乐和音效. 音效按名字从 Audio/ 下加载. 最近播放的音效记在 LastSound.
/// </summary>
public class AudioMain : MonoBehaviour
{
	public enum STYLE
	{
		New,		// 总是新播一个
		NotOver,	// 同名的没播完时不播
	}

	public const string AUDIO_NAME_ARMYUP = "armyup";
	public const string AUDIO_NAME_BATTLE_LOSE = "battle_lose";
	public const string AUDIO_NAME_BATTLE_WIN = "battle_win";
	public const string AUDIO_NAME_BUILD = "build";
	public const string AUDIO_NAME_BUILDING_UP = "building_up";
	public const string AUDIO_NAME_CLICKBUILDING = "clickbuilding";
	public const string AUDIO_NAME_FIREWORKS = "fireworks";
	public const string AUDIO_NAME_MASTER_UP = "master_up";
	public const string AUDIO_NAME_STARTWORK = "startwork";
	public const string AUDIO_NAME_STOPWORK = "stopwork";

	public const string AUDIO_PATH = "Audio/";

	public static bool bMusicOn = true;
	public static bool bSoundOn = true;
	public static string LastSound = string.Empty;

	static AudioMain mInstance;
	AudioSource mMusic;

	static AudioMain Instance
	{
		get
		{
			if (mInstance == null)
			{
				GameObject go = new GameObject("AudioMain");
				DontDestroyOnLoad(go);
				mInstance = go.AddComponent<AudioMain>();
				mInstance.mMusic = go.AddComponent<AudioSource>();
				mInstance.mMusic.loop = true;
			}
			return mInstance;
		}
	}

	public static void PlayMusicAudio(AudioClip clip)
	{
		AudioSource src = Instance.mMusic;
		src.clip = clip;
		// With music off or no clip, the clip is still assigned but the source is stopped.
		if (bMusicOn && clip != null)
			src.Play();
		else
			src.Stop();
	}

	public static void PlaySoundAudio(string name, STYLE style = STYLE.New)
	{
		LastSound = name;
		if (!bSoundOn || string.IsNullOrEmpty(name))
			return;
		AudioSource[] sources = Instance.GetComponents<AudioSource>();
		// NotOver skips the request while a non-music source is already playing a clip with the
		// same name. This relies on LoadClip naming each clip after the request.
		if (style == STYLE.NotOver)
		{
			foreach (AudioSource s in sources)
			{
				if (s != Instance.mMusic && s.clip != null && s.clip.name == name && s.isPlaying)
					return;
			}
		}
		AudioSource src = null;
		foreach (AudioSource s in sources)
		{
			if (s != Instance.mMusic && !s.isPlaying)
			{
				src = s;
				break;
			}
		}
		if (src == null)
			src = Instance.gameObject.AddComponent<AudioSource>();
		src.clip = LoadClip(name);
		src.Play();
	}

	/// 播放场景里带的音效
	public static void PlaySoundAudio(AudioClip clip, float fVolume)
	{
		// The name is recorded before the sound switch is checked, as in the named overload.
		LastSound = clip != null ? clip.name : string.Empty;
		if (!bSoundOn || clip == null)
			return;
		AudioSource src = null;
		foreach (AudioSource s in Instance.GetComponents<AudioSource>())
		{
			if (s != Instance.mMusic && !s.isPlaying)
			{
				src = s;
				break;
			}
		}
		if (src == null)
			src = Instance.gameObject.AddComponent<AudioSource>();
		src.clip = clip;
		src.Play();
	}

	static AudioClip LoadClip(string name)
	{
		AudioClip clip = Resources.Load(AUDIO_PATH + name, typeof(AudioClip)) as AudioClip;
		// Renames the clip to the requested name so the NotOver check can match it.
		if (clip != null)
			clip.name = name;
		return clip;
	}
}
