/*
 * Shows one required guild building resource as an icon and its needed amount, coloring the amount
 * by whether the remaining amount covers it; the public fields are read on Awake and again on each
 * UpdateUI call.
 */
using UnityEngine;

public class GuildBuildingResItemUI : MonoBehaviour
{
	const long COUNT_MAX = 99999L;
	
	public GLEnum.GuildResourceType	m_ReqType;		// 필요한 자원의 종류
	public long						m_CurrCount;	// 잔여량
	public long						m_NeedCount;	// 필요량
	
	//게임오브젝트 관련 객체들
	GameObject m_IconSpriteObj		= null;
	GameObject m_CountLabelObj		= null;

	UILabel m_CountLabel			= null;
	UISprite m_IconSprite			= null;

	/// <summary>
	/// Call this after changing m_ReqType, m_CurrCount or m_NeedCount, since Awake reads them only
	/// once.
	/// </summary>
	public void UpdateUI()
	{
		SetUIData();
	}

	void Awake()
	{
		FindGameObjects();
		SetUIData();
	}

	void FindGameObjects()
	{
		m_IconSpriteObj 		= base.transform.Find("IconSprite").gameObject;
		m_CountLabelObj			= base.transform.Find("LabelOffset/CountLabel").gameObject;
		m_CountLabel			= m_CountLabelObj.GetComponent<UILabel>();
		m_IconSprite			= m_IconSpriteObj.GetComponent<UISprite>();
	}

	void SetUIData()
	{
		//Sprite 대체 이미지 키
		m_IconSprite.spriteName = SNConst.GetGuildBuildingResourceIconSpriteName(m_ReqType);

		//자원 표시
		SetResourceUI(m_NeedCount, m_CurrCount);
	}
	
	void SetResourceUI(long needCount, long count)
	{
		m_CountLabel.text = StringUtil.GetCountString(COUNT_MAX, needCount);
		m_CountLabel.color = CheckResCountColor(needCount, count);
	}

	/// <summary>
	/// Equal counts are not a shortage: need 5 with 5 left gives the default color, while need 6
	/// with 5 left gives the lack color.
	/// </summary>
	Color CheckResCountColor(long needCount, long haveCount)
	{
		//자원 부족 =빨강	/ 자원이상 =흰색
		return (needCount > haveCount) ? CLConst.LACK_RESOURCES_COLOR : CLConst.DEFAULT_RESOURCES_COLOR;
	}
}
