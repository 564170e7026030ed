/*
 * Holds the enums shared by the social code and maps achievement tiers to their numeric
 * thresholds. AchievementType lists every tier in contiguous blocks, each opened by a *None member
 * and closed by a *Max member. SocialBase loops from a block's first tier up to its *Max and
 * dispatches stored counters by the *None member. Each category also has a threshold enum whose
 * member names match the tier names, and GetAchievementCount joins the two by name, so renaming or
 * reordering members changes both thresholds and loop ranges.
 */
using System;
using UnityEngine;

public class SocialConst 
{
    public enum MessageType
    {
    	None = -1,

        FRIEND_INVITE = 0,
        FRIEND_INVITE2

    }
        

	/// <summary>
	/// After None = -1, values run from 0 in declaration order, so inserting a member renumbers
	/// every member after it.
	/// </summary>
	public enum EventType
	{
		None = -1,

		BuyDia = 0,

		GetDiaQuest,
		GetDiaMessage,
		GetDiaCreak,

		UseDiaHeroUpdate,
		UseDiaBuild,
		UseDiaResearch,
		UseDiaDrill,
		UseDiaHeroReturn,
		UseDiaMerchant,
		UseDiaShop
	}

	public enum LeaderBoardType
	{
		None = -1,

	    Ranking = 0
	}

    /// <summary>
    /// Members are compared and incremented as integers. A new tier must go between its block's
    /// *None and *Max members, and adding one shifts every later value.
    /// </summary>
    public enum AchievementType
    {
        None = -1,

        MultiNone = 0,
        Multi3,
        Multi5,
        Multi6,
        Multi7,
        MultiMax,

        HeroNone,
        Hero10,
        Hero30,
        Hero50,
        Hero70,
        HeroMax,

        CityNone,
        City01,
        City02,
        City04,
        City10,
        CityMax,

        ShrineNone,
        Shrine1,
        Shrine2,
        Shrine3,
        Shrine5,
        ShrineMax,

        ScoreNone,
        Score1,
        Score2,
        Score3,
        Score4,
        ScoreMax,

        InfantryNone,
        Infantry1,
        Infantry2,
        Infantry3,
        Infantry4,
        InfantryMax,

        ArcheryNone,
        Archery1,
        Archery2,
        Archery3,
        Archery4,
        ArcheryMax,

        CavalryNone,
        Cavalry1,
        Cavalry2,
        Cavalry3,
        Cavalry4,
        CavalryMax,

        WizardryNone,
        Wizardry1,
        Wizardry2,
        Wizardry3,
        Wizardry4,
        WizardryMax,

        SiegeUnitNone,
        SiegeUnit1,
        SiegeUnit2,
        SiegeUnit3,
        SiegeUnit4,
        SiegeUnitMax,

        Max
    }

    /// <summary>
    /// Values are the thresholds, and names must equal the matching AchievementType member names
    /// for GetAchievementCount to find them.
    /// </summary>
    public enum AchievementMulti
    {
        None = 0,
        Multi3 = 3,
        Multi5 = 5,
        Multi6 = 6,
        Multi7 = 7
    }

    public enum AchievementHero
    {
        None = 0,
        Hero10 = 10,
        Hero30 = 30,
        Hero50 = 50,
        Hero70 = 70
    }

    public enum AchievementCity
    {
        None = 0,
        City01 = 1,
        City02 = 2,
        City04 = 4,
        City10 = 10
    }

    public enum AchievementShrine
    {
        None = 0,
        Shrine1 = 1,
        Shrine2 = 2,
        Shrine3 = 3,
        Shrine5 = 5
    }

    /// <summary>
    /// Score4, at 10000000, still fits in the int that GetAchievementCount returns.
    /// </summary>
    public enum AchievementScore
    {
        None = 0,
        Score1 = 1000,
        Score2 = 10000,
        Score3 = 100000,
        Score4 = 10000000
    }

    /// <summary>
    /// The Archery, Cavalry, Wizardry and SiegeUnit enums below use the same four thresholds.
    /// </summary>
    public enum AchievementInfantry
    {
        None = 0,
        Infantry1 = 100,
        Infantry2 = 1000,
        Infantry3 = 10000,
        Infantry4 = 1000000
    }

    public enum AchievementArchery
    {
        None = 0,
        Archery1 = 100,
        Archery2 = 1000,
        Archery3 = 10000,
        Archery4 = 1000000
    }

    public enum AchievementCavalry
    {
        None = 0,
        Cavalry1 = 100,
        Cavalry2 = 1000,
        Cavalry3 = 10000,
        Cavalry4 = 1000000
    }

    public enum AchievementWizardry
    {
        None = 0,
        Wizardry1 = 100,
        Wizardry2 = 1000,
        Wizardry3 = 10000,
        Wizardry4 = 1000000
    }

    public enum AchievementSiegeUnit
    {
        None = 0,
        SiegeUnit1 = 100,
        SiegeUnit2 = 1000,
        SiegeUnit3 = 10000,
        SiegeUnit4 = 1000000
    }


    //--------------------------------------------------------------------------------

    public static int GetAchievementCount (AchievementType type)
    {
        // Looks the member's name up in each threshold enum in turn; for example, City04 is found
        // in AchievementCity and returns 4. Names ending in None or Max appear in none of them and
        // fall through to 0. AchievementType.None matches the "None" member of AchievementMulti,
        // which is also 0.
        string typeName = type.ToString();

        if (Enum.IsDefined(typeof(AchievementMulti), typeName))
            return (int)Enum.Parse(typeof(AchievementMulti), typeName);
        else if (Enum.IsDefined(typeof(AchievementHero), typeName))
            return (int)Enum.Parse(typeof(AchievementHero), typeName);
        else if (Enum.IsDefined(typeof(AchievementCity), typeName))
            return (int)Enum.Parse(typeof(AchievementCity), typeName);
        else if (Enum.IsDefined(typeof(AchievementShrine), typeName))
            return (int)Enum.Parse(typeof(AchievementShrine), typeName);
        else if (Enum.IsDefined(typeof(AchievementScore), typeName))
            return (int)Enum.Parse(typeof(AchievementScore), typeName);
        else if (Enum.IsDefined(typeof(AchievementInfantry), typeName))
            return (int)Enum.Parse(typeof(AchievementInfantry), typeName);
        else if (Enum.IsDefined(typeof(AchievementArchery), typeName))
            return (int)Enum.Parse(typeof(AchievementArchery), typeName);
        else if (Enum.IsDefined(typeof(AchievementCavalry), typeName))
            return (int)Enum.Parse(typeof(AchievementCavalry), typeName);
        else if (Enum.IsDefined(typeof(AchievementWizardry), typeName))
            return (int)Enum.Parse(typeof(AchievementWizardry), typeName);
        else if (Enum.IsDefined(typeof(AchievementSiegeUnit), typeName))
            return (int)Enum.Parse(typeof(AchievementSiegeUnit), typeName);
        else
            return 0;
    }

    /// <summary>
    /// Returns the highest Multi tier reached by checking from the top down: 6 gives Multi6, and 2
    /// gives MultiNone.
    /// </summary>
    public static AchievementType GetMultiAchievementType (int count)
    {
        if (count >= (int)AchievementMulti.Multi7)
        {
            return AchievementType.Multi7;
        }
        else if (count >= (int)AchievementMulti.Multi6)
        {
            return AchievementType.Multi6;
        }
        else if (count >= (int)AchievementMulti.Multi5)
        {
            return AchievementType.Multi5;
        }
        else if (count >= (int)AchievementMulti.Multi3)
        {
            return AchievementType.Multi3;
        }
        else
        {
            return AchievementType.MultiNone;
        }
    }

    /// <summary>
    /// Same as GetMultiAchievementType for heroes: 55 gives Hero50, and 9 gives HeroNone.
    /// </summary>
    public static AchievementType GetHeroAchievementType (int count)
    {
        if (count >= (int)AchievementHero.Hero70)
        {
            return AchievementType.Hero70;
        }
        else if (count >= (int)AchievementHero.Hero50)
        {
            return AchievementType.Hero50;
        }
        else if (count >= (int)AchievementHero.Hero30)
        {
            return AchievementType.Hero30;
        }
        else if (count >= (int)AchievementHero.Hero10)
        {
            return AchievementType.Hero10;
        }
        else
        {
            return AchievementType.HeroNone;
        }
    }
}
