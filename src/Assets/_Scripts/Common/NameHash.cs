/// <summary>
/// Callback types that return nothing. OnAnimationEnd is the only one that takes an argument, a
/// GameObject.
/// </summary>
public delegate void OnAnimationEnd(UnityEngine.GameObject go);
public delegate void OnEffectEnd();	
public delegate void OnTimeEnd();
public delegate void TargetFun();

public class NdCallBack
{
	public delegate void ClickCallback();
}
