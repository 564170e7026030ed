/*
 * Holds the string identifiers this game uses for one leaderboard, forty achievements and eleven
 * events, and converts between them and the SocialConst enums. GetLeaderBoardType and the first
 * GetAchievementType map an enum value to its string and answer string.Empty for anything they do
 * not list. The second GetAchievementType reverses the achievement mapping and answers
 * AchievementType.None for unknown text. The two achievement switches list the same forty pairs,
 * so a string from one maps back to the enum it came from, and both must be edited together when
 * an achievement is added. The event strings have no conversion method in this class.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Has only constants and static members, so it is used through the type name without an instance.
/// </summary>
public class GPGConst
{

    // ------------- Leaderboard types ; 리더보드 정의
    public const string LEADERBOARD_RANKING = "YOUR_LEADERBOARD_ID_RANKING"; // 단계별 랭킹.

    // ------------- Achievement types ; 업적 형식 정의.

    // 멀티 유닛 종류수.
    public const string ACHIEVEMENT_MULTI3 = "YOUR_ACHIEVEMENT_ID_MULTI3"; // 단위 3종류의 유닛으로 전투.
    /// <summary>
    /// Each achievement constant's value must differ from every other, because
    /// GetAchievementType(string) uses them as case labels and a duplicate label fails to compile.
    /// </summary>
    public const string ACHIEVEMENT_MULTI5 = "YOUR_ACHIEVEMENT_ID_MULTI5"; // 단위 5종류의 유닛으로 전투.
    public const string ACHIEVEMENT_MULTI6 = "YOUR_ACHIEVEMENT_ID_MULTI6"; // 단위 6종류의 유닛으로 전투.
    public const string ACHIEVEMENT_MULTI7 = "YOUR_ACHIEVEMENT_ID_MULTI7"; // 단위 7종류의 유닛으로 전투.

    // 기사단장 레벨.
    public const string ACHIEVEMENT_HERO10 = "YOUR_ACHIEVEMENT_ID_HERO10"; // 기사단장 레벨 10.
    /// <summary>
    /// Each Hero constant pairs with the SocialConst value carrying the same number, e.g.
    /// ACHIEVEMENT_HERO30 with AchievementType.Hero30, in both switches below.
    /// </summary>
    public const string ACHIEVEMENT_HERO30 = "YOUR_ACHIEVEMENT_ID_HERO30"; // 기사단장 레벨 30.
    public const string ACHIEVEMENT_HERO50 = "YOUR_ACHIEVEMENT_ID_HERO50"; // 기사단장 레벨 50.
    public const string ACHIEVEMENT_HERO70 = "YOUR_ACHIEVEMENT_ID_HERO70"; // 기사단장 레벨 70.

    // 도시 건설 갯수.
    public const string ACHIEVEMENT_CITY01 = "YOUR_ACHIEVEMENT_ID_CITY01"; // 도시 건설 1곳.
    /// <summary>
    /// The City constants exist for counts 1, 2, 4 and 10, and each pairs with the enum value of
    /// the same number, e.g. ACHIEVEMENT_CITY04 with City04.
    /// </summary>
    public const string ACHIEVEMENT_CITY02 = "YOUR_ACHIEVEMENT_ID_CITY02"; // 도시 건설 2곳.
    public const string ACHIEVEMENT_CITY04 = "YOUR_ACHIEVEMENT_ID_CITY04"; // 도시 건설 4곳.
    public const string ACHIEVEMENT_CITY10 = "YOUR_ACHIEVEMENT_ID_CITY10"; // 도시 건설 10곳.

    // 사원
    public const string ACHIEVEMENT_SHRINE1 = "YOUR_ACHIEVEMENT_ID_SHRINE1"; // 사원 1곳.
    /// <summary>
    /// The Shrine constants cover counts 1, 2, 3 and 5, each paired in both switches with the enum
    /// value of the same number.
    /// </summary>
    public const string ACHIEVEMENT_SHRINE2 = "YOUR_ACHIEVEMENT_ID_SHRINE2"; // 사원 2곳.
    public const string ACHIEVEMENT_SHRINE3 = "YOUR_ACHIEVEMENT_ID_SHRINE3"; // 사원 3곳.
    public const string ACHIEVEMENT_SHRINE5 = "YOUR_ACHIEVEMENT_ID_SHRINE5"; // 사원 5곳.

    // 단계별 상태
    public const string ACHIEVEMENT_SCORE1 = "YOUR_ACHIEVEMENT_ID_SCORE1";
    /// <summary>
    /// ACHIEVEMENT_SCORE1 to ACHIEVEMENT_SCORE4 pair in order with AchievementType.Score1 to Score4
    /// in both switches.
    /// </summary>
    public const string ACHIEVEMENT_SCORE2 = "YOUR_ACHIEVEMENT_ID_SCORE2";
    public const string ACHIEVEMENT_SCORE3 = "YOUR_ACHIEVEMENT_ID_SCORE3";
    public const string ACHIEVEMENT_SCORE4 = "YOUR_ACHIEVEMENT_ID_SCORE4";

    // 병종별 : 보병
    public const string ACHIEVEMENT_ARMUNIT_INFANTRY1 = "YOUR_ACHIEVEMENT_ID_INFANTRY1"; //.보병 병종 정의 - 1.
    /// <summary>
    /// The five unit-class groups, infantry, archery, cavalry, wizardry and siege, each run from
    /// tier 1 to tier 4 with the tier as the final digit of the name.
    /// </summary>
    public const string ACHIEVEMENT_ARMUNIT_INFANTRY2 = "YOUR_ACHIEVEMENT_ID_INFANTRY2"; //.보병 병종 정의 - 2.
    public const string ACHIEVEMENT_ARMUNIT_INFANTRY3 = "YOUR_ACHIEVEMENT_ID_INFANTRY3"; //.보병 병종 정의 - 3.
    public const string ACHIEVEMENT_ARMUNIT_INFANTRY4 = "YOUR_ACHIEVEMENT_ID_INFANTRY4"; //.보병 병종 정의 - 4.

    // 병종별 : 궁수
    public const string ACHIEVEMENT_ARMUNIT_ARCHERY1 = "YOUR_ACHIEVEMENT_ID_ARCHERY1"; //.궁수 병종 정의 - 1.
    public const string ACHIEVEMENT_ARMUNIT_ARCHERY2 = "YOUR_ACHIEVEMENT_ID_ARCHERY2"; //.궁수 병종 정의 - 2.
    public const string ACHIEVEMENT_ARMUNIT_ARCHERY3 = "YOUR_ACHIEVEMENT_ID_ARCHERY3"; //.궁수 병종 정의 - 3.
    public const string ACHIEVEMENT_ARMUNIT_ARCHERY4 = "YOUR_ACHIEVEMENT_ID_ARCHERY4"; //.궁수 병종 정의 - 4.

    // 병종별 : 기병
    public const string ACHIEVEMENT_ARMUNIT_CAVALRY1 = "YOUR_ACHIEVEMENT_ID_CAVALRY1"; //.기병 병종 정의 - 1.
    public const string ACHIEVEMENT_ARMUNIT_CAVALRY2 = "YOUR_ACHIEVEMENT_ID_CAVALRY2"; //.기병 병종 정의 - 2.
    public const string ACHIEVEMENT_ARMUNIT_CAVALRY3 = "YOUR_ACHIEVEMENT_ID_CAVALRY3"; //.기병 병종 정의 - 3.
    public const string ACHIEVEMENT_ARMUNIT_CAVALRY4 = "YOUR_ACHIEVEMENT_ID_CAVALRY4"; //.기병 병종 정의 - 4.

    // 병종별 : 마법사
    public const string ACHIEVEMENT_ARMUNIT_WIZARDRY1 = "YOUR_ACHIEVEMENT_ID_WIZARDRY1"; //.마법사 병종 정의 - 1.
    public const string ACHIEVEMENT_ARMUNIT_WIZARDRY2 = "YOUR_ACHIEVEMENT_ID_WIZARDRY2"; //.마법사 병종 정의 - 2.
    public const string ACHIEVEMENT_ARMUNIT_WIZARDRY3 = "YOUR_ACHIEVEMENT_ID_WIZARDRY3"; //.마법사 병종 정의 - 3.
    public const string ACHIEVEMENT_ARMUNIT_WIZARDRY4 = "YOUR_ACHIEVEMENT_ID_WIZARDRY4"; //.마법사 병종 정의 - 4.

    // 병종별 : 공성병기
    public const string ACHIEVEMENT_ARMUNIT_SIEGEUNIT1 = "YOUR_ACHIEVEMENT_ID_SIEGEUNIT1"; //.공성병기 병종 정의 - 1.
    public const string ACHIEVEMENT_ARMUNIT_SIEGEUNIT2 = "YOUR_ACHIEVEMENT_ID_SIEGEUNIT2"; //.공성병기 병종 정의 - 2.
    public const string ACHIEVEMENT_ARMUNIT_SIEGEUNIT3 = "YOUR_ACHIEVEMENT_ID_SIEGEUNIT3"; //.공성병기 병종 정의 - 3.
    public const string ACHIEVEMENT_ARMUNIT_SIEGEUNIT4 = "YOUR_ACHIEVEMENT_ID_SIEGEUNIT4"; //.공성병기 병종 정의 - 4.


    // ------------- Event types ; 이벤트 정의.

    // 다이아 구입.
    public const string EVENT_BUYDIA = "YOUR_EVENT_ID_BUYDIA";

    // 퀘스트 보상으로 다이아 획득
    public const string EVENT_GETDIAQUEST = "YOUR_EVENT_ID_GETDIAQUEST";

    // 메시지 확인으로 다이아 획득
    public const string EVENT_GETDIAMESSAGE = "YOUR_EVENT_ID_GETDIAMESSAGE";

    // 땅껍질 번식으로 다이아 획득
    public const string EVENT_GETDIACREAK = "YOUR_EVENT_ID_GETDIACREAK";

    // 기사단장 육성에서 다이아 소모.
    public const string EVENT_USEDIAHEROUPDATE = "YOUR_EVENT_ID_USEDIAHEROUPDATE";

    // 건설 확장에서 다이아 소모
    public const string EVENT_USEDIABUILD = "YOUR_EVENT_ID_USEDIABUILD";

    // 연구 강화에서 다이아 소모.
    public const string EVENT_USEDIARESEARCH = "YOUR_EVENT_ID_USEDIARESEARCH";

    // 병력 증가에서 다이아 소모.
    public const string EVENT_USEDIADRILL = "YOUR_EVENT_ID_USEDIADRILL";

    // 전투 재참여에서 다이아 소모
    public const string EVENT_USEDIAHERORETURN = "YOUR_EVENT_ID_USEDIAHERORETURN";

    // 상인 이용에서 다이아 소모.
    public const string EVENT_USEDIAMERCHANT = "YOUR_EVENT_ID_USEDIAMERCHANT";

    // 상점 이용에서 다이아 소모.
    public const string EVENT_USEDIASHOP = "YOUR_EVENT_ID_USEDIASHOP";



    /// <summary>
    /// 업적 정보 리스트.
    /// </summary>
    private static Dictionary<string, int> achievementList;


    /// <summary>
    /// 리더보드 정보를 반환.
    /// </summary>
    public static string GetLeaderBoardType(SocialConst.LeaderBoardType type)
    {
        // Only Ranking is mapped; every other LeaderBoardType falls to default and yields
        // string.Empty.
        switch (type)
        {
            case SocialConst.LeaderBoardType.Ranking:
                return LEADERBOARD_RANKING;

            default:
                break;
        }

        // Reached only through the default branch, because the one listed case returns directly.
        return string.Empty;
    }

    /// <summary>
    /// Forward achievement mapping: forty enum values each return their constant, and every other
    /// value, including AchievementType.None, falls to default and returns string.Empty.
    /// </summary>
    public static string GetAchievementType(SocialConst.AchievementType type)
    {
        switch (type)
        {
            // Example: Multi5 returns ACHIEVEMENT_MULTI5, and passing that string to the string
            // overload returns Multi5 again.
            case SocialConst.AchievementType.Multi3:
                return ACHIEVEMENT_MULTI3;
            case SocialConst.AchievementType.Multi5:
                return ACHIEVEMENT_MULTI5;
            case SocialConst.AchievementType.Multi6:
                return ACHIEVEMENT_MULTI6;
            case SocialConst.AchievementType.Multi7:
                return ACHIEVEMENT_MULTI7;

            // Hero cases map by level number, so Hero50 returns ACHIEVEMENT_HERO50.
            case SocialConst.AchievementType.Hero10:
                return ACHIEVEMENT_HERO10;
            case SocialConst.AchievementType.Hero30:
                return ACHIEVEMENT_HERO30;
            case SocialConst.AchievementType.Hero50:
                return ACHIEVEMENT_HERO50;
            case SocialConst.AchievementType.Hero70:
                return ACHIEVEMENT_HERO70;

            case SocialConst.AchievementType.City01:
                return ACHIEVEMENT_CITY01;
            case SocialConst.AchievementType.City02:
                return ACHIEVEMENT_CITY02;
            case SocialConst.AchievementType.City04:
                return ACHIEVEMENT_CITY04;
            case SocialConst.AchievementType.City10:
                return ACHIEVEMENT_CITY10;

            case SocialConst.AchievementType.Shrine1:
                return ACHIEVEMENT_SHRINE1;
            case SocialConst.AchievementType.Shrine2:
                return ACHIEVEMENT_SHRINE2;
            case SocialConst.AchievementType.Shrine3:
                return ACHIEVEMENT_SHRINE3;
            case SocialConst.AchievementType.Shrine5:
                return ACHIEVEMENT_SHRINE5;

            // Score cases follow the same one-to-one pattern as the groups above.
            case SocialConst.AchievementType.Score1:
                return ACHIEVEMENT_SCORE1;
            case SocialConst.AchievementType.Score2:
                return ACHIEVEMENT_SCORE2;
            case SocialConst.AchievementType.Score3:
                return ACHIEVEMENT_SCORE3;
            case SocialConst.AchievementType.Score4:
                return ACHIEVEMENT_SCORE4;

            //
            // 병종별.
            //
            case SocialConst.AchievementType.Infantry1:
                // The enum names leave out the ARMUNIT part that the constant names carry, e.g.
                // Infantry1 returns ACHIEVEMENT_ARMUNIT_INFANTRY1.
                return ACHIEVEMENT_ARMUNIT_INFANTRY1;
            case SocialConst.AchievementType.Infantry2:
                return ACHIEVEMENT_ARMUNIT_INFANTRY2;
            case SocialConst.AchievementType.Infantry3:
                return ACHIEVEMENT_ARMUNIT_INFANTRY3;
            case SocialConst.AchievementType.Infantry4:
                return ACHIEVEMENT_ARMUNIT_INFANTRY4;

            case SocialConst.AchievementType.Archery1:
                return ACHIEVEMENT_ARMUNIT_ARCHERY1;
            case SocialConst.AchievementType.Archery2:
                return ACHIEVEMENT_ARMUNIT_ARCHERY2;
            case SocialConst.AchievementType.Archery3:
                return ACHIEVEMENT_ARMUNIT_ARCHERY3;
            case SocialConst.AchievementType.Archery4:
                return ACHIEVEMENT_ARMUNIT_ARCHERY4;

            case SocialConst.AchievementType.Cavalry1:
                return ACHIEVEMENT_ARMUNIT_CAVALRY1;
            case SocialConst.AchievementType.Cavalry2:
                return ACHIEVEMENT_ARMUNIT_CAVALRY2;
            case SocialConst.AchievementType.Cavalry3:
                return ACHIEVEMENT_ARMUNIT_CAVALRY3;
            case SocialConst.AchievementType.Cavalry4:
                return ACHIEVEMENT_ARMUNIT_CAVALRY4;

            case SocialConst.AchievementType.Wizardry1:
                return ACHIEVEMENT_ARMUNIT_WIZARDRY1;
            case SocialConst.AchievementType.Wizardry2:
                return ACHIEVEMENT_ARMUNIT_WIZARDRY2;
            case SocialConst.AchievementType.Wizardry3:
                return ACHIEVEMENT_ARMUNIT_WIZARDRY3;
            case SocialConst.AchievementType.Wizardry4:
                return ACHIEVEMENT_ARMUNIT_WIZARDRY4;

            // Siege tiers 1 to 4 return the SIEGEUNIT constant with the same trailing digit.
            case SocialConst.AchievementType.SiegeUnit1:
                return ACHIEVEMENT_ARMUNIT_SIEGEUNIT1;
            case SocialConst.AchievementType.SiegeUnit2:
                return ACHIEVEMENT_ARMUNIT_SIEGEUNIT2;
            case SocialConst.AchievementType.SiegeUnit3:
                return ACHIEVEMENT_ARMUNIT_SIEGEUNIT3;
            case SocialConst.AchievementType.SiegeUnit4:
                return ACHIEVEMENT_ARMUNIT_SIEGEUNIT4;

            default:
                break;
        }

        // Every constant above is non-empty, so string.Empty here never matches a real achievement
        // ID.
        return string.Empty;
    }

    /// <summary>
    /// Reverse mapping: C# compares the input with each case label by exact, case-sensitive string
    /// equality, so text with different casing or extra spaces returns None, and a null input falls
    /// to default and returns None rather than throwing.
    /// </summary>
    public static SocialConst.AchievementType GetAchievementType(string type)
    {
        // Case labels must be compile-time constants, which is why the achievement IDs are
        // declared const and not static readonly.
        switch (type)
        {
            case ACHIEVEMENT_MULTI3:
                return SocialConst.AchievementType.Multi3;
            case ACHIEVEMENT_MULTI5:
                return SocialConst.AchievementType.Multi5;
            case ACHIEVEMENT_MULTI6:
                return SocialConst.AchievementType.Multi6;
            case ACHIEVEMENT_MULTI7:
                return SocialConst.AchievementType.Multi7;

            case ACHIEVEMENT_HERO10:
                return SocialConst.AchievementType.Hero10;
            case ACHIEVEMENT_HERO30:
                return SocialConst.AchievementType.Hero30;
            case ACHIEVEMENT_HERO50:
                return SocialConst.AchievementType.Hero50;
            case ACHIEVEMENT_HERO70:
                return SocialConst.AchievementType.Hero70;

            case ACHIEVEMENT_CITY01:
                return SocialConst.AchievementType.City01;
            case ACHIEVEMENT_CITY02:
                return SocialConst.AchievementType.City02;
            case ACHIEVEMENT_CITY04:
                return SocialConst.AchievementType.City04;
            case ACHIEVEMENT_CITY10:
                return SocialConst.AchievementType.City10;

            case ACHIEVEMENT_SHRINE1:
                return SocialConst.AchievementType.Shrine1;
            case ACHIEVEMENT_SHRINE2:
                return SocialConst.AchievementType.Shrine2;
            case ACHIEVEMENT_SHRINE3:
                return SocialConst.AchievementType.Shrine3;
            case ACHIEVEMENT_SHRINE5:
                return SocialConst.AchievementType.Shrine5;

            case ACHIEVEMENT_SCORE1:
                return SocialConst.AchievementType.Score1;
            case ACHIEVEMENT_SCORE2:
                return SocialConst.AchievementType.Score2;
            case ACHIEVEMENT_SCORE3:
                return SocialConst.AchievementType.Score3;
            case ACHIEVEMENT_SCORE4:
                return SocialConst.AchievementType.Score4;

            //
            // 병종별.
            //
            case ACHIEVEMENT_ARMUNIT_INFANTRY1:
                // Example: ACHIEVEMENT_ARMUNIT_INFANTRY3 returns AchievementType.Infantry3, the
                // inverse of the matching case in the enum overload.
                return SocialConst.AchievementType.Infantry1;
            case ACHIEVEMENT_ARMUNIT_INFANTRY2:
                return SocialConst.AchievementType.Infantry2;
            case ACHIEVEMENT_ARMUNIT_INFANTRY3:
                return SocialConst.AchievementType.Infantry3;
            case ACHIEVEMENT_ARMUNIT_INFANTRY4:
                return SocialConst.AchievementType.Infantry4;

            case ACHIEVEMENT_ARMUNIT_ARCHERY1:
                return SocialConst.AchievementType.Archery1;
            case ACHIEVEMENT_ARMUNIT_ARCHERY2:
                return SocialConst.AchievementType.Archery2;
            case ACHIEVEMENT_ARMUNIT_ARCHERY3:
                return SocialConst.AchievementType.Archery3;
            case ACHIEVEMENT_ARMUNIT_ARCHERY4:
                return SocialConst.AchievementType.Archery4;

            case ACHIEVEMENT_ARMUNIT_CAVALRY1:
                return SocialConst.AchievementType.Cavalry1;
            case ACHIEVEMENT_ARMUNIT_CAVALRY2:
                return SocialConst.AchievementType.Cavalry2;
            case ACHIEVEMENT_ARMUNIT_CAVALRY3:
                return SocialConst.AchievementType.Cavalry3;
            case ACHIEVEMENT_ARMUNIT_CAVALRY4:
                return SocialConst.AchievementType.Cavalry4;

            case ACHIEVEMENT_ARMUNIT_WIZARDRY1:
                return SocialConst.AchievementType.Wizardry1;
            case ACHIEVEMENT_ARMUNIT_WIZARDRY2:
                return SocialConst.AchievementType.Wizardry2;
            case ACHIEVEMENT_ARMUNIT_WIZARDRY3:
                return SocialConst.AchievementType.Wizardry3;
            case ACHIEVEMENT_ARMUNIT_WIZARDRY4:
                return SocialConst.AchievementType.Wizardry4;

            // Each siege constant returns the SiegeUnit value with the same trailing digit,
            // mirroring the enum overload.
            case ACHIEVEMENT_ARMUNIT_SIEGEUNIT1:
                return SocialConst.AchievementType.SiegeUnit1;
            case ACHIEVEMENT_ARMUNIT_SIEGEUNIT2:
                return SocialConst.AchievementType.SiegeUnit2;
            case ACHIEVEMENT_ARMUNIT_SIEGEUNIT3:
                return SocialConst.AchievementType.SiegeUnit3;
            case ACHIEVEMENT_ARMUNIT_SIEGEUNIT4:
                return SocialConst.AchievementType.SiegeUnit4;

            // Leaderboard and event strings are not listed, so passing LEADERBOARD_RANKING or
            // EVENT_BUYDIA here also returns None.
            default:
                break;
        }

        // None is never returned for a listed achievement string, so it marks input that matched
        // no case.
        return SocialConst.AchievementType.None;
    }
}
