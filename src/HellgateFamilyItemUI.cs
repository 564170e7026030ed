/*
 * Shows one family member as a row with a check box: a VIP icon, ranking, lord name, contribution,
 * signal-light lamp and a family icon, all filled once from m_FamilyData when the component
 * awakes. The creator must assign m_FamilyData and m_ContentsUI before Awake runs, because
 * SetUIData reads the data and the click handler calls back into the contents UI. Selection is
 * owned by HellgateUserInvitePopupContentsUI: a check-box click asks it for the new state, and
 * SetUpdateUIData redraws the check mark from m_IsSelected.
 */
using System.Collections.Generic;
using UnityEngine;

public class HellgateFamilyItemUI : PopupCommonItemUIBase
{
	public FamilyData.FamilyMgrData m_FamilyData;
	public List<ManageInfoData.SignalLightData> m_LightDataList;
	public HellgateUserInvitePopupContentsUI m_ContentsUI;
	public bool m_IsSelected;

	private GameObject m_CheckBoxObj;
	private GameObject m_CheckFGSpriteObj;
	private GameObject m_VIPIconSpriteObj;
	private GameObject m_LampIconSpriteObj;
	private GameObject m_FamilyIconSpriteObj;
	private GameObject m_RankingLabelObj;
	private GameObject m_LordNameLabelObj;
	private GameObject m_ContributionLabelObj;

	private UISprite m_VIPIconSprite;
	private UISprite m_LampIconSprite;
	private UILabel m_RankingLabel;
	private UILabel m_LordNameLabel;
	private UILabel m_ContributionLabel;

	//------------------------------------------------------------------
	protected override void Awake()
	{
		base.Awake();

		InitScripts();
		SetUIData();
	}
	//------------------------------------------------------------------
	protected override void FindGameObject()
	{
		base.FindGameObject();

		m_CheckBoxObj = m_AnchorLOffsetObj.transform.Find("CheckBox").gameObject;
		m_CheckFGSpriteObj = m_CheckBoxObj.transform.Find("FGSprite").gameObject;
		m_VIPIconSpriteObj = m_AnchorLOffsetObj.transform.Find("VIPIconSprite").gameObject;
		m_LampIconSpriteObj = m_AnchorLOffsetObj.transform.Find("LampIconSprite").gameObject;
		m_RankingLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/RankingLabel").gameObject;
		m_LordNameLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/LordNameLabel").gameObject;
		m_ContributionLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/ContributionLabel").gameObject;
		m_FamilyIconSpriteObj = m_AnchorLOffsetObj.transform.Find("FamilyIconSprite").gameObject;

		m_VIPIconSprite = m_VIPIconSpriteObj.GetComponent<UISprite>();
		m_VIPIconSprite.atlas = GL.Inst.LoadResMgrShopItemProfileAtlas();
		m_LampIconSprite = m_LampIconSpriteObj.GetComponent<UISprite>();
		m_RankingLabel = m_RankingLabelObj.GetComponent<UILabel>();
		m_LordNameLabel = m_LordNameLabelObj.GetComponent<UILabel>();
		m_ContributionLabel = m_ContributionLabelObj.GetComponent<UILabel>();
	}
	//------------------------------------------------------------------
	override protected void DoStretch()
	{
		// The collider size is saved before the base stretch so that only the stretched width is
		// kept and the height is put back to its pre-stretch value.
		BoxCollider boxCollider = m_BGSpriteObj.GetComponent<BoxCollider>();
		Vector2 colliderSize = boxCollider.size;

		base.DoStretch();

		colliderSize.x = boxCollider.size.x;
		boxCollider.size = colliderSize;
	}
	//------------------------------------------------------------------
	private void InitScripts()
	{
		// Uses the check-box object resolved in FindGameObject, so those lookups must already have
		// run.
		GL.Inst.InstallButtonMsg(m_CheckBoxObj, gameObject, "OnCheckBoxClick");
	}
	//------------------------------------------------------------------
	private void SetUIData()
	{
		VIPInfoData vipInfoData = DM.Inst.GetVIPInfoDataByPoint(m_FamilyData.VIPPoint);
		// A VIP point that maps to no VIP entry hides the icon and leaves its sprite name
		// unchanged.
		m_VIPIconSpriteObj.SetActive(vipInfoData != null);
		if (vipInfoData != null)
		{
			m_VIPIconSprite.spriteName = vipInfoData.IconSprite;
		}

		// A ranking of 0 or less shows the localized empty-ranking button string instead of the
		// number; for example, RankingID 0 shows that string and 12 shows "12".
		m_RankingLabel.text = m_FamilyData.RankingID > 0L ? m_FamilyData.RankingID.ToString() : GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomEmpty);
		m_LordNameLabel.text = m_FamilyData.UserNickName;
		m_ContributionLabel.text = m_FamilyData.Contribution.ToString();
		m_LampIconSprite.spriteName = SNConst.GetSignalLightName(m_FamilyData.SignalLightType);
		// The family icon is hidden for entries flagged IsReqFamily and shown for all others.
		m_FamilyIconSpriteObj.SetActive(!m_FamilyData.IsReqFamily);

		SetUpdateUIData();
	}
	//------------------------------------------------------------------
	private void SetUpdateUIData()
	{
		m_CheckFGSpriteObj.SetActive(m_IsSelected);
	}
	//------------------------------------------------------------------
	private void OnCheckBoxClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// The new state is whatever the contents UI returns for this user's ID, not a local
		// toggle, so it can differ from the previous value negated.
		m_IsSelected = m_ContentsUI.SetFamilyData(m_FamilyData.UserID);
		SetUpdateUIData();
	}
}
