/*
 * Drives the visuals of one territory land from its TerritoryData.LandData. Update polls
 * BuildingStatus and, as it changes, clones the construction overlay, pushes progress into it,
 * completes it, or swaps the building for a destroy effect. Status callbacks from TerritoryData
 * call TerritoryBuildingStatusChanged to refresh pop info, animation, hero and flag once the
 * building clone exists. Selection flows in from TerritoryUI through SelectedBuilding, which shows
 * a preview. OnClick then opens the build popup, starts construction, or opens the building menu.
 * Every clone comes from an inactive template handed over by TerritoryUI and is parented to this
 * land at local zero.
 */
using System;
using Random = UnityEngine.Random;
using UnityEngine;

[AddComponentMenu("Project/Scenes/TerritoryScene/UI/TerritoryLandUI")]
public class TerritoryLandUI : MonoBehaviour
{
    //==============================================variable definition==========================================//
    
    public TerritoryScene m_TerritoryScene;
    /// <summary>
    /// TerritoryUI assigns these public fields right after AddComponent, before Start runs, and
    /// Start relies on them.
    /// </summary>
    public TerritoryUI m_TerritoryUI;
    
    public TerritoryData.LandData m_LandData;
    public TerritoryData m_TerritoryData;
    
    /// <summary>
    /// Inactive templates owned by TerritoryUI; this class only clones them and never changes the
    /// templates themselves.
    /// </summary>
    public GameObject m_UnderConstSrcObj;
    public GameObject m_UnderConstCastleSrcObj;
    public GameObject m_DestroyBuildSrcObj;
    
    private GameObject m_LandDecoSpriteObj;
    private GameObject m_BuildingSpriteObj;
    private GameObject m_NameLabelObj;
    private GameObject m_EffectUIObj;
    private GameObject m_PopInfoUIObj;
    private GameObject m_AniSpriteObj;
    
    private GameObject m_FlagUIObj;
    private GameObject m_UserNameLabelObj;
    private GameObject m_FlagSpriteObj;
    private GameObject m_MarkSpriteObj;
    
    private GameObject m_HeroProfileSpriteObj;
    private GameObject m_EmptySpriteObj;
    
    private UISprite m_LandDecoSprite;
    private UISprite m_BuildingSprite;
    private UILabel m_NameLabel;
    
    private UISprite m_HeroProfileSprite;
    
    private UILabel m_UserNameLabel;
    private UISprite m_FlagSprite;
    private UISprite m_MarkSprite;
    
    /// <summary>
    /// Clone of the building template for the built type; null until InstallBuildingUI succeeds.
    /// </summary>
    private GameObject m_BuildingParentObj;
    private GameObject m_UnderConstObj;
    private GameObject m_BuildingPreviewObj;
    private GameObject m_DestroyBuildObj;
    
    private UnderConstructionUI m_UnderConstUI;
    private BuildingPreviewUI m_BuildingPreviewUI;
    private DestroyBuildUI m_DestroyBuildUI;
    
    /// <summary>
    /// Building the player picked in the build popup and is now previewing on this land; null when
    /// nothing is selected or the land rejected the pick.
    /// </summary>
    private BuildingData m_SelectedBuilding;
    /// <summary>
    /// Whether the looping building animation should show; set by CheckBuildingPopInfo and read by
    /// CheckBuildingAnimation, so those two must run in that order.
    /// </summary>
    private bool m_BuildingAnimation;
    
    
    //==============================================private method==========================================//
    private void Start()
    {
        m_BuildingParentObj = null;
        m_UnderConstObj = null;
        m_BuildingPreviewObj = null;
        m_DestroyBuildObj = null;
        
        m_UnderConstUI = null;
        m_BuildingPreviewUI = null;
        m_DestroyBuildUI = null;
        
        m_SelectedBuilding = null;
        m_BuildingAnimation = false;
        InitLandUI();
    }
    
    private void Update()
    {
        // The first Building frame installs the overlay; every later frame only feeds it progress.
        if(m_LandData.BuildingStatus == GLEnum.BuildingStatus.Building)
        {
            if(m_UnderConstUI == null) 
            {
                InstallConstructionUI();
                // Status is Building here, so this hides the animation sprite and the flag while
                // the overlay is up.
                CheckBuildingAnimation();
            }
            else
            {
                DoConstructing();
            }
        }

        // Requiring a live overlay makes this branch run once per construction, because
        // CompleteConstruction clears m_UnderConstUI.
        if(m_LandData.BuildingStatus == GLEnum.BuildingStatus.Completed && m_UnderConstUI != null)
        {
            CompleteConstruction();
            CheckBuildingAnimation();
        }

        // InstallDestoryUI sets the status to None, so this fires once per destroy request.
        if(m_LandData.BuildingStatus == GLEnum.BuildingStatus.Destroy && m_DestroyBuildUI == null)
        {
            InstallDestoryUI();
        }
    }
    
    /// <summary>
    /// NGUI sends OnClick when this land's collider is clicked.
    /// </summary>
    private void OnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        if(m_LandData.Building == null)
        {
            if(m_SelectedBuilding == null)
            {
                ShowBuildingPopup();
            }
            else
            { 
                // The preview is removed first, then the scene is asked to build the selected
                // building on this land.
                DestroyPreviewUI();
                m_TerritoryScene.StartConstruction(m_LandData, m_SelectedBuilding, null);
            }
        }
        else 
        {
            ShowBuildingInfoPopup();
        }
        // Clears the selection on every land through TerritoryUI, so all other previews go away as
        // well, whichever branch ran.
        m_TerritoryUI.SelectedBuilding = null;
    }
    
    
    //==============================================public method==========================================//
    public BuildingData SelectedBuilding
    {
        set
        {
            
            // This runs for every land whenever TerritoryUI broadcasts a selection, so each land
            // decides for itself whether to show a preview.
            m_SelectedBuilding = value;
            
            if(m_SelectedBuilding == null)
            {
                // A built land never has a preview, so only empty lands need clean-up.
                if(m_LandData.Building == null)
                    DestroyPreviewUI();
            }
            else
            {
                // check if selected building can be construct in this land
                if( m_LandData.LandType != m_SelectedBuilding.LandType || m_LandData.Building != null )
                {
                    // A land of another type, or one already built, rejects the pick and stores
                    // null, so a later click on it opens a popup instead of building.
                    m_SelectedBuilding = null;
                    return ;
                }
                
                InstallPreviewUI();
            }
        }
    }

    public void EnableBuildingEffects()
    {
        m_EffectUIObj.SetActive(true);
        
        // Every particle system under EffectUI is restarted after the object is activated.
        ParticleSystem[] particleSystems = m_EffectUIObj.GetComponentsInChildren<ParticleSystem>();
        
        foreach(ParticleSystem particleSystem in particleSystems)
        {
            particleSystem.Play();
        }
    }
    
    public void DisableBuildingEffects()
    {
        ParticleSystem[] particleSystems = m_EffectUIObj.GetComponentsInChildren<ParticleSystem>();
        
        foreach(ParticleSystem particleSystem in particleSystems)
        {
            // Clear before Stop removes particles already alive, so they vanish at once instead of
            // fading out.
            particleSystem.Clear();
            particleSystem.Stop();
        }
        m_EffectUIObj.SetActive(false);
    }

    public void TerritoryBuildingStatusChanged()
    {
        // m_PopInfoUIObj is set only by InstallBuildingUI, so events that arrive before the
        // building clone exists are ignored.
        if(m_PopInfoUIObj == null) return ;
        
        CheckTopExistBuilding();
        CheckBuildingPopInfo();
        CheckBuildingAnimation();
        CheckDeployHero();
        CheckFlagUI();
    }

    //==============================================private method==========================================//
    
    // Initialize land ui
    private void InitLandUI()
    {    
        // The decoration lookup happens once per land; later calls only refresh it.
        if(m_LandDecoSpriteObj == null)
        {
            InitLandDecoUI();
        }
    
        if(m_LandData.Building != null)
        {
            // The building clone is made once; InstallBuildingUI can fail and leave it null when
            // TerritoryUI has no template for the type.
            if(m_BuildingParentObj == null)
            {
                InstallBuildingUI();
            }
            if(m_BuildingParentObj != null)
            {
                // update sprites
                m_BuildingSprite.spriteName = SNConst.GetBLDGSpriteNameLV(m_LandData.Building.BuildingType, m_LandData.BuildingLevel);
                // The decoration sprite follows the building level, while InitLandDecoUI sets
                // level 0 for a bare land.
                m_LandDecoSprite.spriteName = SNConst.GetLandDecoSpriteNameLV(m_LandData.LandIndex, m_LandData.BuildingLevel);
                SetFlagUIPos(m_LandData.BuildingLevel);
                // update level
                m_NameLabel.text = m_LandData.Building.Name + "  " + StringUtil.NGUIColorStartSimbol(CLConst.BNAMELABEL_LEVELTEXT_COLOR)
                                + m_LandData.BuildingLevel + StringUtil.NGUIColorEndSimbol();
            }
        }
    }
    
    
    
    /// <summary>
    /// The level argument does not affect the result; the flag always goes to local (122, 30), and
    /// nothing happens on lands whose building has no FlagUI.
    /// </summary>
    public void SetFlagUIPos(int level)
    {
        if(m_FlagUIObj == null) return ;
        
        Vector3 newPos = Vector3.zero;
        newPos = new Vector3(122f, 30f);
        
        m_FlagUIObj.transform.localPosition = newPos;
    }

    private void InitLandDecoUI()
    {
        // Throws if this land has no DecoSprite child, because Find returns null.
        m_LandDecoSpriteObj = transform.Find("DecoSprite").gameObject;
        m_LandDecoSprite = m_LandDecoSpriteObj.GetComponent<UISprite>();
        m_LandDecoSprite.spriteName = SNConst.GetLandDecoSpriteNameLV(m_LandData.LandIndex, 0);
    }
    
    private void InstallBuildingUI()
    {
        // TerritoryUI looks the template up by the building type's enum name and returns null when
        // none matches.
        GameObject buildingSrcObj = m_TerritoryUI.GetBuildingObject(m_LandData.Building.BuildingType);
        
        if( buildingSrcObj == null ) return;
        
        m_BuildingParentObj = GameObject.Instantiate(buildingSrcObj) as GameObject;
        m_BuildingParentObj.transform.parent = transform;
        m_BuildingParentObj.transform.localPosition = Vector3.zero;
        m_BuildingParentObj.SetActive(true);
        
        // Each of these paths must exist in the template, or .gameObject on a null Find result
        // throws; only FlagUI is optional.
        m_BuildingSpriteObj = m_BuildingParentObj.transform.Find("BuildingSprite").gameObject;
        m_NameLabelObj = m_BuildingParentObj.transform.Find("NameUI/LabelOffset/NameLabel").gameObject;
        m_EffectUIObj = m_BuildingParentObj.transform.Find("EffectUI").gameObject;
        m_PopInfoUIObj = m_BuildingParentObj.transform.Find("PopInfoUI").gameObject;
        m_AniSpriteObj = m_BuildingParentObj.transform.Find("AniSprite").gameObject;
        m_HeroProfileSpriteObj = m_BuildingParentObj.transform.Find("NameUI/HeroProfileSprite").gameObject;
        m_EmptySpriteObj = m_BuildingParentObj.transform.Find("NameUI/EmptySprite").gameObject;
        
        Transform flagUITm = m_BuildingParentObj.transform.Find("FlagUI");
        if(flagUITm != null)
        {
            m_FlagUIObj = flagUITm.gameObject;
            m_UserNameLabelObj = m_FlagUIObj.transform.Find("UserNameLabel").gameObject;
            m_FlagSpriteObj = m_FlagUIObj.transform.Find("FlagSprite").gameObject;
            m_MarkSpriteObj = m_FlagUIObj.transform.Find("MarkSprite").gameObject;
            
            m_UserNameLabel = m_UserNameLabelObj.GetComponent<UILabel>();
            m_FlagSprite = m_FlagSpriteObj.GetComponent<UISprite>();
            m_MarkSprite = m_MarkSpriteObj.GetComponent<UISprite>();
            
            // Flag and mark both draw from the user symbol atlas, which CheckFlagUI then picks
            // sprites from.
            m_FlagSprite.atlas = GL.Inst.LoadResMgrUserSymbolAtlas();
            m_MarkSprite.atlas = GL.Inst.LoadResMgrUserSymbolAtlas();
            
            m_FlagUIObj.SetActive(false);
        }
        
        m_BuildingSprite = m_BuildingSpriteObj.GetComponent<UISprite>();
        m_NameLabel = m_NameLabelObj.GetComponent<UILabel>();
        m_HeroProfileSprite = m_HeroProfileSpriteObj.GetComponent<UISprite>();
        
        // Every optional part starts hidden, and the checks below turn on only what the current
        // land state calls for.
        m_PopInfoUIObj.SetActive(false);
        m_AniSpriteObj.SetActive(false);
        m_HeroProfileSpriteObj.SetActive(false);
        m_EmptySpriteObj.SetActive(false);

        EnableBuildingEffects();
        CheckTopExistBuilding();
        // Must come before CheckBuildingAnimation because it computes m_BuildingAnimation.
        CheckBuildingPopInfo();
        CheckBuildingAnimation();
        CheckDeployHero();
        CheckFlagUI();
    }
    
    private void InstallPreviewUI()
    {
        // Each call makes a new clone from TerritoryUI's preview template.
        m_BuildingPreviewObj = GameObject.Instantiate( m_TerritoryUI.GetBuildingPreviewObject() ) as GameObject;

        m_BuildingPreviewObj.transform.parent = transform;
        m_BuildingPreviewObj.transform.localPosition = Vector3.zero;
        m_BuildingPreviewObj.SetActive(true);
        
        // Fields are set right after AddComponent and before the next frame, when
        // BuildingPreviewUI.Start reads them.
        m_BuildingPreviewUI = m_BuildingPreviewObj.AddComponent<BuildingPreviewUI>();
        // Passing the decoration lets the preview fade it out while blinking.
        m_BuildingPreviewUI.m_LandDecoSprite = m_LandDecoSprite;
        m_BuildingPreviewUI.m_SelectedBuilding = m_SelectedBuilding;
        m_BuildingPreviewUI.m_IgnoreTimeScale = false;
    }
    
    private void DestroyPreviewUI()
    {
        if(m_BuildingPreviewObj != null)
        {
            Destroy(m_BuildingPreviewObj);
            m_BuildingPreviewObj=null;
            m_BuildingPreviewUI=null;
        }
    }
    
    private void InstallConstructionUI()
    {
        // Runs first so the building clone and m_BuildingSprite exist before the overlay takes the
        // sprite.
        InitLandUI();
        bool isCastle = (m_LandData.Building.BuildingType == GLEnum.BuildingType.Castle);

        // Castles use their own overlay template and get a null building sprite.
        m_UnderConstObj = GameObject.Instantiate(isCastle ? m_UnderConstCastleSrcObj : m_UnderConstSrcObj) as GameObject;
        m_UnderConstObj.transform.parent = transform;
        m_UnderConstObj.transform.localPosition = Vector3.zero;
        // The clone stays inactive while the component is added and wired, so Awake and OnEnable
        // of UnderConstructionUI see the assigned fields once it is activated.
        m_UnderConstObj.SetActive(false);
        
        m_UnderConstUI = m_UnderConstObj.AddComponent<UnderConstructionUI>();
        m_UnderConstUI.m_LandUI = this;
        m_UnderConstUI.m_BuildingSprite = isCastle ? null : m_BuildingSprite;
        m_UnderConstUI.m_IgnoreTimeScale = false;
        
        m_UnderConstObj.SetActive(true);
    }
    
    private void DoConstructing()
    {
        m_UnderConstUI.ProgressValue = m_LandData.ProgressValue;
        // Remaining seconds are turned into a TimeSpan by the time manager every frame.
        m_UnderConstUI.ProgressTime = GL.Inst.TimeMgr.GetTimeSpan(m_LandData.RemainingSeconds);
    }
    
    // set building model to completed state
    private void CompleteConstruction()
    {
        // Asks the overlay to fade; this method does not destroy the overlay object itself.
        m_UnderConstUI.FadeOut = true;
        
        m_UnderConstObj=null;
        m_UnderConstUI=null;
        
        // Refreshes the building and decoration sprites and the name label to the finished level.
        InitLandUI();
    }
    
    private void InstallDestoryUI()
    {
        if(m_UnderConstUI != null)
        {
            // A destroy arriving mid-construction removes the overlay at once.
            Destroy(m_UnderConstUI);
            Destroy(m_UnderConstObj);

            m_UnderConstUI = null;
            m_UnderConstObj = null;
        }
        
        
        // Unity destroys the object at the end of the frame; afterwards its == null check reports
        // true, so a later InitLandUI clones a new building.
        Destroy(m_BuildingParentObj);
        
        
        // Puts the bare level-0 decoration back.
        InitLandDecoUI();
        
        
        m_DestroyBuildObj = GameObject.Instantiate(m_DestroyBuildSrcObj) as GameObject;
        m_DestroyBuildObj.transform.parent = transform;
        m_DestroyBuildObj.transform.localPosition = Vector3.zero;
        // Kept inactive while DestroyBuildUI is added, then activated so its two-second timer
        // starts.
        m_DestroyBuildObj.SetActive(false);
        
        m_DestroyBuildUI = m_DestroyBuildObj.AddComponent<DestroyBuildUI>();
        m_DestroyBuildObj.SetActive(true);
        
        // Resetting to None stops Update from installing the destroy effect again.
        m_LandData.BuildingStatus = GLEnum.BuildingStatus.None;
    }
    
    private void ShowBuildingPopup()
    {
        BuildingPopup popup = GL.Inst.PopupMgr.ShowPopup<BuildingPopup>();
        
        // The popup gets this land's object and type and opens on the matching tab; its buttons
        // call back into TerritoryScene.
        popup.SelectedLandObject = gameObject;
        popup.SelectedLandType = m_LandData.LandType;
        popup.ActiveTab = m_LandData.LandType;
        popup.BuildBtnClickCallBack = m_TerritoryScene.BuildingPopupBuildCallBack;
        popup.ImmediateBtnClickCallBack = m_TerritoryScene.BuildingPopupImmediateCallBack;
        popup.CancelBtnClickCallBack = m_TerritoryScene.BuildingPopupCancelCallBack;
        popup.ReduceBtnClickCallBack = m_TerritoryScene.BuildingPopupReduceCallBack;
    }
    
    private void ShowBuildingInfoPopup()
    {
        MainUIManager.Inst.BuildingMenuUI.ShowMenu(m_LandData);
    }
    
     
    private void CheckBuildingPopInfo()
    {
         
        if(m_LandData.Building != null)
        {
            // Whether the pop info shows is decided by TerritoryData per building type.
            bool isShowBuildingPopInfo = m_TerritoryData.IsShowBuildingPopInfo(m_LandData.Building.BuildingType);
            m_PopInfoUIObj.SetActive(isShowBuildingPopInfo);
            
            switch(m_LandData.Building.BuildingType)
            {
                // Barracks and the laboratory animate only while their pop info is hidden; every
                // other type never animates.
                case GLEnum.BuildingType.BarracksPrimary:
                case GLEnum.BuildingType.BarracksSecondary:
                    m_BuildingAnimation = !isShowBuildingPopInfo;
                    break;
                case GLEnum.BuildingType.Laboratory:
                    m_BuildingAnimation = !isShowBuildingPopInfo;
                    break;
                default:
                    m_BuildingAnimation = false;
                    break;
            }
        }
    }
    
    private void CheckBuildingAnimation()
    {
        // Only a completed building shows its animation and flag; any other status hides both.
        if(m_LandData.BuildingStatus == GLEnum.BuildingStatus.Completed)
        {
            if(m_AniSpriteObj != null)
                m_AniSpriteObj.SetActive(m_BuildingAnimation);
            if(m_FlagUIObj != null)
                CheckFlagUI();
        }
        else
        {
            if(m_AniSpriteObj != null)
                m_AniSpriteObj.SetActive(false);
            if(m_FlagUIObj != null)
                m_FlagUIObj.SetActive(false);
        }   
    }
    
    private void CheckDeployHero()
    {
        // A HiredID of 0 or above means a hero is deployed here; the hero's profile sprite name is
        // also the name of the atlas that is loaded.
        if(m_LandData.Building != null && (m_LandData.HiredID >= 0))
        {
            TerritoryHeroData heroData = m_TerritoryData.GetHeroData(m_LandData.HiredID);
            string heroAtlasName = heroData.ProfileSpriteName;
            
            m_HeroProfileSprite.atlas = GL.Inst.LoadResMgrHeroProfileAtlas(heroAtlasName);
            m_HeroProfileSprite.spriteName = heroAtlasName;
            
            
            m_EmptySpriteObj.SetActive(false);
            m_HeroProfileSpriteObj.SetActive(true);
        }
        else
        {
            m_HeroProfileSpriteObj.SetActive(false);
            m_EmptySpriteObj.SetActive(true);
        }    
    }
    
    
   private void CheckFlagUI()
   {
        
       if(m_FlagUIObj != null)
       {    
            // Flag
            UserInfoData userInfoData = DM.Inst.UserInfoData;
            int flagID = userInfoData.FlagID;
            int flagColorID = userInfoData.FlagColorID;
            int markID = userInfoData.MarkID;
            int markColorID = userInfoData.MarkColorID;
            
            // Any unset symbol ID (-1) leaves the flag sprites untouched and the flag in its
            // current visibility.
            if(flagID == -1 || flagColorID == -1 || markID == -1 || markColorID == -1) return ;
            
            
            m_FlagSprite.spriteName = SNConst.GetFlagSpriteName(GLEnum.UserSymbolType.Flag, flagID, markID);
            m_FlagSprite.color = SNConst.GetFlagColor(GLEnum.UserSymbolType.Flag, flagColorID, markColorID);
            
            m_MarkSprite.spriteName = SNConst.GetFlagSpriteName(GLEnum.UserSymbolType.Mark, flagID, markID);
            m_MarkSprite.color = SNConst.GetFlagColor(GLEnum.UserSymbolType.Mark, flagColorID, markColorID);
            
            m_UserNameLabel.text = userInfoData.NickName;
       
            // The flag shows only on a completed building.
            m_FlagUIObj.SetActive( (m_LandData.BuildingStatus==GLEnum.BuildingStatus.Completed) );
                
       }
   }
   
   
    private void CheckTopExistBuilding()
    {
        // Asks TerritoryUI whether the land drawn above this one holds a building.
        bool isTopExistBuilding = m_TerritoryUI.CheckBuildingExistAtTopPosition(m_LandData);
        Vector3 popUIPos = Vector3.zero;
           
        // Only these five lands move their pop info. On Land04 with a building on Land01 it goes
        // to (0, -35, 0), otherwise to zero; Land06 shifts left on x instead of y. Other lands
        // keep the position set in the template.
        switch(m_LandData.LandIndex)
        {
            case GLEnum.TerritoryLandIndex.Land04:
        
                popUIPos.y = isTopExistBuilding ? -35 : 0;
                m_PopInfoUIObj.transform.localPosition = popUIPos;
                       
                break;
            case GLEnum.TerritoryLandIndex.Land05:
                    
                popUIPos.y = isTopExistBuilding ? -25 : 0;
                m_PopInfoUIObj.transform.localPosition = popUIPos;
    
                break;
            case GLEnum.TerritoryLandIndex.Land06:
            
                popUIPos.x = isTopExistBuilding ? -58 : 0;
                m_PopInfoUIObj.transform.localPosition = popUIPos;
                   
                break;
            case GLEnum.TerritoryLandIndex.Land07:
            
                popUIPos.y = isTopExistBuilding ? -45 : 0;
                m_PopInfoUIObj.transform.localPosition = popUIPos;
                      
                break;
            case GLEnum.TerritoryLandIndex.Land11:
                
                popUIPos.y = isTopExistBuilding ? -25 : 0;
                m_PopInfoUIObj.transform.localPosition = popUIPos;
                 
                break;
        }
        
        
    }

}
