/*
 * A small window with a code field and an OK button: ClickOK sends the entered code in a request,
 * or shows a toast when the field is empty.
 */
using System.Collections;
using UnityEngine;

public class CDKeyPanel : MasterWnd
{	
	
	
	private void Start()
	{

		
		GlobalMethod.RegistObjectMessage(m_btOK, base.gameObject, "ClickOK", UIButtonMessage.Trigger.OnClick, true);
	}
	
	private void Update()
	{

		
	}
	
	public static void Create() {
		MasterWnd.Create("Activities/CDKeyPanel");
	}
	
	protected override IEnumerator InitDisplay()
	{
		yield return null;
		InitPanel();
	}
	
	private void InitPanel() {
		
		

	}
	
	private void ClickOK() {

		
		// Only an exactly empty string is rejected; text that is only whitespace is still sent.
		if (m_inputCDKey.text != string.Empty) {
			ActivitiesNetMsg.SendCDKeyRequest(m_inputCDKey.text);
		}
		else {
			Toast.Show(UILabelEx.Get("CDKey不能为空哦！"), null, "DynamicPrefabs/UIToast/Toast");
		}
		
	}
	

	
	public UnityEngine.GameObject m_btOK;
	public UIInput m_inputCDKey;
}
