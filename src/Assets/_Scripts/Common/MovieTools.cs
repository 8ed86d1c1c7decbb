/*
 * Keeps the MovieTools object alive across scene loads and declares a finish callback that
 * receives a GameObject.
 */
using UnityEngine;

/// <summary>
/// 播放静帧电影的办法,注意必须保证assets目录下有电影对应的图片和声音
/// </summary>
internal delegate void OnFinish(GameObject go);//播放一个影片,播放完毕的回调

public class MovieTools : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
}
