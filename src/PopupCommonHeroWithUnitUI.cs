/*
 * Shows one hero card: a profile sprite from a hero profile atlas, a capped unit count, an
 * optional level badge and a row of star marks, one per point of the hero's grade. Awake reads the
 * public fields set beforehand, works out the level flags, finds children by fixed paths and then
 * fills the UI. SetHeroLevel must run before MakeStarMark, because extra badge width shrinks the
 * space left for the stars. The stars are clones of a hidden template and start animating together
 * once Update has counted STARMARK_ANIM_STARTTIME seconds. A click on the mask button toggles
 * selection and reports it through m_MaskClickCallBack.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Project/Popup/Common/PopupCommonHeroWithUnitUI")]
public class PopupCommonHeroWithUnitUI : MonoBehaviour
{
    /// <summary>
    /// Passed as the cap to StringUtil.GetCountString when the total unit count is formatted.
    /// </summary>
    private const long MAX_UNIT_COUNT = 99999;
    /// <summary>
    /// Width the star row may spread across; the smaller value below applies when m_IsStarSpace is
    /// true, so room is left for the level badge.
    /// </summary>
    private const float STARMARK_MAX_WIDTH = 130f;
    private const float STARMARK_MAX_WIDTH_SHOW_LEVEL = 100f;
    private const float STARMARK_GAP = 1f;
    private const float STARMARK_ANIM_STARTTIME = 0.2f;
    /// <summary>
    /// Padding added to the printed level text width; the badge background is never narrower than
    /// LEVEL_BG_MIN_WIDTH.
    /// </summary>
    private const int LEVEL_BG_LABEL_GAP = 14;
    private const int LEVEL_BG_MIN_WIDTH = 40;

    public TerritoryData m_TerritoryData = null;
    public TerritoryHeroData m_TerritoryHeroData = null;
    public string m_UserNickName = null;

    public System.Action<TerritoryHeroData, bool> m_MaskClickCallBack = null;

    /// <summary>
    /// When false the mask overlay is shown; OnMaskClick flips it.
    /// </summary>
    public bool m_IsSelect = true;
    private bool m_IsHeroLevel = false;
    /// <summary>
    /// Read once in Awake, where a nonzero value turns the badge on; UpdateLevelUI(int) changes the
    /// number but does not recompute m_IsHeroLevel, so a card created with 0 keeps its badge
    /// hidden.
    /// </summary>
    public int m_HeroLevel = 0;
    public bool m_IsStarSpace = false;

    private GameObject m_ProfileSpriteObj = null;
    private GameObject m_MaskButtonSpriteObj = null;
    private GameObject m_MaskSpriteObj = null;
    private GameObject m_StarMarkSpriteObj = null;
    private GameObject m_UnitLabelObj = null;
    private GameObject m_HeroLevelObj = null;
    private GameObject m_HeroLevelValueObj = null;
    private GameObject m_HeroLevelBGSpriteObj = null;

    private UISprite m_ProfileSprite = null;
    private UISprite m_StarMarkSprite = null;
    private UILabel m_UnitLabel = null;
    private UILabel m_HeroLevelLabel = null;
    private UISprite m_HeroLevelBGSprite = null;

    private UIAtlas m_HeroProfileAtlas = null; // Resource에서 직접로드되어 : UIRoot 에 위치하지 않음

    private List<HeroCardStarMarkAnim> m_StarMarkAnimList = null;

    /// <summary>
    /// Chooses between real-time delta and scaled Time.deltaTime for the star start delay, and is
    /// handed to each star animation.
    /// </summary>
    private bool m_IgnoreTimeScale = false;
    private bool m_IsStarMarkAnimStarted = false;
    private float m_ShowingDeltaTime = 0f;
    private RealTimeDeltaCalc m_RealTimeDelta = null;

    private int m_DefaultProfileDepth = 0;
    /// <summary>
    /// Pixels the level background grew past its minimum; MakeStarMark subtracts this from the star
    /// row width.
    /// </summary>
    private int m_LevelExtendWidth = 0;


    private void Awake()
    {
        m_StarMarkAnimList = new List<HeroCardStarMarkAnim>();

        m_IgnoreTimeScale = false;
        m_IsStarMarkAnimStarted = false;
        m_ShowingDeltaTime = 0f;

        m_RealTimeDelta = new RealTimeDeltaCalc();
        m_RealTimeDelta.StartCalc();

        // Example: m_HeroLevel 5 makes m_IsHeroLevel true, which in turn forces m_IsStarSpace true
        // so the stars use the narrower 100 width.
        m_IsHeroLevel = m_HeroLevel != 0 ? true : false;
        m_IsStarSpace = m_IsStarSpace || m_IsHeroLevel ? true : false;

        m_LevelExtendWidth = 0;

        // Order matters: the references must exist before InitScripts installs the button event
        // and before the Set calls write to them, and SetHeroLevel fills m_LevelExtendWidth, which
        // MakeStarMark reads.
        FindGameObject();
        InitScripts();

        SetUIData();
        SetHeroLevel();

        MakeStarMark();
    }

    private void Update()
    {
        if (m_IsStarMarkAnimStarted == false)
        {
            // Counts up to 0.2 seconds and then starts every star animation once; the flag stops
            // further counting.
            m_ShowingDeltaTime += m_IgnoreTimeScale == true ? m_RealTimeDelta.UpdateRealTimeDelta() : Time.deltaTime;
            if (m_ShowingDeltaTime >= STARMARK_ANIM_STARTTIME)
            {
                m_IsStarMarkAnimStarted = true;
                StartStarMarkAnim();
            }
        }
    }

    // Public
    public void UpdateUIData()
    {
        SetUIData();
    }

    public void UpdateLevelUI(int level)
    {
        m_HeroLevel = level;
        SetHeroLevel();
    }

    public void UpdateLevelUI()
    {
        SetHeroLevel();
    }

    /// <summary>
    /// The popup's data fields are set after ShowPopup returns the instance.
    /// </summary>
    public void ShowProfilePopup(TerritoryData territoryData, HeroUnitData heroUnitData)
    {
        HeroCardProfilePopup heroCardProfilePopup = GL.Inst.PopupMgr.ShowPopup<HeroCardProfilePopup>();
        heroCardProfilePopup.CurrentTerritoryData = territoryData;
        heroCardProfilePopup.SelectedHeroUnitData = heroUnitData;
    }

    // Private
    private void FindGameObject()
    {
        // Child paths are fixed; if a child is missing, Find returns null and reading .gameObject
        // throws.
        m_ProfileSpriteObj = transform.Find("ProfileSprite").gameObject;
        m_MaskSpriteObj = transform.Find("MaskSprite").gameObject;
        m_MaskButtonSpriteObj = transform.Find("MaskButtonSprite").gameObject;
        m_StarMarkSpriteObj = transform.Find("StarMarkSprite").gameObject;

        m_UnitLabelObj = transform.Find("LabelOffset/UnitLabel").gameObject;

        m_HeroLevelObj = transform.Find("HeroLevelUI").gameObject;
        m_HeroLevelValueObj = m_HeroLevelObj.transform.Find("LabelOffset/LevelLabel").gameObject;
        m_HeroLevelBGSpriteObj = m_HeroLevelObj.transform.Find("BGSprite").gameObject;

        m_ProfileSprite = m_ProfileSpriteObj.GetComponent<UISprite>();
        m_StarMarkSprite = m_StarMarkSpriteObj.GetComponent<UISprite>();
        m_UnitLabel = m_UnitLabelObj.GetComponent<UILabel>();

        m_HeroLevelLabel = m_HeroLevelValueObj.GetComponent<UILabel>();
        m_HeroLevelBGSprite = m_HeroLevelBGSpriteObj.GetComponent<UISprite>();

        // Clone source for MakeStarMark, so it stays hidden itself.
        m_StarMarkSpriteObj.SetActive(false); // Copy를 위한 원본.
        m_MaskSpriteObj.SetActive(false); // 마스크 클릭에 의한 활성화

        // Captured before SetUIData raises the depth, so repeated UpdateUIData calls add the atlas
        // number to the original depth and do not stack.
        m_DefaultProfileDepth = m_ProfileSprite.depth;
    }

    private void InitScripts()
    {
        // Moves the whole subtree onto the parent's layer when the card sits under a parent on a
        // different layer.
        if (transform.parent != null && gameObject.layer != transform.parent.gameObject.layer)
        {
            Transform[] transFormArray = GetComponentsInChildren<Transform>();

            foreach (Transform tr in transFormArray)
            {
                tr.gameObject.layer = transform.parent.gameObject.layer;
            }
        }

        // Removes this object's own UIPanel so its widgets are handled by a panel higher in the
        // hierarchy.
        DestroyImmediate(GetComponent<UIPanel>());
        GL.Inst.InstallButtonEvent(m_MaskButtonSpriteObj, this, "OnMaskClick");
    }

    private void SetUIData()
    {
        // Without hero data the whole card is hidden; MakeStarMark also returns early in this
        // case.
        if (m_TerritoryHeroData == null) 
        {
            gameObject.SetActive(false);
            return;
        }

        string profileSpriteName = m_TerritoryHeroData.ProfileSpriteName;

        m_HeroProfileAtlas = GL.Inst.LoadResMgrHeroProfileAtlas(m_TerritoryHeroData.ProfileSpriteName);
        m_ProfileSprite.atlas = m_HeroProfileAtlas;
        // Uses the sprite name "TransParent" when the loaded atlas lacks the profile sprite.
        m_ProfileSprite.spriteName = GL.Inst.HasAtlasSprite(m_HeroProfileAtlas, profileSpriteName) ? 
                                            profileSpriteName : "TransParent";

        // Bg Depth 기본 값보다 높게 설정
        m_ProfileSprite.depth = 
            m_DefaultProfileDepth + GL.Inst.GetAtlasNumber(m_HeroProfileAtlas);

        m_UnitLabel.text = 
            StringUtil.GetCountString(MAX_UNIT_COUNT, m_TerritoryHeroData.GetAllArmUnitCount());

        m_MaskSpriteObj.SetActive(!m_IsSelect);
    }

    private void SetHeroLevel() 
    {
        m_HeroLevelObj.SetActive(m_IsHeroLevel);

        if(m_IsHeroLevel == true) 
        {
            m_HeroLevelLabel.text = m_HeroLevel.ToString();

            // Example: printed width 20 gives max(40, 34) = 40 and an extend of 0; width 50 gives
            // 64, an extend of 24, and the label moves right by 12.
            int levelLabelWidth = (int)m_HeroLevelLabel.printedSize.x;
            int levelBgWidth = Math.Max(LEVEL_BG_MIN_WIDTH, (levelLabelWidth + LEVEL_BG_LABEL_GAP));

            m_HeroLevelBGSprite.width = levelBgWidth;

            Vector3 HeroLevelLabelPos = m_HeroLevelValueObj.transform.localPosition;
            m_LevelExtendWidth = levelBgWidth - LEVEL_BG_MIN_WIDTH;
            HeroLevelLabelPos.x = m_LevelExtendWidth / 2;

            m_HeroLevelValueObj.transform.localPosition = HeroLevelLabelPos;
        }
    }

    //=========================================================
    // Starmark Instantiating & Animation
    //=========================================================
    private void MakeStarMark()
    {
        if (m_TerritoryHeroData == null)
        {
            return;
        }

        // 최초 로드 마크
        float starBgWidth = m_ProfileSprite.width * m_ProfileSprite.transform.localScale.x;
        // Sizes are scaled by localScale so the spacing is computed in the parent's units.
        float starMarkWidth = m_StarMarkSprite.width * m_StarMarkSprite.transform.localScale.x;
        GameObject tmp = null;
        HeroCardStarMarkAnim tmpStarMarkAnim = null;
        Vector3 tempVec = Vector3.zero;

        // 별들의 간격 계산
        float intervalPos = starMarkWidth + STARMARK_GAP;
        // Row width, for example 100 with the level space and no badge growth, or 90 if the badge
        // grew by 10.
        float starWidth = (m_IsStarSpace == true ? STARMARK_MAX_WIDTH_SHOW_LEVEL : STARMARK_MAX_WIDTH) - m_LevelExtendWidth;
        int starGrade = m_TerritoryHeroData.Grade;

        if(starGrade > 1) 
        {
            // Spreads the stars to fill the row, but no wider than star width plus gap and never
            // closer than 5. Example with star width 20 and row 100: grade 5 gives (100-100)/4+20
            // = 20, which is kept; grade 3 gives (100-60)/2+20 = 40, which is clamped to 21.
            intervalPos = (starWidth - starGrade * starMarkWidth) / (starGrade - 1) + starMarkWidth;
            if(intervalPos > (starMarkWidth + STARMARK_GAP))
            {
                intervalPos = (starMarkWidth + STARMARK_GAP);
            }
            else 
            {
                intervalPos = Mathf.Max(5, intervalPos);
            }
        }

        // Each clone is placed i intervals to the left of the template, so star 0 sits where the
        // template is.
        for(int i = 0 ; i < m_TerritoryHeroData.Grade; i++) 
        {
            // 스프라이트 생성
            tmp = (GameObject)GameObject.Instantiate(m_StarMarkSpriteObj);
            tmp.transform.parent = m_StarMarkSpriteObj.transform.parent;
            tempVec = m_StarMarkSpriteObj.transform.localPosition;
            tempVec.x -= intervalPos * i;
            tmp.transform.localPosition = tempVec;
            tmp.transform.localScale = m_StarMarkSpriteObj.transform.localScale;
            // Set up while inactive and switched on only after the animation fields are filled.
            tmp.SetActive(false);

            tmpStarMarkAnim = tmp.AddComponent<HeroCardStarMarkAnim>();
            tmpStarMarkAnim.m_Index = i;
            // Each star animates from the left edge of the profile sprite to its own computed x.
            tmpStarMarkAnim.m_AnimStartPosX = -starBgWidth / 2f;
            tmpStarMarkAnim.m_AnimTargetPosX = tmp.transform.localPosition.x;
            tmpStarMarkAnim.m_IgnoreTimeScale = m_IgnoreTimeScale;
            m_StarMarkAnimList.Add(tmpStarMarkAnim);

            tmp.SetActive(true);
        }
    }

    private void StartStarMarkAnim()
    {
        foreach (HeroCardStarMarkAnim anim in m_StarMarkAnimList)
        {
            anim.StartAnim();
        }
    }

    /// <summary>
    /// Acts only when a callback is set; with none, a click neither plays a sound nor changes the
    /// selection.
    /// </summary>
    private void OnMaskClick() 
    {
        if (m_MaskClickCallBack != null) 
        {
            GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot,
                GLEnum.GlobalSound.EFM_ButtonNormal);

            m_IsSelect = !m_IsSelect;
            m_MaskSpriteObj.SetActive(!m_IsSelect);

            m_MaskClickCallBack(m_TerritoryHeroData, m_IsSelect);
        } 
    }
}
