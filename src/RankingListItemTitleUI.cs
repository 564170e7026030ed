/*
 * Builds the header row of a ranking list, giving each column label an icon and a localized
 * caption instead of data text. During Awake the base class runs FindGameObject to look up the
 * five label objects under the left anchor, and then SetUIData clears their text and labels the
 * fixed columns. The last column's caption depends on m_RankingType and is set by UpdateUIData,
 * which can be called again after that field changes.
 */
using UnityEngine;

/// <summary>
/// RankingListItemTitleUI.
/// 
/// <para>설  명: 랭킹 Title UI</para>
///  
/// </summary>

[AddComponentMenu("Project/Popup/RankingListPopup/RankingListItemTitleUI")]
public class RankingListItemTitleUI : PopupCommonItemUIBase
{
	/// <summary>
	/// Picks the caption for the last column in UpdateUIData, so set it before Awake or call
	/// UpdateUIData afterwards.
	/// </summary>
	public GLEnum.RankingType m_RankingType;

	GameObject m_RankLabelObj;
	GameObject m_RankChangeLabelObj;
	GameObject m_GuildNameLabelObj;
	GameObject m_NickNameLabelObj;
	GameObject m_RepLabelObj;
	
	UILabel m_RankLabel;
	UILabel m_RankChangeLabel;
	UILabel m_GuildNameLabel;
	UILabel m_NickNameLabel;
	UILabel m_RepLabel;

	#region 초기화
	protected override void Awake()
	{
		base.Awake();

		SetUIData();
	}
	
	protected override void FindGameObject()
	{
		base.FindGameObject();
		
		// Each path is relative to m_AnchorLOffsetObj, which must already be found by
		// base.FindGameObject; a missing child makes Find return null and the .gameObject access
		// throw.
		m_RankLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/RankLabel").gameObject;
		m_RankChangeLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/RankChangeLabel").gameObject;
		m_GuildNameLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/GuildNameLabel").gameObject;
		m_NickNameLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/NickNameLabel").gameObject;
		m_RepLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/RepLabel").gameObject;
		
		m_RankLabel = m_RankLabelObj.GetComponent<UILabel>();
		m_RankChangeLabel = m_RankChangeLabelObj.GetComponent<UILabel>();
		m_GuildNameLabel = m_GuildNameLabelObj.GetComponent<UILabel>();
		m_NickNameLabel = m_NickNameLabelObj.GetComponent<UILabel>();
		m_RepLabel = m_RepLabelObj.GetComponent<UILabel>();
	}

	protected override void DoStretch()
	{			
		// The collider size is read before the base stretch so that its y value can be written
		// back afterwards.
		BoxCollider boxCollider = m_BGSpriteObj.GetComponent<BoxCollider>();
		Vector2 colliderSize = boxCollider.size;

		base.DoStretch();

		// Only the x axis takes the stretched width; y is restored to its pre-stretch value.
		colliderSize.x = (boxCollider.size.x);
		boxCollider.size = colliderSize;	
	}
	#endregion

	#region 데이터 셋팅
	void SetUIData()
	{	
		// The header shows captions through SetIconTextUI, so any text left on the label is
		// cleared first.
		m_RankLabel.text = string.Empty;
		m_RankChangeLabel.text = string.Empty;
		m_GuildNameLabel.text = string.Empty;
		m_NickNameLabel.text = string.Empty;
		m_RepLabel.text = string.Empty;

		SetIconTextUI(m_RankLabelObj, GLEnum.PopupIconType.Ranking, GLEnum.ButtonStringType.RankRanking);
		SetIconTextUI(m_RankChangeLabelObj, GLEnum.PopupIconType.Change, GLEnum.ButtonStringType.RankChangeRanking);
		SetIconTextUI(m_GuildNameLabelObj, GLEnum.PopupIconType.Guild, GLEnum.ButtonStringType.RankGuildName);
		SetIconTextUI(m_NickNameLabelObj, GLEnum.PopupIconType.LordName, GLEnum.ButtonStringType.RankNickName);

		// The last column depends on m_RankingType and is labelled separately so it can be
		// relabelled without redoing the fixed columns.
		UpdateUIData();
	}
	
	public void UpdateUIData()
	{
		// Guild, and any type not tested below, keeps None as the caption; every type uses the
		// FamilyReputation icon.
		GLEnum.ButtonStringType eRankType = GLEnum.ButtonStringType.None;
		
		if(m_RankingType == GLEnum.RankingType.User)
		{
			eRankType = GLEnum.ButtonStringType.RankReputation;
		}
		else if(m_RankingType == GLEnum.RankingType.Guild)
		{
			eRankType = GLEnum.ButtonStringType.None;
		}
		else if(m_RankingType == GLEnum.RankingType.Castel)
		{
			eRankType = GLEnum.ButtonStringType.RankCastelCount;
		}
		else if(m_RankingType == GLEnum.RankingType.Diplomacy)
		{
			eRankType = GLEnum.ButtonStringType.RankDiplomacyCount;
		}
		else if(m_RankingType == GLEnum.RankingType.War)
		{
			eRankType = GLEnum.ButtonStringType.RankWarCount;
		}
		else if(m_RankingType == GLEnum.RankingType.Plunder)
		{
			eRankType = GLEnum.ButtonStringType.RankPlunderCount;
		}
		else if(m_RankingType == GLEnum.RankingType.Score)
		{
			eRankType = GLEnum.ButtonStringType.RankScoreCount;
		}
		else if(m_RankingType == GLEnum.RankingType.Raid)
		{
			eRankType = GLEnum.ButtonStringType.RankRaidCount;
		}
		
		SetIconTextUI(m_RepLabelObj, GLEnum.PopupIconType.FamilyReputation, eRankType);
	}
	#endregion
}
