// Stands in for NGUI's UIInput: an editable text field showing its text in a label; typing goes through OnInput.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public delegate void OnSubmit(string inputString);
	public delegate char Validator(string currentText, char nextChar);

	public static UIInput current;

	public UILabel label;
	public int maxChars = 0;
	public bool isPassword = false;
	public bool useLabelTextAtStart = false;
	public Color activeColor = Color.white;
	public Validator validator;
	[HideInInspector] public GameObject eventReceiver;	// null: this object (not filled on a placeholder)
	public string functionName = "OnSubmit";
	public OnSubmit onSubmit;

	string mText = "";
	string mDefaultText = "";
	Color mDefaultColor = Color.white;
	bool mDoInit = true;

	void Init()
	{
		if (label == null) label = GetComponentInChildren<UILabel>();
		if (label != null)
		{
			mDoInit = false;
			if (useLabelTextAtStart) mText = label.text;
			mDefaultText = label.text;
			mDefaultColor = label.color;
			label.supportEncoding = false;
			label.password = isPassword;
		}
	}

	/// <summary>The typed text; the label shows it, or the default text while it is empty.</summary>
	public string text
	{
		get { if (mDoInit) Init(); return mText; }
		set
		{
			if (mDoInit) Init();
			mText = value ?? "";
			UpdateLabel();
		}
	}

	public bool selected
	{
		get { return UICamera.selectedObject == gameObject; }
		set
		{
			if (!value && UICamera.selectedObject == gameObject) UICamera.selectedObject = null;
			else if (value) UICamera.selectedObject = gameObject;
		}
	}

	void UpdateLabel()
	{
		if (label == null) return;
		bool empty = string.IsNullOrEmpty(mText);
		label.text = (empty && !selected) ? mDefaultText : mText;
		label.password = isPassword && !(empty && !selected);
		label.color = (selected || !empty) ? activeColor : mDefaultColor;
	}

	void OnSelect(bool isSelected)
	{
		if (mDoInit) Init();
		if (label == null || !enabled) return;
		if (isSelected && !useLabelTextAtStart && label.text == mDefaultText && string.IsNullOrEmpty(mText)) mText = "";
		UpdateLabel();
	}

	/// <summary>Typed characters: '\b' deletes one, '\n' or '\r' submits, others are added up to maxChars.</summary>
	void OnInput(string input)
	{
		if (mDoInit) Init();
		if (!enabled || string.IsNullOrEmpty(input)) return;
		foreach (char ch in input)
		{
			char c = ch;
			if (c == '\b')
			{
				if (mText.Length > 0) mText = mText.Substring(0, mText.Length - 1);
			}
			else if (c == '\r' || c == '\n')
			{
				UpdateLabel();
				Submit();
				return;
			}
			else if (c >= ' ')
			{
				if (validator != null) c = validator(mText, c);
				if (c == 0) continue;
				if (maxChars > 0 && mText.Length >= maxChars) continue;
				mText += c;
			}
		}
		UpdateLabel();
	}

	/// <summary>Hands the text to onSubmit and to eventReceiver (this object by default), then deselects.</summary>
	public void Submit()
	{
		if (mDoInit) Init();
		current = this;
		if (onSubmit != null) onSubmit(mText);
		if (eventReceiver == null) eventReceiver = gameObject;
		eventReceiver.SendMessage(functionName, mText, SendMessageOptions.DontRequireReceiver);
		current = null;
		selected = false;
	}
}
