/*
 * Renders one hero row of a recycled list in a hero action popup: the hero's state icon and text,
 * the territory or deployment it belongs to, a corps flag or building profile, and a set of action
 * buttons that depends on context. Awake builds the row once: flags, the child profile component
 * and button bindings, the fixed labels, then the hero data. The recycler later swaps the hero
 * through UpdateItemUI or refreshes the row through UpdateItemUIState. Every refresh goes through
 * UpdateUIData, which re-derives the hero flags, hides all buttons and shows only those the hero,
 * territory and scene allow. The button handlers read the same flags and fields to open popups,
 * switch territory or request a hero unhire, whose server reply is handled in
 * DeleteTerritoryHeroCallBack.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/HeroActionPopup/HeroActionHeroItemUI")]
public class HeroActionHeroItemUI : PopupCommonItemUIBase, IRecyclerView
{
    /// <summary>
    /// Passed as the upper bound to StringUtil.GetCountString when SetArmUnitData shows the arm
    /// unit count.
    /// </summary>
    const long COUNT_MAX_PROP = 9999999;
    const long COUNT_MAX_HP = 99999;
    const long COUNT_MAX_MOVING = 9999;
    const float STARMARK_GAP = 1f;
    /// <summary>
    /// Padding and minimum width for the corps level badge. SetCorpsUIData sizes its background to
    /// max(30, printed label width + 8).
    /// </summary>
    const int LEVEL_BG_LABEL_GAP = 8;
    const int LEVEL_BG_MIN_WIDTH = 30;

    /// <summary>
    /// Owning content panel; OnDispatchBtnClick changes the active tab of its m_HeroPopup.
    /// </summary>
    public HeroActionPopupContentsUI m_ContentsUI;
    /// <summary>
    /// m_TerritoryData and m_HeroUnitData must be non-null when Awake runs, because SetVariables
    /// dereferences both on its first call.
    /// </summary>
    public TerritoryData m_TerritoryData;
    /// <summary>
    /// Supplies the name, address and land type for each territory, and the dispatch lookup; read
    /// on every UpdateUIData.
    /// </summary>
    public TerritorySimpleData m_TerritorySimpleData;
    /// <summary>
    /// The hero shown by this row; UpdateItemUI replaces it when the recycler reuses the row.
    /// </summary>
    public TerritoryHeroData m_HeroUnitData;

    GameObject m_HeroProfileParentObj;
    GameObject m_HeroProfileUIObj;

    GameObject m_StateUIObj;
    GameObject m_StateIconSpriteObj;
    GameObject m_StateLabelObj;

    GameObject m_InfoUIObj;
    GameObject m_TerritoryObj;
    GameObject m_TerrProfileSpriteObj;
    GameObject m_TerrNameTitleLabelObj;
    GameObject m_TerrNameLabelObj;
    GameObject m_TerrAddrTitleLabelObj;
    GameObject m_TerrAddrLabelObj;

    GameObject m_DeployObj;
	GameObject m_CorpsProfileObj;
	GameObject m_BuildingSpriteObj;
	GameObject m_ShrineBuildingSpriteObj;
    GameObject m_CorpsProfileSpriteObj;
    GameObject m_CorpsLevelLabelObj;
    GameObject m_CorpsLevelBGSpriteObj;

    GameObject m_DeployTitleLabelObj;
    GameObject m_DeployLabelObj;
    GameObject m_DeployAddrTitleLabelObj;
    GameObject m_DeployAddrLabelObj;

    GameObject m_ArmUnitBtnObj;
	GameObject m_ArmUnitBtnLabelObj;

    GameObject m_CorpsLabelObj;
    GameObject m_CorpsBtnObj;
    GameObject m_CorpsBtnLabelObj;

    GameObject m_VisitBtnObj;
    GameObject m_VisitBtnLabelObj;

    GameObject m_MovingBtnObj;
    GameObject m_MovingBtnLabelObj;

    GameObject m_DispatchBtnObj;
    GameObject m_DispatchBtnLabelObj;

    GameObject m_BuildingBtnObj;
    GameObject m_BuildingBtnLabelObj;

    GameObject m_DeployBtnObj;
    GameObject m_DeployBtnLabelObj;

    UILabel m_StateLabel;
    UISprite m_StateIconSprite;
    UISprite m_TerrProfileSprite;
    UILabel m_TerrNameTitleLabel;
    UILabel m_TerrNameLabel;
    UILabel m_TerrAddrTitleLabel;
    UILabel m_TerrAddrLabel;

	UISprite m_BuildingSprite;
	UISprite m_ShrineBuildingSprite;
	UISprite m_CorpsProfileSprite;
    UILabel m_CorpsLevelLabel;
    UISprite m_CorpsLevelBGSprite;

    UILabel m_DeployTitleLabel;
    UILabel m_DeployLabel;
    UILabel m_DeployAddrTitleLabel;
    UILabel m_DeployAddrLabel;

    UILabel m_ArmUnitBtnLabel;

    UILabel m_CorpsLabel;
    UILabel m_CorpsBtnLabel;

    UILabel m_VisitBtnLabel;

    UILabel m_MovingBtnLabel;

    UILabel m_DispatchBtnLabel;

    UILabel m_BuildingBtnLabel;

    UILabel m_DeployBtnLabel;

    /// <summary>
    /// Added at runtime in InitScripts onto the object that FindGameObject loads, rather than found
    /// in the prefab.
    /// </summary>
    PopupCommonMiniHeroProfileUI m_HeroProfileUI;

    /// <summary>
    /// SetVariables caches these flags and recomputes them at the start of every UpdateUIData, so
    /// the button choices follow the hero's current state.
    /// </summary>
    bool m_IsLordHero = false;
    bool m_IsMovingHero = false;
    bool m_IsDispatchingHero = false;

    /// <summary>
    /// Copy of the hero reference taken when the unhire request is sent. The success message
    /// therefore names that hero even if the row has been given another hero before the reply
    /// arrives.
    /// </summary>
    TerritoryHeroData m_SavedHeroUnitData;
	/// <summary>
	/// Null means the hero is in no corps; the code relies on this to choose between the corps and
	/// solo displays and buttons.
	/// </summary>
	HeroCorpsData m_CorpsData = null;

    /// <summary>
    /// Only the same-territory branch of UpdateUIData writes this, and OnArmUnitClick reads it; the
    /// other branches leave whatever value an earlier refresh set.
    /// </summary>
    private bool m_IsShowLock = false;

    #region IRecyclerView(HERO_ACTION TAB)
    /// <summary>
    /// Recycler entry point when the row is bound to a hero. heroData is expected to be a
    /// TerritoryHeroData: the as cast turns any other type into null, and UpdateUIData dereferences
    /// the result.
    /// </summary>
    public void UpdateItemUI<T>(T heroData)
    {
        m_HeroUnitData = heroData as TerritoryHeroData;

        if (m_HeroProfileUI != null)
            m_HeroProfileUI.UpdateUI(m_HeroUnitData);

        UpdateUIData();
    }

    /// <summary>
    /// Refreshes the row for the hero it already holds, without rebinding.
    /// </summary>
    public void UpdateItemUIState()
    {
        if (m_HeroProfileUI != null)
            m_HeroProfileUI.UpdateUI(m_HeroUnitData);

        UpdateUIData();
    }

    #endregion
    #region UBehaviour

    /// <summary>
    /// SetUIData ends by calling UpdateUIData, which runs SetVariables again, so the row is fully
    /// built when Awake returns.
    /// </summary>
    override protected void Awake()
    {
        base.Awake();

        SetVariables();
        InitScripts();
        SetUIData();
    }

    #endregion
    #region VIRTUAL

    /// <summary>
    /// Resolves every child by a fixed path from the anchors. Transform.Find returns null for a
    /// missing path, so renaming or moving any of these prefab children throws here.
    /// </summary>
    override protected void FindGameObject()
    {
        // The base lookup runs first, before the anchor objects below are read.
        base.FindGameObject();

        m_HeroProfileParentObj = m_AnchorLOffsetObj.transform.Find("ProfileUI").gameObject;

        // The mini profile is instantiated under ProfileUI rather than taken from the prefab;
        // InitScripts attaches its script.
        m_HeroProfileUIObj = GL.Inst.LoadCommonMiniHeroProfileUI(m_HeroProfileParentObj);

        m_StateUIObj = m_AnchorLOffsetObj.transform.Find("StateUI").gameObject;
        m_StateLabelObj = m_StateUIObj.transform.Find("StateLabel").gameObject;
        m_StateIconSpriteObj = m_StateUIObj.transform.Find("IconSprite").gameObject;

        m_InfoUIObj = m_AnchorROffsetObj.transform.Find("InfoUI").gameObject;
        m_TerritoryObj = m_InfoUIObj.transform.Find("Territory").gameObject;
        m_TerrProfileSpriteObj = m_TerritoryObj.transform.Find("ProfileSprite").gameObject;
        m_TerrNameTitleLabelObj = m_TerritoryObj.transform.Find("NameTitleLabel").gameObject;
        m_TerrNameLabelObj = m_TerritoryObj.transform.Find("NameLabel").gameObject;
        m_TerrAddrTitleLabelObj = m_TerritoryObj.transform.Find("AddrTitleLabel").gameObject;
        m_TerrAddrLabelObj = m_TerritoryObj.transform.Find("AddrLabel").gameObject;

        m_DeployObj = m_InfoUIObj.transform.Find("Deploy").gameObject;
		m_CorpsProfileObj = m_DeployObj.transform.Find ("CorpsProfile").gameObject;
		m_BuildingSpriteObj = m_CorpsProfileObj.transform.Find ("BuildingSprite").gameObject;
		m_ShrineBuildingSpriteObj = m_CorpsProfileObj.transform.Find ("ShrineBuildingSprite").gameObject;
		m_CorpsProfileSpriteObj = m_CorpsProfileObj.transform.Find ("CorpsProfileSprite").gameObject;
        // The level label and its background sit under the corps flag sprite, so hiding that
        // sprite in SetCorpsUIData also hides the level badge.
        m_CorpsLevelLabelObj = m_CorpsProfileSpriteObj.transform.Find ("LevelUI/LevelLabel").gameObject;
        m_CorpsLevelBGSpriteObj = m_CorpsProfileSpriteObj.transform.Find("LevelUI/LevelBGSprite").gameObject;

        m_DeployTitleLabelObj = m_DeployObj.transform.Find("NameTitleLabel").gameObject;
        m_DeployLabelObj = m_DeployObj.transform.Find("NameLabel").gameObject;
        m_DeployAddrTitleLabelObj = m_DeployObj.transform.Find("AddrTitleLabel").gameObject;
        m_DeployAddrLabelObj = m_DeployObj.transform.Find("AddrLabel").gameObject;

        m_ArmUnitBtnObj = m_DeployObj.transform.Find("ArmUnitBtn").gameObject;
		m_ArmUnitBtnLabelObj = m_ArmUnitBtnObj.transform.Find("BtnLabel").gameObject;

        m_CorpsLabelObj = m_DeployObj.transform.Find("CorpsLabel").gameObject;
        // ArmUnitBtn sits inside the Deploy panel and disappears with it. These buttons sit under
        // ButtonUI instead, so the Territory/Deploy panel switch does not affect them.
        m_CorpsBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/CorpsBtn").gameObject;
        m_CorpsBtnLabelObj = m_CorpsBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_VisitBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/VisitBtn").gameObject;
        m_VisitBtnLabelObj = m_VisitBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_MovingBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/MovingBtn").gameObject;
        m_MovingBtnLabelObj = m_MovingBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_DispatchBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/DispatchBtn").gameObject;
        m_DispatchBtnLabelObj = m_DispatchBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_BuildingBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/BuildingBtn").gameObject;
        m_BuildingBtnLabelObj = m_BuildingBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_DeployBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/DeployBtn").gameObject;
        m_DeployBtnLabelObj = m_DeployBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_StateLabel = m_StateLabelObj.GetComponent<UILabel>();
        m_StateIconSprite = m_StateIconSpriteObj.GetComponent<UISprite>();
        m_TerrProfileSprite = m_TerrProfileSpriteObj.GetComponent<UISprite>();
        m_TerrNameTitleLabel = m_TerrNameTitleLabelObj.GetComponent<UILabel>();
        m_TerrNameLabel = m_TerrNameLabelObj.GetComponent<UILabel>();
        m_TerrAddrTitleLabel = m_TerrAddrTitleLabelObj.GetComponent<UILabel>();
        m_TerrAddrLabel = m_TerrAddrLabelObj.GetComponent<UILabel>();
		m_BuildingSprite = m_BuildingSpriteObj.GetComponent<UISprite>();
		m_ShrineBuildingSprite = m_ShrineBuildingSpriteObj.GetComponent<UISprite>();
		m_CorpsProfileSprite = m_CorpsProfileSpriteObj.GetComponent<UISprite>();
        m_CorpsLevelLabel = m_CorpsLevelLabelObj.GetComponent<UILabel>();
        m_CorpsLevelBGSprite = m_CorpsLevelBGSpriteObj.GetComponent<UISprite>();
        m_DeployTitleLabel = m_DeployTitleLabelObj.GetComponent<UILabel>();
        m_DeployLabel = m_DeployLabelObj.GetComponent<UILabel>();
        m_DeployAddrTitleLabel = m_DeployAddrTitleLabelObj.GetComponent<UILabel>();
        m_DeployAddrLabel = m_DeployAddrLabelObj.GetComponent<UILabel>();
        m_ArmUnitBtnLabel = m_ArmUnitBtnLabelObj.GetComponent<UILabel>();
        m_CorpsLabel = m_CorpsLabelObj.GetComponent<UILabel>();
        m_CorpsBtnLabel = m_CorpsBtnLabelObj.GetComponent<UILabel>();
        m_VisitBtnLabel = m_VisitBtnLabelObj.GetComponent<UILabel>();
        m_MovingBtnLabel = m_MovingBtnLabelObj.GetComponent<UILabel>();
        m_DispatchBtnLabel = m_DispatchBtnLabelObj.GetComponent<UILabel>();
        m_BuildingBtnLabel = m_BuildingBtnLabelObj.GetComponent<UILabel>();
        m_DeployBtnLabel = m_DeployBtnLabelObj.GetComponent<UILabel>();

        // The corps flag sprite draws from the arm unit profile atlas, so the flag sprite names
        // set in SetCorpsUIData must exist in that atlas.
        m_CorpsProfileSprite.atlas = GL.Inst.LoadResMgrArmUnitProfileAtlas();
    }

    /// <summary>
    /// Re-derived on every refresh. Both m_HeroUnitData.HiredID and the
    /// m_TerritoryData.UserInfoData.KingdomActionData chain are dereferenced, so a null hero or
    /// territory throws here.
    /// </summary>
    void SetVariables()
    {
        m_IsLordHero = m_TerritoryData.IsLordHero(m_HeroUnitData);
        m_IsMovingHero = m_TerritoryData.UserInfoData.KingdomActionData.IsMovingHero(m_HeroUnitData);
        m_IsDispatchingHero = m_TerritoryData.IsDispatchingHero(m_HeroUnitData);

		m_CorpsData = m_TerritoryData.GetHeroCorpsData(m_HeroUnitData.HiredID);
    }

    #endregion
    #region PRIVATE FUNCTION

    /// <summary>
    /// The profile object is deactivated while its component is added and configured. Unity defers
    /// Awake for a component added to an inactive object until the object is activated, so the
    /// component finds these fields filled when SetActive(true) wakes it.
    /// </summary>
    void InitScripts()
    {
        m_HeroProfileUIObj.SetActive(false);
        m_HeroProfileUI = m_HeroProfileUIObj.AddComponent<PopupCommonMiniHeroProfileUI>();
        m_HeroProfileUI.m_TerritoryData = m_TerritoryData;
        m_HeroProfileUI.m_HeroUnitData = m_HeroUnitData;
        m_HeroProfileUI.m_HeroLevel = m_HeroUnitData.Level;
        m_HeroProfileUI.m_UserNickName = m_TerritoryData.UserInfoData.NickName;
        m_HeroProfileUI.m_ProfileClickCallBack = ShowProfileAction;
        m_HeroProfileUIObj.SetActive(true);

        // Handlers are bound by method name string, so renaming any On...Click method also
        // requires changing its string here.
        GL.Inst.InstallButtonEvent(m_BGSpriteObj, this, "OnBGClick");
        GL.Inst.InstallButtonEvent(m_VisitBtnObj, this, "OnVisitBtnClick");
        GL.Inst.InstallButtonEvent(m_ArmUnitBtnObj, this, "OnArmUnitClick");
        GL.Inst.InstallButtonEvent(m_CorpsBtnObj, this, "OnCorpsBtnClick");
        GL.Inst.InstallButtonEvent(m_MovingBtnObj, this, "OnMovingBtnClick");
        GL.Inst.InstallButtonEvent(m_DispatchBtnObj, this, "OnDispatchBtnClick");
        GL.Inst.InstallButtonEvent(m_BuildingBtnObj, this, "OnBuildingBtnClick");
        GL.Inst.InstallButtonEvent(m_DeployBtnObj, this, "OnDeployBtnClick");
	}

    /// <summary>
    /// Passed as the profile click callback and also called by OnBGClick. The territory test uses
    /// this row's fields, not the parameters; the parameters are only forwarded to the profile
    /// popup when the hero is in the current territory.
    /// </summary>
    void ShowProfileAction(TerritoryData territoryData, HeroUnitData heroUnitData)
    {
        if (m_TerritoryData.TerritoryID != m_HeroUnitData.TerritoryID)
        {
            // For a hero in another territory, confirming stores the hero's hired ID in
            // GL.Inst.TargetHeroHiredID and requests a switch to that territory. Cancelling does
            // nothing.
            GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.HeroInfoTitle, GLEnum.MessageStringType.HeroInfoMessage, (isOK) =>
            {
                if (isOK == false)
                {
                    return;
                }
                GL.Inst.TargetHeroHiredID = m_HeroUnitData.HiredID;
                GL.Inst.RequestSetCurrentTerritory(m_HeroUnitData.TerritoryID);
            });
        }
        else
        {
            m_HeroProfileUI.ShowProfilePopupAppendAction(territoryData, heroUnitData);
        }
    }

    /// <summary>
    /// Sets the texts that do not depend on the hero once from Awake, then fills the hero-dependent
    /// content.
    /// </summary>
    void SetUIData()
    {
        // The arm unit button label gets EditCorps here and MilitaryCorps a few lines below; the
        // later assignment is the one that is shown.
        m_ArmUnitBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.EditCorps);
        m_VisitBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomActionVisit);
        m_CorpsBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.EditCorps);
        m_MovingBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateMove);
        m_DispatchBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateDispatch);
        m_BuildingBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.VisitBuilding);
        m_DeployBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.DeployBuilding);

        m_TerrNameTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomTerrNameShort);
        m_TerrAddrTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomAddrShort);
        m_DeployAddrTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomAddrShort);
        m_ArmUnitBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MilitaryCorps);

        UpdateUIData();
    }

    /// <summary>
    /// Builds the row for the current hero in this order: refresh the flags, fill the territory
    /// texts, pick the Territory or Deploy panel, and draw the profile sprite. It then hides every
    /// button and optional label and reveals them in one of three branches: moving hero, hero in
    /// the current territory, or hero elsewhere.
    /// </summary>
    void UpdateUIData()
    {
        SetVariables();

        TerritorySimpleData.TerrInfoData infoData = m_TerritorySimpleData.GetTerrInfoData(m_HeroUnitData.TerritoryID);

        // Without territory info, the name, address and land sprite are left unchanged, so a
        // recycled row keeps the previous hero's values there.
        if (infoData != null)
        {
            m_TerrNameLabel.text = infoData.Name;
            m_TerrAddrLabel.text = infoData.Address;
            m_DeployAddrLabel.text = infoData.Address;
            m_TerrProfileSprite.spriteName = SNConst.GetTerritoryLandProfileSpriteName(infoData.LandType);
        }

        // A hero counts as dispatched if the simple data lists it or the territory marks it as
        // dispatching.
        bool isDispatchHero = m_TerritorySimpleData.IsDispatchHero(m_HeroUnitData.HiredID) || m_IsDispatchingHero;
        bool isShrineHero = m_TerritoryData.IsShirineExploreHero(m_HeroUnitData);
        // Heroes that are patrolling or training are treated the same as heroes placed in a
        // building.
        bool isDeployedBuilding = m_TerritoryData.IsHeroDeployedBuilding(m_HeroUnitData.HiredID) ||
            m_TerritoryData.IsPatrolHero(m_HeroUnitData.HiredID) || m_TerritoryData.IsTrainingHero(m_HeroUnitData.HiredID);

        m_StateIconSprite.spriteName = SNConst.GetHeroStateIconSpriteName(m_HeroUnitData);
        m_StateLabel.text = StringUtil.GetHeroStateDescString(m_HeroUnitData);

        // Heroes of the current territory show the Deploy panel with corps and arm unit details.
        // Others show the Territory panel with the name and address of their own territory.
        bool isDeploySameTerr = (m_HeroUnitData.TerritoryID == m_TerritoryData.TerritoryID);

        m_TerritoryObj.SetActive(!isDeploySameTerr);
        m_DeployObj.SetActive(isDeploySameTerr);

        SetCorpsUIData(infoData);

        // Everything is hidden first, so each branch below only has to turn on what it needs.
        m_VisitBtnObj.SetActive(false);
        m_CorpsBtnObj.SetActive(false);
        m_MovingBtnObj.SetActive(false);
        m_DispatchBtnObj.SetActive(false);
        m_BuildingBtnObj.SetActive(false);
        m_DeployBtnObj.SetActive(false);
        m_ArmUnitBtnObj.SetActive(false);

        m_DeployAddrTitleLabelObj.SetActive(false);
        m_DeployAddrLabelObj.SetActive(false);

        m_CorpsLabelObj.SetActive(false);

        // This check comes before the territory test, so a moving hero gets only the Moving button
        // and never the arm unit button, wherever it is.
        if (m_IsMovingHero)
        {
            m_MovingBtnObj.SetActive(true);

			// A hero with no corps counts as its own master. A corps member that is not the master
			// shows the corps label instead of the arm unit count.
			bool isCorpsMaster = m_CorpsData == null || m_CorpsData.IsCorpsMaster(m_HeroUnitData);

            m_DeployTitleLabelObj.SetActive(isCorpsMaster);
            m_DeployLabelObj.SetActive(isCorpsMaster);
            m_CorpsLabelObj.SetActive(!isCorpsMaster);

			if (isCorpsMaster)
            {
                SetArmUnitData();
            }
            else
            {
				// m_CorpsData is non-null here because isCorpsMaster is false. CorpsID is
				// increased by one before formatting, so corps 0 is passed as 1.
				m_CorpsLabel.text = GL.Inst.LocalStringMgr.GetButtonString (GLEnum.ButtonStringType.CorpsHero, m_CorpsData.CorpsID + 1);
            }
        }
        else if (isDeploySameTerr)
        {
            // The lock hides the arm unit button and makes OnArmUnitClick show an alert instead. A
            // lord hero is not locked for sitting in a building, but any hero is locked when
            // exploring a shrine, dispatched, or a corps member that is not the master. Example: a
            // lord in a building, with no corps and no dispatch, ends with the lock false and
            // keeps the arm unit button.
            m_IsShowLock = false;

            if (!m_IsLordHero)
                m_IsShowLock = isDeployedBuilding;

            m_IsShowLock |= (isShrineHero || isDispatchHero);

            m_IsShowLock |= (m_CorpsData != null && !m_CorpsData.IsCorpsMaster(m_HeroUnitData));

            m_IsShowLock |= m_IsMovingHero;

            m_ArmUnitBtnObj.SetActive(!m_IsShowLock);

            // A dispatching hero gets only the Dispatch button; otherwise the scene decides.
            if (m_IsDispatchingHero)
            {
                m_DispatchBtnObj.SetActive(true);
            }
            else
            {
                // Outside territory and shrine scenes, the row offers Corps for a corps hero and
                // Visit otherwise. Inside those scenes, a hero in a building gets Building, a hero
                // of a non-shrine territory gets Corps or Deploy, and a hero of a shrine territory
                // that is in no building gets no scene button.
                if ( GL.Inst.SceneMgr.CurrSceneType != GLEnum.SceneType.TerritoryScene &&
                     GL.Inst.SceneMgr.CurrSceneType != GLEnum.SceneType.ShrineScene )
                {
                    if (m_CorpsData != null)
                    {
                        m_CorpsBtnObj.SetActive(true);
                    }
                     else
                    {
                        m_VisitBtnObj.SetActive(true);   
                    }
                }
                else if (isDeployedBuilding)
                {
                    m_BuildingBtnObj.SetActive(true);
                }
                else if (!m_TerritoryData.IsShrine)
                {
                    if (m_CorpsData != null)
                    {
                        m_CorpsBtnObj.SetActive(true);
                    }
                    else
                    {
                        m_DeployBtnObj.SetActive(true);
                    }                    
                }
            }

            // In this branch a non-lord hero always has m_IsShowLock set from isDeployedBuilding,
            // so the address lines are shown exactly for non-lord heroes in a building.
            if (isDeployedBuilding)
            {
                m_DeployTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.BuildingName);
                m_DeployLabel.text = StringUtil.GetBuildingName(m_TerritoryData.GetHeroLandBuildingType(m_HeroUnitData.HiredID));

                m_DeployAddrTitleLabelObj.SetActive(!m_IsLordHero && m_IsShowLock);
                m_DeployAddrLabelObj.SetActive(!m_IsLordHero && m_IsShowLock);
            }
            else
            {
				// Same master test as in the moving branch, applied to heroes that are not in a
				// building.
				bool isCorpsMaster = m_CorpsData == null || m_CorpsData.IsCorpsMaster(m_HeroUnitData);

				m_DeployTitleLabelObj.SetActive(isCorpsMaster);
				m_DeployLabelObj.SetActive(isCorpsMaster);
				m_CorpsLabelObj.SetActive(!isCorpsMaster);
                
				if (isCorpsMaster)
                {
                    SetArmUnitData();
                }
                else
                {
					m_CorpsLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.CorpsHero, m_CorpsData.CorpsID + 1 );
                }
           }
        }
        else
        {
            // A hero in another territory that is not moving gets only the Visit button.
            m_VisitBtnObj.SetActive(true);
        }
    }

    /// <summary>
    /// With a corps, the count shown is the commander's total arm units, looked up by
    /// MasterHiredID, or 0 if that hero is not found in this territory. Without a corps, it is the
    /// hero's own total.
    /// </summary>
    void SetArmUnitData()
    {
        m_DeployTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ArmUnitCount);

        if (m_CorpsData != null)
        {
			TerritoryHeroData commander = m_TerritoryData.GetHeroData (m_CorpsData.MasterHiredID);
			m_DeployLabel.text = StringUtil.GetCountString(COUNT_MAX_PROP, commander == null ? 0 : commander.GetAllArmUnitCount());   
 
        }
        else
        {
			m_DeployLabel.text = StringUtil.GetCountString(COUNT_MAX_PROP, m_HeroUnitData.GetAllArmUnitCount());            
        }
    }

    /// <summary>
    /// Shows at most one of three profile sprites, in this priority order: the corps flag with its
    /// level badge, the shrine building for the lord of a shrine land, then the hero's building. A
    /// non-lord hero on shrine land shows none, because the building branch is never reached for
    /// shrine land.
    /// </summary>
    void SetCorpsUIData(TerritorySimpleData.TerrInfoData infoData)
    {
        m_CorpsProfileSpriteObj.SetActive(false);
		m_ShrineBuildingSpriteObj.SetActive (false);
		m_BuildingSpriteObj.SetActive (false);

        if (m_CorpsData != null)
        {
            m_CorpsProfileSprite.spriteName = SNConst.GetCorpFlagSpriteName(m_CorpsData.CorpsFlagID);
			m_CorpsLevelLabel.text = m_CorpsData.GetAvgLevel ().ToString ();
            m_CorpsProfileSpriteObj.SetActive(true);

            // The badge width follows the label's printed width. Example: a label 40 wide gives
            // max(30, 48) = 48 and moves the label right by (48 - 30) / 2 = 9. A label 15 wide
            // gives 30 and an offset of 0. Integer division drops halves, so a label 25 wide gives
            // 33 and an offset of 1.
            int width = (int)m_CorpsLevelLabel.printedSize.x;
            int bgWidth = System.Math.Max(LEVEL_BG_MIN_WIDTH, width + LEVEL_BG_LABEL_GAP);            
            m_CorpsLevelBGSprite.width = bgWidth;
            Vector3 pos = m_CorpsLevelLabelObj.transform.localPosition;
            pos.x = (bgWidth - LEVEL_BG_MIN_WIDTH) / 2;
            m_CorpsLevelLabelObj.transform.localPosition = pos;
        }
        else if (infoData != null && infoData.LandType == GLEnum.KingdomLandType.Shrine)
        {            
            if (m_HeroUnitData.HiredID == infoData.LordHeroHiredID)
            {
                m_ShrineBuildingSprite.spriteName = SNConst.GetBLDGProfileSpriteName(GLEnum.BuildingType.Shrine);
                m_ShrineBuildingSpriteObj.SetActive(true);
            }
        }
        else
        {
            GLEnum.BuildingType buildingType = m_TerritoryData.GetHeroLandBuildingType(m_HeroUnitData.HiredID);
            if (buildingType != GLEnum.BuildingType.None)
            {
                m_BuildingSprite.spriteName = SNConst.GetBLDGProfileSpriteName(buildingType);
                m_BuildingSpriteObj.SetActive(true);
            }
        }
    }

	/// <summary>
	/// UpdateUIData activates this button only when m_CorpsData is non-null. The popup receives
	/// that corps and this hero as its master.
	/// </summary>
	void OnCorpsBtnClick()
	{
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		CorpsCreatePopup popup = GL.Inst.PopupMgr.ShowPopup<CorpsCreatePopup>();
		popup.HeroCorpsData = m_CorpsData;
		popup.CorpsMasterHeroUnitData = m_HeroUnitData;
	}

    /// <summary>
    /// Acts only when the scene matches the territory kind: a non-shrine territory in
    /// TerritoryScene, or a shrine territory in ShrineScene. Anywhere else the click only plays the
    /// sound. The scene type check guards the cast of CurrScene.
    /// </summary>
    void OnBuildingBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        if (m_TerritoryData.IsShrine == false)
        {
            if (GL.Inst.SceneMgr.CurrSceneType == GLEnum.SceneType.TerritoryScene)
            {
                TerritoryScene uiScene = (TerritoryScene)GL.Inst.SceneMgr.CurrScene;
                GLEnum.BuildingType buildingType = m_TerritoryData.GetHeroLandBuildingType(m_HeroUnitData.HiredID);

               
                // A training building opens on the Detail tab with extra argument 1 while the hero
                // is training there. Otherwise it opens on Upgrade, like every other building.
                if (buildingType == GLEnum.BuildingType.TrainingHero)
                {
                    if(m_TerritoryData.IsTrainingHero(m_HeroUnitData.HiredID))
                        uiScene.ShowBuildingInfoPopup(m_TerritoryData.GetHeroLandBuildingType(m_HeroUnitData.HiredID),GLEnum.BuildingInfoTabType.Detail ,1);
                    else
                        uiScene.ShowBuildingInfoPopup(m_TerritoryData.GetHeroLandBuildingType(m_HeroUnitData.HiredID), GLEnum.BuildingInfoTabType.Upgrade);
                }
                else
                    uiScene.ShowBuildingInfoPopup(m_TerritoryData.GetHeroLandBuildingType(m_HeroUnitData.HiredID), GLEnum.BuildingInfoTabType.Upgrade);
            }
        }
        else if (GL.Inst.SceneMgr.CurrSceneType == GLEnum.SceneType.ShrineScene)
        {
            ShrineScene uiScene = (ShrineScene)GL.Inst.SceneMgr.CurrScene;
            GLEnum.BuildingType buildingType = m_TerritoryData.GetHeroLandBuildingType(m_HeroUnitData.HiredID);
            // groupType is 1 for the Shrine building and 0 for any other building.
            int groupType = 0;   
            switch (buildingType)
            {
                case GLEnum.BuildingType.Shrine:
                    groupType = 1;
                    break;
            }       
            
            uiScene.ShowBuildingInfoPopup(buildingType, groupType);
        }
    }    

    /// <summary>
    /// Opens the Castle building's Detail tab, but only for a non-shrine territory in
    /// TerritoryScene.
    /// </summary>
    void OnDeployBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        if (m_TerritoryData.IsShrine == false && GL.Inst.SceneMgr.CurrSceneType == GLEnum.SceneType.TerritoryScene)
        {
            TerritoryScene uiScene = (TerritoryScene)GL.Inst.SceneMgr.CurrScene;
            uiScene.ShowBuildingInfoPopup(GLEnum.BuildingType.Castle, GLEnum.BuildingInfoTabType.Detail);
        }        
    }

    void OnBGClick()
    {
        ShowProfileAction(m_TerritoryData, m_HeroUnitData);
    }

    /// <summary>
    /// Does nothing for a hero of another territory. Dispatching or shrine-exploring heroes are
    /// redirected to the dispatch handler, which plays its own sound. A locked hero gets an alert,
    /// and any other hero opens the corps popup with this territory and hero.
    /// </summary>
    void OnArmUnitClick()
    {
        if (m_TerritoryData.TerritoryID != m_HeroUnitData.TerritoryID)        
            return;
        
        bool isInShrineExploring = m_TerritoryData.IsShirineExploreHero(m_HeroUnitData);

        if (m_IsDispatchingHero || isInShrineExploring)
        {
            OnDispatchBtnClick();
        }
        else if (m_IsShowLock)
        {
            GL.Inst.ShowAlertPopup(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MilitaryCorps),
                GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroCorpsArmunitOnlyCommander));
        }
        else
        {
            GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

            MilitaryCorpsPopup popup = GL.Inst.PopupMgr.ShowPopup<MilitaryCorpsPopup>();
            popup.CurrentTerritoryData = m_TerritoryData;
            popup.SelectedHeroData = m_HeroUnitData;
        }        
    }

    /// <summary>
    /// Requests fresh territory information through GL.Inst.
    /// </summary>
    void OnCurBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        GL.Inst.RequestTerritoryInfo();
    }

    /// <summary>
    /// Always asks to switch to the hero's territory. When called outside territory and shrine
    /// scenes, it first stores the hero's building type on GL.Inst. For a hero training in a
    /// TrainingHero building, it also stores tab indices 1 and 1 before the switch.
    /// </summary>
    void OnVisitBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        if (GL.Inst.SceneMgr.CurrSceneType != GLEnum.SceneType.TerritoryScene &&
            GL.Inst.SceneMgr.CurrSceneType != GLEnum.SceneType.ShrineScene)
        {
            GL.Inst.TargetBuildingType = m_TerritoryData.GetHeroLandBuildingType(m_HeroUnitData.HiredID);
            if (GL.Inst.TargetBuildingType == GLEnum.BuildingType.TrainingHero && m_TerritoryData.IsTrainingHero(m_HeroUnitData.HiredID))
            {
                GL.Inst.TargetTabIndex = 1;
                GL.Inst.TargetSubTabIndex = 1;
            }
        }

        GL.Inst.RequestSetCurrentTerritory(m_HeroUnitData.TerritoryID);
    }

    /// <summary>
    /// Checks run in order, and the first failure shows its alert and stops: lord or building hero,
    /// NPC hero, unique hero, delete lock. A lord and a hero in a building share the lord message.
    /// Only after all checks pass is the confirmation shown, with the hero's display name formatted
    /// into the message.
    /// </summary>
    void OnDeleteBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        if (m_IsLordHero || m_TerritoryData.IsHeroDeployedBuilding(m_HeroUnitData.HiredID))
        {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantUnhireLordHeroTitle, GLEnum.MessageStringType.CantUnhireLordHeroMessage);
            return;
        }

        if (m_HeroUnitData.IsNPCHero)
        {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantUnhireDefaultHeroTitle, GLEnum.MessageStringType.CantUnhireDefaultHeroMessage);
            return;

        }

        if (m_HeroUnitData.IsUniqueHero)
        {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantUnhireUniqueHeroTitle, GLEnum.MessageStringType.CantUnhireUniqueHeroMessage);
            return;
        }

        if (m_HeroUnitData.IsDeleteLock)
        {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantLockHeroTitle, GLEnum.MessageStringType.CantLockHeroMessage);
            return;
        }        

        string title = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.UnhireHeroConfirmTitle);
        string message = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.UnhireHeroConfirmMessage);
        string format = string.Format(message, DM.Inst.GetHeroUnitName(m_HeroUnitData, m_TerritoryData.UserInfoData.NickName));
        GL.Inst.ShowConfirmWithHeroPopup(title, format, m_HeroUnitData, DeleteHeroConfirmCallBack);
    }

    /// <summary>
    /// Opens the movement popup on the AllMove tab with this hero's hired ID.
    /// </summary>
    void OnMovingBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        MilitaryMovementPopup popup = GL.Inst.PopupMgr.ShowPopup<MilitaryMovementPopup>();
        popup.ActiveTab = GLEnum.MilitaryMovementType.AllMove;
        popup.m_MoveHiredID = m_HeroUnitData.HiredID;
    }

    /// <summary>
    /// A hero of another territory needs a confirmed territory switch, as in ShowProfileAction. For
    /// a hero in the current territory, the owning popup switches to its Dispatching tab.
    /// </summary>
    void OnDispatchBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        if (m_TerritoryData.TerritoryID != m_HeroUnitData.TerritoryID)
        {
            GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.HeroInfoTitle, GLEnum.MessageStringType.HeroInfoMessage, (isOK) =>
            {
                if (isOK == false)
                {
                    return;
                }
                GL.Inst.TargetHeroHiredID = m_HeroUnitData.HiredID;
                GL.Inst.RequestSetCurrentTerritory(m_HeroUnitData.TerritoryID);
            });
        }
        else
        {
            m_ContentsUI.m_HeroPopup.ActiveTab = GLEnum.HeroActionType.Dispatching;
        }
    }

    /// <summary>
    /// On confirmation, shows the loading popup, saves the hero for the reply message and sends the
    /// delete request with this hero's hired ID.
    /// </summary>
    void DeleteHeroConfirmCallBack(bool ok)
    {
        if (ok == false)
        {
            return;
        }

        GL.Inst.ShowLoadingPopup();

        m_SavedHeroUnitData = m_HeroUnitData;

        GL.Inst.HttpNetMgr.DeleteTerritoryHero(m_HeroUnitData.HiredID, DeleteTerritoryHeroCallBack);
    }

    /// <summary>
    /// The loading popup is hidden and the result is read only when CheckNTCommonCBData returns
    /// true.
    /// </summary>
    void DeleteTerritoryHeroCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData) == true)
        {
            GL.Inst.HideLoadingPopup();

           DeleteTerritoryHeroCBData resData = cbData as DeleteTerritoryHeroCBData;

            // Result code 0 is success and shows a message with the saved hero's name. Codes 1 to
            // 4 show their own alerts, with 1 for a hero in a corps. Any other code shows the
            // generic no-result alert.
            switch (resData.DeleteResCode)
            {
              case 0:
                    {
                        string message = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.UnhireHeroSuccessMessage);
                        string format = string.Format(message, DM.Inst.GetHeroUnitName(m_SavedHeroUnitData, m_TerritoryData.UserInfoData.NickName));
                        GL.Inst.ShowInstantMessage(format);
                    }
                    break;
                case 1:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantUnhireLordHeroTitle, GLEnum.MessageStringType.CantunhireHeroInCorps);
                    break;
                case 2:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantUnhireDefaultHeroTitle, GLEnum.MessageStringType.CantUnhireDefaultHeroMessage);
                    break;
                case 3:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
                    break;                
                case 4:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantLockHeroTitle, GLEnum.MessageStringType.CantLockHeroMessage);
                    break;                
                default:
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }

    #endregion
}
