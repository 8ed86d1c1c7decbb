/*
 * Counts down seconds on a progress bar and an hh:mm:ss label. Create loads the prefab and applies
 * the start values, and Update then lowers the remaining time each frame until it reaches zero.
 */
using UnityEngine;

/// <summary>
/// 倒计时进度条(建筑头顶): SetValue(剩余秒数, 总秒数), 每秒减少.
/// </summary>
public class TimeSlider : MonoBehaviour
{
	public const string PATH = "DynamicPrefabs/CityUnit/TimeSlider";

	public UISlider slider;
	public UILabel lbTime;

	float mLeft;
	float mTotal = 1;

	public static void Create(GameObject parent, int iCur, int iTotal, AssetBundleLoader.DelegateAdded onCreated)
	{
		AssetBundleLoader.AddChild(parent, PATH, null, delegate(GameObject go)
		{
			TimeSlider ts = go.GetComponent<TimeSlider>();
			if (ts != null)
				ts.SetValue(iCur, iTotal);
			if (onCreated != null)
				onCreated(go);
		});
	}

	public void SetValue(int iCur, int iTotal)
	{
		mLeft = iCur;
		// A non-positive total becomes 1 so Refresh never divides by zero.
		mTotal = iTotal > 0 ? iTotal : 1;
		Refresh();
	}

	void Update()
	{
		if (mLeft > 0)
		{
			mLeft = Mathf.Max(0, mLeft - Time.deltaTime);
			Refresh();
		}
	}

	void Refresh()
	{
		if (slider != null)
			slider.sliderValue = 1f - mLeft / mTotal;
		if (lbTime != null)
		{
			int t = Mathf.CeilToInt(mLeft);
			// Rounds up, so 3724.2 s shows 01:02:05.
			lbTime.text = string.Format("{0:00}:{1:00}:{2:00}", t / 3600, t % 3600 / 60, t % 60);
		}
	}
}
