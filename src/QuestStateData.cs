using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 퀘스트 상태를 처리하는 데이터.
/// 서버와 통신시 메세지에 같이 담거나, 유저 데이터 저장할때 저장되는 데이터
/// </summary>
[Serializable]
public class QuestStateData
{
    /// <summary> 새로 받은 퀘스트 ID 셋</summary>
    private List<long> m_NewQuestSet = null;

    /// <summary> 퀘스트 순서 </summary>
    private List<long> m_OrderedQuestSet = null;

    /// <summary> 보상처리가 된 퀘스트 ID 셋</summary>
    private List<long> m_RewardQuestSet = null;

    /// <summary>
    /// Starts with three empty lists, so the Count checks in IsEmpty and IsEqual have a list to
    /// read.
    /// </summary>
    public QuestStateData()
    {
        m_NewQuestSet = new List<long>();
        m_OrderedQuestSet = new List<long>();
        m_RewardQuestSet = new List<long>();
    }

    /// <summary>
    /// Keeps the given lists without copying, so later changes made through either reference show
    /// in both. A null argument leaves a null list, which the Count checks would then dereference.
    /// </summary>
    public QuestStateData(List<long> newQuestSet, List<long> orderedQuestSet, List<long> rewardQuestSet)
    {
        m_NewQuestSet = newQuestSet;
        m_OrderedQuestSet = orderedQuestSet;
        m_RewardQuestSet = rewardQuestSet;
    }

    /// <summary> 새로 받은 퀘스트 ID 셋</summary>
    public List<long> NewQuestSet
    {
        get { return m_NewQuestSet; }
        set { m_NewQuestSet = value; }
    }

    /// <summary> 퀘스트 순서 </summary>
    public List<long> OrderedQuestSet
    {
        get { return m_OrderedQuestSet; }
        set { m_OrderedQuestSet = value; }
    }

    /// <summary> 보상처리가 된 퀘스트 ID 셋 </summary>
    public List<long> RewardQuestSet
    {
        get { return m_RewardQuestSet; }
        set { m_RewardQuestSet = value; }
    }

    /// <summary>
    /// 외부에서 들어온 데이터를 내부 데이터와 비교해서 새로운 값인지를 비교해줌.
    /// 새로 받는 퀘스트는 m_NewQuestSet, 순서를 m_OrderedQuestSet, 보상받는 데이터를 m_RewardQuestSet로 비교해서
    /// 셋이 전부 비워진 데이터가 들어올 수도 있으니 이것도 체크.. 셋이 모두 비워진 경우 false
    /// 그 외의 경우 중에 하나라도 다르면 true(예 : m_NewQuestSet와 newData.NewQuestSet이 다르다거나.)
    /// </summary>
    /// <param name="newData"> 새로 들어온 데이터 </param>
    /// <param name="checkOrder"> 순서도 체크할건지 여부 </param>
    public bool IsNewData(QuestStateData newData, bool checkOrder)
    {
        // A null or different-type argument counts as new data, so the caller treats it as a
        // change.
        if (newData == null || GetType() != newData.GetType())
        {
            return true;
        }

        int newQuestCnt = newData.NewQuestSet.Count;
        int orderdQuestCnt = newData.OrderedQuestSet.Count;
        int rewardQuestCnt = newData.RewardQuestSet.Count;
        // An incoming state with all three lists empty is never new, even when this state holds
        // IDs.
        if (newQuestCnt == 0 && orderdQuestCnt == 0 && rewardQuestCnt == 0)
        {
            return false;
        }

        // Only checks that incoming IDs are present here; IDs held here but missing from newData
        // do not make it new. Example: this {1,2} and incoming {1} gives false.
        foreach (long key in newData.NewQuestSet)
        {
            if (!this.NewQuestSet.Contains(key))
            {
                return true;
            }
        }

        // With checkOrder false the ordered list is ignored. Even when checked, only membership is
        // tested, so the same IDs in another order are not new.
        if (checkOrder)
        {
            foreach (long key in newData.OrderedQuestSet)
            {
                if (!this.OrderedQuestSet.Contains(key))
                {
                    return true;
                }
            }
        }

        foreach (long key in newData.RewardQuestSet)
        {
            if (!this.RewardQuestSet.Contains(key))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 세개의 셋이 모두 비워있으면 true
    /// </summary>
    public bool IsEmpty(bool checkOrder)
    {
        // Without checkOrder the ordered list is ignored, matching IsNewData.
        if (checkOrder)
        {
            return (m_NewQuestSet.Count == 0 && m_OrderedQuestSet.Count == 0 && m_RewardQuestSet.Count == 0);
        }

        return (m_NewQuestSet.Count == 0 && m_RewardQuestSet.Count == 0);
    }

    /// <summary>
    /// newData와 값이 같은지 비교
    /// </summary>
    public bool IsEqual(QuestStateData newData)
    {
        // Unlike IsNewData, a null or different-type argument returns false here.
        if (newData == null || GetType() != newData.GetType())
        {
            return false;
        }

        int newQuestCnt = newData.NewQuestSet.Count;
        int orderdQuestCnt = newData.OrderedQuestSet.Count;
        int rewardQuestCnt = newData.RewardQuestSet.Count;
        int checkCnt = 0;

        // Equal counts plus every incoming ID found here means equal, whatever the order.
        // Duplicates can pass: this {1,2} and incoming {1,1} both have count 2 and both incoming
        // IDs are found, so the lists match.
        if (this.NewQuestSet.Count == newQuestCnt)
        {
            foreach (long key in newData.NewQuestSet)
            {
                if (this.NewQuestSet.Contains(key))
                {
                    checkCnt++;
                }
            }

            if (newQuestCnt != checkCnt)
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        // The counter is reset before each list, so hits in one list never carry into the next.
        checkCnt = 0;
        if (this.OrderedQuestSet.Count == orderdQuestCnt)
        {
            foreach (long key in newData.OrderedQuestSet)
            {
                if (this.OrderedQuestSet.Contains(key))
                {
                    checkCnt++;
                }
            }

            if (orderdQuestCnt != checkCnt)
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        checkCnt = 0;
        if (this.RewardQuestSet.Count == rewardQuestCnt)
        {
            foreach (long key in newData.RewardQuestSet)
            {
                if (this.RewardQuestSet.Contains(key))
                {
                    checkCnt++;
                }
            }

            if (rewardQuestCnt != checkCnt)
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        return true;
    }
}
