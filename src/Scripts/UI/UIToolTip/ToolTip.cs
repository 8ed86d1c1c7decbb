using UnityEngine;

public class ToolTip<TObj, TData> : BaseTip where TObj : Obj<TData> where TData : struct
{
    /// <summary>
    /// Static, so every tooltip with the same TObj/TData shares one value, and the latest Init
    /// wins.
    /// </summary>
    static protected TObj mObj;

    // Use this for initialization
	void Start ()
    {
	}

	// Update is called once per frame
	void Update ()
    {
	}

    public virtual void Init(TObj obj)
    {
        mObj = obj;
    }

}
