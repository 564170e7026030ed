
/*
 * Draws the header row of the guild member list. Awake clears every column label, then gives each
 * column an icon and caption through SetIconTextUI. The row has no buttons or data fields.
 * DoStretch keeps the click area's height while taking the stretched width.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/GuildListPopup/MemberListItemTitleUI")]
public class MemberListItemTitleUI : PopupCommonItemUIBase
{
	//================================================================================
	// Unity Life Cycle
	//================================================================================
	protected override void Awake() {
		base.Awake();
		// A header has no buttons, so no InitScripts step runs here.
		SetUIData();
	}

	//================================================================================
	// UI Control
	//================================================================================
	protected GameObject m_AuthorityLabelObj;
	protected GameObject m_NickNameLabelObj;
	protected GameObject m_RankLabelObj;
	protected GameObject m_ContributionLabelObj;
	protected GameObject m_ActionLabelObj;

	protected UILabel m_AuthorityLabel;
	protected UILabel m_NickNameLabel;
	protected UILabel m_RankLabel;
	protected UILabel m_ContributionLabel;
	protected UILabel m_ActionLabel;

	protected override void FindGameObject() {
		base.FindGameObject();

		// The five column labels all sit under one LabelOffset node, matching the column layout of
		// MemberListItemUI.
		m_AuthorityLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/AuthorityLabel").gameObject;
		m_NickNameLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/NickNameLabel").gameObject;
		m_RankLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/RankLabel").gameObject;
		m_ContributionLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/ContributionLabel").gameObject;
		m_ActionLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/ActionLabel").gameObject;

		m_AuthorityLabel = m_AuthorityLabelObj.GetComponent<UILabel>();
		m_NickNameLabel = m_NickNameLabelObj.GetComponent<UILabel>();
		m_RankLabel = m_RankLabelObj.GetComponent<UILabel>();
		m_ContributionLabel = m_ContributionLabelObj.GetComponent<UILabel>();
		m_ActionLabel = m_ActionLabelObj.GetComponent<UILabel>();
	}

	/// <summary>
	/// The stretched width is taken from the base stretch, the original height is restored, and z
	/// becomes 0. For example, 400x60 stretched to 700x90 ends as 700x60.
	/// </summary>
	protected override void DoStretch() {
		BoxCollider boxCollider = m_BGSpriteObj.GetComponent<BoxCollider>();

		Vector2 itemSize = boxCollider.size;

		base.DoStretch();

		itemSize.x = boxCollider.size.x;
		boxCollider.size = itemSize;
	}

	private void SetUIData() {
		// Texts are cleared before SetIconTextUI fills each column, so no prefab placeholder text
		// remains.
		m_AuthorityLabel.text = string.Empty;
		m_NickNameLabel.text = string.Empty;
		m_RankLabel.text = string.Empty;
		m_ContributionLabel.text = string.Empty;
		m_ActionLabel.text = string.Empty;

		SetIconTextUI(m_AuthorityLabelObj, GLEnum.PopupIconType.Authority, GLEnum.ButtonStringType.GuildActionTextAuthority);
		SetIconTextUI(m_NickNameLabelObj, GLEnum.PopupIconType.LordName, GLEnum.ButtonStringType.RankNickName);
		SetIconTextUI(m_RankLabelObj, GLEnum.PopupIconType.Ranking, GLEnum.ButtonStringType.RankRanking);
		SetIconTextUI(m_ContributionLabelObj, GLEnum.PopupIconType.Contribution, GLEnum.ButtonStringType.GuildActionTextContribution);
		// The action column uses the Invite icon with the family action caption, heading the
		// family request and wait buttons in member rows.
		SetIconTextUI(m_ActionLabelObj, GLEnum.PopupIconType.Invite, GLEnum.ButtonStringType.FamilyTitleAction);
	}
}
