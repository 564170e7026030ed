using System;
using UnityEngine;

/// <summary>
/// Hero icon of the corps creation: portrait, arm mark and the commander mark. It sits in the hero
/// list or, with m_IsSetSlot, in a formation slot. The fields must be set before the object wakes;
/// a click is reported through m_ItemClickCallBack.
/// </summary>
[AddComponentMenu("Project/Popup/Common/PopupCommonCorpsHeroUI")]
public class PopupCommonCorpsHeroUI : MonoBehaviour
{
	public TerritoryHeroData			m_TerritoryHeroData;
	public CorpsCreateHeroUI			m_CorpsCreateHeroUI;
	public Action<TerritoryHeroData>	m_ItemClickCallBack;
	public bool							m_IsCommander;
	public bool							m_IsSetSlot;

	void Awake()
	{
		UISprite profileSprite = transform.Find("ProfileSprite").GetComponent<UISprite>();
		GameObject armMarkSpriteObj = transform.Find("ArmMarkSprite").gameObject;
		transform.Find("CommanderSprite").gameObject.SetActive(m_IsCommander);

		if (m_TerritoryHeroData == null)
		{
			gameObject.SetActive(false);
			return;
		}

		string profileSpriteName = m_TerritoryHeroData.ProfileSpriteName;
		UIAtlas atlas = GL.Inst.LoadResMgrHeroProfileAtlas(profileSpriteName);
		profileSprite.atlas = atlas;
		profileSprite.spriteName = GL.Inst.HasAtlasSprite(atlas, profileSpriteName) ? profileSpriteName : "TransParent";

		// A hero without an arm section gets no mark.
		armMarkSpriteObj.SetActive(m_TerritoryHeroData.SectionType != GLEnum.ArmSectionType.None);
		if (m_TerritoryHeroData.SectionType != GLEnum.ArmSectionType.None)
			armMarkSpriteObj.GetComponent<UISprite>().spriteName = SNConst.GetArmMarkSpriteName(m_TerritoryHeroData.SectionType);

		GL.Inst.InstallButtonEvent(gameObject, this, "OnItemClick");
	}

	/// <summary>
	/// Opens the hero's profile popup.
	/// </summary>
	public void OnItemProfileClick(TerritoryHeroData heroData)
	{
		HeroCardProfilePopup popup = GL.Inst.PopupMgr.ShowPopup<HeroCardProfilePopup>();
		popup.CurrentTerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
		popup.SelectedHeroUnitData = heroData;
	}

	private void OnItemClick()
	{
		if (m_ItemClickCallBack == null)
			return;

		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		m_ItemClickCallBack(m_TerritoryHeroData);
	}
}
