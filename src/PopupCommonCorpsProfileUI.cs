using System;
using UnityEngine;

/// <summary>
/// Corps flag card: the flag of HeroCorpsData when one is set, otherwise of m_CorpNumber. The
/// fields must be set before the object wakes; UpdateUIData redraws after a change.
/// </summary>
[AddComponentMenu("Project/Popup/Common/PopupCommonCorpsProfileUI")]
public class PopupCommonCorpsProfileUI : MonoBehaviour
{
	public int					m_CorpNumber;
	public TerritoryHeroData	m_HeroData;
	public Action<TerritoryHeroData, HeroCorpsData>	m_ProfileClickCallBack;

	private HeroCorpsData		m_HeroCorpsData;

	private GameObject			m_ProfileSpriteObj;
	private UISprite			m_ProfileSprite;

	void Awake()
	{
		m_ProfileSpriteObj = transform.Find("ProfileSprite").gameObject;
		m_ProfileSprite = m_ProfileSpriteObj.GetComponent<UISprite>();
		m_ProfileSprite.atlas = GL.Inst.LoadResMgrArmUnitProfileAtlas();

		// Children take the parent's layer so the card is drawn and clicked with its host popup.
		if (transform.parent != null && gameObject.layer != transform.parent.gameObject.layer)
		{
			foreach (Transform tr in GetComponentsInChildren<Transform>())
			{
				tr.gameObject.layer = transform.parent.gameObject.layer;
			}
		}

		GL.Inst.InstallButtonMsg(m_ProfileSpriteObj, gameObject, "OnProfileSpriteClick");
		SetUIData();
	}

	public HeroCorpsData HeroCorpsData
	{
		set { m_HeroCorpsData = value; }
		get { return m_HeroCorpsData; }
	}

	/// <summary>
	/// Ignored before the card wakes.
	/// </summary>
	public void UpdateUIData()
	{
		if (m_ProfileSprite != null)
			SetUIData();
	}

	/// <summary>
	/// Opens the military corps popup of the corps' hero.
	/// </summary>
	public void OnProfileClick(TerritoryHeroData heroData, HeroCorpsData heroCorpsData)
	{
		MilitaryCorpsPopup popup = GL.Inst.PopupMgr.ShowPopup<MilitaryCorpsPopup>();
		popup.CurrentTerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
		popup.SelectedHeroData = heroData;
	}

	private void SetUIData()
	{
		int corpNumber = (m_HeroCorpsData != null) ? m_HeroCorpsData.CorpsFlagID : m_CorpNumber;
		m_ProfileSprite.spriteName = SNConst.GetCorpFlagSpriteName(corpNumber);
	}

	private void OnProfileSpriteClick()
	{
		if (m_ProfileClickCallBack == null)
			return;

		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		m_ProfileClickCallBack(m_HeroData, m_HeroCorpsData);
	}
}
