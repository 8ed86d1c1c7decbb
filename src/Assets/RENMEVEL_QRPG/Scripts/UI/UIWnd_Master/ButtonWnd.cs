/*
 * Acts as a tab-style checkbox that moves its Caption child by check state and, when checked,
 * opens the StrWnd window unless a grade or task requirement blocks it. A blocked press shows a
 * toast and re-checks the sibling that starts checked. Tip drives a badge sprite and count label.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonWnd : UICheckbox
{
	public string StrWnd;
	public int needGrade;
	public int needTask; //需要先完成的任务
	public Vector2 CapCheck = Vector3.zero;
	public Vector2 CapUncheck = Vector2.zero;
	public UISprite spBack;
	public UILabel lbCnt;
	
	private static Dictionary<string,int> tt;
	
	private void OnActivate (bool bCheck)
	{
		Transform t = transform.FindChild("Caption");
		if ( bCheck )
		{
			if ( t ) t.localPosition = new Vector3(CapCheck.x, CapCheck.y, -1f);
			//展示界面
			if ( !startsChecked && ! string.IsNullOrEmpty(StrWnd) )
			{
				string strInfo = string.Empty;
				// Any non-empty message blocks opening. If both checks fire, both toasts show and
				// the task message overwrites the grade one.
				if ( needGrade > TownMain.GetMasterInfo().iGrade )
				{
					strInfo = UILabelEx.Format("需要领主等级达到[00FF00]{0}[-]",needGrade);
					Toast.Show(strInfo);
				}
				if ( needTask != 0 )
				{
					G_TaskRelation taskInfo = new G_TaskRelation();
					ScriptInfo.GetTaskInfo(needTask, ref taskInfo);
					strInfo = UILabelEx.Format("需要完成任务[00FF00]{0}[-]", 
					                           UILabelEx.Get(Converter.Bytes2String(taskInfo.cTaskName)));
					Toast.Show(strInfo);
				}
				if ( string.IsNullOrEmpty(strInfo) )
				{
					MasterWnd.Create(StrWnd);
				}
				else
				{
					// These siblings include this button, but the loop skips it because
					// startsChecked is false on this path.
					ButtonWnd[] sibs = transform.parent.GetComponentsInChildren<ButtonWnd>();
					foreach (ButtonWnd w in sibs)
					{
						if ( w.startsChecked )
						{
							w.isChecked = true;
							break;
						}
					}
				}
			}
		}
		else if ( t ) t.localPosition = new Vector3(CapUncheck.x, CapUncheck.y, -1f);
	}
	
	public string Tip
	{
		set
		{
			if ( spBack && lbCnt )
			{
				// " " hides the badge, "!" and "full" swap the sprite and keep the label text, and
				// any other value becomes the count text.
				switch( value )
				{
					case " ":spBack.alpha = 0f; lbCnt.text = string.Empty; break;
					case "!":
						spBack.alpha = 1f;
						spBack.spriteName = "uitxt_1";
						break;
					case "full":
						spBack.alpha = 1f;
						spBack.spriteName = "uitxt_2";
						break;
					default:
						spBack.alpha = 1f;
						lbCnt.text = value;
						break;
				}
				spBack.MakePixelPerfect();
			}
		}
	}
}
