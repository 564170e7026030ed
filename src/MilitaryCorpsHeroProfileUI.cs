/*
 * Shows a hero's corps stats (attack, moving points, unit count, HP and a lord mark) with pending
 * arm-unit changes from m_TempArmCorpsData added to the hero's own counts. Start finds the child
 * objects and attaches the common hero profile component. It then builds a dummy copy of the hero
 * holding the merged counts and wraps it in an exploration action request, then fills the labels.
 * The moving-point label reads from that request. So the dummy must be rebuilt before SetUIData
 * whenever counts or the hero change, and UpdateUIState and ResetHeroData keep that order.
 * m_TerritoryData, m_HeroUnitData and m_TempArmCorpsData must be assigned before Start, since
 * InitScripts and SetUIData read them.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Project/Popup/MilitaryCorpsPopup/MilitaryCorpsHeroProfileUI")]
public class MilitaryCorpsHeroProfileUI : MonoBehaviour
{
    /// <summary>
    /// Caps handed to StringUtil.GetCountString: the 8-digit cap replaces the 9-digit one for the
    /// attack label of a lord hero, and the 5-digit cap bounds both HP numbers.
    /// </summary>
    private const long COUNT_MAX = 999999999L; // 표시 최대 자릿수 9
    private const long COUNT_MAX_SHORT = 99999999L; // 표시 최대 자릿수 8
    private const long COUNT_MAX_HP = 99999L; // 표시 최대 자릿수 5

    #region members
    // UI variables
    public TerritoryData m_TerritoryData = null;
    public TerritoryHeroData m_HeroUnitData = null;
    /// <summary>
    /// Pending arm-unit changes added on top of the hero's own counts by GetHeroArmUnitList; a type
    /// whose sum reaches zero is dropped there.
    /// </summary>
    public IArmCorpsData m_TempArmCorpsData = null;

    private GameObject m_HeroProfileParentObj = null;
    private GameObject m_HeroProfileUIObj = null;

    private GameObject m_PropertiesUIObj = null;
    private GameObject m_AttackCountLabelObj = null;
    private GameObject m_MovingCountLabelObj = null;
    private GameObject m_ArmUnitCountLabelObj = null;
    private GameObject m_HPCountLabelObj = null;
    private GameObject m_HPProgressObj = null;
    private GameObject m_LordMarkSpriteObj = null;

    private UILabel m_AttackCountLabel = null;
    private UILabel m_MovingCountLabel = null;
    private UILabel m_ArmUnitCountLabel = null;
    private UILabel m_HPCountLabel = null;
    private UISlider m_HPProgress = null;

    // CachedData
    private PopupCommonHeroProfileUI m_HeroProfileUI = null;
    /// <summary>
    /// Copy of the hero carrying the merged arm-unit counts; it is the corps hero registered in
    /// m_ActionReqData, so the request's moving point reflects the pending counts.
    /// </summary>
    TerritoryHeroData m_DummyHeroData = null;
    KingdomActionData.ReqData m_ActionReqData = null;
    #endregion

    #region Unity functions
    // Start is called before the first frame update
    private void Start()
    {
        FindGameObject();
        InitScripts();
        SetUIData();
    }
    #endregion

    #region private functions
    private void FindGameObject()
    {
        // Each Find assumes the prefab's child path exists; a missing path returns null and the
        // .gameObject access throws.
        m_HeroProfileParentObj = transform.Find("ProfileUI").gameObject;
        m_HeroProfileUIObj = GL.Inst.LoadCommonHeroProfileUI(m_HeroProfileParentObj);

        m_PropertiesUIObj = transform.Find("PropertiesUI").gameObject;
        m_AttackCountLabelObj = m_PropertiesUIObj.transform.Find("Attack/LabelOffset/CountLabel").gameObject;
        m_MovingCountLabelObj = m_PropertiesUIObj.transform.Find("Moving/LabelOffset/CountLabel").gameObject;
        m_ArmUnitCountLabelObj = m_PropertiesUIObj.transform.Find("ArmUnit/LabelOffset/CountLabel").gameObject;
        m_HPCountLabelObj = m_PropertiesUIObj.transform.Find("HP/LabelOffset/CountLabel").gameObject;
        m_HPProgressObj = m_PropertiesUIObj.transform.Find("HP/ProgressBar").gameObject;
        m_LordMarkSpriteObj = m_PropertiesUIObj.transform.Find("LordMarkSprite").gameObject;

        m_AttackCountLabel = m_AttackCountLabelObj.GetComponent<UILabel>();
        m_MovingCountLabel = m_MovingCountLabelObj.GetComponent<UILabel>();
        m_ArmUnitCountLabel = m_ArmUnitCountLabelObj.GetComponent<UILabel>();
        m_HPCountLabel = m_HPCountLabelObj.GetComponent<UILabel>();
        m_HPProgress = m_HPProgressObj.GetComponent<UISlider>();
    }

    private void InitScripts()
    {
        // The object is inactive while the component is added and filled, so the component's Awake
        // and Start run only at SetActive(true), with the fields already set.
        m_HeroProfileUIObj.SetActive(false);
        m_HeroProfileUI = m_HeroProfileUIObj.AddComponent<PopupCommonHeroProfileUI>();
        m_HeroProfileUI.m_TerritoryData = m_TerritoryData;
        m_HeroProfileUI.m_HeroUnitData = m_HeroUnitData;
        m_HeroProfileUI.m_HeroLevel = m_HeroUnitData.Level;
        m_HeroProfileUI.m_UserNickName = m_TerritoryData.UserInfoData.NickName;
        m_HeroProfileUIObj.SetActive(true);

        // 가상의 데이터로 출격 데이터 구성
        ResetActionReqData();
    }

    private void ResetActionReqData()
    {
        // 기존 임시 데이터는 무조건 정리
        if (m_ActionReqData != null)
        {
            // Collaboration heroes held by the previous request are cleared before the request is
            // replaced below.
            m_ActionReqData.ClearHeroCollaboHeroList();
        }

        // 임시 데이터 생성
        m_DummyHeroData = new TerritoryHeroData(m_HeroUnitData);
        // Cleared so that only the merged counts from GetHeroArmUnitList remain on the copy.
        m_DummyHeroData.ClearArmUnitList();

        Dictionary<int, long> HeroArmUnitDic = GetHeroArmUnitList();
        foreach (int ArmUnitType in HeroArmUnitDic.Keys)
        {
            m_DummyHeroData.SetArmUnitCount(ArmUnitType, HeroArmUnitDic[ArmUnitType]);
        }

        // 출격 데이터 생성
        m_ActionReqData = new KingdomActionData.ReqData();
        m_ActionReqData.ActionType = GLEnum.KingdomActionType.Exploration;
        // An exploration with no target land; here the request is used to compute corps values
        // from StartTerritory and the dummy hero.
        m_ActionReqData.TargetLandData = null;
        m_ActionReqData.StartTerritory = m_TerritoryData;
        m_ActionReqData.RegisterCorpsHero(m_DummyHeroData);
    }

    private void UpdateDummyArmData()
    {
        // Before ResetActionReqData has run there is no copy to update, so a full rebuild is done
        // instead.
        if (m_DummyHeroData == null)
        {
            // 실제 데이터는 없는데... 
            ResetActionReqData();
            return;
        }

        // 새로운 병종 타입과 숫자 반영
        m_DummyHeroData.ClearArmUnitList();

        Dictionary<int, long> HeroArmUnitDic = GetHeroArmUnitList();
        foreach (int ArmUnitType in HeroArmUnitDic.Keys)
        {
            m_DummyHeroData.SetArmUnitCount(ArmUnitType, HeroArmUnitDic[ArmUnitType]);
        }
    }

    private void SetUIData()
    {
        bool IsLordHeroUnit = m_TerritoryData.IsLordHero(m_HeroUnitData);
        // A lord hero shows the lord mark, so the attack label narrows from 145 to 105 and uses
        // the 8-digit cap instead of 9.
        m_AttackCountLabel.width = IsLordHeroUnit ? 105 : 145;
        m_AttackCountLabel.text = StringUtil.GetCountString(IsLordHeroUnit ? COUNT_MAX_SHORT : COUNT_MAX,
                                                            (m_HeroUnitData.GetCorpsAttackPoint() + m_TempArmCorpsData.GetCorpsAttackPoint()));

        // Read from the request rather than the hero, so it reflects the dummy hero's merged
        // units; the dummy must be refreshed first.
        m_MovingCountLabel.text = StringUtil.GetCountString(COUNT_MAX, m_ActionReqData.GetCorpsMovingPoint());
        m_ArmUnitCountLabel.text = StringUtil.GetCountString(COUNT_MAX, (m_HeroUnitData.GetCorpsUnitCount() + m_TempArmCorpsData.GetCorpsUnitCount()));

        long HeroUnitHpTotal = m_HeroUnitData.HitPoint;
        long HeroUnitHpMax = m_HeroUnitData.HitPointMax;
        m_HPCountLabel.text = string.Format("{0}/{1}",
                                            StringUtil.GetCountString(COUNT_MAX_HP, HeroUnitHpTotal),
                                            StringUtil.GetCountString(COUNT_MAX_HP, HeroUnitHpMax));
        // Fill ratio of current to maximum HP, e.g. 300 of 1200 gives 0.25.
        m_HPProgress.value = (float)HeroUnitHpTotal / (float)HeroUnitHpMax;
        m_LordMarkSpriteObj.SetActive(IsLordHeroUnit);
    }

    /// <summary>
    /// Merges counts by type: hero counts first, then temp counts added. Example: hero {1:100,
    /// 2:50} and temp {2:-50, 3:20} give {1:100, 3:20}, with type 2 removed at zero. A type found
    /// only in temp is stored as is, even when its count is zero.
    /// </summary>
    private Dictionary<int, long> GetHeroArmUnitList()
    {
        List<int> HeroArmUnitList = m_HeroUnitData.GetArmUnitTypeList();
        List<int> TempArmUnitList = m_TempArmCorpsData.GetArmUnitTypeList();

        Dictionary<int, long> HeroArmUnitDic = new Dictionary<int, long>();
        foreach (int ArmUnitType in HeroArmUnitList)
        {
            HeroArmUnitDic[ArmUnitType] = m_HeroUnitData.GetArmUnitCount(ArmUnitType);
        }
        foreach (int ArmUnitType in TempArmUnitList)
        {
            if (HeroArmUnitDic.ContainsKey(ArmUnitType))
            {
                HeroArmUnitDic[ArmUnitType] += m_TempArmCorpsData.GetArmUnitCount(ArmUnitType);
                if (HeroArmUnitDic[ArmUnitType] == 0)
                {
                    HeroArmUnitDic.Remove(ArmUnitType);
                }
            }
            else
            {
                HeroArmUnitDic[ArmUnitType] = m_TempArmCorpsData.GetArmUnitCount(ArmUnitType);
            }
        }

        return HeroArmUnitDic;
    }
    #endregion

    #region external functions
    // 병종수 변경 시점에 갱신 처리
    public void UpdateUIState()
    {
        // Dummy counts are refreshed before SetUIData, which reads the moving point from the
        // request.
        UpdateDummyArmData();
        SetUIData();
    }

    public void ResetHeroData(TerritoryHeroData heroData)
    {
        m_HeroUnitData = heroData;
        // The request is rebuilt for the new hero before the labels are refreshed below.
        ResetActionReqData();
        // Null before InitScripts has run; in that case Start later fills the profile and labels
        // from the new m_HeroUnitData.
        if (m_HeroProfileUI != null)
        {
            m_HeroProfileUI.m_HeroUnitData = m_HeroUnitData;
            m_HeroProfileUI.m_HeroLevel = m_HeroUnitData.Level;
            m_HeroProfileUI.UpdateUIData();
            SetUIData();
        }
    }
    #endregion
}
