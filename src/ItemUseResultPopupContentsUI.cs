/*
 * Builds and drives the body of the item-use result popup: Start finds the prefab's child objects,
 * binds the OK and Use buttons, and fills labels from the data the owning popup copied in. When
 * the used item still has a remaining count, a Use button lets the player consume one more.
 * UseItem checks local rules and sends a consume request, and HeroItemUseCallBack either reports a
 * failure code or plays reward fly-out effects and swaps this popup for follow-up popups about the
 * new reward, hero or quest. m_ItemReusing blocks a second request while one is in flight.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ItemUseResultPopupContentsUI : MonoBehaviour
{
    public ItemUseResultPopup m_ItemUseResultPopup;
    public HeroItemData m_OriginalHeroItemData;
    public HeroItemData m_HeroItemData;
    public ItemUseResultPopup.InfoType m_InfoType;
    public TerritoryHeroData m_TerritoryHeroData;
    public ITerritoryHeroItemData m_TerritoryHeroItemData;
    public UISprite m_PopupBGPlaneSprite;

    private GameObject m_PopupUIObj;
    
    private GameObject m_TitleLabelObj;
    private GameObject m_TipLabelObj;
    
    private GameObject m_ItemParentObj;
    private GameObject m_ItemProfileObj;
    private GameObject m_ItemNameLabelObj;
    private GameObject m_InfoLabelObj;    
    
    private GameObject m_OKBtnObj;    
    private GameObject m_OKBtnLabelObj;
    
    private GameObject m_UseBtnObj;
    private GameObject m_UseBtnLabelObj;
    private GameObject m_UseItemSpriteObj;
    
    private UILabel m_TitleLabel;
    private UILabel m_TipLabel;
    private UILabel m_ItemNameLabel;
    private UILabel m_InfoLabel;
    private UILabel m_OKBtnLabel;
    private UILabel m_UseBtnLabel;

    private UISprite m_UseItemSprite;
    
    private PopupCommonItemProfileUI m_ItemProfileUI;
    
    private TerritoryData m_TerritoryData;
    
    /// <summary>
    /// Set from the server's reward data on a successful reuse and read by RewardEffectUIData to
    /// choose which rewards to animate.
    /// </summary>
    public HeroItemData m_ReuseHeroItemData;
    
    /// <summary>
    /// True from the moment a consume request is sent until ShowEffect handles a successful reply,
    /// so repeated Use clicks send only one request.
    /// </summary>
    private bool m_ItemReusing;
    ////////////////////////////////////////////////////////
    private void Start()
    {
        // Cached once here; UseItem, the callbacks and ShowConsumePopup all read this territory
        // rather than re-reading the user data.
        m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
        
        m_ItemReusing = false;
        m_ReuseHeroItemData = null;
        
        // Order matters: InitScripts and SetUIData use the object references FindGameObjects
        // stores.
        FindGameObjects();
        InitScripts();
        SetUIData();        
    }
    
    private void FindGameObjects()
    {        
        m_PopupUIObj = transform.Find("Anchor_MM/Offset"         + "/PopupUI"                       ).gameObject;

        m_TitleLabelObj = m_PopupUIObj.transform.Find("TitleUI" + "/LabelOffset" + "/TitleLabel"    ).gameObject;
        m_TipLabelObj = m_PopupUIObj.transform.Find("TipUI" + "/LabelOffset" + "/TipLabel"    ).gameObject;
        
        m_ItemParentObj = m_PopupUIObj.transform.Find("ProfileUI"               ).gameObject;
        // The shared item profile widget is created under ProfileUI here; SetUIData adds its
        // script.
        m_ItemProfileObj = GL.Inst.LoadCommonItemUI(m_ItemParentObj);
        m_ItemNameLabelObj = m_PopupUIObj.transform.Find("LabelUI/ItemNameLabel"      ).gameObject;
        m_InfoLabelObj = m_PopupUIObj.transform.Find("LabelUI/InfoLabel"      ).gameObject;
        
        m_OKBtnObj = m_PopupUIObj.transform.Find("ButtonUI/OKBtn"      ).gameObject;
        m_OKBtnLabelObj = m_OKBtnObj.transform.Find("LabelOffset/BtnLabel"  ).gameObject;
        
        m_UseBtnObj = m_PopupUIObj.transform.Find("ButtonUI/UseBtn"       ).gameObject;
        m_UseBtnLabelObj = m_UseBtnObj.transform.Find("LabelOffset/BtnLabel"  ).gameObject;
        m_UseItemSpriteObj = m_UseBtnObj.transform.Find("ItemSprite"    ).gameObject;
        
        m_TitleLabel = m_TitleLabelObj.GetComponent<UILabel>();
        m_TipLabel = m_TipLabelObj.GetComponent<UILabel>();
        m_ItemNameLabel = m_ItemNameLabelObj.GetComponent<UILabel>();
        m_InfoLabel = m_InfoLabelObj.GetComponent<UILabel>();
        m_OKBtnLabel = m_OKBtnLabelObj.GetComponent<UILabel>();
        m_UseBtnLabel = m_UseBtnLabelObj.GetComponent<UILabel>();
        m_UseItemSprite = m_UseItemSpriteObj.GetComponent<UISprite>();

        // Hidden by default; SetUIData turns it on only when the territory item still has a
        // positive count.
        m_UseBtnObj.SetActive(false);
    }

    private void InitScripts()
    {
        // The strings match the private handler names OnOKBtnClick and OnUseBtnClick, so renaming
        // either method needs the string changed with it.
        GL.Inst.InstallButtonEvent(m_OKBtnObj, gameObject, "OnOKBtnClick");
        GL.Inst.InstallButtonEvent(m_UseBtnObj, gameObject, "OnUseBtnClick");
    }
    
    private void SetUIData()
    {
        // The object is inactive while the profile script is added and given its data, so Unity
        // runs the script's Awake and OnEnable only on reactivation, after m_HeroItemData is set.
        m_ItemProfileObj.SetActive(false);
        
        m_ItemProfileUI = m_ItemProfileObj.AddComponent<PopupCommonItemProfileUI>();
        m_ItemProfileUI.m_HeroItemData = m_HeroItemData;
        
        m_ItemProfileObj.SetActive(true);
        
        switch(m_InfoType)
        {
            // Attendance rewards use their own title, name only the received item, and add the
            // background shine effect.
            case ItemUseResultPopup.InfoType.LoginReward:
                m_TitleLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.LoginRewardAttendTitle);
                m_InfoLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.LoginRewardAttendItemMessage, m_HeroItemData.Name);
                DisplayBackEffect();
                break;
            default:
            {
                // The default path reads m_OriginalHeroItemData, so it must be set whenever the
                // info type is not LoginReward.
                m_TitleLabel.text = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.ItemUseResultPopup);
                // For a random item the message describes the drawn item through
                // RewardItemDesciption(); for other items it uses the RewardDesciption property of
                // the shown item.
                if(m_OriginalHeroItemData.ItemType == GLEnum.ItemType.RandomItem)
                {
                    m_InfoLabel.text = GL.Inst.LocalStringMgr.GetMessageString(
                                        GLEnum.MessageStringType.ItemUseResultMessage, 
                                        m_OriginalHeroItemData.Name,
                                        m_HeroItemData.RewardItemDesciption()  );
                }
                else
                {
                    m_InfoLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ItemUseResultMessage, 
                                                                                m_OriginalHeroItemData.Name, 
                                                                                m_HeroItemData.RewardDesciption);
                }
            }
                break;
        }
        
        m_TipLabel.text = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.ItemUseResultPopup, m_HeroItemData.TipIndex());
        m_ItemNameLabel.text = m_HeroItemData.Name;

        m_OKBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);
        
        // Display Use Button.
        if(m_TerritoryHeroItemData != null && m_TerritoryHeroItemData.ItemCount > 0)
        {
            // With no original item there is nothing to reuse, so setup stops here with the Use
            // button still hidden.
            if(m_OriginalHeroItemData == null)
                return;
                
            string spriteName = m_OriginalHeroItemData.ProfileSpriteName;
            m_UseItemSprite.atlas = GL.Inst.LoadResMgrItemProfileAtlas();
            m_UseItemSprite.spriteName = m_OriginalHeroItemData.ProfileSpriteName;
            // The reuse label carries the remaining count, for example "3" when three of the item
            // are left in this territory slot.
            m_UseBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReuseItem, m_TerritoryHeroItemData.ItemCount.ToString());
            m_UseBtnObj.SetActive(true);
        }
        else // Move to center.
        {
            // Without a Use button the OK button is moved to x = 0 of its parent, keeping its y
            // and z.
            Vector3 pos = m_OKBtnObj.transform.localPosition;
            pos.x = 0;
            m_OKBtnObj.transform.localPosition = pos;
        }
    }    
    
    private void OnOKBtnClick()
    {
        m_ItemUseResultPopup.ClosePopup();       
    }
    
    private void OnUseBtnClick()
    {
        UseItem();
    }    
    
    private void DisplayBackEffect()
    {
        object[] param = null;

        Vector3 position = Vector3.zero;
        Vector3 targetScale = new Vector3(2.5f, 2.5f, 2.5f);

        // The three parameters are a zero position, a uniform 2.5 scale and 1.0f, in that order;
        // the effect is attached to the popup background sprite with no delay.
        param = new object[3] { position, targetScale, 1.0f };
		GL.Inst.EffectMgr.ShowEffect( m_PopupBGPlaneSprite.gameObject, GLEnum.EffectType.BackShineEffect, param, 0f);        
    }
    
    private void UseItem()
    {  
        // Reads the territory item and hero through the owning popup, which holds the values
        // copied into this component in its InitScripts.
        if(m_ItemUseResultPopup.m_TerritoryHeroItemData == null)
            return;                      
        
        // Items taken from storage are sent with hired ID -1; otherwise the ID of the hero holding
        // the item is sent, which needs m_TerritoryHeroData set.
        long hiredID = -1;
        if(m_ItemUseResultPopup.m_TerritoryHeroItemData.ItemStoreType == GLEnum.ItemStoreType.Storage)
            hiredID = -1;
        else
            hiredID = m_ItemUseResultPopup.m_TerritoryHeroData.HiredID;
        
        HeroItemData curHeroItemData = m_ItemUseResultPopup.m_TerritoryHeroItemData.ItemGainedData.HeroItemData;
        // Local checks run in order and stop at the first failure with an alert: Item category
        // only, a positive count, room to hire for random heroes, then the protection rules for
        // period items.
        if(curHeroItemData.ItemCategory != GLEnum.ItemCategory.Item)
        {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemUseFailTitle, GLEnum.MessageStringType.ItemUseFailOnlyConsumable);
            return;
        }

        if(m_ItemUseResultPopup.m_TerritoryHeroItemData.ItemCount <= 0)
        {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemUseFailTitle, GLEnum.MessageStringType.ItemUseFailLackCount);
            return;
        }
        
        // 용병셋 한도 초과
        if(curHeroItemData.ItemType == GLEnum.ItemType.RandomHero && m_TerritoryData.CheckHiringHeroLineCountCount() == false)
        {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemUseFailTitle, GLEnum.MessageStringType.ItemUseFailHireHero);
            return;
        }
        
        // A period item is blocked only when one of its rewards maps to a TerritoryProtection shop
        // item; RewardVal1 is used as the shop item key.
        if(curHeroItemData.ItemType == GLEnum.ItemType.Period)
        {
            UserInfoData userInfoData = DM.Inst.UserInfoData;
            
            foreach(HeroItemData.RewardData rewardData in curHeroItemData.RewardList)
            {
                ShopItemData itemData = DM.Inst.GetShopItemData(rewardData.RewardVal1);
                if(itemData != null)
                {
                    // 보호막/특수 영내에서는 사용 불가
                    if(itemData.ItemType == GLEnum.ShopItemType.TerritoryProtection)
                    {                    
                        // 공격/정찰 행동중에는 사용 불가
                        if(userInfoData.KingdomActionData.HasAttackScoutingAction(userInfoData.CurrTerritoryID) == true)
                        {
                            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemUseFailTitle, GLEnum.MessageStringType.ItemUseFailShield);
                            return;
                        }
                        
                        // 보호막 제한시 사용 불가
                        if(userInfoData.CurrTerritoryData.IsRestrictProtect == true)
                        {
                            string msg = null;
                            
                            // The restriction message includes the remaining restriction time
                            // formatted from RestrictProtectRemainingSeconds.
                            msg = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BuyItemFailShieldRestrict2Message, 
                                                                          StringUtil.GetTextTime(
                                                                            GL.Inst.TimeMgr.GetTimeSpan(
                                                                                userInfoData.CurrTerritoryData.RestrictProtectRemainingSeconds)) );
                            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyItemFailShieldTitle, msg);
                            return;
                        }

                        // 신전 보호상태 영토에서는 사용 불가
                        if(m_TerritoryData.IsShrine == true)
                        {
                            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemUseFailTitle, GLEnum.MessageStringType.ItemUseFailShrine);
                            return;
                        }                        
                    }                    
                }                
            }
        }
        
        // Checked after validation, so a blocked attempt still shows its alert even while a
        // request is pending.
        if(m_ItemReusing == true)
            return;

        m_ItemReusing = true;
        
        // The loading popup stays up until HeroItemUseCallBack hides it on a reply that passes the
        // common check.
        GL.Inst.ShowLoadingPopup();  
        
        // Consumes exactly one unit of the item identified by its gained ID and store type; the
        // reply arrives in HeroItemUseCallBack.
        GL.Inst.HttpNetMgr.HeroItemConsume(m_ItemUseResultPopup.m_TerritoryHeroItemData.ItemGainedData.HeroItemData                      // 사용한 아이템 데이터
                                          ,hiredID                                                                                      // 용병
                                          ,m_ItemUseResultPopup.m_TerritoryHeroItemData.ItemGainedID                                    // TerritoryHeroItemData의 ItemGainedId
                                          ,(int)m_ItemUseResultPopup.m_TerritoryHeroItemData.ItemStoreType                              // TerritoryHeroItemData의 ItemStoreType(storageYN)
                                          ,1                                                                                            // 사용 개수
                                          ,(cbData) => {HeroItemUseCallBack(cbData);});
    }
    
    private void HeroItemUseCallBack(CommonCBData cbData)
    {
        // Replies that fail the shared check are not processed here; on the rest, ConsumeResCode
        // picks the outcome.
        if(GL.Inst.CheckNTCommonCBData(cbData) == true)
        {
            GL.Inst.HideLoadingPopup();
        
            // The reply is cast with as, so it must be a HeroItemConsumeCBData whenever the common
            // check passes.
            HeroItemConsumeCBData consumeCBData = cbData as HeroItemConsumeCBData;
        
            switch(consumeCBData.ConsumeResCode)
            {
            // Code 0 is success: the reward item is kept for the effect step, then the effects and
            // follow-up popups start.
            case 0:
                // 성공        
                m_ReuseHeroItemData = consumeCBData.RewardHeroItemData;
                StartCoroutine(ShowEffect(consumeCBData));
            break;

            // Codes 1 to 10 each show a specific failure alert; most close this popup when
            // dismissed.
            case 1:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemUseFailTitle, GLEnum.MessageStringType.InvalidTargetMessage, (isOK) => {HeroItemUseErrorCallBack(isOK);});
                break;
                
            case 2:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemUseFailTitle, GLEnum.MessageStringType.ItemUseFailOnlyConsumable, (isOK) => {HeroItemUseErrorCallBack(isOK);});
                break;
                
            case 3:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemUseFailTitle, GLEnum.MessageStringType.ItemUseFailLackCount, (isOK) => {HeroItemUseErrorCallBack(isOK);});
                break;                

            case 4:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemUseFailTitle, GLEnum.MessageStringType.ItemUseFailUnable, (isOK) => {HeroItemUseErrorCallBack(isOK);});
                break;
            
            // Same message as code 1, but dismissing it requests a switch to the player's primary
            // territory instead of closing the popup.
            case 5:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemUseFailTitle, GLEnum.MessageStringType.InvalidTargetMessage, (isOK) => {InvalidTerritoryCallBack(isOK);});
                break;

            case 6:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemUseFailTitle, GLEnum.MessageStringType.ItemUseFailShield, (isOK) => {HeroItemUseErrorCallBack(isOK);});
                break;     

            case 7:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemUseFailTitle, GLEnum.MessageStringType.ItemUseFailPremiumQuest, (isOK) => {HeroItemUseErrorCallBack(isOK);});
                break;               

            // The storage failure message depends on whether the territory has an item storage at
            // all.
            case 8:
                if(m_TerritoryData.IsExistItemStorage() == true)
                {
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemUseFailTitle, GLEnum.MessageStringType.ItemUseFailLackStorage, (isOK) => {HeroItemUseErrorCallBack(isOK);});
                }
                else
                {
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemUseFailTitle, GLEnum.MessageStringType.ItemTransFailNotExistStorage, (isOK) => {HeroItemUseErrorCallBack(isOK);});
                }
                break;

            case 9:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemUseFailTitle, GLEnum.MessageStringType.ItemUseFailHireHero, (isOK) => {HeroItemUseErrorCallBack(isOK);});
                break;                

            case 10:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemUseFailTitle, GLEnum.MessageStringType.BuyItemFailShieldRestrictMessage, (isOK) => {HeroItemUseErrorCallBack(isOK);});
                break;    

            // Unknown result codes close the popup without an alert.
            default:
                HeroItemUseErrorCallBack(true);
                break;
            }
        }
    }

    /// <summary>
    /// Contains no yield before its end, so StartCoroutine runs the whole body at once on the call:
    /// effects are queued, the reuse guard is cleared, then popups are swapped.
    /// </summary>
    private IEnumerator ShowEffect(HeroItemConsumeCBData consumeCBData)
    {        
        RewardEffectUIData(consumeCBData);       
                            
        m_ItemReusing = false;      
                                              
        ShowConsumePopup(consumeCBData);
        
        yield break;
    }
    
    /// <summary>
    /// Collects the rewards to animate into one list and launches one fly-out per entry, each
    /// lasting 0.5 s and starting 0.3 s after the previous one; with three entries the delays are
    /// 0, 0.3 and 0.6, and the returned total is 0.5 + 3 × 0.3 = 1.4 s.
    /// </summary>
    private float RewardEffectUIData(HeroItemConsumeCBData consumeCBData)
    {
        List<CommonRewardBase> tempRewardList = new List<CommonRewardBase>();

        // 1. 보상받은 아이템의 컨텐츠들을 보여줌
        if(m_ReuseHeroItemData == null)
            return 0;
        // Reached only with reward data present, since a null m_ReuseHeroItemData returns 0 with
        // no effects; only Message items expand into rewards here, and period, infinity-buff and
        // other types add nothing from this step.
        switch(m_ReuseHeroItemData.ItemType)
        {
            case GLEnum.ItemType.Message:
                foreach(HeroItemData.RewardData itemRewardData in m_ReuseHeroItemData.RewardList)
                {
                    CommonRewardBase tempData = new CommonRewardBase();
                    // Each reward row maps RewardVal1 to the reward type, RewardVal3 to its target
                    // and RewardVal2 to its count.
                    tempData.RewardType = (GLEnum.QuestRewardType)itemRewardData.RewardVal1;
                    tempData.RewardTarget = itemRewardData.RewardVal3;
                    tempData.RewardCount = itemRewardData.RewardVal2;
                    
                    tempRewardList.Add(tempData);
                }
                break;
                
            case GLEnum.ItemType.Period:
            case GLEnum.ItemType.InfinityBuff:
            default:
                break;
        }
        
        
        
        
        
        // 2. 보상받은 아이템의 컨텐츠들을 보여줌 (문서외 추가요청 : 랜덤아이템의 결과물 보여주는 내용 추가)
        if(consumeCBData.RewardHeroItemData != null && m_ReuseHeroItemData.ItemType == GLEnum.ItemType.RandomItem)
        {
            // Runs only when the reward data is present and the reused item is a random item,
            // adding that data's Message rows with the same mapping as above.
            switch(consumeCBData.RewardHeroItemData.ItemType)
            {
                case GLEnum.ItemType.Message:
                    foreach(HeroItemData.RewardData itemRewardData in consumeCBData.RewardHeroItemData.RewardList)
                    {
                        CommonRewardBase tempData = new CommonRewardBase();
                        tempData.RewardType = (GLEnum.QuestRewardType)itemRewardData.RewardVal1;
                        tempData.RewardTarget = itemRewardData.RewardVal3;
                        tempData.RewardCount = itemRewardData.RewardVal2;
                        
                        tempRewardList.Add(tempData);
                    }
                    break;
            }
        }


        // 3. 용병 지명 이펙트
        HeroUnitData hero = DM.Inst.GetHeroUnitData(consumeCBData.HeroID);
        // A hero granted by the consume adds one TakeHeroCard entry targeting its hero ID with
        // count 1.
        if(hero != null)
        {
            CommonRewardBase tempData = new CommonRewardBase();
            tempData.RewardType = GLEnum.QuestRewardType.TakeHeroCard;
            tempData.RewardTarget = consumeCBData.HeroID;
            tempData.RewardCount = 1;
            
            tempRewardList.Add(tempData);
        }
        

        // iCount is read once before the loop; the delay grows by 0.3 s per index.
        for(int i=0, iCount=tempRewardList.Count; i < iCount; i++)
        {
            ShowRewardEffect(tempRewardList[i], 0.5f, 0.3f*i);
        }
        
        return 0.5f + tempRewardList.Count*0.3f;
    }
    
    /// <summary>
    /// Builds the fly-out path above the Use button: with the button at world (10, 20, 5) it starts
    /// at (10, 90, 0) and passes (10, 160, 0), sending both points, the 0.6 and 0.7 scales and the
    /// duration to the effect manager with no parent object.
    /// </summary>
    private void ShowRewardEffect(CommonRewardBase rewardData, float duration, float delay)
    {
        Vector3 fromPos = m_UseBtnObj.transform.position;
        fromPos.y += 70;
        fromPos.z = 0;
        
        Vector3 mediumPos = new Vector3(fromPos.x, fromPos.y + 70, fromPos.z);
        
        Vector3 toVanishScale = new Vector3(0.6f, 0.6f, 0.6f);
        Vector3 mediumScale = new Vector3(0.7f, 0.7f, 0.7f);
        
        object[] param = new object[6] { rewardData,
                                         fromPos,
                                         mediumPos,
                                         toVanishScale,
                                         mediumScale,
                                         duration
                                        };
        GL.Inst.EffectMgr.ShowEffect(null, GLEnum.EffectType.CommonRewardEffect, param, delay);        
    }

    /// <summary>
    /// Each present result swaps a new popup in place of this one, in order: reward item, new hero,
    /// then premium quest; the fields set on each returned popup are what its contents display.
    /// </summary>
    private void ShowConsumePopup(HeroItemConsumeCBData consumeCBData)
    {                                      
        // 보상 아이템 정보 창
        if(consumeCBData.RewardHeroItemData != null)
        {
            // 1. 보상 아이템 정보 팝업
            ItemUseResultPopup popup = GL.Inst.PopupMgr.SwapPopup<ItemUseResultPopup>(m_ItemUseResultPopup);
            popup.m_OriginalHeroItemData = consumeCBData.UseHeroItemData;
            popup.m_HeroItemData = consumeCBData.RewardHeroItemData;
            // The territory item is fetched again by store type and gained ID, so the next popup
            // gets the territory's current entry for this slot and its Use button can chain
            // further reuses.
            popup.m_TerritoryHeroItemData = m_TerritoryData.GetCurrectHeroItemData(m_TerritoryHeroData, m_TerritoryHeroItemData.ItemStoreType, m_TerritoryHeroItemData.ItemGainedID);
            popup.m_TerritoryHeroData = m_TerritoryHeroData;
        }

        // 보상 용병 정보 창
        HeroUnitData hero = DM.Inst.GetHeroUnitData(consumeCBData.HeroID);
        if(hero != null)
        {
            NewHeroInfoPopup popup = GL.Inst.PopupMgr.SwapPopup<NewHeroInfoPopup>(m_ItemUseResultPopup);
            popup.m_HeroUnitData = hero;
        }
        
        // 취드 퀘스트 처리.
        if(consumeCBData.UserQuestData != null && consumeCBData.UserQuestData.QuestData != null)
        {
            // 퀘스트 카운팅
            GL.Inst.HttpNetMgr.QuestCount((cbData) => {QuestCountCallBack(cbData);});
        
            // The quest popup is swapped in right after the count request is sent, without waiting
            // for its reply.
            PremiumQuestPopup popup = GL.Inst.PopupMgr.SwapPopup<PremiumQuestPopup>(m_ItemUseResultPopup);
            popup.m_UserQuestData = consumeCBData.UserQuestData;
        }        
    }
        
    
    private void HeroItemUseErrorCallBack(bool isOK)
    {
        // Closes the popup whatever the alert result.
        m_ItemUseResultPopup.ClosePopup();
    }
    
    private void QuestCountCallBack(CommonCBData cbData)
    {
        if(cbData.ResCode == 99)    // 미션완료가 있을 경우.
        {
            // 완료된 미션이 있습니다. 팝업 안띄우기
        }
    }

    private void InvalidTerritoryCallBack(bool ok)
    {
        // Runs on dismissing a code 5 failure, whatever ok is, and requests the player's primary
        // territory as the current one.
        GL.Inst.RequestSetCurrentTerritory(m_TerritoryData.UserInfoData.PrimaryTerritoryID);
    }

}
