/*
 * Renders one row of a hero selection list: the hero's mini profile, waiting troop count, garrison
 * territory name, address and sprite, a state icon and label, and at most one of the select,
 * unable or selected buttons (none for the lord hero). Awake runs SetVariables, InitScripts and
 * SetUIData in that order, so m_TerritoryData, m_TerritorySimpleData, m_HeroUnitData and
 * m_ContentsUI must be assigned before it, and InitScripts relies on the objects looked up in
 * FindGameObject. UpdateUIData recomputes the state flags and picks m_StateBtnAction, which
 * OnStateBtnClick later runs. The recycler methods rebind the row to other hero data and rebuild
 * it.
 */
using System;
using UnityEngine;

public class HeroSelectItemUI : PopupCommonItemUIBase, IRecyclerView
{
    /// <summary>
    /// Cap handed to StringUtil.GetCountString for the waiting troop count label.
    /// </summary>
    private const long COUNT_MAX_PROP = 9999999L;
    private const long COUNT_MAX_HP = 99999L;
    private const long COUNT_MAX_MOVING = 9999L;
    private const float STARMARK_GAP = 1f;

    /// <summary>
    /// Read in UpdateUIData for m_CurSelectedHeroData to mark this row as selected, and called
    /// through SelectHeroCallBack when the hero is picked, so it must be set before Awake.
    /// </summary>
    public HeroSelectPopupContentsUI m_ContentsUI;

    /// <summary>
    /// Used for the lord, dispatch, building, patrol and training checks and for comparing
    /// territory IDs against the hero's own TerritoryID.
    /// </summary>
    public TerritoryData m_TerritoryData; // 선택한 영토
    /// <summary>
    /// Looked up by the hero's TerritoryID for garrison name, address and land type, and queried by
    /// HiredID for dispatch state.
    /// </summary>
    public TerritorySimpleData m_TerritorySimpleData; // 선택한 영토
    /// <summary>
    /// Replaced by UpdateItemUI when the recycler reuses this row for another hero.
    /// </summary>
    public TerritoryHeroData m_HeroUnitData; // 내 영토에 있는 영웅 유닛

    GameObject m_HeroProfileParentObj;
    GameObject m_HeroProfileUIObj;

    GameObject m_PropertiesUIObj;

    GameObject m_ArmUnitCountLabelObj;

    GameObject m_StateObj;
    GameObject m_StateIconSpriteObj;
    GameObject m_StateLabelObj;
    GameObject m_StateBtnSpriteObj;

    GameObject m_TerrProfileSpriteObj;
    GameObject m_TerrNameTitleLabelObj;
    GameObject m_TerrNameLabelObj;
    GameObject m_TerrAddrTitleLabelObj;
    GameObject m_TerrAddrLabelObj;

    GameObject m_SelectBtnObj;
    GameObject m_SelectBtnLabelObj;
    GameObject m_UnableBtnObj;
    GameObject m_UnableBtnLabelObj;
    GameObject m_SelectedBtnObj;
    GameObject m_SelectedBtnLabelObj;

    GameObject m_LordMarkSpriteObj;

    // property
    UILabel m_ArmUnitCountLabel;

    UILabel m_StateLabel;
    BoxCollider m_StateBoxCollider;
    UISprite m_StateIconSprite;

    UISprite m_TerrProfileSprite;
    UILabel m_TerrNameTitleLabel;
    UILabel m_TerrNameLabel;
    UILabel m_TerrAddrTitleLabel;
    UILabel m_TerrAddrLabel;

    UILabel m_SelectBtnLabel;
    UILabel m_UnableBtnLabel;
    UILabel m_SelectedBtnLabel;

    PopupCommonMiniHeroProfileUI m_HeroProfileUI;

    // variables
    bool m_IsLordHero = false;
    /// <summary>
    /// These flags are recomputed by SetVariables at the start of every UpdateUIData, so they
    /// always describe the currently bound hero.
    /// </summary>
    bool m_IsMovingHero = false;
    bool m_IsDispatchingHero = false;
    TerritoryHeroData m_SavedHeroUnitData = null;

    /// <summary>
    /// Chosen anew in each UpdateUIData and run by OnStateBtnClick; null means the state area is
    /// not clickable.
    /// </summary>
    Action m_StateBtnAction;

	//
	// IRecyclerView implementations
	//

    public void UpdateItemUI<T>(T heroData)
    {
        // Rebinds the row; the profile and every label are then rebuilt from the new hero.
        m_HeroUnitData = heroData as TerritoryHeroData;

        // m_HeroProfileUI is only created in InitScripts during Awake.
        if (m_HeroProfileUI != null)
			m_HeroProfileUI.UpdateUI(m_HeroUnitData);

        UpdateUIData();
    }

	/// <summary>
	/// Refreshes the same hero without rebinding, for changes such as troop counts or items.
	/// </summary>
	public void UpdateItemUIState()
    {
        if (m_HeroProfileUI != null)
            m_HeroProfileUI.UpdateUI(m_HeroUnitData);

        UpdateUIData();
    }

	/// <summary>
	/// Hides only the left-side profile and properties while the row is outside the panel; the
	/// right-side buttons keep their state.
	/// </summary>
	public void UpdateItemInPanel(bool inPanel)
    {
		m_HeroProfileParentObj.SetActive(inPanel);
        m_PropertiesUIObj.SetActive(inPanel);
    }

	//
	// implementations
	//

	protected override void Awake()
	{
		// Cleared before base.Awake so no action is bound until UpdateUIData picks one.
		m_StateBtnAction = null;

        base.Awake();

		// Flags are computed before the profile is set up; SetUIData ends in UpdateUIData, which
		// computes them again.
		SetVariables();

        InitScripts();
        SetUIData();
    }

    protected override void FindGameObject() // update member variables
    {
        base.FindGameObject();

        m_HeroProfileParentObj = m_AnchorLOffsetObj.transform.Find("ProfileUI").gameObject;
        // The mini profile is instantiated as a child of the ProfileUI object.
        m_HeroProfileUIObj = GL.Inst.LoadCommonMiniHeroProfileUI(m_HeroProfileParentObj);

        m_PropertiesUIObj = m_AnchorLOffsetObj.transform.Find("PropertiesUI").gameObject;

        m_ArmUnitCountLabelObj = m_PropertiesUIObj.transform.Find("ArmUnit/CountLabel").gameObject;

        m_StateObj = m_PropertiesUIObj.transform.Find("State").gameObject;
        m_StateLabelObj = m_PropertiesUIObj.transform.Find("State/StateLabel").gameObject;
        m_StateIconSpriteObj = m_PropertiesUIObj.transform.Find("State/IconSprite").gameObject;
        m_StateBtnSpriteObj = m_PropertiesUIObj.transform.Find("State/BtnSprite").gameObject;

        m_TerrProfileSpriteObj = m_PropertiesUIObj.transform.Find("Territory/ProfileSprite").gameObject;
        m_TerrNameTitleLabelObj = m_PropertiesUIObj.transform.Find("Territory/NameTitleLabel").gameObject;
        m_TerrNameLabelObj = m_PropertiesUIObj.transform.Find("Territory/NameLabel").gameObject;
        m_TerrAddrTitleLabelObj = m_PropertiesUIObj.transform.Find("Territory/AddrTitleLabel").gameObject;
        m_TerrAddrLabelObj = m_PropertiesUIObj.transform.Find("Territory/AddrLabel").gameObject;

        m_SelectBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/SelectBtn").gameObject;
        m_SelectBtnLabelObj = m_SelectBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_UnableBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/UnableBtn").gameObject;
        m_UnableBtnLabelObj = m_UnableBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_SelectedBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/SelectedBtn").gameObject;
        m_SelectedBtnLabelObj = m_SelectedBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        
        m_LordMarkSpriteObj = m_AnchorROffsetObj.transform.Find("ButtonUI/LordMarkSprite").gameObject;

        m_ArmUnitCountLabel = m_ArmUnitCountLabelObj.GetComponent<UILabel>();
        
        m_StateLabel = m_StateLabelObj.GetComponent<UILabel>();
        m_StateIconSprite = m_StateIconSpriteObj.GetComponent<UISprite>();
        m_StateBoxCollider = m_StateObj.GetComponent<BoxCollider>();

        m_TerrProfileSprite = m_TerrProfileSpriteObj.GetComponent<UISprite>();
        m_TerrNameTitleLabel = m_TerrNameTitleLabelObj.GetComponent<UILabel>();
        m_TerrNameLabel = m_TerrNameLabelObj.GetComponent<UILabel>();
        m_TerrAddrTitleLabel = m_TerrAddrTitleLabelObj.GetComponent<UILabel>();
        m_TerrAddrLabel = m_TerrAddrLabelObj.GetComponent<UILabel>();

        m_SelectBtnLabel = m_SelectBtnLabelObj.GetComponent<UILabel>();
        m_UnableBtnLabel = m_UnableBtnLabelObj.GetComponent<UILabel>();
        m_SelectedBtnLabel = m_SelectedBtnLabelObj.GetComponent<UILabel>();

		// The state area starts unclickable; UpdateUIData enables the collider and button sprite
		// only when an action exists.
		m_StateBoxCollider.enabled = false;
        m_StateBtnSpriteObj.SetActive(false);
    }

	/// <summary>
	/// All three checks take both m_TerritoryData and m_HeroUnitData, so both must be set before
	/// this runs.
	/// </summary>
	void SetVariables()
    {
        m_IsLordHero = m_TerritoryData.IsLordHero(m_HeroUnitData); // 주력(Main) 여부
        m_IsMovingHero = m_TerritoryData.UserInfoData.KingdomActionData.IsMovingHero(m_HeroUnitData); // 이동(Moving) 여부
        m_IsDispatchingHero = m_TerritoryData.IsDispatchingHero(m_HeroUnitData); // 원정(Expedition) 여부
    }

    void InitScripts()
    {
        // HeroProfileUI
        m_HeroProfileUIObj.SetActive(false);
        // The object is inactive while the component is added, so Unity defers its Awake until
        // SetActive(true), after the fields below are filled.
        m_HeroProfileUI = m_HeroProfileUIObj.AddComponent<PopupCommonMiniHeroProfileUI>();
        m_HeroProfileUI.m_TerritoryData = m_TerritoryData;
        m_HeroProfileUI.m_HeroUnitData = m_HeroUnitData; // 영웅 유닛 정보 저장
        m_HeroProfileUI.m_HeroLevel = m_HeroUnitData.Level;
        m_HeroProfileUI.m_UserNickName = m_TerritoryData.UserInfoData.NickName;

        m_HeroProfileUI.m_ProfileClickCallBack = ShowProfileAction;
        m_HeroProfileUIObj.SetActive(true);

        // Handlers are passed by name as strings, so renaming any of these methods must be
        // mirrored here.
        GL.Inst.InstallButtonEvent(m_BGSpriteObj, this, "OnBGClick");
        GL.Inst.InstallButtonEvent(m_SelectBtnObj, this, "OnSelectBtnClick");
        GL.Inst.InstallButtonEvent(m_StateObj, this, "OnStateBtnClick");
    }

	void ShowProfileAction(TerritoryData territoryData, HeroUnitData heroUnitData)
    {
        // For a hero garrisoned in another territory, instead of the profile a confirm popup
        // offers to switch the current territory to the hero's; the method returns either way.
        if (m_TerritoryData.TerritoryID != m_HeroUnitData.TerritoryID)
        {
            GLEnum.MessageStringType title = GLEnum.MessageStringType.HeroInfoTitle;
            GLEnum.MessageStringType message = GLEnum.MessageStringType.HeroInfoMessage;

            GL.Inst.ShowConfirmPopup(title, message, (isOK) =>
                {
                    if (!isOK)
                        return;

                    GL.Inst.RequestSetCurrentTerritory(m_HeroUnitData.TerritoryID);
                });

            return;
        }
        

        m_HeroProfileUI.ShowProfilePopupAppendAction(territoryData, heroUnitData);
    }

    void SetUIData()
    {
        // The select and unable buttons show the same text and differ only in which object is
        // active.
        m_SelectBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.SelectHero);
        m_UnableBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.SelectHero);
        m_SelectedBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.SelectedHero);
        m_TerrNameTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomTerrNameShort);
        m_TerrAddrTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomAddrShort);

        UpdateUIData();
    }

    void UpdateUIData()
    {
		// Reset so an action chosen for the previous hero does not carry over to a recycled row.
		m_StateBtnAction = null;
        SetVariables();

        // 5. 대기중인 병력 수(최대 7자까지)
        m_ArmUnitCountLabel.text = StringUtil.GetCountString(COUNT_MAX_PROP, m_HeroUnitData.GetCorpsUnitCount()); 
        
		// 6. 주둔지 정보
		var terrInfoData = m_TerritorySimpleData.GetTerrInfoData(m_HeroUnitData.TerritoryID);

		// When no garrison info is found, the name, address and sprite keep their previous values,
		// and null is still passed to the state icon and label helpers below.
		if (terrInfoData != null)
		{
			m_TerrNameLabel.text = terrInfoData.Name;
			m_TerrAddrLabel.text = terrInfoData.Address;
            m_TerrProfileSprite.spriteName = SNConst.GetTerritoryLandProfileSpriteName(terrInfoData.LandType);
        }

        bool isDispatch = m_TerritorySimpleData.IsDispatchHero(m_HeroUnitData.HiredID);

        // 7-2. 상태 아이콘
        m_StateIconSprite.spriteName = SNConst.GetHeroStateIconSpriteName(terrInfoData, m_HeroUnitData, isDispatch);

        // 7-1. 상태 명칭 텍스트
        m_StateLabel.text = StringUtil.GetHeroStateNameString(terrInfoData, m_HeroUnitData, isDispatch);
        // The color flag is true only for an idle hero: not moving, not dispatched, and not the
        // lord of its garrison territory.
        m_StateLabel.color = CLConst.GetHeroStateLabelColor(!m_IsMovingHero && !isDispatch && !(terrInfoData != null && terrInfoData.LordHeroHiredID == m_HeroUnitData.HiredID));

        bool isLord = m_IsLordHero;

        // 11. 사령관 여부
        m_LordMarkSpriteObj.SetActive(isLord);

        // Action
        if (m_IsMovingHero)
            m_StateBtnAction = OnMovingBtnClick;

        // Later assignments override earlier ones: a hero that is both moving and dispatched gets
        // OnDispatchingBtnClick, and one also deployed in a building, patrolling or training gets
        // no action at all.
        KingdomActionData.ActionData actionData = DM.Inst.UserInfoData.KingdomActionData.GetActionData(m_HeroUnitData);
        if (actionData != null)
            m_StateBtnAction = OnMovingBtnClick;

        if (isDispatch || m_IsDispatchingHero)
            m_StateBtnAction = OnDispatchingBtnClick;

        // A hero deployed in a building, on patrol or training gets neither a state action nor a
        // select button.
        bool isMoveDeployed = m_TerritoryData.IsHeroDeployedBuilding(m_HeroUnitData.HiredID) || m_TerritoryData.IsPatrolHero(m_HeroUnitData.HiredID) || m_TerritoryData.IsTrainingHero(m_HeroUnitData.HiredID);
        if (isMoveDeployed)
            m_StateBtnAction = null;

        bool hasAction = m_StateBtnAction != null;

        // Compared by HiredID, so a different object for the same hero still counts as selected.
        bool isSelected = (m_ContentsUI.m_CurSelectedHeroData != null)
                           && (m_ContentsUI.m_CurSelectedHeroData.HiredID == m_HeroUnitData.HiredID);

        // Action 여부에 따른 상태 버튼 이벤트 구독 처리

        m_StateBoxCollider.enabled = hasAction; 
        m_StateBtnSpriteObj.SetActive(hasAction); 

        // The lord hero shows no button; otherwise the three conditions exclude each other and
        // exactly one button shows, e.g. no action, selected and not deployed shows only the
        // selected button, while an action or deployment shows only the unable button.
        if (isLord)
        {
            m_SelectBtnObj.SetActive(false);
            m_SelectedBtnObj.SetActive(false);
            m_UnableBtnObj.SetActive(false);
        }
        else
        {
            m_SelectBtnObj.SetActive(!hasAction && !isSelected && !isMoveDeployed);
            m_SelectedBtnObj.SetActive(!hasAction && isSelected && !isMoveDeployed);
            m_UnableBtnObj.SetActive(hasAction || isMoveDeployed);
        }
    }

    // SubUIClickable
    void OnBGClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // Heroes outside the current territory only play the click sound; the corps popup opens
        // just for heroes in it.
        if (m_TerritoryData.TerritoryID != m_HeroUnitData.TerritoryID)
			return;
		
        MilitaryCorpsPopup militaryCorpsPopup = GL.Inst.PopupMgr.ShowPopup<MilitaryCorpsPopup>();
        militaryCorpsPopup.CurrentTerritoryData = m_TerritoryData;
        militaryCorpsPopup.SelectedHeroData = m_HeroUnitData;
	}

    void OnSelectBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // With a full inventory the selection waits for a confirm popup and proceeds only on OK.
        if (m_HeroUnitData.IsInventoryFull)
        {
            GLEnum.MessageStringType title = GLEnum.MessageStringType.HeroSelectTitle;
            GLEnum.MessageStringType message = GLEnum.MessageStringType.HeroSelectInventoryFull;

            GL.Inst.ShowConfirmPopup(title, message, (isOK) =>
                {
                    if (!isOK)
                        return;

                    m_ContentsUI.SelectHeroCallBack(m_HeroUnitData);
                });
        }
        else
        {
			m_ContentsUI.SelectHeroCallBack(m_HeroUnitData);
        }
    }

	void OnStateBtnClick()
    {
		// The action may be null when the state collider was left enabled from an earlier state,
		// hence the check.
		if (m_StateBtnAction != null)
			m_StateBtnAction();
    }

    void OnMovingBtnClick()
    {
		// Effect - Sound
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// 이동 중 팝업 띄우기
		MilitaryMovementPopup militaryMovementPopup = GL.Inst.PopupMgr.ShowPopup<MilitaryMovementPopup>();
        // Opens the movement popup on the all-moves tab, focused on this hero by HiredID.
        militaryMovementPopup.ActiveTab = GLEnum.MilitaryMovementType.AllMove;
        militaryMovementPopup.m_MoveHiredID = m_HeroUnitData.HiredID;
	}

    /// <summary>
    /// Plays only the click sound; no popup is opened for dispatched heroes.
    /// </summary>
    void OnDispatchingBtnClick()
    {
		// Effect - Sound
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
    }
}
