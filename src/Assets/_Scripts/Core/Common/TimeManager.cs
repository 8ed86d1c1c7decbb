/*
 * A component that survives scene loads and keeps template data in a static field shared by every
 * instance.
 */
using UnityEngine;
using ProtoBuf;

public class TimeManager : MonoBehaviour
{
	
	static TimeEventTemplate tetTempData;   //模板数据
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);	
	}
}
