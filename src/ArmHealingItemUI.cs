/*
 * Controls one row of the arm unit healing list, for a single unit type in the given territory.
 * Awake derives a per-unit cost for each needed resource from the unit's drill costs and the
 * territory's healing rate. It starts the heal count at the most that both the injured count and
 * current stock allow. The slider, the number input and the per-resource cost items stay in step
 * through SetHealingCount and SetUpdateUIData, which share m_HealingCount and m_HealingCountMax.
 * The heal button checks stock and asks for confirmation when elemental or diamond resources would
 * be spent. It then sends the healing request and reports its result code.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[AddComponentMenu("Project/Popup/ArmHealingPopup/ArmHealingItemUI")]
public class ArmHealingItemUI : PopupCommonItemUIBase
{
    //--------------------------------------------------
    // 클래스 멤버 변수
    //--------------------------------------------------
    private const   int             HEALING_COUNT_MIN   = 0;
    /// <summary>
    /// Horizontal spacing, in local units, between cloned resource items.
    /// </summary>
    private const   float           ITEM_GAP            = 115f;
    /// <summary>
    /// Items are created while itemCount is at most this value, so a row shows up to five resource
    /// items.
    /// </summary>
    private const   int             ITEM_MAX            = 4;

    /// <summary>
    /// These three are read in Awake, so they must be assigned before the component wakes, for
    /// example by adding it to an inactive object and then activating it.
    /// </summary>
    public          ArmHealingPopupContentsUI       m_ContentsUI;       //  부모 컨텐츠UI
    public          TerritoryData                   m_TerritoryData;    //  영토 데이터
    public          ArmUnitData                     m_ArmUnitData;      //  병과 유닛 데이터

    private         GameObject      m_ArmUnitProfileParentObj   = null;     //  병과 유닛의 프로파일UI 부모 오브젝트
    private         GameObject      m_ArmUnitProfileUIObj       = null;     //  병과 유닛의 프로파일UI 오브젝트
    private         GameObject      m_HealingUIObj              = null;     //  치료 UI 오브젝트
    private         GameObject      m_HealingTitleLabelObj      = null;     //  치료 UI의 타이틀 라벨 오브젝트
    private         GameObject      m_HealingCountSliderObj     = null;     //  치료 UI의 슬라이더 오브젝트
    private         GameObject      m_HealingCountInputObj      = null;     //  치료 UI의 입력 오브젝트
    private         GameObject      m_ResUIObj                  = null;     //  자원 UI 오브젝트
    private         GameObject      m_ResItemSrcObj             = null;     //  자원 UI의 아이템 소스 오브젝트
    private         GameObject      m_HealingBtnObj             = null;     //  치료 버튼 오브젝트
    private         GameObject      m_HealingBtnLabelObj        = null;     //  치료 버튼의 라벨 오브젝트
    private         UILabel         m_HealingTitleLabel         = null;     //  치료 UI의 타이틀 라벨
    private         UISlider        m_HealingCountSlider        = null;     //  치료 UI의 슬라이더
    private         UIInput         m_HealingCountInput         = null;     //  치료 UI의 입력
    private         UILabel         m_HealingBtnLabel           = null;     //  치료 버튼의 라벨

    private         PopupCommonArmUnitProfileUI             m_ArmUnitProfileUI      = null;     //  프로파일 UI

    /// <summary>
    /// Injured count of this unit type in the territory; the upper end of both the slider and the
    /// input.
    /// </summary>
    private         long            m_HealingCountMax;      //  치료 UI의 최대 치료 가능 횟수
    /// <summary>
    /// Current heal count, set from the slider or the input and clamped to 0..m_HealingCountMax by
    /// SetHealingCount; every displayed and checked cost is multiplied by it.
    /// </summary>
    private         long            m_HealingCount;         //  치료 UI의 항시 변하는 수치
    /// <summary>
    /// Resource types with a positive drill cost, in fixed Gold, Food, Wood, Iron, Water, Fire,
    /// Light, Wind, Earth order; every loop below follows this order.
    /// </summary>
    private         List<GLEnum.ReqResourceType>                  m_ReqResList;           //  치료에 필요한 자원 리스트
    /// <summary>
    /// Per-unit healing cost of each listed type, fixed in Awake and never below 1.
    /// </summary>
    private         Dictionary<GLEnum.ReqResourceType, long>      m_ReqResDict;           //  치료에 필요한 자원 별 수치 딕셔너리
    /// <summary>
    /// Cost items by type; types past the item limit have no entry.
    /// </summary>
    private         Dictionary<GLEnum.ReqResourceType, ArmUnitResItemUI>  m_ReqResItemDict;      //  치료에 필요한 자원 별 UI 딕셔너리

    //--------------------------------------------------
    // 이벤트
    //--------------------------------------------------
    public void UpdateItemUIState()
    {
        // Re-reads the injured count and stock, then runs the new count through the same path as
        // typed input, so the slider, input and cost items all refresh.
        UpdateVariables();
        OnHealingCountInput(m_HealingCount.ToString());
    }

    public void UpdateItemInPanel(bool inPanel)
    {
        // Hides or shows the profile and healing controls; the heal button under the right anchor
        // is left as it is.
        m_ArmUnitProfileParentObj.SetActive(inPanel);
        m_HealingUIObj.SetActive(inPanel);
    }

    protected override void Awake()
    {
        base.Awake();

        // The collections are created before InitVariables, which fills them.
        m_ReqResList        = new    List<GLEnum.ReqResourceType>();
        m_ReqResDict        = new    Dictionary<GLEnum.ReqResourceType, long>();
        m_ReqResItemDict    = new    Dictionary<GLEnum.ReqResourceType, ArmUnitResItemUI>();

        // InitVariables must run first: SetUIData builds the cost items from the m_ReqResDict and
        // m_HealingCount values it computes, and the last call pushes that count into the slider
        // and input.
        InitVariables();
        InitScripts();
        SetUIData();
        OnHealingCountInput(m_HealingCount.ToString());
    }

    protected override void FindGameObject()
    {
        base.FindGameObject();

        // Paths must match the prefab; a missing child makes .gameObject throw here.
        m_ArmUnitProfileParentObj   = m_AnchorLOffsetObj.transform.Find("ProfileUI").gameObject;
        m_ArmUnitProfileUIObj       = GL.Inst.LoadCommonArmUnitProfileUI(m_ArmUnitProfileParentObj);
        m_HealingUIObj              = m_AnchorMOffsetObj.transform.Find("HealingUI").gameObject;
        m_HealingTitleLabelObj      = m_HealingUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
        m_HealingCountSliderObj     = m_HealingUIObj.transform.Find("Input/CountSlider").gameObject;
        m_HealingCountInputObj      = m_HealingUIObj.transform.Find("Input/CountInput").gameObject;
        m_ResUIObj                  = m_HealingUIObj.transform.Find("ResUI").gameObject;
        m_ResItemSrcObj             = m_ResUIObj.transform.Find("Item").gameObject;
        m_HealingBtnObj             = m_AnchorROffsetObj.transform.Find("ButtonUI/Healing").gameObject;
        m_HealingBtnLabelObj        = m_HealingBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_HealingTitleLabel         = m_HealingTitleLabelObj.GetComponent<UILabel>();
        m_HealingCountSlider        = m_HealingCountSliderObj.GetComponent<UISlider>();
        m_HealingCountInput         = m_HealingCountInputObj.GetComponent<UIInput>();
        m_HealingBtnLabel           = m_HealingBtnLabelObj.GetComponent<UILabel>();

        // The template stays hidden; SetResItemUIData clones it, so each clone also starts
        // inactive.
        m_ResItemSrcObj.SetActive(false);
    }

    private void InitVariables()
    {
        // Each resource type is listed only when the unit's drill cost for it is above zero.
        if (m_ArmUnitData.DrillReqGold > 0)
        {
            m_ReqResList.Add(GLEnum.ReqResourceType.Gold);
        }
        if (m_ArmUnitData.DrillReqFood > 0)
        {
            m_ReqResList.Add(GLEnum.ReqResourceType.Food);
        }
        if (m_ArmUnitData.DrillReqWood > 0)
        {
            m_ReqResList.Add(GLEnum.ReqResourceType.Wood);
        }
        if (m_ArmUnitData.DrillReqIron > 0)
        {
            m_ReqResList.Add(GLEnum.ReqResourceType.Iron);
        }
        if (m_ArmUnitData.DrillReqWater > 0)
        {
            m_ReqResList.Add(GLEnum.ReqResourceType.Water);
        }
        if (m_ArmUnitData.DrillReqFire > 0)
        {
            m_ReqResList.Add(GLEnum.ReqResourceType.Fire);
        }
        if (m_ArmUnitData.DrillReqLight > 0)
        {
            m_ReqResList.Add(GLEnum.ReqResourceType.Light);
        }
        if (m_ArmUnitData.DrillReqWind > 0)
        {
            m_ReqResList.Add(GLEnum.ReqResourceType.Wind);
        }
        if (m_ArmUnitData.DrillReqEarth > 0)
        {
            m_ReqResList.Add(GLEnum.ReqResourceType.Earth);
        }

        // Scales drill costs into healing costs; the same rate applies to every resource.
        float           healingResRate  = m_TerritoryData.ManageInfoData.ArmUnitHealingResRate;

        m_HealingCountMax       = m_TerritoryData.GetArmUnitInjuredCount(m_ArmUnitData.UnitType);
        m_HealingCount          = m_HealingCountMax;

        long            resReqVal       = 0;

        foreach (GLEnum.ReqResourceType resourceType in m_ReqResList)
        {
            // Flooring can reach zero, so Math.Max keeps the cost at 1 or more: a drill cost of
            // 100 at rate 0.3 gives 30, while a cost of 2 gives 0.6, floored to 0 and raised to 1.
            resReqVal                   = Math.Max(1, Mathf.FloorToInt(m_ArmUnitData.DrillReqRes(resourceType) * healingResRate));
            m_ReqResDict.Add(resourceType, resReqVal);

            // Integer division gives how many units the stock pays for: 500 gold at 30 each is 16,
            // so with 20 injured the start count becomes 16, the least over all resources.
            m_HealingCount              = Math.Min(m_HealingCount, resReqVal <= 0 ? m_HealingCount : 
                                            m_TerritoryData.GetResCount(resourceType) / resReqVal);
        }
    }

    private void UpdateVariables()
    {
        // The costs from Awake are reused; only the injured count and stock are read again, with
        // the same least-over-resources rule as InitVariables.
        m_HealingCountMax       = m_TerritoryData.GetArmUnitInjuredCount(m_ArmUnitData.UnitType);
        m_HealingCount          = m_HealingCountMax;

        foreach (GLEnum.ReqResourceType resourceType in m_ReqResList)
        {
            m_HealingCount      = Math.Min(m_HealingCount, m_TerritoryData.GetResCount(resourceType) / m_ReqResDict[resourceType]);
        }
    }

    private void InitScripts()
    {
        // Deactivated so the profile component does not wake until its data fields are set;
        // SetActive(true) then wakes it.
        m_ArmUnitProfileUIObj.SetActive(false);
        m_ArmUnitProfileUI                          = m_ArmUnitProfileUIObj.AddComponent<PopupCommonArmUnitProfileUI>();
        m_ArmUnitProfileUI.m_TerritoryData          = m_TerritoryData;
        m_ArmUnitProfileUI.m_ArmUnitData            = m_ArmUnitData;
        m_ArmUnitProfileUI.m_ArmCorpsData           = m_TerritoryData.GetArmUnitInjuredData();
        m_ArmUnitProfileUI.m_AdditionalCount        = 0L;
        m_ArmUnitProfileUI.m_ArmUnitDeleteType      = GLEnum.ArmUnitDeleteType.InjuredUnit;
        // Clicking the profile opens the profile component's own popup.
        m_ArmUnitProfileUI.m_ProfileClickCallBack   = m_ArmUnitProfileUI.ShowProfilePopup;
        m_ArmUnitProfileUIObj.SetActive(true);

        // Handlers are named by string and must match the method names below.
        GL.Inst.InstallButtonMsg(m_HealingBtnObj, gameObject, "OnHealingBtnClick");
        GL.Inst.InstallInputMsg(m_HealingCountInputObj, gameObject, "OnHealingCountInput");
        // The input's onSubmit and onChange both go to OnHealingInputSubmit, so every edit is
        // parsed and clamped as it is typed.
        m_HealingCountSlider.onChange   = GL.Inst.GetEventDelegateList(this, "OnSliderValueChange");
        m_HealingCountInput.onSubmit    = GL.Inst.GetEventDelegateList(this, "OnHealingInputSubmit");
        m_HealingCountInput.onChange    = GL.Inst.GetEventDelegateList(this, "OnHealingInputSubmit");
    }

    private void SetUIData()
    {
        m_HealingTitleLabel.text    = m_ArmUnitData.Name;
        m_HealingBtnLabel.text      = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.CanHealing);
        // NumberPad keeps mobile entry numeric; SetHealingCount still handles text that does not
        // parse.
        m_HealingCountInput.keyboardType = UIInput.KeyboardType.NumberPad;

        SetResItemUIData();
    }

    private void SetResItemUIData()
    {
        GameObject          resItemObj  = null;
        Vector3             itemPos     = Vector3.zero;
        int                 itemCount   = 0;
        ArmUnitResItemUI    resItemUI   = null;

        foreach (GLEnum.ReqResourceType resourceType in m_ReqResList)
        {
            // The check is "greater than", so items at indices 0 through ITEM_MAX are made and any
            // further types are skipped.
            if (itemCount > ITEM_MAX)
            {
                continue;
            }

            // The clone keeps the template's inactive state, so the ArmUnitResItemUI added below
            // does not wake until SetActive(true), after its type and counts are assigned.
            resItemObj                  = Instantiate(m_ResItemSrcObj) as GameObject;
            // Parenting to the template's parent keeps the clones as its siblings, so the local
            // offset below lines them up from the template's spot.
            resItemObj.transform.parent = m_ResItemSrcObj.transform.parent;

            itemPos                     = m_ResItemSrcObj.transform.localPosition;
            // The n-th item sits n × 115 to the right of the template; for example, the third
            // (itemCount 2) is at +230.
            itemPos.x                   += ITEM_GAP * itemCount;
            resItemObj.transform.localPosition    = itemPos;

            resItemUI                   = resItemObj.AddComponent<ArmUnitResItemUI>();
            resItemUI.m_ReqType         = resourceType;
            resItemUI.m_CurrCount       = m_TerritoryData.GetResCount(resourceType);
            // Shows the total for the current heal count: for example, 30 per unit times 16 gives
            // 480.
            resItemUI.m_NeedCount       = m_ReqResDict[resourceType] * m_HealingCount;
            m_ReqResItemDict.Add(resourceType, resItemUI);

            resItemObj.SetActive(true);
            itemCount++;
        }
    }

    private void SetUpdateUIData()
    {
        // The profile, the input text and every cost item are refreshed from m_HealingCount.
        m_ArmUnitProfileUI.UpdateUIData();
        m_HealingCountInput.value           = m_HealingCount.ToString();
        // The placeholder is cleared here; SetHealingCount puts "0" back as placeholder when the
        // input was emptied.
        m_HealingCountInput.defaultText     = string.Empty;

        ArmUnitResItemUI    resItemUI       = null;

        foreach (GLEnum.ReqResourceType resourceType in m_ReqResList)
        {
            // Types beyond the item limit have no item and are skipped.
            if (!m_ReqResItemDict.TryGetValue(resourceType, out resItemUI) || resItemUI == null)
            {
                continue;
            }

            resItemUI.m_NeedCount            = m_ReqResDict[resourceType] * m_HealingCount;
            resItemUI.m_CurrCount            = m_TerritoryData.GetResCount(resourceType);
            resItemUI.UpdateUI();
        }
    }

    private void SetHealingCount(string countValue, long clampMin, long clampMax)
    {
        long    inputCount  = 0L;
        // Text that does not parse, including empty text, counts as clampMin.
        if (!long.TryParse(countValue, out inputCount))
        {
            inputCount      = clampMin;
        }

        // Clamps to clampMin..clampMax: with 20 injured, "50" becomes 20 and "-3" becomes 0.
        inputCount              = Math.Max(clampMin, inputCount);
        inputCount              = Math.Min(clampMax, inputCount);

        // The slider shows the count as a fraction of the maximum, so 8 of 20 is 0.4; with no
        // injured units it is set to 0, avoiding a division by zero.
        m_HealingCountSlider.value      = clampMax <= 0L ? 0f : (float)inputCount / clampMax;
        m_HealingCount          = inputCount;

        SetUpdateUIData();

        // The refresh above writes "0" into the input, so an emptied entry is set back to empty
        // with "0" as placeholder and the user can keep typing.
        if (string.IsNullOrEmpty(countValue))
        {
            m_HealingCountInput.value = string.Empty;
            m_HealingCountInput.defaultText = clampMin.ToString();
        }
    }

    private void OnSliderValueChange()
    {
        float       sliderValue     = m_HealingCountSlider.value;

        // Maps the slider back to a count: 0.43 of 20 is 8.6, rounded to 9. The slider's 0..1
        // range keeps the result at or below the maximum.
        m_HealingCount              = Math.Max(HEALING_COUNT_MIN, (long)Math.Round((double)sliderValue * m_HealingCountMax));

        SetUpdateUIData();
    }

    private void OnHealingCountInput(string text)
    {
        SetHealingCount(text, HEALING_COUNT_MIN, m_HealingCountMax);
    }

    private void OnHealingInputSubmit()
    {
        SetHealingCount(m_HealingCountInput.value, HEALING_COUNT_MIN, m_HealingCountMax);
    }

    private void OnHealingBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // With nothing to heal, the click does nothing beyond the sound.
        if (m_HealingCount == HEALING_COUNT_MIN)
        {
            return;
        }

        // An out-of-range count is only re-clamped from the input text; no request is sent on this
        // click.
        if (m_HealingCount < HEALING_COUNT_MIN || m_HealingCount > m_HealingCountMax)
        {
            OnHealingInputSubmit();
            return;
        }

        // Stock is checked against the full cost before any request; a single short resource stops
        // with the lack-of-resources alert.
        foreach (GLEnum.ReqResourceType resourceType in m_ReqResList)
        {
            if (m_TerritoryData.GetResCount(resourceType) < m_ReqResDict[resourceType] * m_HealingCount)
            {
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LackResourcesTitle, GLEnum.MessageStringType.LackResourcesMessage);
                return;
            }
        }

        bool                    useResource     = false;
        List<SpriteMessageData> msgSpriteList   = new List<SpriteMessageData>();

        // Only the listed types add a line to the confirmation; costs in other types, such as gold
        // or food, do not.
        foreach (GLEnum.ReqResourceType resourceType in m_ReqResList)
        {
            switch (resourceType)
            {
                case GLEnum.ReqResourceType.Water:   
                case GLEnum.ReqResourceType.Fire:    
                case GLEnum.ReqResourceType.Light:   
                case GLEnum.ReqResourceType.Wind:    
                case GLEnum.ReqResourceType.Earth:   
                case GLEnum.ReqResourceType.Diamond: 
                    // reqVal is the full cost of this heal, the same product the items display.
                    long reqVal = m_ReqResDict[resourceType] * m_HealingCount;

                    if (reqVal > 0L)
                    {
                        useResource = true;
                        msgSpriteList.Add(new SpriteMessageData(
                            SNConst.GetResourceIconSpriteName(resourceType), 0.5f, StringUtil.GetCountString(reqVal)));
                    }
                    break;
            }
        }

        // A confirmation is shown only when at least one listed type has a cost; declining it
        // sends nothing.
        if (useResource)
        {
            string      titleMessage        = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ArmUnitHealingTitle);
            string      contentsMessage     = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ArmUnitHealingConfirmMessage);

            GL.Inst.ShowDetailConfirmPopup(titleMessage, contentsMessage, msgSpriteList.ToArray(), delegate (bool isOK)
            {
                if (!isOK)
                {
                    return;
                }

                StartArmUnitHealing();
            });
        }
        else
        {
            // Without such costs, the request goes out at once.
            StartArmUnitHealing();
        }
    }

    private void StartArmUnitHealing()
    {
        GL.Inst.ShowLoadingPopup();
        // Sends the unit type and the current count; the loading popup stays up until the
        // callback.
        GL.Inst.HttpNetMgr.StartArmUnitHealing(m_ArmUnitData.UnitType, m_HealingCount, StartArmUnitHealingCallBack);
    }

    private void StartArmUnitHealingCallBack(CommonCBData cbData)
    {
        // The loading popup is hidden only when CheckNTCommonCBData accepts the reply.
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();

            StartArmUnitHealingCBData addData = cbData as StartArmUnitHealingCBData;

            // Code 0 reports success with the healed count taken from the reply, not
            // m_HealingCount. Codes 1 to 3 show alerts, and code 3 can also move away from a
            // shrine; any other code gets the generic no-code alert.
            switch (addData.HealingResCode)
            {
                case 0:
                    string  message     = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ArmHealingSucceedMessage);
                    string  resultMsg   = string.Format(message, m_ArmUnitData.Name, addData.HealingCount);

                    GL.Inst.ShowInstantMessage(resultMsg);
                    break;
                case 1: GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LackResourcesTitle, GLEnum.MessageStringType.LackResourcesMessage);
                    break;
                case 2: GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
                    break;
                case 3: GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage, InvalidShrineAlertCallBack);
                    break;
                default: GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }

    /// <summary>
    /// Runs when the code 3 alert is dismissed; when the current territory is a shrine it requests
    /// a switch to the user's primary territory, and otherwise it does nothing.
    /// </summary>
    private void InvalidShrineAlertCallBack(bool ok)
    {
        if (m_TerritoryData.IsShrine)
        {
            GL.Inst.RequestSetCurrentTerritory(m_TerritoryData.UserInfoData.PrimaryTerritoryID);
        }
    }

    //--------------------------------------------------
    // ArmUnitResItemUI 클래스
    //--------------------------------------------------
    private class ArmUnitResItemUI : MonoBehaviour
    {
        //--------------------------------------------------
        // 클래스 멤버 변수
        //--------------------------------------------------
        private const   long            COUNT_MAX       = 9999999L;

        //--------------------------------------------------
        // 참조 변수
        //--------------------------------------------------
        public      GLEnum.ReqResourceType           m_ReqType;             //  자원 타입
        /// <summary>
        /// Stock held; compared with m_NeedCount to colour the label.
        /// </summary>
        public      long            m_CurrCount;            //  소지 개수
        public      long            m_NeedCount;            //  필요 개수

        private     GameObject      m_IconSpriteObj         = null;     //  아이콘 스프라이트 오브젝트
        private     GameObject      m_CountLabelObj         = null;     //  개수 라벨 오브젝트
        private     UILabel         m_CountLabel            = null;     //  개수 라벨
        private     UISprite        m_IconSprite            = null;     //  아이콘 스프라이트

        //--------------------------------------------------
        // 이벤트
        //--------------------------------------------------
        public      void UpdateUI()
        {
            // Reapplies the icon, text and colour from the current fields after the owner changes
            // them.
            SetUIData();
        }

        void Awake()
        {
            // The fields must be set before this runs, which the inactive cloning in
            // SetResItemUIData ensures.
            FindGameObjects();
            SetUIData();
        }

        //--------------------------------------------------
        // Private
        //--------------------------------------------------
        private     void FindGameObjects()
        {
            //--------------------------------------------------
            //  자원 UI
            //--------------------------------------------------
            m_IconSpriteObj     = transform.Find("IconSprite").gameObject;
            m_CountLabelObj     = transform.Find("LabelOffset/CountLabel").gameObject;
            m_IconSprite        = m_IconSpriteObj.GetComponent<UISprite>();
            m_CountLabel        = m_CountLabelObj.GetComponent<UILabel>();
        }

        private     void SetUIData()
        {
            m_IconSprite.spriteName = SNConst.GetResourceIconSpriteName(m_ReqType);
            SetResourceUI(m_NeedCount, m_CurrCount);
        }

        //--------------------------------------------------
        // 설정 함수
        //--------------------------------------------------
        private     void SetResourceUI(long needCount, long count)
        {
            // Only the needed count is shown, with COUNT_MAX as the cap argument.
            m_CountLabel.text       = StringUtil.GetCountString(COUNT_MAX, needCount);
            m_CountLabel.color      = CheckResCountColor(needCount, count);
        }

        //--------------------------------------------------
        // 기타 함수
        //--------------------------------------------------
        private     Color           CheckResCountColor(long needCount, long haveCount)
        {
            // Uses the lack colour when the need exceeds the stock, such as 480 needed with 300
            // held; equal amounts use the default colour.
            return (needCount > haveCount ? CLConst.LACK_RESOURCES_COLOR : CLConst.DEFAULT_RESOURCES_COLOR);
        }
    }
}
