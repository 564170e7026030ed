/*
 * Shows the lord hero's portrait, name, level badge and grade stars on the main UI. Setting
 * LordHero is the single entry point: it clears the UI through ResetUI, then loads the profile
 * atlas and sets the sprite and level. It then fills the name and builds star copies. The level
 * setter widens the badge for longer numbers and stores the extra width in m_LevelExtendWidth,
 * which MakeStarMark subtracts from the room left for stars, so the level must be set before the
 * stars are built. Star copies are clones of the template star and are destroyed on every reset.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[AddComponentMenu("Project/Scenes/MainUI/HeroProfileUI")]
public class HeroProfileUI : MonoBehaviour 
{
	// 상수 ==============================================================
    private const float STARMARK_MAX_WIDTH = 100f;
    private const float STARMARK_GAP = 1f;
    /// <summary>
    /// Padding added to the printed level width; the background never goes below
    /// LEVEL_BG_MIN_WIDTH.
    /// </summary>
    private const int LEVEL_BG_LABEL_GAP = 14;
    private const int LEVEL_BG_MIN_WIDTH = 40;
	// ==================================================================

	// 캐쉬
    private GameObject		m_ProfileSpriteObj;
    private GameObject		m_StarMarkSpriteObj;
	private GameObject		m_ProfileNameLabelObj;
    private GameObject      m_HeroLevelUIObj;
    private GameObject      m_HeroLevelLabelObj;
    private GameObject      m_HeroLevelBGSpriteObj;

	private UISprite		m_ProfileSprite;
	private UISprite		m_StarMarkSprite;
	private UILabel			m_ProfileNameLabel;
    private UISprite        m_HeroLevelBGSprite;

	private UIAtlas			m_HeroProfileAtlas;
    private UILabel         m_HeroLevelLabel;

    private TerritoryHeroData m_LordHeroData = null;
    private List<GameObject> m_StarMarkObjList;

    /// <summary>
    /// Written by the HeroLevel setter and read by MakeStarMark, which shares the same row space.
    /// </summary>
    private int             m_LevelExtendWidth;
	// ==================================================================

	// 초기화
	void Start()
	{
        // The list must exist before LordHero is set, because ResetUI destroys the stars through
        // it.
        m_StarMarkObjList = new List<GameObject>();
        m_LevelExtendWidth = 0;

		FindGameObjects();
		InitScripts();

		// Null only resets the UI, leaving it blank until ResetHeroProfileUI or a caller assigns a
		// hero.
		LordHero = null;
	}
	// ==================================================================

	// HeroProfile 설정
	public TerritoryHeroData LordHero
	{
		set
		{
            ResetUI();

            m_LordHeroData = value;

			if(m_LordHeroData != null)
			{
                string spriteName = m_LordHeroData.ProfileSpriteName;
                m_HeroProfileAtlas = GL.Inst.LoadResMgrHeroProfileAtlas(spriteName);
				m_ProfileSprite.atlas = m_HeroProfileAtlas;
                // Falls back to the "TransParent" sprite when the loaded atlas lacks the hero's
                // sprite.
                HeroProfileSprite = GL.Inst.HasAtlasSprite(m_HeroProfileAtlas, spriteName) ? spriteName : "TransParent";
                HeroLevel = m_LordHeroData.Level;

                UpdateProfileUI();
                MakeStarMark();
			}
		}
	}
	// ==================================================================

    // HeroProfileSprite 설정
    public string HeroProfileSprite { set { m_ProfileSprite.spriteName = value; } }
    // ==================================================================

    // Hero 이름 설정
    public string HeroName { set { m_ProfileNameLabel.text = value; } }
    // ==================================================================

    // Hero 레벨 표시 컨트롤
    public int HeroLevel
    {
        set
        {
            // Level 0, as set by ResetUI, hides the badge, but the width math below still runs.
            m_HeroLevelUIObj.SetActive(value > 0);

            m_HeroLevelLabel.text = value.ToString();

            int labelWidthInt = (int)m_HeroLevelLabel.printedSize.x;
            // Example: a printed width of 30 gives max(40, 44) = 44, so the extension is 4 and the
            // label moves to x = 2. A printed width of 20 gives max(40, 34) = 40, so nothing
            // shifts.
            int bgWidthInt = Math.Max(LEVEL_BG_MIN_WIDTH, labelWidthInt + LEVEL_BG_LABEL_GAP);
            m_HeroLevelBGSprite.width = bgWidthInt;

            Vector3 newPos = m_HeroLevelLabelObj.transform.localPosition;
            m_LevelExtendWidth = bgWidthInt - LEVEL_BG_MIN_WIDTH;
            // Integer division, so an odd extension of 5 moves the label by 2.
            newPos.x = m_LevelExtendWidth / 2;

            m_HeroLevelLabelObj.transform.localPosition = newPos;
        }
    }
    // ==================================================================

    // UI 처리
    public	void	ResetUI()
    {
        HeroProfileSprite = string.Empty;
        HeroName = string.Empty;
        HeroLevel = 0;
        DestroyStarMark();
    }
    // ==================================================================

    // HeroProfileUI 업데이트
	public void UpdateProfileUI()
	{
        // Needs a current territory; the nickname is passed so DM can build the hero's display
        // name.
        HeroName = DM.Inst.GetHeroUnitName(m_LordHeroData, MainUIManager.Inst.CurrTerritoryData.UserInfoData.NickName);
	}
	// ==================================================================

    // 현재 영지의 영주 영웅으로 다시 설정
    public void ResetHeroProfileUI()
    {
        LordHero = MainUIManager.Inst.CurrTerritoryData.GetLordHero();
    }
    // ==================================================================

    // GameObject 찾기
    private void FindGameObjects()
    {
        m_ProfileSpriteObj = transform.Find("ProfileSprite").gameObject;
        m_StarMarkSpriteObj = transform.Find("StarMarkSprite").gameObject;
        m_ProfileNameLabelObj = transform.Find("LabelOffset/NameLabel").gameObject;
        m_HeroLevelUIObj = transform.Find("HeroLevelUI").gameObject;
        m_HeroLevelLabelObj = m_HeroLevelUIObj.transform.Find("LabelOffset/LevelLabel").gameObject;
        m_HeroLevelBGSpriteObj = m_HeroLevelUIObj.transform.Find("BGSprite").gameObject;

        m_ProfileSprite = m_ProfileSpriteObj.GetComponent<UISprite>();
        m_StarMarkSprite = m_StarMarkSpriteObj.GetComponent<UISprite>();
        m_ProfileNameLabel = m_ProfileNameLabelObj.GetComponent<UILabel>();
        m_HeroLevelBGSprite = m_HeroLevelBGSpriteObj.GetComponent<UISprite>();
        m_HeroLevelLabel = m_HeroLevelLabelObj.GetComponent<UILabel>();
    }
    // ==================================================================

    // 스크립트 초기화
    private void InitScripts()
    {
        GL.Inst.InstallButtonMsg(m_ProfileSpriteObj, gameObject, "OnProfileClick");
    }
    // ==================================================================

    // 성 표시
    private void MakeStarMark()
    {
        // The template's width is scaled by its local scale so the spacing matches what is drawn.
        float starWidth = m_StarMarkSprite.width * m_StarMarkSprite.transform.localScale.x;
        GameObject starMark = null;
        Vector3 newPos = Vector3.zero;

        // A wider level badge leaves less room: an extension of 4 leaves 96 for the stars.
        float starMaxWidth = STARMARK_MAX_WIDTH - m_LevelExtendWidth;
        int grade = m_LordHeroData.Grade;

        float gap = starWidth + STARMARK_GAP;

        if (grade > 1)
        {
            // Spreads the stars over the room left. Example with a star width of 20 and room of
            // 100: grade 3 gives (100-60)/2+20 = 40, capped to 21. Grade 6 gives (100-120)/5+20 =
            // 16, so the stars overlap, but the gap never drops below 5.
            gap = (starMaxWidth - (grade * starWidth)) / (grade - 1) + starWidth;

            if (gap > starWidth + STARMARK_GAP)
            {
                gap = starWidth + STARMARK_GAP;
            }
            else
            {
                gap = Mathf.Max(5f, gap);
            }
        }

        // The template is the first star, so grade-1 copies are placed leftward from it; a grade
        // of 1 or lower adds none.
        for (int i = 1; i < m_LordHeroData.Grade; i++)
        {
            starMark = UnityEngine.Object.Instantiate<GameObject>(m_StarMarkSpriteObj);
            // Copies share the template's parent and scale so they line up in the same space.
            starMark.transform.parent = m_StarMarkSpriteObj.transform.parent;
            newPos = m_StarMarkSpriteObj.transform.localPosition;
            newPos.x -= (gap * i);
            starMark.transform.localPosition = newPos;
            starMark.transform.localScale = m_StarMarkSpriteObj.transform.localScale;
            m_StarMarkObjList.Add(starMark);
        }
    }
    // ==================================================================

    // 성 분해
    private void DestroyStarMark()
    {
        // Guards the case where the list has not been created yet.
        if (m_StarMarkObjList == null)
            return;

        foreach (GameObject obj in m_StarMarkObjList)
        {
            UnityEngine.Object.Destroy(obj);
        }

        m_StarMarkObjList.Clear();
    }
    // ==================================================================

    // Profile 버튼 콜백
    private void OnProfileClick()
    {
        // A click with no hero set does nothing, not even the sound.
        if (m_LordHeroData != null)
        {
            GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
            HeroCardProfilePopup popup = GL.Inst.PopupMgr.ShowPopup<HeroCardProfilePopup>();
            popup.CurrentTerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
            popup.SelectedHeroUnitData = m_LordHeroData;
        }
    }
    // ==================================================================
}
