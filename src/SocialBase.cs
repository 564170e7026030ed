/*
 * Turns game counters into platform achievement updates and sends them one at a time. Counts
 * arrive through IncreaseMulti, IncreaseHero or SetAchievementCount, and each is first checked
 * against ConfigData so that an already recorded value is ignored. Per-category methods then queue
 * AchievementType keys whose cached AchievementData needs work. SetAchievements takes one key and
 * chooses SetStepsAtLeast, IncrementAchievement or ReportProgress; those hooks' callbacks go
 * through NextAchievements, which waits a frame before taking the next key. When the queue is
 * empty the chain ends by calling LoadAchievements, and derived platform classes supply the hooks
 * and the loaded data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Derived classes override the protected virtual platform hooks. The base versions do nothing and
/// never invoke their callbacks, so with them the send chain stops after its first entry.
/// </summary>
public abstract class SocialBase : ISocialManager
{
    /// <summary>
    /// Cached platform state for one achievement. Only Value can change after construction: it
    /// holds the progress still to be reported and starts equal to Current, the progress loaded
    /// from the platform.
    /// </summary>
    protected class AchievementData
    {
        string m_ID;
        bool m_IsRevealed;
        bool m_IsUnlocked;
        bool m_IsIncremental;
        int m_Current;
        int m_Total;
        int m_Value;

        public AchievementData (string id, int current, int total, bool isRevealed, bool isUnlocked, bool isIncremental)
		{
            m_ID = id;
            m_Current = current;
            m_Total = total;
            m_IsRevealed = isRevealed;
            m_IsUnlocked = isUnlocked;
            m_IsIncremental = isIncremental;
            m_Value = current;
		}

        public string ID
        {
            get { return m_ID; }
        }
        public bool IsRevealed
        {
            get { return m_IsRevealed; }
        }
        public bool IsUnlocked
        {
            get { return m_IsUnlocked; }
        }
        public bool IsIncremental
        {
            get { return m_IsIncremental; }
        }
        public int Current
        {
            get { return m_Current; }
        }
        public int Total
        {
            get { return m_Total; }
        }
        public int Value
        {
            set { m_Value = value; }
            get { return m_Value; }
        }

        public override string ToString ()
        {
            // Index {3} is the total and is shared by both brackets. For example, id "a" with
            // current 2, value 5 and total 10 prints "a : [2/10] -> [5/10]" followed by the flags.
            return String.Format("{0} : [{1}/{3}] -> [{2}/{3}] / Revealed : {4} / Unlocked : {5} / isIncremental : {6}",
                                 m_ID, m_Current, m_Value, m_Total, m_IsRevealed, m_IsUnlocked, m_IsIncremental);
        }
    }

    // --------------------------------------------------------------------------------

    protected string m_ErrorMessage = null;
    /// <summary>
    /// Achievement types waiting for a platform update. The same type can appear more than once,
    /// and each entry is re-checked against its data when it is dequeued.
    /// </summary>
    Queue<SocialConst.AchievementType> m_AchievementsQueue;
    /// <summary>
    /// Nothing in this class adds entries, and LoadAchievementsCallBack only clears it. A type with
    /// no entry is skipped by every method that reads it.
    /// </summary>
    protected Dictionary<SocialConst.AchievementType, AchievementData> m_AchievementDataDict;
    /// <summary>
    /// Latest raw counters stored by SetAchievementCount, keyed by a category's *None member, and
    /// replayed by CheckAchievements.
    /// </summary>
    Dictionary<SocialConst.AchievementType, long> m_AchievementCountDict;
    ConfigData m_ConfigData;


    // --------------------------------------------------------------------------------

    public SocialBase()
    {
        // DM.Inst and its ConfigData must already exist when any SocialBase is constructed.
        m_ConfigData = DM.Inst.ConfigData;

        m_AchievementsQueue = new Queue<SocialConst.AchievementType>();
        m_AchievementDataDict = new Dictionary<SocialConst.AchievementType, AchievementData>();
        m_AchievementCountDict = new Dictionary<SocialConst.AchievementType, long>();

        // This virtual call runs an override before the derived constructor body, so the override
        // can rely only on the fields assigned above.
        LoadAchievements();
    }
    

	public virtual string ErrorMessage
	{
		get { return m_ErrorMessage; }
	}

    /// <summary>
    /// The base class has no source of friends: it invokes the callback at once with an empty array
    /// and ignores index and count.
    /// </summary>
    public virtual void Friends (int index, int count, Action<IUserProfile[]> friendsCallBack)
    {
        friendsCallBack(new IUserProfile[0]);
    }

    public virtual void IncreaseMulti (int multiCount)
    {
        // If ConfigData reports this count as already recorded under "Multi", nothing is queued or
        // sent.
        if (m_ConfigData.AlreadSocialData("Multi", multiCount))
        {
            return;
        }

        m_ConfigData.SetSocialData("Multi", multiCount);

        // This only fills the queue. Platform calls start below, and only when at least one entry
        // was queued.
        MultiAchievement(multiCount);

        if (m_AchievementsQueue.Count > 0)
        {
            SetAchievements();
        }
    }

    /// <summary>
    /// Same flow as IncreaseMulti, using the "Hero" key and the Hero tiers.
    /// </summary>
    public virtual void IncreaseHero (int heroCount)
    {
        if (m_ConfigData.AlreadSocialData("Hero", heroCount))
        {
            return;
        }

        m_ConfigData.SetSocialData("Hero", heroCount);

        HeroAchievement(heroCount);

        if (m_AchievementsQueue.Count > 0)
        {
            SetAchievements();
        }
    }

    /// <summary>
    /// Records a counter under the type's name and in m_AchievementCountDict without sending
    /// anything; CheckAchievements acts on it later. Only keys that are a category's *None member
    /// are dispatched there.
    /// </summary>
    public virtual void SetAchievementCount (SocialConst.AchievementType type, long count)
    {
        if (m_ConfigData.AlreadSocialData(type.ToString(), count))
        {
            return;
        }

        m_ConfigData.SetSocialData(type.ToString(), count);

        if (m_AchievementCountDict.ContainsKey(type))
        {
            if (m_AchievementCountDict[type] != count)
            {
                m_AchievementCountDict[type] = count;
            }
        }
        else
        {
            m_AchievementCountDict.Add(type, count);
        }
    }

    /// <summary>
    /// Replays every stored counter through its category method, then starts the send chain if
    /// anything was queued. Keys other than the ten *None members match no case and are ignored.
    /// Multi, Hero, City and Shrine counters are narrowed from long to int.
    /// </summary>
    public virtual void CheckAchievements()
    {
        foreach (KeyValuePair<SocialConst.AchievementType, long> kvp in m_AchievementCountDict)
        {
            SocialConst.AchievementType type = kvp.Key;
            long value = kvp.Value;

            switch (type)
            {
            case SocialConst.AchievementType.MultiNone :
                MultiAchievement((int)value);
                break;

            case SocialConst.AchievementType.HeroNone :
                HeroAchievement((int)value);
                break;

            case SocialConst.AchievementType.CityNone :
                CityAchievement((int)value);
                break;

            case SocialConst.AchievementType.ShrineNone :
                ShrineAchievement((int)value);
                break;

            case SocialConst.AchievementType.ScoreNone :
                ScoreAchievement(value);
                break;

            case SocialConst.AchievementType.InfantryNone :
                InfantryAchievement(value);
                break;

            case SocialConst.AchievementType.ArcheryNone :
                ArcheryAchievement(value);
                break;

            case SocialConst.AchievementType.CavalryNone :
                CavalryAchievement(value);
                break;

            case SocialConst.AchievementType.WizardryNone :
                WizardryAchievement(value);
                break;

            case SocialConst.AchievementType.SiegeUnitNone :
                SiegeUnitAchievement(value);
                break;
            }
        }

        if (m_AchievementsQueue.Count > 0)
        {
            SetAchievements();
        }
    }

    /// <summary>
    /// Leaderboards, ShowAchievements and ShowLeaderboard do nothing in the base class.
    /// </summary>
    public virtual void Leaderboards (SocialConst.LeaderBoardType type, long score)
    {
    }

    public virtual void ShowAchievements ()
    {
    }

    public virtual void ShowLeaderboard ()
    {
    }

    /// <summary>
    /// The send chain continues only when a hook invokes its callback. SetStepsAtLeast needs true
    /// to go through AchievementStatusChange; false moves straight to the next entry.
    /// </summary>
    protected virtual void SetStepsAtLeast (string achievementID, int steps, Action<bool> callback)
    {
    }

    protected virtual void IncrementAchievement (string achievementID, int steps, Action<bool> callback)
	{
	}

	protected virtual void ReportProgress (string achievementID, double progress, Action<bool> callback)
	{
	}

    /// <summary>
    /// Returns null instead of throwing when the type was never loaded.
    /// </summary>
    AchievementData GetAchievementData (SocialConst.AchievementType achievementType)
    {
        AchievementData data = null;

        m_AchievementDataDict.TryGetValue(achievementType, out data);

        return data;
    }

    /// <summary>
    /// Also called when the send queue empties, to refresh state from the platform. The base
    /// version only logs.
    /// </summary>
    protected virtual void LoadAchievements ()
    {
        GL.Inst.DebugLog("LoadAchievements");
    }

    protected virtual void LoadAchievementsCallBack (IAchievement[] achievements)
    {
        // Clears the cached data and any pending queue entries, so entries queued before a reload
        // are dropped.
        m_AchievementDataDict.Clear();
        m_AchievementsQueue.Clear();
    }

    /// <summary>
    /// Scales a raw counter onto the achievement's step range and queues the type. value*Total is
    /// computed as a long before dividing by the tier threshold, then capped at Total. Example: 3
    /// cities toward City04 (threshold 4) with Total 100 gives 3*100/4 = 75, while 12 cities would
    /// give 300, capped to 100.
    /// </summary>
    void SetAchievementsValue (SocialConst.AchievementType type, long value, int count)
    {
        AchievementData data = GetAchievementData(type);
        
        if (data != null)
        {
            int total = data.Total;
            int current = data.Current;
            bool isRevealed = data.IsRevealed;
            bool isUnlocked = data.IsUnlocked;
            
            int newValue = Mathf.Min((int)(value*data.Total / count), data.Total);
            
            // The type is queued only when there is something to send: the progress changed, a
            // completed but locked achievement needs unlocking, or a hidden one needs revealing.
            // Already unlocked achievements are never changed.
            if (current != newValue || current == total || !isRevealed)
            {
                if (!isUnlocked)
                {
                    data.Value = newValue;
                    
                    m_AchievementDataDict[type] = data;
                    m_AchievementsQueue.Enqueue(type);

                    GL.Inst.DebugLog("SetAchievementsValue : " + data.ToString());
                }
            }
        }
    }

    /// <summary>
    /// Handles exactly one queue entry per call. Every branch either calls a hook whose callback
    /// reaches NextAchievements or calls NextAchievements directly, so the queue is drained one
    /// entry at a time.
    /// </summary>
    void SetAchievements ()
    {
        if (m_AchievementsQueue.Count > 0)
        {
            SocialConst.AchievementType type = m_AchievementsQueue.Dequeue();
            AchievementData data = GetAchievementData(type);

            // The type was queued but never loaded, so it is skipped and the chain continues.
            if (data == null)
            {
                NextAchievements();
                return;
            }

			string achievementID = data.ID;
			int total = data.Total;
			int current = data.Current;
			int value = data.Value;
			bool isRevealed = data.IsRevealed;
			bool isUnlock = data.IsUnlocked;
            bool isIncremental = data.IsIncremental;

			// Same gate as SetAchievementsValue. It is checked again because Multi and Hero
			// entries are queued without it and duplicate entries may be present.
			if (current != value || current == total || !isRevealed)
			{
				if (!isUnlock)
				{
                    // Partial progress on an incremental achievement: the steps are raised to
                    // Value, and on success AchievementStatusChange may still reveal it.
                    if (isIncremental && value != total)
                    {
                        GL.Inst.DebugLog("SetStepsAtLeast : " + data.ToString());
                        SetStepsAtLeast(achievementID, value, (bool success) => {
                            if (success) 
                            {
                                AchievementStatusChange(achievementID, total, value, isRevealed, isUnlock);
                            }
                            else
                            {
                                NextAchievements();
                            }
                        });
                    }
                    else if (isIncremental && current == total)
                    {
                        // Reached only when Value equals Total. With Current also at Total,
                        // incrementing by Total steps completes the unlock.
                        GL.Inst.DebugLog("IncrementAchievement Unlock");
                        IncrementAchievement(achievementID, total, NextAchievements);
                    }
                    else
                    {
                        // Non-incremental achievements, and incremental ones whose Value has
                        // reached Total while Current has not, are unlocked or revealed through
                        // ReportProgress.
                        AchievementStatusChange(achievementID, total, value, isRevealed, isUnlock);
                    }
				}
                else
                {
                    NextAchievements();
                }
			}
			else
			{
				NextAchievements();
			}
        }
        else
        {
            // An empty queue ends the chain by reloading the platform state.
            LoadAchievements();
        }
	}

	/// <summary>
	/// A Value equal to Total reports 100 percent to unlock the achievement. Otherwise a hidden
	/// achievement is revealed by reporting 0 percent. Otherwise there is nothing to send.
	/// </summary>
	void AchievementStatusChange (string achievementID, int total, int value, bool isRevealed, bool isUnlock)
	{
		if (total == value && !isUnlock)
		{
            GL.Inst.DebugLog("AchievementStatusChange Unlock");
			ReportProgress(achievementID, 100, NextAchievements);
		}
		else if (!isRevealed)
		{
            GL.Inst.DebugLog("AchievementStatusChange Revealed");
			ReportProgress(achievementID, 0, NextAchievements);
		}
		else
		{
			NextAchievements();
		}
	}

	void NextAchievements ()
	{
		NextAchievements(true);
	}

	/// <summary>
	/// isOK is ignored: success and failure both continue with the next entry.
	/// </summary>
	void NextAchievements (bool isOK)
	{
		// The next step runs through a coroutine, so it happens on a later frame rather than
		// inside the platform callback.
		StaticCoroutine.DoCoroutine(DelayAchievements());
	}

	IEnumerator DelayAchievements ()
	{
		// Resumes on the next frame.
		yield return null;

		SetAchievements();
	}

	/// <summary>
	/// Queues every locked Multi tier whose threshold is at most multiCount; for example, 6 queues
	/// Multi3, Multi5 and Multi6. The loop depends on Multi3 through MultiMax being contiguous.
	/// Value is not updated, so these entries are sent only if the gate in SetAchievements finds
	/// them complete, hidden or incremental.
	/// </summary>
	void MultiAchievement (int multiCount)
    {
        GL.Inst.DebugLog("MultiAchievements : " + multiCount);

        for (SocialConst.AchievementType i = SocialConst.AchievementType.Multi3; i < SocialConst.AchievementType.MultiMax; i++)
		{
			int achievementCount = SocialConst.GetAchievementCount(i);
			
			if (achievementCount <= multiCount)
            {
                AchievementData data = GetAchievementData(i);

                if (data != null)
                {
                    if (!data.IsUnlocked)
                    {
                        m_AchievementsQueue.Enqueue(i);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same as MultiAchievement over Hero10 to Hero70; for example, 45 heroes queues Hero10 and
    /// Hero30.
    /// </summary>
    void HeroAchievement (int heroCount)
    {
        GL.Inst.DebugLog("HeroAchievements : " + heroCount);

        for (SocialConst.AchievementType i = SocialConst.AchievementType.Hero10; i < SocialConst.AchievementType.HeroMax; i++)
        {
            int achievementCount = SocialConst.GetAchievementCount(i);

            if (achievementCount <= heroCount)
            {
                AchievementData data = GetAchievementData(i);

                if (data != null)
                {
                    if (!data.IsUnlocked)
                    {
                        m_AchievementsQueue.Enqueue(i);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reports proportional progress for each City tier. A tier starts reporting only once the
    /// previous tier's threshold is reached; City01 needs its own threshold, and City10 has no
    /// gate. Example with 3 cities: City01 and City02 are capped at Total, City04 gets 3*Total/4
    /// and City10 gets 3*Total/10.
    /// </summary>
    void CityAchievement (int cityCount)
    {
        GL.Inst.DebugLog("CityAchievements : " + cityCount);
        
        for (SocialConst.AchievementType i = SocialConst.AchievementType.City01; i < SocialConst.AchievementType.CityMax; i++)
        {
            int achievementCount = SocialConst.GetAchievementCount(i);
            switch (i)
            {
            case SocialConst.AchievementType.City01 :
                if (cityCount < achievementCount)
                {
                    continue;   
                }
                break;
            case SocialConst.AchievementType.City02 :
                if (cityCount < SocialConst.GetAchievementCount(SocialConst.AchievementType.City01))
                {
                    continue;
                }
                break;
            case SocialConst.AchievementType.City04 :
                if (cityCount < SocialConst.GetAchievementCount(SocialConst.AchievementType.City02)) 
                {
                    continue;
                }
                break;
            case SocialConst.AchievementType.City10 :
                break;
            // Any other member in the range is skipped.
            default : continue;
            }

            SetAchievementsValue(i, cityCount, achievementCount);
        }
    }

    /// <summary>
    /// Same gating as CityAchievement over Shrine1, Shrine2, Shrine3 and Shrine5. With 2 shrines
    /// and Total 100, Shrine1 and Shrine2 reach 100, Shrine3 gets 66 and Shrine5 gets 40.
    /// </summary>
    void ShrineAchievement (int shrineCount)
    {
        GL.Inst.DebugLog("ShrineAchievements : " + shrineCount);
        
        for (SocialConst.AchievementType i = SocialConst.AchievementType.Shrine1; i < SocialConst.AchievementType.ShrineMax; i++)
        {
            int achievementCount = SocialConst.GetAchievementCount(i);
            switch (i)
            {
            case SocialConst.AchievementType.Shrine1 :
                if (shrineCount < achievementCount)
                {
                    continue;   
                }
                break;
            case SocialConst.AchievementType.Shrine2 :
                if (shrineCount < SocialConst.GetAchievementCount(SocialConst.AchievementType.Shrine1))
                {
                    continue;
                }
                break;
            case SocialConst.AchievementType.Shrine3 :
                if (shrineCount < SocialConst.GetAchievementCount(SocialConst.AchievementType.Shrine2))
                {
                    continue;
                }
                break;
            case SocialConst.AchievementType.Shrine5 :
                break;
            default : continue;
            }
            
            SetAchievementsValue(i, shrineCount, achievementCount);
        }
    }

    /// <summary>
    /// Score1 needs any positive score, Score2 and Score3 each need the previous tier's threshold,
    /// and Score4 is always updated. Example, 5000 with Total 100: Score1 is capped at 100, Score2
    /// gets 5000*100/10000 = 50, Score3 is skipped, and Score4 gets 0 after integer division.
    /// </summary>
    void ScoreAchievement (long score)
    {
        GL.Inst.DebugLog("ScoreAchievement : " + score);
        
        for (SocialConst.AchievementType i = SocialConst.AchievementType.Score1; i < SocialConst.AchievementType.ScoreMax; i++)
        {
            int achievementCount = SocialConst.GetAchievementCount(i);
            switch (i)
            {
            case SocialConst.AchievementType.Score1 :
                if (score <= 0)
                {
                    continue;   
                }
                break;
            case SocialConst.AchievementType.Score2 :
                if (score < SocialConst.GetAchievementCount(SocialConst.AchievementType.Score1))
                {
                    continue;
                }
                break;
            case SocialConst.AchievementType.Score3 :
                if (score < SocialConst.GetAchievementCount(SocialConst.AchievementType.Score2))
                {
                    continue;
                }
                break;
            case SocialConst.AchievementType.Score4 :
                break;
            default : continue;
            }
            
            SetAchievementsValue(i, score, achievementCount);
        }
    }

    /// <summary>
    /// Same tier gating as ScoreAchievement, with thresholds 100, 1000, 10000 and 1000000. Example,
    /// 150 units with Total 100: Infantry1 gets 100, Infantry2 gets 15, Infantry3 is skipped, and
    /// Infantry4 gets 0.
    /// </summary>
    void InfantryAchievement (long armUnitCount)
    {
        GL.Inst.DebugLog("InfantryAchievement : " + armUnitCount);
        
        for (SocialConst.AchievementType i = SocialConst.AchievementType.Infantry1; i < SocialConst.AchievementType.InfantryMax; i++)
        {
            int achievementCount = SocialConst.GetAchievementCount(i);
            switch (i)
            {
            case SocialConst.AchievementType.Infantry1 :
                if (armUnitCount <= 0)
                {
                    continue;   
                }
                break;
            case SocialConst.AchievementType.Infantry2 :
                if (armUnitCount < SocialConst.GetAchievementCount(SocialConst.AchievementType.Infantry1))
                {
                    continue;
                }
                break;
            case SocialConst.AchievementType.Infantry3 :
                if (armUnitCount < SocialConst.GetAchievementCount(SocialConst.AchievementType.Infantry2))
                {
                    continue;
                }
                break;
            case SocialConst.AchievementType.Infantry4 :
                break;
            default : continue;
            }
            
            SetAchievementsValue(i, armUnitCount, achievementCount);
        }
    }

    /// <summary>
    /// Identical to InfantryAchievement for the Archery tiers.
    /// </summary>
    void ArcheryAchievement (long armUnitCount)
    {
        GL.Inst.DebugLog("ArcheryAchievement : " + armUnitCount);
        
        for (SocialConst.AchievementType i = SocialConst.AchievementType.Archery1; i < SocialConst.AchievementType.ArcheryMax; i++)
        {
            int achievementCount = SocialConst.GetAchievementCount(i);
            switch (i)
            {
            case SocialConst.AchievementType.Archery1 :
                if (armUnitCount <= 0)
                {
                    continue;   
                }
                break;
            case SocialConst.AchievementType.Archery2 :
                if (armUnitCount < SocialConst.GetAchievementCount(SocialConst.AchievementType.Archery1))
                {
                    continue;
                }
                break;
            case SocialConst.AchievementType.Archery3 :
                if (armUnitCount < SocialConst.GetAchievementCount(SocialConst.AchievementType.Archery2))
                {
                    continue;
                }
                break;
            case SocialConst.AchievementType.Archery4 :
                break;
            default : continue;
            }
            
            SetAchievementsValue(i, armUnitCount, achievementCount);
        }
    }

    /// <summary>
    /// Identical to InfantryAchievement for the Cavalry tiers.
    /// </summary>
    void CavalryAchievement (long armUnitCount)
    {
        GL.Inst.DebugLog("CavalryAchievement : " + armUnitCount);
        
        for (SocialConst.AchievementType i = SocialConst.AchievementType.Cavalry1; i < SocialConst.AchievementType.CavalryMax; i++)
        {
            int achievementCount = SocialConst.GetAchievementCount(i);
            switch (i)
            {
            case SocialConst.AchievementType.Cavalry1 :
                if (armUnitCount <= 0)
                {
                    continue;   
                }
                break;
            case SocialConst.AchievementType.Cavalry2 :
                if (armUnitCount < SocialConst.GetAchievementCount(SocialConst.AchievementType.Cavalry1))
                {
                    continue;
                }
                break;
            case SocialConst.AchievementType.Cavalry3 :
                if (armUnitCount < SocialConst.GetAchievementCount(SocialConst.AchievementType.Cavalry2))
                {
                    continue;
                }
                break;
            case SocialConst.AchievementType.Cavalry4 :
                break;
            default : continue;
            }
            
            SetAchievementsValue(i, armUnitCount, achievementCount);
        }
    }

    /// <summary>
    /// Identical to InfantryAchievement for the Wizardry tiers.
    /// </summary>
    void WizardryAchievement (long armUnitCount)
    {
        GL.Inst.DebugLog("WizardryAchievement : " + armUnitCount);
        
        for (SocialConst.AchievementType i = SocialConst.AchievementType.Wizardry1; i < SocialConst.AchievementType.WizardryMax; i++)
        {
            int achievementCount = SocialConst.GetAchievementCount(i);
            switch (i)
            {
            case SocialConst.AchievementType.Wizardry1 :
                if (armUnitCount <= 0)
                {
                    continue;   
                }
                break;
            case SocialConst.AchievementType.Wizardry2 :
                if (armUnitCount < SocialConst.GetAchievementCount(SocialConst.AchievementType.Wizardry1))
                {
                    continue;
                }
                break;
            case SocialConst.AchievementType.Wizardry3 :
                if (armUnitCount < SocialConst.GetAchievementCount(SocialConst.AchievementType.Wizardry2))
                {
                    continue;
                }
                break;
            case SocialConst.AchievementType.Wizardry4 :
                break;
            default : continue;
            }
            
            SetAchievementsValue(i, armUnitCount, achievementCount);
        }
    }

    /// <summary>
    /// Identical to InfantryAchievement for the SiegeUnit tiers.
    /// </summary>
    void SiegeUnitAchievement (long armUnitCount)
    {
        GL.Inst.DebugLog("SiegeUnitAchievement : " + armUnitCount);
        
        for (SocialConst.AchievementType i = SocialConst.AchievementType.SiegeUnit1; i < SocialConst.AchievementType.SiegeUnitMax; i++)
        {
            int achievementCount = SocialConst.GetAchievementCount(i);
            switch (i)
            {
            case SocialConst.AchievementType.SiegeUnit1 :
                if (armUnitCount <= 0)
                {
                    continue;   
                }
                break;
            case SocialConst.AchievementType.SiegeUnit2 :
                if (armUnitCount < SocialConst.GetAchievementCount(SocialConst.AchievementType.SiegeUnit1))
                {
                    continue;
                }
                break;
            case SocialConst.AchievementType.SiegeUnit3 :
                if (armUnitCount < SocialConst.GetAchievementCount(SocialConst.AchievementType.SiegeUnit2))
                {
                    continue;
                }
                break;
            case SocialConst.AchievementType.SiegeUnit4 :
                break;
            default : continue;
            }
            
            SetAchievementsValue(i, armUnitCount, achievementCount);
        }
    }
}
