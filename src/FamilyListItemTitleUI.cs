/*
 * Header row for a family member list. After the base item setup it fills five column titles with
 * localized button strings, and it keeps the background collider's other dimensions when the base
 * class stretches it, taking only the new width.
 */
using UnityEngine;

public class FamilyListItemTitleUI : PopupCommonItemUIBase
{
	private GameObject	m_VIPLabelObj;
	private GameObject	m_RankingLabelObj;
	private GameObject	m_LordNameLabelObj;
	private GameObject	m_ContributionLabelObj;
	private GameObject	m_LastLoginLabelObj;

	private UILabel		m_VIPLabel;
	private UILabel		m_RankingLabel;
	private UILabel		m_LordNameLabel;
	private UILabel		m_ContributionLabel;
	private UILabel		m_LastLoginLabel;

	protected override void Awake()
	{
		base.Awake();

		// SetUIData dereferences the labels cached in FindGameObject, so those must be assigned
		// before this call.
		SetUIData();
	}

	protected override void FindGameObject()
	{
		base.FindGameObject();

		// Paths are relative to m_AnchorLOffsetObj; a missing child makes .gameObject throw.
		m_VIPLabelObj = m_AnchorLOffsetObj.transform.Find(@"LabelOffset/VIPLabel").gameObject;
		m_RankingLabelObj = m_AnchorLOffsetObj.transform.Find(@"LabelOffset/RankingLabel").gameObject;
		m_LordNameLabelObj = m_AnchorLOffsetObj.transform.Find(@"LabelOffset/LordNameLabel").gameObject;
		m_ContributionLabelObj = m_AnchorLOffsetObj.transform.Find(@"LabelOffset/ContributionLabel").gameObject;
		m_LastLoginLabelObj = m_AnchorLOffsetObj.transform.Find(@"LabelOffset/LastLoginLabel").gameObject;

		m_VIPLabel = m_VIPLabelObj.GetComponent<UILabel>();
		m_RankingLabel = m_RankingLabelObj.GetComponent<UILabel>();
		m_LordNameLabel = m_LordNameLabelObj.GetComponent<UILabel>();
		m_ContributionLabel = m_ContributionLabelObj.GetComponent<UILabel>();
		m_LastLoginLabel = m_LastLoginLabelObj.GetComponent<UILabel>();
	}

	protected override void DoStretch()
	{
		// The collider size is saved before the base stretch, and only the new width is kept
		// afterwards. For example, a collider 40 high that the base stretches to 600 x 80 ends up
		// 600 x 40.
		BoxCollider collider = m_BGSpriteObj.GetComponent<BoxCollider>();
		Vector2 size = collider.size;
		
		base.DoStretch();

		size.x = collider.size.x;
		collider.size = size;
	}
	
	private void SetUIData()
	{
		m_VIPLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FamilyTitleVIP);
		m_RankingLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FamilyTitleRanking);
		m_LordNameLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FamilyTitleLordName);
		m_ContributionLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FamilyTitleContribution);
		m_LastLoginLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FamilyTitleLastLogin);
	}
}
