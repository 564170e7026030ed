/*
 * Fills one row of the ranking list from a UserRankingData entry: country flag, rank icon or
 * number, rank change, guild, nickname, and a score column chosen by m_RankingType. Awake runs the
 * base setup, which includes the child lookups in FindGameObject, and then wires the mail button
 * and fills the row. SetUIData reads m_UserRankingData and m_UserInfoData during Awake, so both
 * must be assigned before Awake runs. Clicking the mail button opens a message popup on its write
 * tab, addressed to the row's nickname.
 */
using UnityEngine;

/// <summary>
/// RankingListItemUI.
/// 
/// <para>설  명: 랭킹 아이템</para>
///  
/// </summary>

[AddComponentMenu("Project/Popup/RankingListPopup/RankingListItemUI")]
public class RankingListItemUI : PopupCommonItemUIBase
{
	public RankingListPopupContentsUI m_ContentsUI;
	public UserInfoData m_UserInfoData;
	public UserRankingData m_UserRankingData;

	/// <summary>
	/// Passed as the first argument to StringUtil.GetCountString when the row shows ranking points.
	/// </summary>
	const long POINT_MAX = 99999999999;

	/// <summary>
	/// User rows show a reputation name; every other type shows the ranking points.
	/// </summary>
	public GLEnum.RankingType m_RankingType;

	GameObject m_CountryIconSpriteObj;
	GameObject m_RankIconSpriteObj;
	GameObject m_RankLabelObj;
	GameObject m_RankChangeIconSpriteObj;
	GameObject m_RankChangeLabelObj;
	GameObject m_GuildNameLabelObj;
	GameObject m_NickNameLabelObj;
    GameObject m_RepLabelObj;
	GameObject m_MailBtnObj;

	UISprite m_CountryIconSprite;
	UISprite m_RankIconSprite;
	UILabel m_RankLabel;
	UISprite m_RankChangeIconSprite;
	UILabel m_RankChangeLabel;
	UILabel m_GuildNameLabel;
	UILabel m_NickNameLabel;
	UILabel m_RepLabel;

	#region 초기화
    protected override void Awake()
    {
        base.Awake();

		InitScripts();
		SetUIData();
    }
	
	protected override void FindGameObject()
	{
		base.FindGameObject();
		
		m_CountryIconSpriteObj = m_AnchorLOffsetObj.transform.Find("CountryIcon").gameObject;
		m_RankIconSpriteObj = m_AnchorLOffsetObj.transform.Find("TopRankIcon").gameObject;
		m_RankLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/RankLabel").gameObject;
		m_RankChangeIconSpriteObj = m_AnchorLOffsetObj.transform.Find("RankChangeIcon").gameObject;
		m_RankChangeLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/RankChangeLabel").gameObject;
		m_GuildNameLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/GuildNameLabel").gameObject;
		m_NickNameLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/NickNameLabel").gameObject;
		m_RepLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/RepLabel").gameObject;
		m_MailBtnObj = m_AnchorLOffsetObj.transform.Find("Mail").gameObject;
		
		m_CountryIconSprite = m_CountryIconSpriteObj.GetComponent<UISprite>();
		m_RankIconSprite = m_RankIconSpriteObj.GetComponent<UISprite>();
		m_RankLabel = m_RankLabelObj.GetComponent<UILabel>();
		m_RankChangeIconSprite = m_RankChangeIconSpriteObj.GetComponent<UISprite>();
		m_RankChangeLabel = m_RankChangeLabelObj.GetComponent<UILabel>();
		m_GuildNameLabel = m_GuildNameLabelObj.GetComponent<UILabel>();
		m_NickNameLabel = m_NickNameLabelObj.GetComponent<UILabel>();
		m_RepLabel = m_RepLabelObj.GetComponent<UILabel>();
	}

	protected override void DoStretch()
	{			
		// Reads the collider before the base stretch, so only its width follows the new background
		// size and its height stays as it was.
		BoxCollider boxCollider = m_BGSpriteObj.GetComponent<BoxCollider>();
		Vector2 colliderSize = boxCollider.size;

		base.DoStretch();

		colliderSize.x = (boxCollider.size.x);
		boxCollider.size = colliderSize;	
	}
	#endregion
	
	#region 클릭 메쏘드
	private void InitScripts()
	{
		// Routes clicks on the Mail child to OnMailBtnClick by method name, so renaming that
		// method breaks the button.
		GL.Inst.InstallButtonEvent(m_MailBtnObj, gameObject, "OnMailBtnClick");
	}
	#endregion
	
	#region 데이터 셋팅
	void SetUIData()
	{
		// Each optional element starts hidden and is turned on only by the branch that fills it.
		m_CountryIconSpriteObj.SetActive(false);
		m_RankIconSpriteObj.SetActive(false);
		m_RankLabelObj.SetActive(false);

		// Flags are looked up by the upper-cased country code; if the atlas has no such sprite,
		// the flag stays hidden.
		UISpriteData sprData = m_CountryIconSprite.atlas.GetSprite(m_UserRankingData.Country.ToUpper());

		if(sprData != null)
		{
			m_CountryIconSprite.spriteName = m_UserRankingData.Country.ToUpper();
			m_CountryIconSprite.MakePixelPerfect();

			int origWidth = m_CountryIconSprite.width;
			int origHeight = m_CountryIconSprite.height;

			m_CountryIconSprite.height = 24;
			// Scales the flag to a height of 24 while keeping its aspect ratio, with integer
			// division, for example 48x32 becomes 36x24.
			int strecthWidth = origWidth * 24 / origHeight;

			// Wider flags are capped at 36 and their height is recomputed, for example 60x30
			// becomes 48 wide at height 24, so it is clamped to 36x18.
			if(strecthWidth > 36)
			{
				strecthWidth = 36;
				m_CountryIconSprite.height = strecthWidth * origHeight / origWidth;
			}

			m_CountryIconSprite.width = strecthWidth;
			m_CountryIconSpriteObj.SetActive(true);
		}
		
		// Ranks 1 to 3 get a medal sprite instead of a number.
		if(m_UserRankingData.RankingID > 0 && m_UserRankingData.RankingID < 4)
		{
			m_RankIconSpriteObj.SetActive(true);
			m_RankIconSprite.spriteName = SNConst.GetRankIconSpriteName(m_UserRankingData.RankingID);			
		}
		else
		{
			m_RankLabelObj.SetActive(true);

			// Zero or a negative rank means the player is unranked and shows the no-info symbol.
			if(m_UserRankingData.RankingID <= 0)
				m_RankLabel.text = StringUtil.GetNoInfoSimbol();
			else
				m_RankLabel.text = m_UserRankingData.RankingID.ToString();
		}

		m_NickNameLabel.text = m_UserRankingData.NickName;

		// The icon is chosen from the signed change, but the label shows its magnitude, so -5 and
		// 5 both display "5" and 0 shows the no-info symbol.
		m_RankChangeIconSprite.spriteName = SNConst.GetRankChangeIconSpriteName(m_UserRankingData.ChangePoint);

		float changePoint = Mathf.Abs((float)m_UserRankingData.ChangePoint);
		m_RankChangeLabel.text = (changePoint == 0) ? StringUtil.GetNoInfoSimbol() : changePoint.ToString();

		m_GuildNameLabel.text = (string.IsNullOrEmpty(m_UserRankingData.GuildName)) ? StringUtil.GetNoInfoSimbol() : m_UserRankingData.GuildName;

		switch(m_RankingType)
		{
		case GLEnum.RankingType.User:
			m_RepLabel.text = m_UserRankingData.ReputationName;
			break;
		case GLEnum.RankingType.Guild:
		// Guild shares the default branch, so only User differs.
		default:
			m_RepLabel.text = StringUtil.GetCountString(POINT_MAX, m_UserRankingData.RankingPoint);
			break;
		}
		
		// 나의 랭킹
		if(m_UserRankingData.UserID == m_UserInfoData.UserID)
			m_BGSprite.color = new Color(0.0f, 0.0f, 0.0f, m_BGSprite.color.a);
	}
	#endregion

	#region 버튼 이벤트
	void OnMailBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		
		MessageListPopup messagePopup = GL.Inst.PopupMgr.ShowPopup<MessageListPopup>();
		// Sets the recipient and the tab after ShowPopup returns, on the popup instance it
		// returned.
		messagePopup.TargetNickname = m_UserRankingData.NickName;
		messagePopup.ActiveTab = GLEnum.MessageListType.Write;
	}
	#endregion
}
