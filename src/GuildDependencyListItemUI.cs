/*
 * Shows one dependency entry of a guild diplomacy list as a row: a rank icon or rank text, guild
 * mark, guild name, master nickname and the tax gold waiting to be collected. Awake runs the base
 * setup, installs click handlers and fills the row from m_DependencyData and m_GuildCodeData, so
 * the owner must set these before the row wakes. The action button sends a receive-tax request by
 * GuildID. A successful callback zeroes the stored tax and plays a gold reward effect from the
 * button.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/GuildListPopup/GuildDependencyListItemUI")]
public class GuildDependencyListItemUI : PopupCommonItemUIBase
{
	/// <summary>
	/// Upper bound handed to StringUtil.GetCountString with the tax gold when the tax label is
	/// formatted.
	/// </summary>
	private const long POINT_MAX = 99999999999;

	public GuildDiplomacyPopupContentsUI m_ContentsUI = null;
	/// <summary>
	/// Set from owner(GuildDiplomacyPopupContentsUI)
	/// </summary>
	public UserInfoData m_UserInfoData = null;
	public GuildData m_GuildData = null;
	public GuildData.DependencyData m_DependencyData = null; // Set from owner(GuildListPopupContentsUI)
	/// <summary>
	/// Set from owner(GuildDiplomacyPopupContentsUI)
	/// </summary>
	public GuildData.GuildCodeData m_GuildCodeData = null;

	#region private 변수 - Unity object
	private GameObject m_RankIconSpriteObj = null;
	private GameObject m_RankLabelObj = null;

	private GameObject m_GuildIconSpriteObj = null;
	private GameObject m_TitleLabelObj = null;
	private GameObject m_NickNameLabelObj = null;
	private GameObject m_TaxCostLabelObj = null;
	private GameObject m_ActionBtnObj = null;
	private GameObject m_ActionBtnLabelObj = null;
	#endregion

	#region private 변수 - 외부참조
	private UISprite m_RankIconSprite = null;
	private UISprite m_GuildIconSprite = null;
	private UILabel m_RankLabel = null;
	private UILabel m_TitleLabel = null;
	private UILabel m_NickNameLabel = null;
	private UILabel m_TaxCostLabel = null;
	private UILabel m_ActionBtnLabel = null;
	private UIAtlas m_GuildMarkAtlas = null;
	#endregion

	#region override methods
	protected override void Awake()
	{
		base.Awake();

		InitScripts();

		SetUIData();
	}

	/// <summary>
	/// Extends the base lookup; every path here is under m_AnchorLOffsetObj, and the guild mark
	/// atlas replaces the icon's atlas only when it loads.
	/// </summary>
	protected override void FindGameObject()
	{
		base.FindGameObject();

		m_RankIconSpriteObj = m_AnchorLOffsetObj.transform.Find("Icon/TopRankIcon").gameObject;
		m_GuildIconSpriteObj = m_AnchorLOffsetObj.transform.Find("Icon/GuildSprite").gameObject;
		m_RankLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/RankLabel").gameObject;
		m_TitleLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/TitleLabel").gameObject;
		m_NickNameLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/NickNameLabel").gameObject;
		m_TaxCostLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/TaxCountLabel").gameObject;
		m_ActionBtnObj = m_AnchorLOffsetObj.transform.Find("ActionBtn").gameObject;
		m_ActionBtnLabelObj = m_ActionBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		m_RankIconSprite = m_RankIconSpriteObj.GetComponent<UISprite>();
		m_GuildIconSprite = m_GuildIconSpriteObj.GetComponent<UISprite>();
		m_RankLabel = m_RankLabelObj.GetComponent<UILabel>();
		m_TitleLabel = m_TitleLabelObj.GetComponent<UILabel>();
		m_NickNameLabel = m_NickNameLabelObj.GetComponent<UILabel>();
		m_TaxCostLabel = m_TaxCostLabelObj.GetComponent<UILabel>();
		m_ActionBtnLabel = m_ActionBtnLabelObj.GetComponent<UILabel>();

		m_GuildMarkAtlas = GL.Inst.LoadResMgrGuildMarkAtlas();
		if (m_GuildMarkAtlas != null)
		{
			m_GuildIconSprite.atlas = m_GuildMarkAtlas;
		}
	}

	/// <summary>
	/// Keeps the background collider's height from before the base stretch and takes only its new
	/// width. For example, 400x80 stretched to 600x120 ends as 600x80.
	/// </summary>
	protected override void DoStretch()
	{
		BoxCollider boxCollider = m_BGSpriteObj.GetComponent<BoxCollider>();
		Vector2 asIs = boxCollider.size;

		base.DoStretch();

		asIs.x = boxCollider.size.x;
		boxCollider.size = asIs;
	}

	/// <summary>
	/// The background click goes to OnBGClick, which does nothing; the action button goes to
	/// OnActionBtnClick.
	/// </summary>
	protected virtual void InitScripts()
	{
		GL.Inst.InstallButtonMsg(m_BGSpriteObj, gameObject, "OnBGClick");
		GL.Inst.InstallButtonMsg(m_ActionBtnObj, gameObject, "OnActionBtnClick");
	}
	#endregion

	#region private methods
	private void SetUIData()
	{
		m_RankIconSpriteObj.SetActive(false);
		m_RankLabelObj.SetActive(false);

		// Ranks 1 to 3 get an icon. Zero, negative ranks and ranks of 4 or more show text from
		// GetRankString instead.
		if (m_DependencyData.Ranking > 0 && m_DependencyData.Ranking < 4)
		{
			m_RankIconSpriteObj.SetActive(true);
			m_RankIconSprite.spriteName = SNConst.GetRankIconSpriteName((long)m_DependencyData.Ranking);
		}
		else
		{
			m_RankLabelObj.SetActive(true);
			m_RankLabel.text = StringUtil.GetRankString(m_DependencyData.Ranking);
		}

		m_GuildIconSprite.spriteName = m_GuildCodeData.GetGuildMarkSpriteName(m_DependencyData.GuildMarkID);
		m_TitleLabel.text = m_DependencyData.GuildName;
		m_NickNameLabel.text = m_DependencyData.MasterNickName;
		m_ActionBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildReceiveTax);

		// The player's own guild row is dimmed to 0.6 grey with its alpha kept, and its button
		// colour reaction is switched off.
		if (m_DependencyData.IsMyGuild == true)
		{
			m_BGSprite.color = new Color(0.6f, 0.6f, 0.6f, m_BGSprite.color.a);
			m_BGSprite.GetComponent<UIButtonColor>().enabled = false;
		}

		UpdateUIData();
	}

	/// <summary>
	/// Only the tax label is refreshed here, which lets the receive callback update it without
	/// rebuilding the row.
	/// </summary>
	private void UpdateUIData()
	{
		m_TaxCostLabel.text = StringUtil.GetCountString(POINT_MAX, m_DependencyData.TaxGoldCount);
	}
	#endregion

	#region Event
	private void OnBGClick()
	{
	}

	private void OnActionBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// With zero stored tax, an alert is shown and no request is sent.
		if (m_DependencyData.TaxGoldCount == 0)
		{
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildDiplomacyLackGoldTitle, GLEnum.MessageStringType.GuildDiplomacyLackGoldMsg);
			return;
		}

		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.GuildReceiveTradeTax(m_DependencyData.GuildID, GuildReceiveTradeTaxCallBack);
	}
	#endregion

	#region CallBack methods
	private void GuildReceiveTradeTaxCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData) == true)
		{
			GL.Inst.HideLoadingPopup();
			GuildReceiveTradeTaxCBData guildReceiveTradeTaxCBData = cbData as GuildReceiveTradeTaxCBData;
			switch (guildReceiveTradeTaxCBData.ReceiveResCode)
			{
				// On success the stored tax becomes 0 whatever the server returned. The effect and
				// label refresh happen only when the server reports gold above 0.
				case 0:
					m_DependencyData.TaxGoldCount = 0;
					if (guildReceiveTradeTaxCBData.TaxGoldCount > 0)
					{
						ShowReceiveTaxEffect(guildReceiveTradeTaxCBData.TaxGoldCount);
						UpdateUIData();
					}
					break;
				case 1:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildReceiveTax, GLEnum.MessageStringType.GuildDiplomacyFailAuthorized);
					break;
				case 2:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildReceiveTax, GLEnum.MessageStringType.InvalidTargetMessage);
					break;
				default:
					GL.Inst.ShowNoResCodeAlertPopup();
					break;
			}
		}
	}

	/// <summary>
	/// Packs the gold reward, a start point at the button with z set to 0, an end point 120 units
	/// higher, scales 1 and 1.2, and 0.8 into the array passed to the reward effect, in that order.
	/// </summary>
	private void ShowReceiveTaxEffect(long goldCount)
	{
		CommonRewardBase tempRewarewardBase = new CommonRewardBase();
		tempRewarewardBase.RewardType = GLEnum.QuestRewardType.Gold;
		tempRewarewardBase.RewardCount = goldCount;
		Vector3 firstPos = m_ActionBtnObj.transform.position;
		firstPos.z = 0;
		Vector3 secondPos = new Vector3(firstPos.x, firstPos.y + 120.0f, firstPos.z);
		Vector3 firstScale = new Vector3(1.0f, 1.0f, 1.0f);
		Vector3 secondScale = firstScale * 1.2f;
		object[] data = new object[]
		{
			tempRewarewardBase
		,	firstPos
		,	secondPos
		,	firstScale
		,	secondScale
		,	0.8f
		};
		GL.Inst.EffectMgr.ShowEffect(null, GLEnum.EffectType.CommonRewardEffect, data);
	}
	#endregion
}
