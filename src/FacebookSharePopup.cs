using UnityEngine;

/// <summary>
/// Popup that offers to share an event on Facebook (DM.FacebookShare). The caller sets the share
/// type and its sub data right after ShowPopup; they are handed to the contents UI in InitScripts,
/// together with the boast (reward) data the share type and its condition select.
/// </summary>
public class FacebookSharePopup : ScalablePopupBase
{
	public GLEnum.FacebookShareType		m_FBShareType;
	public object						m_SubData;
	public long							m_SubLongData;

	private GameObject					m_ContentsUIObj;
	private FacebookSharePopupContentsUI m_ContentsUI;

	public override void LoadPopup()
	{
		base.LoadPopup();
	}

	public override void LateLoadPopup()
	{
		base.LateLoadPopup();
	}

	public override void DestroyPopup()
	{
		base.DestroyPopup();
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/FacebookSharePopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<FacebookSharePopupContentsUI>();
		m_ContentsUI.m_FacebookSharePopup = this;
		m_ContentsUI.m_FBShareType = m_FBShareType;
		m_ContentsUI.m_SubData = m_SubData;
		m_ContentsUI.m_SubLongData = m_SubLongData;
		// No matching boast data leaves this null, which the contents UI answers with an error.
		m_ContentsUI.m_FacebookBoastData = DM.Inst.ManageData.GetFacebookBoastData(m_FBShareType, GetBoastCondition());
		// The back glow attaches to the background plane.
		m_ContentsUI.m_PopupBGPlaneSprite = m_PopupBGPlaneSprite;

		base.InitScripts();
	}

	/// <summary>
	/// The value a share type's boast data is matched on: the hero's grade for a hired hero or
	/// heroine, the VIP level reached, the collect count or chapter (m_SubLongData), and 0 for a
	/// new guild.
	/// </summary>
	int GetBoastCondition()
	{
		switch (m_FBShareType)
		{
			case GLEnum.FacebookShareType.HireHero:
			case GLEnum.FacebookShareType.GetHeroine:
				return (m_SubData is HeroUnitData) ? ((HeroUnitData)m_SubData).Grade : 0;
			case GLEnum.FacebookShareType.LevelupVIP:
				return (m_SubData is VIPInfoData) ? ((VIPInfoData)m_SubData).VIPLevel : 0;
			case GLEnum.FacebookShareType.CollectHero:
			case GLEnum.FacebookShareType.MainQuest:
				return (int)m_SubLongData;
		}
		return 0;
	}
}
