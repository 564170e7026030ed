using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One row of the family member list: VIP icon, lord name, contribution and a signal light for the
/// time since the member's last login. A click on the row toggles its selection (Selected), which
/// the family popup reads when deleting members.
/// </summary>
public class FamilyListItemUI : PopupCommonItemUIBase
{
	public FamilyData.FamilyMgrData					m_FamilyData;
	// Shared with every row; [min, max) login durations in seconds for each light.
	public List<ManageInfoData.SignalLightData>		m_LightDataList;

	private bool		m_Selected;

	private GameObject	m_VIPIconSpriteObj;
	private GameObject	m_CheckSpriteObj;
	private UISprite	m_VIPIconSprite;
	private UISprite	m_LampIconSprite;
	private UILabel		m_LordNameLabel;
	private UILabel		m_ContributionLabel;

	public bool Selected
	{
		get { return m_Selected; }
	}

	protected override void Awake()
	{
		base.Awake();

		m_Selected = false;
		GL.Inst.InstallButtonMsg(m_BGSpriteObj, gameObject, "OnBGClick");

		SetUIData();
	}

	protected override void FindGameObject()
	{
		base.FindGameObject();

		Transform offset = m_AnchorLOffsetObj.transform;
		m_VIPIconSpriteObj = offset.Find("VIPIconSprite").gameObject;
		m_CheckSpriteObj = offset.Find("CheckSprite").gameObject;
		m_VIPIconSprite = m_VIPIconSpriteObj.GetComponent<UISprite>();
		m_VIPIconSprite.atlas = GL.Inst.LoadResMgrShopItemProfileAtlas();
		m_LampIconSprite = offset.Find("LampIconSprite").GetComponent<UISprite>();
		m_LordNameLabel = offset.Find("LabelOffset/LordNameLabel").GetComponent<UILabel>();
		m_ContributionLabel = offset.Find("LabelOffset/ContributionLabel").GetComponent<UILabel>();
	}

	protected override void DoStretch()
	{
		// Only the stretched width is taken; the collider keeps its height.
		BoxCollider collider = m_BGSpriteObj.GetComponent<BoxCollider>();
		Vector2 colliderSize = collider.size;

		base.DoStretch();

		colliderSize.x = collider.size.x;
		collider.size = colliderSize;
	}

	private void SetUIData()
	{
		VIPInfoData vipData = DM.Inst.GetVIPInfoDataByPoint(m_FamilyData.VIPPoint);
		m_VIPIconSpriteObj.SetActive(vipData != null);
		if (vipData != null)
			m_VIPIconSprite.spriteName = vipData.IconSprite;

		m_LordNameLabel.text = m_FamilyData.UserNickName;
		m_ContributionLabel.text = m_FamilyData.Contribution.ToString();
		m_LampIconSprite.spriteName = SNConst.GetSignalLightName(GetSignalLightType());
		m_CheckSpriteObj.SetActive(m_Selected);
	}

	// The light whose [min, max) range holds the seconds since the last login.
	private GLEnum.SignalLightType GetSignalLightType()
	{
		long checkSeconds = (long)((GL.Inst.TimeMgr.ServerTime - m_FamilyData.LastLoginTime).TotalSeconds);
		if (m_LightDataList != null)
		{
			foreach (ManageInfoData.SignalLightData data in m_LightDataList)
			{
				if (checkSeconds >= data.LoginMinDurationTime && checkSeconds < data.LoginMaxDurationTime)
					return data.SignalLightType;
			}
		}
		return m_FamilyData.SignalLightType;
	}

	private void OnBGClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		m_Selected = !m_Selected;
		m_CheckSpriteObj.SetActive(m_Selected);
	}
}
