/*
 * Builds the two user panels of a battle view from the shared BattleLogInfoData: the attacker on
 * the left and the defender on the right, each a BattleUserInfoUI added at run time. InitUI must
 * run before the other methods, since they all call those two components. The army bars are
 * relative: for each section, the larger side's bar is full and the other side shows its share of
 * that count. Strategy icons are cleared and rebuilt each time a turn is shown.
 */
using UnityEngine;
using System;


// Log Data를 받아서 UI처리
public class BattleUserInfoManager : MonoBehaviour
{
    public int					m_AttackHeroID;	
    public string				m_AttackNickName;	
    public int					m_DefenseHeroID;	
    public string				m_DefenseUserNickName;

    public GameObject			m_LeftUserObj;
    public GameObject			m_RightUserObj;
    private bool                m_IgnoreTimeScale;

    public BattleUserInfoUI		m_LeftUserInfoObj;
    public BattleUserInfoUI		m_RightUserInfoObj;    
    
    private BattleLogInfoData	m_BattleLogInfoData;

    //==================================================================//
    //	Default Func
    //==================================================================//   
    public BattleUserInfoManager()
    {
        // The log data is taken once, when the component is constructed. Later calls use this
        // reference.
        m_BattleLogInfoData = DM.Inst.BattleLogInfoData;        
        m_IgnoreTimeScale = false;
    }

    //==================================================================//
    //	Init
    //==================================================================//
    public void ResetUI()
    {
        ClearStrategyUIData();
        SetArmSectionUIData();
    }

    public void InitUI()
    {
        // Adding the component while the object is inactive delays BattleUserInfoUI's Awake until
        // SetActive(true), so the fields below are already set when it runs.
        m_LeftUserObj.SetActive(false);                              
        m_LeftUserInfoObj = m_LeftUserObj.AddComponent<BattleUserInfoUI>();
        m_LeftUserInfoObj.m_IgnoreTimeScale = m_IgnoreTimeScale;
        m_LeftUserInfoObj.m_UserID = m_BattleLogInfoData.AttackUserID;
        m_LeftUserInfoObj.m_MasterHeroID = m_BattleLogInfoData.AttackMasterHeroID;
        m_LeftUserInfoObj.m_MasterUserNickName = m_BattleLogInfoData.AttackNickName;
        m_LeftUserInfoObj.m_AttackFlag = GLEnum.BattleAttackFlag.Attacker;
        m_LeftUserInfoObj.m_BattleLogInfoData = m_BattleLogInfoData;
        m_LeftUserObj.SetActive(true);
                
        m_RightUserObj.SetActive(false);
        m_RightUserInfoObj = m_RightUserObj.AddComponent<BattleUserInfoUI>();
        m_RightUserInfoObj.m_IgnoreTimeScale = m_IgnoreTimeScale;
        m_RightUserInfoObj.m_UserID = m_BattleLogInfoData.DefenseUserID;
        m_RightUserInfoObj.m_MasterHeroID = m_BattleLogInfoData.DefenseMasterHeroID;
        m_RightUserInfoObj.m_MasterUserNickName = m_BattleLogInfoData.DefenseNickName;
        m_RightUserInfoObj.m_AttackFlag = GLEnum.BattleAttackFlag.Defence;
        m_RightUserInfoObj.m_BattleLogInfoData = m_BattleLogInfoData;        
        m_RightUserObj.SetActive(true);

        SetArmSectionUIData();
    }

    public void UpdateUI()
    {
        SetArmSectionUIData();
    }

    public void ClearStrategyUIData()
    {
        m_LeftUserInfoObj.ClearStrategyIconData();
        m_RightUserInfoObj.ClearStrategyIconData();
    }

    public void SetStrategyUIData(int turnIndex, int turnID)
    {
        ClearStrategyUIData();

        // turnIndex indexes the log list directly, so an out-of-range turn throws.
        BattleLogInfoData.BattleLogData _BattleLogData = m_BattleLogInfoData.BattleLogList[turnIndex];

        foreach( BattleLogInfoData.TurnATKStrategyData _TurnATKStrategyData in _BattleLogData.TurnATKStrategyDataList )
        {
            ArmSectionData _ArmSectionData = DM.Inst.GetArmSectionData(_TurnATKStrategyData.ATKArmSection);

            // Entries with condition 0 add no icon, even though their section data has already
            // been looked up.
            if( _TurnATKStrategyData.ATKCondition == 0 )               continue;          // No Condition
            
            // An attacker's strategy icon goes on the right, defender's panel, and a defender's
            // goes on the left, attacker's panel.
            if( _TurnATKStrategyData.AttackFlag == (int)GLEnum.BattleAttackFlag.Attacker )
            {
                m_RightUserInfoObj.AddStrategyIconData(_ArmSectionData.ATKCondASectionType1);
            }
            else
            {
                m_LeftUserInfoObj.AddStrategyIconData(_ArmSectionData.ATKCondASectionType1);
            }
        }
    }

    //==================================================================//
    //	ArmSection Handling
    //==================================================================//
    private void SetArmSectionUIData()
    {
        m_LeftUserInfoObj.SetTotalArmUIData(m_BattleLogInfoData.LeftArmInfoData.GetTotalArmUnitProgress(), m_BattleLogInfoData.LeftArmInfoData.GetTotalArmUnitCount());
        m_RightUserInfoObj.SetTotalArmUIData(m_BattleLogInfoData.RightArmInfoData.GetTotalArmUnitProgress(), m_BattleLogInfoData.RightArmInfoData.GetTotalArmUnitCount());

        for( GLEnum.ArmSectionType _Index = GLEnum.ArmSectionType.Infantry; 
                _Index < GLEnum.ArmSectionType.None; _Index ++ )
        {
            // The enum values between Infantry and None may have gaps. Values that are not defined
            // are skipped.
            if( Enum.IsDefined(typeof(GLEnum.ArmSectionType), (int)_Index) == false )   continue;

            long _LeftValue = m_BattleLogInfoData.LeftArmInfoData.GetArmUnitCount(_Index);
            long _RightValue = m_BattleLogInfoData.RightArmInfoData.GetArmUnitCount(_Index);

            // If both sides are 0, both bars are empty. Otherwise the larger side is full and the
            // other shows the ratio: left 300 and right 100 give 1 and 0.333. Equal non-zero
            // counts fall through to the last branch, so both bars are full. Left 0 and right 50
            // give 0 and 1.
            if( _LeftValue == 0 && _RightValue == 0 )
            {
                m_LeftUserInfoObj.SetArmProgressUIData(_Index,0.0f);
                m_RightUserInfoObj.SetArmProgressUIData(_Index,0.0f);
            }
            else if( _LeftValue > _RightValue )
            {
                m_LeftUserInfoObj.SetArmProgressUIData(_Index,1.0f);
                m_RightUserInfoObj.SetArmProgressUIData(_Index,(float)((double)_RightValue/(double)_LeftValue));
            }
            else
            {
                m_LeftUserInfoObj.SetArmProgressUIData(_Index,(float)((double)_LeftValue/(double)_RightValue));
                m_RightUserInfoObj.SetArmProgressUIData(_Index,1.0f);
            }            
        }
    }
}
