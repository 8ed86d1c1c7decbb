/*
 * Floats a damage or heal number above a unit. Awake stores the label and its starting position,
 * and every new number starts from there. SetFx sets the text, colour and scale and starts the
 * timer. Update then raises the label at 40 units per second and fades it over 0.8 s. When the
 * time is up, Update clears the text and moves the label back to the start position.
 */
using UnityEngine;

/// <summary>
/// 战斗单位头上的伤害数字（LabelDmg）：伤害为红色的负数，治疗为绿色的正数，暴击放大，飘起后淡出
/// </summary>
public class BattleHitFx : MonoBehaviour
{
	public enum EHitFx
	{
		伤害,
		治疗,
		暴击,
	}

	private const float m_fShowTime = 0.8f;
	private const float m_fRiseSpeed = 40f;

	private UILabel		m_Label;
	private Vector3		m_vStartPos;
	/// <summary>
	/// A value of -1 means no number is showing, and Update does nothing until SetFx sets it to 0.
	/// </summary>
	private float		m_fTimer = -1f;

	void Awake()
	{
		m_Label = GetComponent<UILabel>();
		m_vStartPos = transform.localPosition;
	}

	public void SetFx( EHitFx fx, int value )
	{
		if( m_Label == null )
			return;

		// The sign shown comes from fx, not from value. For example, damage of 30 or -30 both show
		// "-30", and a heal of -30 shows "+30".
		int abs = Mathf.Abs( value );
		switch( fx )
		{
		case EHitFx.治疗:
			m_Label.text = "+" + abs;
			m_Label.color = Color.green;
			transform.localScale = Vector3.one;
			break;
		case EHitFx.暴击:
			m_Label.text = "-" + abs;
			m_Label.color = Color.yellow;
			transform.localScale = Vector3.one * 1.5f;
			break;
		default:
			m_Label.text = "-" + abs;
			m_Label.color = Color.red;
			transform.localScale = Vector3.one;
			break;
		}
		m_Label.alpha = 1f;
		transform.localPosition = m_vStartPos;
		m_fTimer = 0f;
	}

	void Update()
	{
		if( m_fTimer < 0f )
			return;

		// Worked example: at 0.4 s the label is 16 units above its start and its alpha is 0.5.
		m_fTimer += Time.deltaTime;
		transform.localPosition = m_vStartPos + new Vector3( 0f, m_fRiseSpeed * m_fTimer, 0f );
		if( m_fTimer >= m_fShowTime )
		{
			m_fTimer = -1f;
			m_Label.text = string.Empty;
			transform.localPosition = m_vStartPos;
		}
		else
			m_Label.alpha = 1f - m_fTimer / m_fShowTime;
	}
}
