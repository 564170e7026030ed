/*
 * Shows the confirmation and result view for breaking one or more gained hero items into enchant
 * resources. Start reads the return rates and looks up the child UI. It then fills in an estimated
 * min–max resource list computed from each item's enchant cost. OK leads through one or two
 * confirm popups to a server break request. A success response swaps in the server's actual
 * resource list with a smoke, shrink and label animation, while error codes show an alert and
 * close the owning popup.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class HeroItemBreakPopupContentsUI : MonoBehaviour
{
    //----------------------------------------------------------------------------//
    private const int ITEM_PER_LINE = 2;
    private const float ITEM_PER_X_GAP = 265f;
    private const float ITEM_PER_Y_GAP = 30f;
    /// <summary>
    /// Passed as the first argument to StringUtil.GetCountString for every resource count this view
    /// shows.
    /// </summary>
    private const long MAX_RES_COUNT = 99999L;
    //----------------------------------------------------------------------------//
    public HeroItemBreakPopup m_ItemBreakPopup;

    /// <summary>
    /// These public data fields need to be set before Start runs, since Start builds the whole UI
    /// from them at once.
    /// </summary>
    public UserInfoData m_UserInfoData;
    public TerritoryData m_TerritoryData;

    public ITerritoryHeroItemData m_TerritoryHeroItemData;
    public HeroItemData m_HeroItemData;

    public TerritoryHeroData m_TerritoryHeroData;

    /// <summary>
    /// UIDs of the items to break, each looked up through m_TerritoryData; null or a single entry
    /// counts as a single-item break, and the list is sent unchanged to the server.
    /// </summary>
    public List<long> m_ItemGainedList;

    private GameObject m_ItemUIObj;
    private GameObject m_ProfileParentObj;
    private GameObject m_ProfileObj;
    private GameObject m_ProfileBGObj;

    private GameObject m_ItemNameLabelObj;
    private GameObject m_ItemResultLabelObj;

    private GameObject m_InfoUIObj;
    private GameObject m_InfoTitleLabelObj;
    private GameObject m_InfoResultLabelObj;
    private GameObject m_InfoMsgLabelObj;
    private GameObject m_InfoItemListObj;
    private GameObject m_InfoItemUISrcObj;

    private GameObject m_ButtonUIObj;
    private GameObject m_OKBtnObj;
    private GameObject m_OKBtnLabelObj;
    private GameObject m_CancelBtnObj;
    private GameObject m_CancelBtnLabelObj;

    private GameObject m_EffectUIObj;
    private GameObject m_SmokeEffectSrcObj;

    private UILabel m_ItemNameLabel;
    private UILabel m_ItemResultLabel;
    private UILabel m_InfoTitleLabel;
    private UILabel m_InfoResultLabel;
    private UILabel m_InfoMsgLabel;
    private UILabel m_OKBtnLabel;
    private UILabel m_CancelBtnLabel;

    private PopupCommonItemProfileUI m_ItemProfileUI;
    //----------------------------------------------------------------------------//    
    private float m_ItemReturnRate;
    /// <summary>
    /// Together with m_ItemReturnRate these scale each item's enchant cost into the lower and upper
    /// bounds of the estimate; all three are read once in Start.
    /// </summary>
    private float m_ItemReturnMinRate;
    private float m_ItemReturnMaxRate;
    /// <summary>
    /// Set while building the estimate when any item is Rare grade or above; it adds a second
    /// confirmation before the break request.
    /// </summary>
    private bool m_IsIncludeRareItem;
    /// <summary>
    /// Actual resources returned by the server on a successful break; null until then.
    /// </summary>
    private Dictionary<GLEnum.ItemEnchantResourceType, int> m_ResResultDict;
    //----------------------------------------------------------------------------//
    void Start()
    {
        m_ItemReturnRate = DM.Inst.ManageData.ItemBreakReturnRate;
        m_ItemReturnMinRate = DM.Inst.ManageData.ItemBreakReturnRateMin;
        m_ItemReturnMaxRate = DM.Inst.ManageData.ItemBreakReturnRateMax;
        m_IsIncludeRareItem = false;
        m_ResResultDict = null;

        // FindGameObjects must run first because InitScripts and SetUIData use the objects and
        // labels it caches.
        FindGameObjects();
        InitScripts();
        SetUIData();
    }

    void FindGameObjects()
    {
        m_ItemUIObj = transform.Find("Anchor_MM/Offset/ItemUI").gameObject;
        m_ProfileParentObj = m_ItemUIObj.transform.Find("ProfileUI").gameObject;
        // The common item profile UI is created under ProfileUI here; SetUIData later attaches
        // PopupCommonItemProfileUI to it.
        m_ProfileObj = GL.Inst.LoadCommonItemUI(m_ProfileParentObj);
        m_ProfileBGObj = m_ProfileParentObj.transform.Find("ProfileBG").gameObject;

        m_ItemNameLabelObj = m_ItemUIObj.transform.Find("NameLabel").gameObject;
        m_ItemResultLabelObj = m_ItemUIObj.transform.Find("ResultLabel").gameObject;

        m_InfoUIObj = m_ItemUIObj.transform.Find("InfoUI").gameObject;
        m_InfoTitleLabelObj = m_InfoUIObj.transform.Find("TitleLabel").gameObject;
        m_InfoResultLabelObj = m_InfoUIObj.transform.Find("ResultLabel").gameObject;
        m_InfoItemListObj = m_InfoUIObj.transform.Find("ItemList").gameObject;
        m_InfoItemUISrcObj = m_InfoItemListObj.transform.Find("ItemUI").gameObject;
        m_InfoMsgLabelObj = m_ItemUIObj.transform.Find("MsgLabel").gameObject;

        m_ButtonUIObj = transform.Find("Anchor_MM/Offset/ButtonUI").gameObject;
        m_OKBtnObj = m_ButtonUIObj.transform.Find("OKBtn").gameObject;
        m_OKBtnLabelObj = m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_CancelBtnObj = m_ButtonUIObj.transform.Find("CancelBtn").gameObject;
        m_CancelBtnLabelObj = m_CancelBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_EffectUIObj = transform.Find("Anchor_MM/Offset/EffectUI").gameObject;
        m_SmokeEffectSrcObj = m_EffectUIObj.transform.Find("SmokeEffect").gameObject;

        m_ItemNameLabel = m_ItemNameLabelObj.GetComponent<UILabel>();
        m_ItemResultLabel = m_ItemResultLabelObj.GetComponent<UILabel>();
        m_InfoTitleLabel = m_InfoTitleLabelObj.GetComponent<UILabel>();
        m_InfoResultLabel = m_InfoResultLabelObj.GetComponent<UILabel>();
        m_InfoMsgLabel = m_InfoMsgLabelObj.GetComponent<UILabel>();
        m_OKBtnLabel = m_OKBtnLabelObj.GetComponent<UILabel>();
        m_CancelBtnLabel = m_CancelBtnLabelObj.GetComponent<UILabel>();

        // Result labels and the list-entry template start hidden; the template is only cloned and
        // never shown itself.
        m_ItemResultLabelObj.SetActive(false);
        m_InfoResultLabelObj.SetActive(false);
        m_InfoItemUISrcObj.SetActive(false);
    }

    void InitScripts()
    {
        // Clicks are routed by method name to OnOKBtnClick and OnCancelBtnClick on this object.
        GL.Inst.InstallButtonMsg(m_OKBtnObj, gameObject, "OnOKBtnClick");
        GL.Inst.InstallButtonMsg(m_CancelBtnObj, gameObject, "OnCancelBtnClick");

        // The tween is added to the template, so every cloned list entry is instantiated with the
        // same 0.7-to-1 scale settings over 0.2 seconds.
        TweenScale tween = m_InfoItemUISrcObj.AddComponent<TweenScale>();
        tween.from = new Vector3(0.7f, 0.7f, 0.7f);
        tween.to = Vector3.one;
        tween.duration = 0.2f;
    }

    void SetUIData()
    {
        // On first use the profile object is deactivated while the component is added and given
        // its data, so Unity defers the component's Awake and OnEnable until reactivation with the
        // data already set; later calls only refresh it.
        if (m_ItemProfileUI == null)
        {
            m_ProfileObj.SetActive(false);
            m_ItemProfileUI = m_ProfileObj.AddComponent<PopupCommonItemProfileUI>();
            m_ItemProfileUI.m_TerritoryHeroItemData = m_TerritoryHeroItemData;
            m_ItemProfileUI.m_HeroItemData = m_HeroItemData;

            m_ProfileObj.SetActive(true);
        }
        else
        {
            m_ItemProfileUI.m_TerritoryHeroItemData = m_TerritoryHeroItemData;
            m_ItemProfileUI.UpdateUI();
        }

        // Multiple items show the profile background and a message with the extra count; for
        // example, 4 UIDs give the item name plus "3".
        bool isSingleItem = (m_ItemGainedList == null || m_ItemGainedList.Count <= 1);
        m_ProfileBGObj.SetActive(!isSingleItem);

        if (isSingleItem)
        {
            m_ItemNameLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ItemBreakMessage, m_HeroItemData.Name);
        }
        else
        {
            m_ItemNameLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ItemBreak2Message, m_HeroItemData.Name, (m_ItemGainedList.Count - 1).ToString());
        }

        m_OKBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);
        m_CancelBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Cancel);

        m_InfoMsgLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ItemBreakConfirmMessage);
        m_InfoResultLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ItemBreakNoResResult);

        SetExpectedItemUI();
    }

    void SetExpectedItemUI()
    {
        m_InfoTitleLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ItemBreakResTitle);
        // Old entries are cleared first; with no item list the estimate area stays empty and the
        // message label is not activated.
        GL.Inst.DestroyChildren(m_InfoItemListObj.transform);
        if (m_ItemGainedList == null)
        {
            return;
        }

        TerritoryData.ItemGainedData itemGainedData = null;
        HeroItemData heroItemData = null;
        HeroItemData.EnchantData enchantData = null;

        // Per-resource sums of the lower and upper return estimates; both dictionaries always
        // receive the same keys because each item adds to both.
        Dictionary<GLEnum.ItemEnchantResourceType, int> minReturnResourceDict = new Dictionary<GLEnum.ItemEnchantResourceType, int>();
        Dictionary<GLEnum.ItemEnchantResourceType, int> maxReturnResourceDict = new Dictionary<GLEnum.ItemEnchantResourceType, int>();

        int reqRes = 0;
        m_IsIncludeRareItem = false;
        foreach (long heroItemUID in m_ItemGainedList)
        {
            itemGainedData = m_TerritoryData.GetItemGainedData(heroItemUID);
            heroItemData = itemGainedData.HeroItemData;
            enchantData = DM.Inst.GetItemEnchantData(itemGainedData.EnchantValue, heroItemData.ItemGrade);

            if (heroItemData.ItemGrade >= GLEnum.ItemGrade.Rare)
            {
                m_IsIncludeRareItem = true;
            }

            // Diamond-type items scale their essence cost by ItemEnchantReqDiaRate before the
            // return rates apply.
            if (heroItemData.ItemEnchantResourceType == GLEnum.ItemEnchantResourceType.Diamond)
            {
                reqRes = Mathf.FloorToInt(enchantData.ReqEssence * DM.Inst.ManageData.ItemEnchantReqDiaRate);
            }
            else
            {
                reqRes = enchantData.ReqEssence;
            }

            if (minReturnResourceDict.ContainsKey(heroItemData.ItemEnchantResourceType))
            {
                // Each item is floored separately before summing: reqRes 333 with rates
                // multiplying to 0.3 adds 99 (from 99.9), so two such items give 198 rather than
                // 199.
                minReturnResourceDict[heroItemData.ItemEnchantResourceType] += Mathf.FloorToInt(reqRes * m_ItemReturnRate * m_ItemReturnMinRate);
            }
            else
            {
                minReturnResourceDict.Add(heroItemData.ItemEnchantResourceType, Mathf.FloorToInt(reqRes * m_ItemReturnRate * m_ItemReturnMinRate));
            }

            if (maxReturnResourceDict.ContainsKey(heroItemData.ItemEnchantResourceType))
            {
                maxReturnResourceDict[heroItemData.ItemEnchantResourceType] += Mathf.FloorToInt(reqRes * m_ItemReturnRate * m_ItemReturnMaxRate);
            }
            else
            {
                maxReturnResourceDict.Add(heroItemData.ItemEnchantResourceType, Mathf.FloorToInt(reqRes * m_ItemReturnRate * m_ItemReturnMaxRate));
            }
        }

        GameObject itemUIObj = null;
        UISprite iconSprite = null;
        UILabel infoLabel = null;
        Vector3 localPos = Vector3.zero;

        int itemCnt = 0;
        GLEnum.ItemEnchantResourceType resourceType;
        // Entries are emitted in enum order from Fire up to, but not including, Count, so their
        // layout order does not depend on the order of the items.
        for (resourceType = GLEnum.ItemEnchantResourceType.Fire; resourceType < GLEnum.ItemEnchantResourceType.Count; resourceType++)
        {
            if (minReturnResourceDict.ContainsKey(resourceType))
            {
                if (minReturnResourceDict[resourceType] == 0 && maxReturnResourceDict[resourceType] == 0)
                {
                    //1개도 지급되지 않는 아이템
                    continue;
                }

                // Each entry is a clone of the hidden template placed under the list. It is offset
                // by the column and row of the running count of shown entries, so skipped types
                // leave no gap.
                itemUIObj = Instantiate(m_InfoItemUISrcObj) as GameObject;
                itemUIObj.transform.parent = m_InfoItemListObj.transform;
                itemUIObj.transform.localScale = Vector3.one;

                localPos = m_InfoItemUISrcObj.transform.localPosition;

                int col = itemCnt % ITEM_PER_LINE;
                int row = itemCnt / ITEM_PER_LINE;

                //Item Position
                localPos.x += col * ITEM_PER_X_GAP;
                localPos.y -= row * ITEM_PER_Y_GAP;
                itemUIObj.transform.localPosition = localPos;

                iconSprite = itemUIObj.transform.Find("IconSprite").gameObject.GetComponent<UISprite>();
                infoLabel = itemUIObj.transform.Find("InfoLabel").gameObject.GetComponent<UILabel>();

                iconSprite.spriteName = SNConst.GetItemEnchantIconSpriteName(resourceType);
                infoLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ItemBreakResFormat, 
                    StringUtil.GetHeroItemResourceString(resourceType), StringUtil.GetCountString(MAX_RES_COUNT, minReturnResourceDict[resourceType]), StringUtil.GetCountString(MAX_RES_COUNT, maxReturnResourceDict[resourceType]));
                itemCnt++;

                itemUIObj.SetActive(true);
            }
        }

        // No entry shown means breaking returns nothing, so the no-resource message stands in for
        // the list.
        if (itemCnt == 0)
        {
            m_InfoResultLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ItemBreakNoResMessage);
            m_InfoResultLabelObj.SetActive(true);
        }

        m_InfoMsgLabelObj.SetActive(true);
    }

    void OnOKBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // After a checked server response the owning popup's m_CloseParent is set, so OK then just
        // closes instead of starting another break.
        if (m_ItemBreakPopup.m_CloseParent)
        {
            m_ItemBreakPopup.ClosePopup();
            return;
        }

        // First of up to two confirmations; the break request is sent only from
        // ItemBreakConfirmFinalCallBack.
        GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.ItemBreakTitle, GLEnum.MessageStringType.ItemBreakConfirmMessage, ItemBreakConfirmCallBack);
    }

    void OnCancelBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        m_ItemBreakPopup.ClosePopup();
    }

    void ItemBreakConfirmCallBack(bool isOK)
    {
        if (!isOK)
        {
            return;
        }

        // Items of Rare grade or above need a second, high-grade warning; otherwise the final step
        // runs directly as if confirmed.
        if (m_IsIncludeRareItem)
        {
            GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.ItemBreakTitle, GLEnum.MessageStringType.ItemBreakConfirmHighGradeMessage, ItemBreakConfirmFinalCallBack);
        }
        else
        {
            ItemBreakConfirmFinalCallBack(true);
        }
    }

    void ItemBreakConfirmFinalCallBack(bool isOK)
    {
        if (!isOK)
        {
            return;
        }

        // The loading popup stays until HeroItemBreakCallBack hides it; -1 is sent as the hero ID
        // when no territory hero is set.
        GL.Inst.ShowQLoadingPopup();
        GL.Inst.HttpNetMgr.HeroItemBreak((m_TerritoryHeroData == null ? -1 : m_TerritoryHeroData.HiredID), (int)m_TerritoryHeroItemData.ItemStoreType, m_ItemGainedList, HeroItemBreakCallBack);
    }

    void HeroItemBreakCallBack(CommonCBData cbData)
    {
        // Nothing here runs unless the common response check passes; on any checked response the
        // flag is set so the OK button closes the popup afterwards.
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();
            m_ItemBreakPopup.m_CloseParent = true;

            HeroItemBreakCBData heroItemBreakCBData = cbData as HeroItemBreakCBData;
            
            switch(heroItemBreakCBData.BreakResCode)
            {
                // Code 0 is success; codes 1 to 4 map to specific failure alerts and anything else
                // to a generic one, all closing the popup via HeroItemBreakErrorCallBack.
                case 0:
                {
                    m_ResResultDict = heroItemBreakCBData.TakenResDict;

                    bool isSingleItem = (m_ItemGainedList == null || m_ItemGainedList.Count <= 1);
                    // True when the server returned no resources; it then selects
                    // ItemBreakResultMessage or ItemBreak2ResultMessage, and the Res variants are
                    // used when resources came back.
                    bool isHaveRes = (m_ResResultDict == null || m_ResResultDict.Count == 0);

                    if (isSingleItem)
                    {
                        m_ItemResultLabel.text = GL.Inst.LocalStringMgr.GetMessageString(isHaveRes ? GLEnum.MessageStringType.ItemBreakResultMessage : GLEnum.MessageStringType.ItemBreakResMessage, m_HeroItemData.Name);
                    }
                    else
                    {
                        m_ItemResultLabel.text = GL.Inst.LocalStringMgr.GetMessageString(isHaveRes ? GLEnum.MessageStringType.ItemBreak2ResultMessage : GLEnum.MessageStringType.ItemBreak2ResMessage, m_HeroItemData.Name, (m_ItemGainedList.Count - 1).ToString());
                    }

                    // The result label text is set before the animation because
                    // ShowItemResultLabel only tweens it into view.
                    StartCoroutine(ShowEffect());
                }
                break;
                case 1:
                {
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemBreakTitle, GLEnum.MessageStringType.ItemBreakFailLord, HeroItemBreakErrorCallBack);
                }
                break;

                case 2:
                {
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemBreakTitle, GLEnum.MessageStringType.ItemBreakFailInvalidHero, HeroItemBreakErrorCallBack);
                }
                break;

                case 3:
                {
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemBreakTitle, GLEnum.MessageStringType.ItemBreakFailInvalidItem, HeroItemBreakErrorCallBack);
                }
                break;

                case 4:
                {
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemBreakTitle, GLEnum.MessageStringType.ItemBreakFailNotEquipItem, HeroItemBreakErrorCallBack);
                }
                break;

                default:
                {
                    GL.Inst.ShowNoResCodeAlertPopup(HeroItemBreakErrorCallBack);
                }
                break;
            }
        }
    }

    /// <summary>
    /// The owning popup closes whatever isOK is.
    /// </summary>
    void HeroItemBreakErrorCallBack(bool isOK)
    {
        m_ItemBreakPopup.ClosePopup();
    }

    /// <summary>
    /// Timeline from the call: smoke appears at 0 and is removed at 0.5 s, the profile shrinks from
    /// 0.1 s over 0.4 s, and at 0.6 s the labels swap and the result list starts filling.
    /// </summary>
    IEnumerator ShowEffect()
    {
        float effectDuration = 0.5f;
        float profileEffectGap = 0.1f;
        m_InfoResultLabelObj.SetActive(false);

        StartCoroutine(SmokeEffectFXEffect(effectDuration));
        yield return new WaitForSeconds(profileEffectGap);
        
        StartCoroutine(ItemProfileEffect(effectDuration - profileEffectGap));
        yield return new WaitForSeconds(effectDuration);
        ShowItemResultLabel();

        StartCoroutine(ShowResultResItem());
        yield break;
    }

    /// <summary>
    /// The name label moves 25 up while fading out, and the result label rises 25 into its own
    /// position while fading in; both run over 0.4 seconds.
    /// </summary>
    void ShowItemResultLabel()
    {
        float effectDuration = 0.4f; 
        Vector3 oriLabelPos = m_ItemNameLabelObj.transform.localPosition;
       
        //Show Item Name
        TweenPosition itemNameTweenPos = m_ItemNameLabelObj.AddComponent<TweenPosition>();
        itemNameTweenPos.from = oriLabelPos;
        oriLabelPos.y += 25f;
        itemNameTweenPos.to = oriLabelPos;
        itemNameTweenPos.duration = effectDuration;

        TweenAlpha itemNameTweenAlpha = m_ItemNameLabelObj.AddComponent<TweenAlpha>();
        itemNameTweenAlpha.from = 1f;
        itemNameTweenAlpha.to = 0f;
        itemNameTweenAlpha.duration = effectDuration;

        //Show Item Result
        TweenPosition itemResultTweenPos = m_ItemResultLabelObj.AddComponent<TweenPosition>();
        oriLabelPos = m_ItemResultLabelObj.transform.localPosition;
        itemResultTweenPos.to = oriLabelPos;

        
        oriLabelPos.y -= 25f;
        itemResultTweenPos.from = oriLabelPos;
        itemResultTweenPos.duration = effectDuration;

        TweenAlpha itemResultTweenAlpha = m_ItemResultLabelObj.AddComponent<TweenAlpha>();
        itemResultTweenAlpha.from = 0f;
        itemResultTweenAlpha.to = 1f;
        itemResultTweenAlpha.duration = effectDuration;

        m_ItemResultLabelObj.SetActive(true);
    }

    /// <summary>
    /// Clones the hidden smoke template at its place and scale, then destroys the clone after
    /// removeDelay seconds.
    /// </summary>
    IEnumerator SmokeEffectFXEffect(float removeDelay)
    {
        GameObject electricityBallEffect = Instantiate(m_SmokeEffectSrcObj) as GameObject;
        electricityBallEffect.transform.parent = m_SmokeEffectSrcObj.transform.parent;
        electricityBallEffect.transform.localPosition = m_SmokeEffectSrcObj.transform.localPosition;
        electricityBallEffect.transform.localScale = m_SmokeEffectSrcObj.transform.localScale;
        electricityBallEffect.SetActive(true);

        yield return new WaitForSeconds(removeDelay);
        Destroy(electricityBallEffect);
    }

    /// <summary>
    /// Adds a one-shot scale-to-zero tween to the profile parent; the coroutine ends at once and
    /// the tween runs on its own.
    /// </summary>
    IEnumerator ItemProfileEffect(float duration)
    {
        TweenScale tweenScale = m_ProfileParentObj.AddComponent<TweenScale>();
        tweenScale.from = Vector3.one;
        tweenScale.to = Vector3.zero;
        tweenScale.style = UITweener.Style.Once;
        tweenScale.duration = duration;

        yield break;
    }

    IEnumerator ShowResultResItem()
    {
        // Replaces the estimate list with the server's actual resources; the message label stays
        // hidden until every entry has been revealed.
        m_InfoTitleLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ItemBreakResultMessage);
        GL.Inst.DestroyChildren(m_InfoItemListObj.transform);
        m_InfoMsgLabelObj.SetActive(false);
        m_InfoMsgLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ItemBreakEndMessage);

        //플레이스 홀더
        int itemTotalCnt = 6;
        // With 6 this gives min(0.1, 3.0) = 0.1 seconds, so each entry appears about 0.0167
        // seconds after the previous one.
        float duration = Mathf.Min(0.1f, 0.5f * itemTotalCnt);
        float effectGap = duration / itemTotalCnt;

        GameObject itemUIObj = null;
        UISprite iconSprite = null;
        UILabel infoLabel = null;
        Vector3 localPos = Vector3.zero;

        int itemCnt = 0;
        GLEnum.ItemEnchantResourceType resourceType;

        int resCount = 0;
        if (m_ResResultDict != null)
        {
            for (resourceType = GLEnum.ItemEnchantResourceType.Fire; resourceType < GLEnum.ItemEnchantResourceType.Count; resourceType++)
            {
                // Every resource type present in the server dictionary gets an entry, a count of 0
                // included; the layout matches SetExpectedItemUI.
                if (m_ResResultDict.TryGetValue(resourceType, out resCount))
                {
                    itemUIObj = Instantiate(m_InfoItemUISrcObj) as GameObject;
                    itemUIObj.transform.parent = m_InfoItemListObj.transform;
                    itemUIObj.transform.localScale = Vector3.one;

                    localPos = m_InfoItemUISrcObj.transform.localPosition;

                    int col = itemCnt % ITEM_PER_LINE;
                    int row = itemCnt / ITEM_PER_LINE;

                    //Item Position
                    localPos.x += col * ITEM_PER_X_GAP;
                    localPos.y -= row * ITEM_PER_Y_GAP;
                    itemUIObj.transform.localPosition = localPos;

                    iconSprite = itemUIObj.transform.Find("IconSprite").gameObject.GetComponent<UISprite>();
                    infoLabel = itemUIObj.transform.Find("InfoLabel").gameObject.GetComponent<UILabel>();

                    iconSprite.spriteName = SNConst.GetItemEnchantIconSpriteName(resourceType);
                    infoLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ItemBreakResResultFormat, StringUtil.GetHeroItemResourceString(resourceType), StringUtil.GetCountString(MAX_RES_COUNT, resCount));
                    itemCnt++;

                    itemUIObj.SetActive(true);
                    yield return new WaitForSeconds(effectGap);
                }
            }            
        }

        if (itemCnt == 0)
        {
            m_InfoResultLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ItemBreakNoResResult);
            m_InfoResultLabelObj.SetActive(true);
        }

        m_InfoMsgLabelObj.SetActive(true);
        yield break;
    }
}
