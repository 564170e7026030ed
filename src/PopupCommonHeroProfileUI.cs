using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hero card with portrait, name, optional level badge and one star per grade. The public fields
/// must be set before the object wakes (it is added to an inactive object, filled, then
/// activated); UpdateUI rebinds it to another hero afterwards.
/// </summary>
[AddComponentMenu("Project/Popup/Common/PopupCommonHeroProfileUI")]
public class PopupCommonHeroProfileUI : MonoBehaviour
{
	#region Definition
	private const float STARMARK_MAX_WIDTH = 130f;
	private const float STARMARK_MAX_WIDTH_SHOW_LEVEL = 100f;
	private const float STARMARK_GAP = 1f;
	private const int LEVEL_BG_LABEL_GAP = 14;
	private const int LEVEL_BG_MIN_WIDTH = 40;
	#endregion

	public TerritoryData						m_TerritoryData;
	public HeroUnitData							m_HeroUnitData;
	public string								m_UserNickName;
	/// <summary>
	/// Zero hides the level badge.
	/// </summary>
	public int									m_HeroLevel;
	/// <summary>
	/// Leaves room beside the stars (the narrower star row), as a shown level badge does.
	/// </summary>
	public bool									m_IsStarSpace;
	public Action<TerritoryData, HeroUnitData>	m_ProfileClickCallBack;

	private GameObject			m_ProfileSpriteObj;
	private GameObject			m_StarMarkSpriteObj;
	private GameObject			m_NameLabelObj;
	private GameObject			m_HeroLevelUIObj;
	private GameObject			m_HeroLevelLabelObj;
	private GameObject			m_HeroLevelBGSpriteObj;

	private UISprite			m_ProfileSprite;
	private UISprite			m_StarMarkSprite;
	private UILabel				m_NameLabel;
	private UILabel				m_HeroLevelLabel;
	private UISprite			m_HeroLevelBGSprite;

	private UIAtlas				m_HeroProfileAtlas;
	private List<GameObject>	m_StarMarkObjList = new List<GameObject>();
	private int					m_DefaultProfileDepth;
	private int					m_LevelExtendWidth;
	private bool				m_IsAwake;

	protected void Awake()
	{
		m_IsAwake = true;

		FindGameObject();
		InitScripts();
		SetUIData();
	}

	#region Public

	/// <summary>
	/// Shows another hero; a shown level badge follows the new hero's level.
	/// </summary>
	public void UpdateUI(HeroUnitData heroUnitData)
	{
		m_HeroUnitData = heroUnitData;
		if (m_HeroLevel != 0 && heroUnitData != null)
			m_HeroLevel = heroUnitData.Level;

		if (m_IsAwake)
			SetUIData();
	}

	public void UpdateUIData()
	{
		SetUIData();
	}

	/// <summary>
	/// Redraws the badge from m_HeroLevel.
	/// </summary>
	public void UpdateLevelUI()
	{
		SetHeroLevel();
		MakeStarMark();
	}

	public void ShowProfilePopup(TerritoryData territoryData, HeroUnitData heroUnitData)
	{
		HeroCardProfilePopup heroCardProfilePopup = GL.Inst.PopupMgr.ShowPopup<HeroCardProfilePopup>();
		heroCardProfilePopup.CurrentTerritoryData = territoryData;
		heroCardProfilePopup.SelectedHeroUnitData = heroUnitData;
	}

	#endregion

	#region Local

	private void FindGameObject()
	{
		m_ProfileSpriteObj = transform.Find("ProfileSprite").gameObject;
		m_StarMarkSpriteObj = transform.Find("StarMarkSprite").gameObject;
		m_NameLabelObj = transform.Find("LabelOffset/NameLabel").gameObject;
		m_HeroLevelUIObj = transform.Find("HeroLevelUI").gameObject;
		m_HeroLevelLabelObj = m_HeroLevelUIObj.transform.Find("LabelOffset/LevelLabel").gameObject;
		m_HeroLevelBGSpriteObj = m_HeroLevelUIObj.transform.Find("BGSprite").gameObject;

		m_ProfileSprite = m_ProfileSpriteObj.GetComponent<UISprite>();
		m_StarMarkSprite = m_StarMarkSpriteObj.GetComponent<UISprite>();
		m_NameLabel = m_NameLabelObj.GetComponent<UILabel>();
		m_HeroLevelLabel = m_HeroLevelLabelObj.GetComponent<UILabel>();
		m_HeroLevelBGSprite = m_HeroLevelBGSpriteObj.GetComponent<UISprite>();

		// The star sprite is only the template the stars are copied from.
		m_StarMarkSpriteObj.SetActive(false);
		m_DefaultProfileDepth = m_ProfileSprite.depth;
	}

	private void InitScripts()
	{
		// Children take the parent's layer so the card is drawn and clicked with its host popup.
		if (transform.parent != null && gameObject.layer != transform.parent.gameObject.layer)
		{
			foreach (Transform tr in GetComponentsInChildren<Transform>())
			{
				tr.gameObject.layer = transform.parent.gameObject.layer;
			}
		}

		GL.Inst.InstallButtonMsg(m_ProfileSpriteObj, gameObject, "OnProfileClick");
	}

	protected virtual void SetUIData()
	{
		// Without a hero the card is hidden until a refresh with a hero shows it again.
		if (m_HeroUnitData == null)
		{
			gameObject.SetActive(false);
			return;
		}

		gameObject.SetActive(true);
		string profileSpriteName = m_HeroUnitData.ProfileSpriteName;
		m_HeroProfileAtlas = GL.Inst.LoadResMgrHeroProfileAtlas(profileSpriteName);
		m_ProfileSprite.atlas = m_HeroProfileAtlas;
		m_ProfileSprite.spriteName = GL.Inst.HasAtlasSprite(m_HeroProfileAtlas, profileSpriteName) ? profileSpriteName : "TransParent";
		m_ProfileSprite.depth = m_DefaultProfileDepth + GL.Inst.GetAtlasNumber(m_HeroProfileAtlas);

		m_NameLabel.text = DM.Inst.GetHeroUnitName(m_HeroUnitData, m_UserNickName);

		SetHeroLevel();
		MakeStarMark();
	}

	private void SetHeroLevel()
	{
		m_LevelExtendWidth = 0;
		m_HeroLevelUIObj.SetActive(m_HeroLevel != 0);
		if (m_HeroLevel == 0)
			return;

		m_HeroLevelLabel.text = m_HeroLevel.ToString();

		// The badge grows with the printed text and never drops below 40; the label moves right by
		// half the extra width.
		int levelBGWidth = Math.Max(LEVEL_BG_MIN_WIDTH, (int)m_HeroLevelLabel.printedSize.x + LEVEL_BG_LABEL_GAP);
		m_HeroLevelBGSprite.width = levelBGWidth;
		m_LevelExtendWidth = levelBGWidth - LEVEL_BG_MIN_WIDTH;

		Vector3 pos = m_HeroLevelLabelObj.transform.localPosition;
		pos.x = m_LevelExtendWidth / 2;
		m_HeroLevelLabelObj.transform.localPosition = pos;
	}

	/// <summary>
	/// One star per grade, laid out leftward from the template and packed tighter when the row is
	/// short of room (never closer than 5).
	/// </summary>
	private void MakeStarMark()
	{
		foreach (GameObject starObj in m_StarMarkObjList)
		{
			Destroy(starObj);
		}
		m_StarMarkObjList.Clear();

		if (m_HeroUnitData == null)
			return;

		float starMarkWidth = m_StarMarkSprite.width * m_StarMarkSprite.transform.localScale.x;
		bool isStarSpace = m_IsStarSpace || m_HeroLevel != 0;
		float starRowWidth = (isStarSpace ? STARMARK_MAX_WIDTH_SHOW_LEVEL : STARMARK_MAX_WIDTH) - m_LevelExtendWidth;
		int starGrade = m_HeroUnitData.Grade;

		float intervalPos = starMarkWidth + STARMARK_GAP;
		if (starGrade > 1)
		{
			intervalPos = (starRowWidth - starGrade * starMarkWidth) / (starGrade - 1) + starMarkWidth;
			intervalPos = (intervalPos > starMarkWidth + STARMARK_GAP) ? starMarkWidth + STARMARK_GAP : Mathf.Max(5f, intervalPos);
		}

		for (int i = 0; i < starGrade; i++)
		{
			GameObject starObj = (GameObject)GameObject.Instantiate(m_StarMarkSpriteObj);
			starObj.transform.parent = m_StarMarkSpriteObj.transform.parent;
			Vector3 pos = m_StarMarkSpriteObj.transform.localPosition;
			pos.x -= intervalPos * i;
			starObj.transform.localPosition = pos;
			starObj.transform.localScale = m_StarMarkSpriteObj.transform.localScale;
			starObj.SetActive(true);
			m_StarMarkObjList.Add(starObj);
		}
	}

	/// <summary>
	/// Without a callback the card does nothing when clicked.
	/// </summary>
	private void OnProfileClick()
	{
		if (m_ProfileClickCallBack == null)
			return;

		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		m_ProfileClickCallBack(m_TerritoryData, m_HeroUnitData);
	}

	#endregion
}
