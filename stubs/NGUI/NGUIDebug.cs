// Stands in for NGUI's NGUIDebug: on-screen log lines go to the engine's log.
using UnityEngine;

public class NGUIDebug : MonoBehaviour
{
	public static void Log(string text)
	{
		Debug.Log(text);
	}
}
