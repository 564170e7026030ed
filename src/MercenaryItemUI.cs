/*
 * One row of the mercenary recruit popup, showing an arm unit's profile, name and description,
 * plus a recruit button. Awake runs the base setup, then builds the profile component and fills
 * the labels. The recruit button opens a drill popup in mercenary mode. A confirmed count is sent
 * to the server as a kingdom village recruit, and a success reply refreshes the profile.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/MercenaryRecruitPopup/MercenaryItemUI")]
public class MercenaryItemUI : PopupCommonItemUIBase
{
	#region Data

	/// <summary>
	/// Supplies the kingdom ID and land index sent with the recruit request.
	/// </summary>
	public KingdomData.LandData m_KingdomLandData;

	/// <summary>
	/// Territory the units are recruited for; it is also passed to the profile and the drill popup.
	/// </summary>
	public TerritoryData m_CorpsTerritoryData;
	public TerritoryData m_CurrTerritoryData;

	/// <summary>
	/// Must be assigned before Awake, because SetUIData reads its name and description there.
	/// </summary>
	public ArmUnitData m_ArmUnitData;

	#endregion

	#region GameObject

	private GameObject m_ArmUnitProfileParentObj = null;
	private GameObject m_ArmUnitProfileUIObj = null;

	private GameObject m_DescTitleLabelObj = null;
	private GameObject m_DescLabelObj = null;

	// btn
	private GameObject m_RecruitBtnObj = null;
	private GameObject m_RecruitBtnLabelObj = null;

	#endregion

	#region Script

	private UILabel m_DescTitleLabel = null;
	private UILabel m_DescLabel = null;

	// btn
	private UILabel m_RecruitBtnLabel = null;

	#endregion

	#region Mono

	// Use this for initialization
	protected override void Awake()
	{
		base.Awake();

		InitScripts();
		SetUIData();
	}

	#endregion


	#region Private

	/// <summary>
	/// Child paths are resolved under the three anchor offsets set up by the base class; a missing
	/// path throws when .gameObject is read.
	/// </summary>
	protected override void FindGameObject()
	{
		base.FindGameObject();

		// init
		m_ArmUnitProfileParentObj = m_AnchorLOffsetObj.transform.Find("ProfileUI").gameObject;
		m_ArmUnitProfileUIObj = GL.Inst.LoadCommonArmUnitProfileUI(m_ArmUnitProfileParentObj);

		m_DescTitleLabelObj = m_AnchorMOffsetObj.transform.Find("DescriptionUI/Title/LabelOffset/TitleLabel").gameObject;
		m_DescLabelObj = m_AnchorMOffsetObj.transform.Find("DescriptionUI/Desc/LabelOffset/DescLabel").gameObject;

		// btn
		m_RecruitBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Recruit").gameObject;
		m_RecruitBtnLabelObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Recruit/LabelOffset/BtnLabel").gameObject;

		m_DescTitleLabel = m_DescTitleLabelObj.GetComponent<UILabel>();
		m_DescLabel = m_DescLabelObj.GetComponent<UILabel>();

		// btn
		m_RecruitBtnLabel = m_RecruitBtnLabelObj.GetComponent<UILabel>();
	}

	private PopupCommonArmUnitProfileUI m_ArmUnitProfileUI = null;
	
	void InitScripts()
	{
		// profile ui
		m_ArmUnitProfileUIObj.SetActive(false);
		m_ArmUnitProfileUI = m_ArmUnitProfileUIObj.AddComponent<PopupCommonArmUnitProfileUI>();
		m_ArmUnitProfileUI.m_TerritoryData = m_CorpsTerritoryData;
		m_ArmUnitProfileUI.m_ArmUnitData = m_ArmUnitData;
		m_ArmUnitProfileUI.m_ArmCorpsData = m_CorpsTerritoryData;
		m_ArmUnitProfileUI.m_AdditionalCount = 0;
		// Clicking the profile opens its own detail popup instead of calling back into this row.
		m_ArmUnitProfileUI.m_ProfileClickCallBack = m_ArmUnitProfileUI.ShowProfilePopup;
		m_ArmUnitProfileUIObj.SetActive(true);

		// button
		GL.Inst.InstallButtonMsg(m_RecruitBtnObj, gameObject, "OnRecruitBtnClick");
	}

	private void SetUIData()
	{
		// profile
		m_ArmUnitProfileUI.UpdateUIData();

		// desc
		m_DescTitleLabel.text = m_ArmUnitData.Name;
		m_DescLabel.text = m_ArmUnitData.Description;

		// button
		m_RecruitBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.CanRecruit); 
	}

	#endregion


	#region Callback

	/// <summary>
	/// The drill popup is configured after ShowPopup returns, and its answer comes back through
	/// ArmUnitDrillCallBack.
	/// </summary>
	void OnRecruitBtnClick()
	{	
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		ArmUnitDrillPopup armUnitDrilPopup = GL.Inst.PopupMgr.ShowPopup<ArmUnitDrillPopup>();
		armUnitDrilPopup.ArmUnitDrillCallBack = ArmUnitDrillCallBack;
		armUnitDrilPopup.CurrTerritoryData = m_CurrTerritoryData;
		armUnitDrilPopup.CorpsTerritoryData = m_CorpsTerritoryData;
		armUnitDrilPopup.ArmUnitData = m_ArmUnitData;
		armUnitDrilPopup.IsMercenary = true;
	}

	/// <summary>
	/// A cancelled drill or a zero count sends nothing; otherwise the loading popup stays up until
	/// the reply arrives.
	/// </summary>
	void ArmUnitDrillCallBack(bool isDrill, long count)
	{	
		// check
		if (!isDrill || count == 0)
			return;

		// Recruit
		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.KingdomVilRecruit(m_KingdomLandData.Kingdom.KingdomID, 
		                                     m_KingdomLandData.LandIndex,
		                                     m_ArmUnitData.UnitType,
		                                     count, m_CorpsTerritoryData, 
		                                     KingdomVilRecruitCallBack);
	}

	void KingdomVilRecruitCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();

			KingdomVilRecruitCBData kingdomVilRecruitCBData = cbData as KingdomVilRecruitCBData;

			// Codes 1 and 2 share the invalid-target alert, because case 1 falls through to case
			// 2. Code 3 reports lack of resources, and any other code shows the generic alert.
			switch (kingdomVilRecruitCBData.RecruitResCode)
			{
			case 0:
				// update - profile
				m_ArmUnitProfileUI.UpdateUIData();
				break;
				
			case 1:
				// invalid kingdom, land
				// Invalid target.
			case 2:
				// invalid unit
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
				break;
				
			case 3:
				// lack resource
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LackResourcesTitle, GLEnum.MessageStringType.LackResourcesMessage);
				break;

			default:
				// no code
				GL.Inst.ShowNoResCodeAlertPopup();
				break;
			}
		}
	}

	#endregion
}
