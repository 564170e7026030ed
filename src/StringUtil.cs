/*
 * Static helpers that turn game state into display strings for NGUI labels, wrapping values in
 * [RRGGBB] ... [-] colour tags that show whether a condition is met or lacking. Text pieces mostly
 * come from GL.Inst.LocalStringMgr lookups keyed by ButtonStringType or MessageStringType, and
 * many methods only map one enum to such a key before the lookup. The requirement builders share
 * one layout: colour tag, title, delimiter, current/required value, a status word in parentheses
 * and the closing tag. The quest end-condition builders call them once per condition and join the
 * lines with line feeds. Numbers pass through GetCountString, which shortens large values with K,
 * M, G or T against a limit the caller gives. The rest covers comma lists, Base64, regex patterns,
 * input checks, URL token substitution and hero state labels picked by ordered checks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

public class StringUtil
{
    /// <summary>
    /// Suffix marks for GetCountString, one per division of the count by 1000: K means the shown
    /// number was divided once, M twice, G three times and T four times.
    /// </summary>
    private const string MARK_KILO = "K";
    private const string MARK_MEGA = "M";
    private const string MARK_GIGA = "G";
    private const string MARK_TERA = "T";

    /// <summary>
    /// Formats the full count with N0, which groups the digits and shows no decimals, using the
    /// current culture's separators; 1234567 gives 1,234,567 where the group separator is a comma.
    /// Unlike the overloads that take a countMax, this one never abbreviates.
    /// </summary>
    public static string GetCountString(long count)
    {
        return string.Format("{0:N0}", count);
    }

    /// <summary>
    /// Prefixes '+' only when the caller asks for it and the count is strictly positive. Zero and
    /// negative counts go straight to the abbreviating overload, which adds its own minus sign for
    /// negatives. Example: countMax 999, count 1500 with the mark gives +1K.
    /// </summary>
    public static string GetCountString(long countMax, long count, bool isPlusMark)
    {
        if (isPlusMark && count > 0)
        {
            // Adding a char to a string concatenates the character itself, not its numeric code,
            // so the result is a string that starts with '+'.
            return '+' + GetCountString(countMax, count);
        }
        else
        {
            return GetCountString(countMax, count);
        }
    }

    /// <summary>
    /// Shows the required amount, abbreviated against countMax, inside an NGUI colour span. The
    /// lack colour is used when the held amount is below the requirement, otherwise the default
    /// resources colour; equal amounts count as enough. The held amount only picks the colour and
    /// is never printed.
    /// </summary>
    public static string GetCountString(long countMax, long reqCount, long haveCount)
    {
        bool isLack = haveCount < reqCount;
        string countStr = GetCountString(countMax, reqCount);
        string startStr = NGUIColorStartSimbol(isLack ? CLConst.LACK_CONDITION_COLOR : CLConst.DEFAULT_RESOURCES_COLOR);
        string endStr = NGUIColorEndSimbol();

        return string.Format("{0}{1}{2}", startStr, countStr, endStr);
    }

    /// <summary>
    /// Abbreviates a count so it fits a display width set by countMax. The first division by 1000
    /// happens once the magnitude exceeds countMax; each further division happens only while the
    /// value still exceeds countMax / 10. Example: countMax 999, count 1234567 becomes 1234 with K,
    /// then 1 with M because 1234 &gt; 99, and 1 is not above 99, so the result is 1M. With
    /// countMax 9999 and 12345 the result is 12K.
    /// </summary>
    public static string GetCountString(long countMax, long count)
    {
        string mark = string.Empty;

        // The flag is set for negative counts so the sign can be restored after the work on the
        // magnitude. Math.Abs throws OverflowException for long.MinValue, because its magnitude
        // has no long value.
        bool isPlus = count < 0;

        count = Math.Abs(count);

        // The nested checks stop at T, so a value that is still above countMax / 10 after four
        // divisions is printed with T and more digits than the limit suggests.
        if (count > countMax)
        {
            // Integer division truncates toward zero, so 1999 becomes 1 and the K value never
            // rounds up.
            count = count / 1000;
            mark = MARK_KILO;
            // Later steps compare against countMax / 10, which also truncates: countMax 999 gives
            // 99, so a thousands value of 100 or more moves on to M.
            if (count > countMax / 10)
            {
                count = count / 1000;
                mark = MARK_MEGA;
                if (count > countMax / 10)
                {
                    count = count / 1000;
                    mark = MARK_GIGA;
                    if (count > countMax / 10)
                    {
                        count = count / 1000;
                        mark = MARK_TERA;
                    }
                }
            }
        }

        // Puts the sign back after truncation, so -1500 with countMax 999 prints -1K. A negative
        // value that truncates to zero prints as 0 with its mark.
        count *= isPlus ? -1 : 1;

        // N0 adds group separators to whatever remains, so a wide countMax such as 999999999 still
        // prints 1,500,000K for 1,500,000,000, since 1,500,000 is not above 99,999,999.
        return string.Format("{0:N0}{1}", count, mark);
    }

    /// <summary>
    /// A rank of zero or below shows the no-info symbol '-'. A positive rank is printed in full
    /// with group separators.
    /// </summary>
    public static string GetRankString(long count)
    {
        if (count > 0) return GetCountString(count);
        else return GetNoInfoSimbol();
    }

    /// <summary>
    /// Splits on every comma, with no trimming and no quote handling. An empty string yields a
    /// one-element array holding an empty string, and a null string throws NullReferenceException.
    /// CommaStringSplit is the quote-aware variant.
    /// </summary>
    public static string[] stringToArray(string str)
    {
        return str.Split(',');
    }

    /// <summary>
    /// Converts each int with its default ToString and joins the results with commas, which is the
    /// form stringToArray splits back. For example {1, 2, 3} becomes 1,2,3, and an empty array
    /// becomes an empty string.
    /// </summary>
    public static string arrayToString(int[] intArray)
    {
        string[] stringArray = Array.ConvertAll<int, string>(intArray, element => { return element.ToString(); });

        return arrayToString(stringArray);
    }

    /// <summary>
    /// Long counterpart of the int overload: it joins the ToString value of each element with
    /// commas.
    /// </summary>
    public static string arrayToString(long[] intArray)
    {
        string[] stringArray = Array.ConvertAll<long, string>(intArray, element => { return element.ToString(); });

        return arrayToString(stringArray);
    }

    /// <summary>
    /// string.Join puts commas only between elements, so no trailing comma appears; null elements
    /// become empty fields.
    /// </summary>
    public static string arrayToString(string[] stringArray)
    {
        return string.Join(",", stringArray);
    }

    /// <summary>
    /// Splits only on commas outside double-quoted sections. The lookahead accepts a comma only
    /// when the rest of the string holds an even number of quote characters. Example: a,"b,c",d
    /// splits into a, "b,c" and d, and the quote characters stay in the fields. With an unbalanced
    /// quote, the commas before it see an odd count and are not split.
    /// </summary>
    public static string[] CommaStringSplit(string str)
    {
        return Regex.Split(str, @",(?=(?:[^\""]*\""[^\""]*\"")*[^\""]*$)");
    }

    /// <summary>
    /// Returns the text strictly between the first startWord and the first endWord after it, or an
    /// empty string when either is missing. The search for endWord starts after startWord, so the
    /// two words may be equal. Example: text a&lt;b&gt;c with start &lt; and end &gt; gives b.
    /// String.IndexOf with a string argument compares using the current culture.
    /// </summary>
    public static string GetPartString(string text, string startWord, string endWord)
    {
        string returnString = string.Empty;
        // 시작 단어 순번
        int startNum = text.IndexOf(startWord);

        if (startNum != -1)
        {
            // Moving past the start word keeps it out of the result and stops the end search from
            // matching inside it.
            startNum += startWord.Length;

            // 종료 단어 순번
            int endNum = text.IndexOf(endWord, startNum);

            // 부분 문구 반환
            if (endNum != -1)
            {
                // The length is the distance from the end of the start word to the start of the
                // end word. It is zero when the two touch, which gives an empty string just like
                // the not-found case.
                returnString = text.Substring(startNum, endNum - startNum);
            }
        }

        return returnString;
    }

    // UILabel을 사용하여 글자수에 맞춰 자르는 기능이 있지만 번역의 문제로 인해 직접 구현한다.
    public static void SetCroppedString(UILabel uiLabel, string source)
    {
        // Uses NGUI UILabel.processedText, the text the label will actually show after its own
        // fitting, to detect overflow. If it already equals the source, the full text fits and
        // nothing else happens. Otherwise the loop drops one trailing character per pass, adds two
        // dots and sets the label again, until the processed text matches that attempt. If the
        // text shrinks to empty, the next Substring call receives length -1 and throws
        // ArgumentOutOfRangeException.
        uiLabel.text = source;

        // string.Equals compares ordinally, so any difference NGUI makes to the text, not only
        // cropping, starts the trimming loop.
        if (!uiLabel.processedText.Equals(source))
        {
            string fullString = source;

            // The condition is checked again after each assignment, so the loop ends on the first
            // attempt whose processed text matches it exactly, trailing dots included.
            while (!uiLabel.processedText.Equals(fullString))
            {
                source = source.Substring(0, source.Length - 1);
                fullString = string.Format("{0}..", source);
                uiLabel.text = fullString;
            }
        }
    }

    /// <summary>
    /// Builds a compact duration. With at least one whole day it shows the days and, if nonzero,
    /// the hours using looked-up unit words, and drops minutes and seconds. Below a day it shows
    /// zero-padded HH:MM:SS. Example: 1 day 0 hours 30 minutes gives 1 plus the day word only; 5 h
    /// 4 m 3 s gives 05:04:03. Hours never exceed 23 here, so the clock form stays two digits.
    /// </summary>
    public static string GetBuildTimeString(TimeSpan timeSpan)
    {
        string myBuildingTimeStr = string.Empty;

        if (timeSpan.TotalSeconds >= 0)
        {
            if (timeSpan.Days > 0)
            {
                // Unit words are looked up only on the day path; the clock format below needs
                // none.
                string dayStr = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.TimeDay);
                string hourStr = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.TimeHour);

                if (timeSpan.Hours > 0)
                    myBuildingTimeStr = string.Format("{0}{1} {2}{3}", timeSpan.Days, dayStr, timeSpan.Hours, hourStr);
                else
                    myBuildingTimeStr = string.Format("{0}{1}", timeSpan.Days, dayStr);
            }
            else
            {
                myBuildingTimeStr = string.Format("{0:00}:{1:00}:{2:00}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
            }
        }
        else
        {
            // Reached for any span below zero, even a fraction: TotalSeconds is a double, so -0.5
            // seconds lands here.
            myBuildingTimeStr = "00:00:00";
        }

        return myBuildingTimeStr;
    }

    /// <summary>
    /// Lists each nonzero component from days down to seconds with its looked-up unit word. Every
    /// part after days is preceded by a space, so a span without days starts with a space.
    /// Milliseconds are ignored. Example: 90 seconds gives ' 1' plus the minute word and ' 30' plus
    /// the second word. Negative spans show no component, since none of their parts is above zero.
    /// </summary>
    public static string GetTextTime(TimeSpan timeSpan)
    {
        StringBuilder sb = new StringBuilder();

        // Days get no leading space because they always come first when present.
        if (timeSpan.Days > 0)
        {
            sb.AppendFormat("{0}{1}", timeSpan.Days, GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.TimeDay));
        }

        if (timeSpan.Hours > 0)
        {
            sb.AppendFormat(" {0}{1}", timeSpan.Hours, GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.TimeHour));
        }

        if (timeSpan.Minutes > 0)
        {
            sb.AppendFormat(" {0}{1}", timeSpan.Minutes, GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.TimeMinute));
        }

        if (timeSpan.Seconds > 0)
        {
            sb.AppendFormat(" {0}{1}", timeSpan.Seconds, GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.TimeSecond));
        }

        // Tested on TotalSeconds rather than Seconds, so an exact minute gets no zero-seconds
        // part, while spans under one second, zero and negative spans get ' 0' plus the second
        // word.
        if (timeSpan.TotalSeconds < 1)
        {
            sb.AppendFormat(" 0{0}", GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.TimeSecond));
        }

        return sb.ToString();
    }

    /// <summary>
    /// Maps the shop item type to a resource name. Types other than the four listed leave
    /// ButtonStringType.None, which is still passed to the lookup.
    /// </summary>
    public static string GetShopItemResourceString(GLEnum.ShopItemType itemType)
    {
        GLEnum.ButtonStringType resType = GLEnum.ButtonStringType.None;

        switch (itemType)
        {
            case GLEnum.ShopItemType.Gold:
                resType = GLEnum.ButtonStringType.ResGold;
                break;
            case GLEnum.ShopItemType.Food:
                resType = GLEnum.ButtonStringType.ResFood;
                break;
            case GLEnum.ShopItemType.Wood:
                resType = GLEnum.ButtonStringType.ResWood;
                break;
            case GLEnum.ShopItemType.Iron:
                resType = GLEnum.ButtonStringType.ResIron;
                break;
        }

        return GL.Inst.LocalStringMgr.GetButtonString(resType);
    }

    /// <summary>
    /// Same mapping, keyed by pay type instead of item type; unmatched pay types also fall through
    /// to a None lookup.
    /// </summary>
    public static string GetShopItemResourceString(GLEnum.ShopItemPayType payType)
    {
        GLEnum.ButtonStringType resType = GLEnum.ButtonStringType.None;

        switch(payType)
        {
            case GLEnum.ShopItemPayType.Gold:
                resType = GLEnum.ButtonStringType.ResGold;
                break;
            case GLEnum.ShopItemPayType.Food:
                resType = GLEnum.ButtonStringType.ResFood;
                break;
            case GLEnum.ShopItemPayType.Wood:
                resType = GLEnum.ButtonStringType.ResWood;
                break;
            case GLEnum.ShopItemPayType.Iron:
                resType = GLEnum.ButtonStringType.ResIron;
                break;
        }

        return GL.Inst.LocalStringMgr.GetButtonString(resType);
    }

    /// <summary>
    /// One requirement line for prosperity: colour tag, prosperity label, delimiter, current total
    /// / required, the complete or lack word in parentheses, and the closing tag. Whether the
    /// requirement is met comes from TerritoryData.CheckRequiredProsperityCondition, not from
    /// comparing the two printed numbers here.
    /// </summary>
    public static string GetReqProsperityString(TerritoryData territoryData, int reqProsperity)
    {
        StringBuilder sb = new StringBuilder();
        // The territory decides whether the condition is met; the printed TotalProsperity is read
        // separately afterwards.
        bool isLack = !territoryData.CheckRequiredProsperityCondition(reqProsperity);

        sb.Append(NGUIColorStartSimbol(isLack ? CLConst.LACK_CONDITION_COLOR : CLConst.DEFAULT_CONDITION_COLOR));
        sb.Append(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Prosperity));
        sb.Append(GetDelimiterSimbol(true));
        sb.Append(territoryData.TotalProsperity.ToString());
        sb.Append("/");
        sb.Append(reqProsperity.ToString());
        sb.Append(" ");
        sb.Append(isLack ? GetConditionLackString() : GetConditionCompleteString());
        sb.Append(NGUIColorEndSimbol());

        return sb.ToString();
    }

    /// <summary>
    /// Writes one requirement line per building type in the dictionary, in the dictionary's
    /// enumeration order. Each line shows the building name, the territory's actual level and the
    /// required level, both after the level mark. GetBuildingData(type) is used without a null
    /// check, so every listed type needs building data.
    /// </summary>
    public static string GetReqBuildingString(TerritoryData territoryData, Dictionary<GLEnum.BuildingType, int> reqBuildingDict)
    {
        StringBuilder sb = new StringBuilder();
        int reqLevel = 0;
        bool isLack = false;
        bool isHead = true;

        foreach (GLEnum.BuildingType type in reqBuildingDict.Keys)
        {
            // The None key is skipped before the head check, so it adds neither text nor a
            // separator, and a dictionary holding only None produces an empty string.
            if (type == GLEnum.BuildingType.None) continue;

            // isHead puts a line feed before every entry except the first, so the result has no
            // leading or trailing line break.
            if(isHead) isHead = false;
			else sb.Append(GetLineFeedSimbol());
            
            reqLevel = reqBuildingDict[type];
            isLack = !territoryData.CheckRequiredBuildingCondition(type, reqLevel);

            sb.Append(NGUIColorStartSimbol(isLack ? CLConst.LACK_CONDITION_COLOR : CLConst.DEFAULT_CONDITION_COLOR));
            sb.Append(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqBuilding));
            sb.Append(GetDelimiterSimbol(true));
            // The name comes straight from the building data; the Patrol special case of
            // GetBuildingName is not applied here.
            sb.Append(DM.Inst.GetBuildingData(type).Name);
            sb.Append(" ");
            sb.Append(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.LevelMark));
            sb.Append(territoryData.GetActualBuildingLevel(type).ToString());
            sb.Append("/");
            sb.Append(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.LevelMark));
            sb.Append(reqLevel.ToString());
            sb.Append(" ");
            sb.Append(isLack ? GetConditionLackString() : GetConditionCompleteString());
            sb.Append(NGUIColorEndSimbol());
        }

        return sb.ToString();
    }

    /// <summary>
    /// Uses no category prefix.
    /// </summary>
    public static string GetReqTechString(TerritoryData territoryData, Dictionary<int, int> reqTechDict)
    {
        return GetReqTechString(territoryData, reqTechDict, false);
    }

    /// <summary>
    /// Tech counterpart of the building builder, keyed by tech ID. Without tech data the name part
    /// is left out, but the level comparison is still printed. With showCategory, the name is
    /// preceded by the laboratory tab title for the tech's category in square brackets.
    /// </summary>
    public static string GetReqTechString(TerritoryData territoryData, Dictionary<int, int> reqTechDict, bool showCategory)
    {
        StringBuilder sb = new StringBuilder();

        TechnologyData data = null;
        int reqLevel = 0;
        bool isLack = false;
        bool isHead = true;

        foreach (int id in reqTechDict.Keys)
        {
            // -1 serves as the empty tech key here, as BuildingType.None does in the building
            // builder; it adds no separator either.
            if (id == -1) continue;

            if (isHead) isHead = false;
			else sb.Append(GetLineFeedSimbol());

            data = DM.Inst.GetTechData(id);
            reqLevel = reqTechDict[id];
            isLack = !territoryData.CheckRequiredTechCondition(id, reqTechDict[id]);

            sb.Append(NGUIColorStartSimbol(isLack ? CLConst.LACK_CONDITION_COLOR : CLConst.DEFAULT_CONDITION_COLOR));
            sb.Append(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqTechnology));
            sb.Append(GetDelimiterSimbol(true));

            // Without tech data the line reads label, delimiter and levels only, with no name or
            // category.
            if (data != null)
            {
                if (showCategory)
                {
                    // A None category is shown with the MilitaryTech tab title. The enum is cast
                    // because GetPopupTabTitle receives the category as an int.
                    int category = (int)(data.Category == GLEnum.TechCategory.None ? GLEnum.TechCategory.MilitaryTech : data.Category);
                    sb.AppendFormat("[{0}] ", GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.LaboratoryPopup, category));
                }

                sb.Append(data.Name);
                sb.Append(" ");
            }

            sb.Append(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.LevelMark));
            sb.Append(territoryData.GetActualTechnologyLevel(id).ToString());
            sb.Append("/");
            sb.Append(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.LevelMark));
            sb.Append(reqLevel.ToString());
            sb.Append(" ");
            sb.Append(isLack ? GetConditionLackString() : GetConditionCompleteString());
            sb.Append(NGUIColorEndSimbol());
        }

        return sb.ToString();
    }

    /// <summary>
    /// Builds the title by passing format and args through string.Format, then delegates with an
    /// empty subtitle. The quest builders reach this overload when their first argument is a
    /// number, so a looked-up title acts as a format string whose {0} and {1} slots get the extra
    /// arguments. Arguments beyond the slots are ignored; a slot beyond the arguments throws
    /// FormatException.
    /// </summary>
    public static string GetReqAchieveCountString(long requiredCount, long achieveCount, string format, params object[] args)
    {
        return GetReqAchieveCountString(string.Format(format, args), string.Empty, requiredCount, achieveCount);
    }

    /// <summary>
    /// Shared layout for count requirements: colour tag, title, delimiter, optional subtitle,
    /// achieved / required, status word, closing tag. Both counts use a countMax of 999999999, so
    /// values up to that show in full with group separators and larger ones are abbreviated;
    /// 2,000,000,000 prints as 2,000,000K.
    /// </summary>
    public static string GetReqAchieveCountString(string title, string subTitle, long requiredCount, long achieveCount)
    {
        StringBuilder sb = new StringBuilder();
        // Equal counts count as met; only an achieved count below the required one is lacking.
        bool isLack = achieveCount < requiredCount;

        sb.Append(NGUIColorStartSimbol(isLack ? CLConst.LACK_CONDITION_COLOR : CLConst.DEFAULT_CONDITION_COLOR));
        sb.Append(title);
        sb.Append(GetDelimiterSimbol(true));
        // The subtitle gets its trailing space only when it is present, so an empty subtitle
        // leaves no gap before the counts.
        sb.Append(string.IsNullOrEmpty(subTitle) ? string.Empty : subTitle + " ");
        sb.Append(GetCountString(999999999, achieveCount));
        sb.Append("/");
        sb.Append(GetCountString(999999999, requiredCount));
        sb.Append(" ");
        sb.Append(isLack ? GetConditionLackString() : GetConditionCompleteString());
        sb.Append(NGUIColorEndSimbol());

        return sb.ToString();
    }

    /// <summary>
    /// Colours the line by whether the user has cleared the given mission of the given main quest,
    /// and shows the mission title in square brackets when it has one. No counts are printed; the
    /// status word alone shows completion. The flag is true when the condition is met, so the
    /// default colour comes first in the ternary.
    /// </summary>
    public static string GetReqMainQuestString(string title, QuestData reqQuestData, QuestMissionData reqMissionData)
    {
        string missionTitle = reqMissionData.Title;
        StringBuilder sb = new StringBuilder();
        // Completion is looked up in the user's cleared main missions by quest ID and mission ID
        // together.
        bool isClear = DM.Inst.UserInfoData.IsClearMainMissionID(reqQuestData.ID, reqMissionData.ID);

        sb.Append(NGUIColorStartSimbol(isClear ? CLConst.DEFAULT_CONDITION_COLOR : CLConst.LACK_CONDITION_COLOR));
        sb.Append(title);
        sb.Append(GetDelimiterSimbol(true));
        sb.Append(string.IsNullOrEmpty(missionTitle) ? string.Empty : "[" + missionTitle + "] ");
        sb.Append(isClear ? GetConditionCompleteString() : GetConditionLackString());
        sb.Append(NGUIColorEndSimbol());

        return sb.ToString();
    }

    /// <summary>
    /// Builds the multi-line end-condition text for a user quest, one line per end condition in
    /// list order. Each end type takes its achieved count from one of three sources: the quest's
    /// own counter for the condition ID, live territory or user state, or a yes/no check shown as 0
    /// or 1 out of 1. Prosperity, building, tech and main-quest types reuse their own builders.
    /// With no conditions, the mission message or a default no-condition message is shown instead.
    /// </summary>
    public static string GetQuestEndConditionString(UserQuestData questData)
    {
        // Territory state comes from the quest owner's current territory, not from a territory
        // passed in.
        TerritoryData territoryData = questData.UserInfoData.CurrTerritoryData;
        List<MissionEndCondition> endConditionList = questData.MissionData.GetEndCoditionDataList();
        StringBuilder sb = new StringBuilder();
        bool isHead = true;

        foreach (MissionEndCondition mEndCondition in endConditionList)
        {
            // The separator is added before the switch, so an end type with no case, or a
            // MainQuest condition whose quest or mission data is missing, still adds a line feed
            // and leaves an empty line.
            if (isHead) isHead = false;
            else sb.Append(GetLineFeedSimbol());

            string title = string.Empty;
            string subTitle = string.Empty;
            long achiveCount = 0;
            HeroUnitData heroUnitData = null;

            switch (mEndCondition.EndType)
            {
                // Condition1 holds the required prosperity, cast to int for the prosperity
                // builder.
                case GLEnum.QuestEndType.Prosperity:
                    sb.Append(GetReqProsperityString(territoryData, (int)mEndCondition.Condition1));
                    break;
                // A one-entry dictionary adapts the single condition to the dictionary builder:
                // Condition1 is the building type and Condition2 the required level.
                case GLEnum.QuestEndType.BuildingLevel:
                    Dictionary<GLEnum.BuildingType, int> reqBuildingDict = new Dictionary<GLEnum.BuildingType, int>();
                    reqBuildingDict.Add((GLEnum.BuildingType)mEndCondition.Condition1, mEndCondition.Condition2);
                    sb.Append(GetReqBuildingString(territoryData, reqBuildingDict));
                    break;
                // Same adaptation for technology: Condition1 is the tech ID, Condition2 the level,
                // and the category prefix is turned on.
                case GLEnum.QuestEndType.TechLevel:
                    Dictionary<int, int> reqTechDict = new Dictionary<int, int>();
                    reqTechDict.Add((int)mEndCondition.Condition1, mEndCondition.Condition2);
                    sb.Append(GetReqTechString(territoryData, reqTechDict, true));
                    break;
                // Condition1 selects the arm unit whose name becomes the subtitle (empty if there
                // is no data), and Condition2 is the required count. Progress comes from the quest
                // counter.
                case GLEnum.QuestEndType.ArmUnit:
                    ArmUnitData armUnitData = DM.Inst.GetArmUnitData((int)mEndCondition.Condition1);
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqArmUnit);
                    subTitle = armUnitData == null ? string.Empty : armUnitData.Name;
                    // While the quest IsNew, the counter is not read and 0 is shown; the same rule
                    // applies to every counter-based case below.
                    achiveCount = questData.IsNew ? 0 : questData.GetConditionCount(mEndCondition.ID );
                    sb.Append(GetReqAchieveCountString(title, subTitle, mEndCondition.Condition2, achiveCount));
                    break;
                // Counter-based types such as this one use Condition1 as the required count and
                // pass an empty subtitle.
                case GLEnum.QuestEndType.CrackCount:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqCrack);
                    achiveCount = questData.IsNew ? 0 : questData.GetConditionCount(mEndCondition.ID );
                    sb.Append(GetReqAchieveCountString(title, subTitle, (int)mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.BigCrackCount:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqBigCrack);
                    achiveCount = questData.IsNew ? 0 : questData.GetConditionCount(mEndCondition.ID );
                    sb.Append(GetReqAchieveCountString(title, subTitle, (int)mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.ExplorationCount:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqExploration);
                    achiveCount = questData.IsNew ? 0 : questData.GetConditionCount(mEndCondition.ID );
                    sb.Append(GetReqAchieveCountString(title, subTitle, (int)mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.TradeCount:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqTrade);
                    achiveCount = questData.IsNew ? 0 : questData.GetConditionCount(mEndCondition.ID );
                    sb.Append(GetReqAchieveCountString(title, subTitle, (int)mEndCondition.Condition1, achiveCount));
                    break;
                // Reads the territory's current hired hero count instead of a quest counter, so
                // the number does not depend on IsNew.
                case GLEnum.QuestEndType.HeroCount:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqHero);
                    achiveCount = territoryData.HiredHeroCount;
                    sb.Append(GetReqAchieveCountString(title, subTitle, (int)mEndCondition.Condition1, achiveCount));
                    break;
                // Yes/no condition: 1 of 1 when the account is not a guest login, otherwise 0 of
                // 1.
                case GLEnum.QuestEndType.CreateGameID:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqGameID);
                    achiveCount = GL.Inst.AccountMgr.IsGuestLogin ? 0 : 1;
                    sb.Append(GetReqAchieveCountString(title, subTitle, 1, achiveCount));
                    break;
                // Resource conditions compare the territory's UI resource counts with Condition1
                // directly; no quest counter is involved.
                case GLEnum.QuestEndType.Gold:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqGold);
                    achiveCount = territoryData.UIGoldCount;
                    sb.Append(GetReqAchieveCountString(title, subTitle, mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.Food:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqFood);
                    achiveCount = territoryData.UIFoodCount;
                    sb.Append(GetReqAchieveCountString(title, subTitle, mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.Wood:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqWood);
                    achiveCount = territoryData.UIWoodCount;
                    sb.Append(GetReqAchieveCountString(title, subTitle, mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.Iron:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqIron);
                    achiveCount = territoryData.UIIronCount;
                    sb.Append(GetReqAchieveCountString(title, subTitle, mEndCondition.Condition1, achiveCount));
                    break;
                // Diamonds, like the elemental counts further down, are read from the user info
                // attached to the territory rather than from the territory itself.
                case GLEnum.QuestEndType.Diamond:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqDiamond);
                    achiveCount = territoryData.UserInfoData.DiamondCount;
                    sb.Append(GetReqAchieveCountString(title, subTitle, mEndCondition.Condition1, achiveCount));
                    break;
                // Review has no count: only the looked-up title is appended, without colour tags
                // or status word.
                case GLEnum.QuestEndType.Review:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqReview);
                    sb.Append(title);
                    break;
                // Guild membership shows 1 of 1 when DM.Inst.GuildData reports a joined guild,
                // otherwise 0 of 1.
                case GLEnum.QuestEndType.Guild:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqGuild);
                    achiveCount = DM.Inst.GuildData.HasJoinedGuild ? 1 : 0;
                    sb.Append(GetReqAchieveCountString(title, subTitle, 1, achiveCount));
                    break;
                // Unlike the ArmUnit case, the achieved count is the territory's current number of
                // that unit, not a quest counter.
                case GLEnum.QuestEndType.ArmUseCount:
                    ArmUnitData useArmUnitData = DM.Inst.GetArmUnitData((int)mEndCondition.Condition1);
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqArmUnitCount);
                    subTitle = useArmUnitData == null ? string.Empty : useArmUnitData.Name;
                    achiveCount = territoryData.GetArmUnitCount((int)mEndCondition.Condition1);
                    sb.Append(GetReqAchieveCountString(title, subTitle, mEndCondition.Condition2, achiveCount));
                    break;
                case GLEnum.QuestEndType.ShrineCount:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqShrineCount);
                    achiveCount = territoryData.ShrineCount;
                    sb.Append(GetReqAchieveCountString(title, subTitle, mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.TradeItemCount:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqTradeItemCount);
                    achiveCount = territoryData.UIGoodsCount;
                    sb.Append(GetReqAchieveCountString(title, subTitle, mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.ScoutingCount:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqScoutingCount);
                    achiveCount = questData.IsNew ? 0 : questData.GetConditionCount(mEndCondition.ID);
                    sb.Append(GetReqAchieveCountString(title, subTitle, mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.Water:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqWater);
                    achiveCount = territoryData.UserInfoData.WaterCount;
                    sb.Append(GetReqAchieveCountString(title, subTitle, mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.Fire:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqFire);
                    achiveCount = territoryData.UserInfoData.FireCount;
                    sb.Append(GetReqAchieveCountString(title, subTitle, mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.Light:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqLight);
                    achiveCount = territoryData.UserInfoData.LightCount;
                    sb.Append(GetReqAchieveCountString(title, subTitle, mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.Wind:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqWind);
                    achiveCount = territoryData.UserInfoData.WindCount;
                    sb.Append(GetReqAchieveCountString(title, subTitle, mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.Earth:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqEarth);
                    achiveCount = territoryData.UserInfoData.EarthCount;
                    sb.Append(GetReqAchieveCountString(title, subTitle, mEndCondition.Condition1, achiveCount));
                    break;
                // Condition1 is the quest ID and Condition2 the mission ID. If either lookup
                // returns null, nothing is appended for this condition.
                case GLEnum.QuestEndType.MainQuest:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqClearMainQuest);
                    QuestData reqQuestData = DM.Inst.GetQuestData((int)mEndCondition.Condition1);

                    if (reqQuestData != null)
                    {
                        QuestMissionData reqQuestMissionData = reqQuestData.GetMissionData(mEndCondition.Condition2);

                        if (reqQuestMissionData != null) sb.Append(GetReqMainQuestString(title, reqQuestData, reqQuestMissionData));
                    }
                    break;
                // Appends a fixed looked-up text with no count, colour or status.
                case GLEnum.QuestEndType.CallHellArmUnit:
                    sb.Append(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.CallHellArmUnitAllShrine));
                    break;
                case GLEnum.QuestEndType.ReceiveReport:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqReport);
                    achiveCount = questData.IsNew ? 0 : questData.GetConditionCount(mEndCondition.ID );
                    sb.Append(GetReqAchieveCountString(title, subTitle, (int)mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.Patrol:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqPatrol);
                    achiveCount = questData.IsNew ? 0 : questData.GetConditionCount(mEndCondition.ID );
                    sb.Append(GetReqAchieveCountString(title, subTitle, (int)mEndCondition.Condition1, achiveCount));
                    break;
                // Daily and Weekly are met once the user has completed a quest of that type, shown
                // as 1 of 1.
                case GLEnum.QuestEndType.Daily:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqDaily);
                    achiveCount = questData.UserInfoData.IsQuestComplete(GLEnum.QuestType.Daily) ? 1 : 0;
                    sb.Append(GetReqAchieveCountString(title, subTitle, 1, achiveCount));
                    break;
                case GLEnum.QuestEndType.Weekly:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqWeekly);
                    achiveCount = questData.UserInfoData.IsQuestComplete(GLEnum.QuestType.Weekly) ? 1 : 0;
                    sb.Append(GetReqAchieveCountString(title, subTitle, 1, achiveCount));
                    break;
                case GLEnum.QuestEndType.MainQuestCount:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqMainQuestCount);
                    achiveCount = questData.IsNew ? 0 : questData.GetConditionCount(mEndCondition.ID );
                    sb.Append(GetReqAchieveCountString(title, subTitle, (int)mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.DailyQuestCount:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqDailyQuestCount);
                    achiveCount = questData.IsNew ? 0 : questData.GetConditionCount(mEndCondition.ID );
                    sb.Append(GetReqAchieveCountString(title, subTitle, (int)mEndCondition.Condition1, achiveCount));
                    break;
                // Calls the format overload: Condition2 is the required hero count, and the
                // looked-up title is a format string whose {0} receives Condition1, the grade.
                case GLEnum.QuestEndType.CollectedHeroGrade:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqCollectedHeroGrade);
                    achiveCount = DM.Inst.GetCollectedGradeHeroCount((int)mEndCondition.Condition1);
                    sb.Append(GetReqAchieveCountString(mEndCondition.Condition2, achiveCount, title, mEndCondition.Condition1));
                    break;
                // Condition1 is a RegionType whose region name fills the title's format slot;
                // Condition2 is the required number of collected heroes from that region.
                case GLEnum.QuestEndType.CollectedHeroArea:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqCollectedHeroArea);
                    achiveCount = DM.Inst.GetCollectedRegionHeroCount((GLEnum.RegionType)mEndCondition.Condition1);
                    subTitle = GetRegionTypeString((GLEnum.RegionType)mEndCondition.Condition1);
                    sb.Append(GetReqAchieveCountString(mEndCondition.Condition2, achiveCount, title, subTitle));
                    break;
                // Condition1 is cast to a HeroLikePosition; its name from GetPositionName fills
                // the title's format slot.
                case GLEnum.QuestEndType.CollectedHeroPosition:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqCollectedHeroPosition);
                    achiveCount = DM.Inst.GetCollectedPositionHeroCount((GLEnum.HeroLikePosition)mEndCondition.Condition1);
                    subTitle = GetPositionName((GLEnum.HeroLikePosition)mEndCondition.Condition1);
                    sb.Append(GetReqAchieveCountString(mEndCondition.Condition2, achiveCount, title, subTitle));
                    break;
                // Condition1 is the hero ID. The achieved value is 1 when that hero is collected,
                // and the hero's name fills the format slot, with Condition2 as the required
                // count.
                case GLEnum.QuestEndType.SpicialHiredHero:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqSpicialHiredHero);
                    achiveCount = DM.Inst.IsCollectedHero((int)mEndCondition.Condition1) ? 1 : 0;
                    heroUnitData = DM.Inst.GetHeroUnitData((int)mEndCondition.Condition1);
                    subTitle = heroUnitData != null ? heroUnitData.Name : string.Empty;
                    sb.Append(GetReqAchieveCountString(mEndCondition.Condition2, achiveCount, title, subTitle));
                    break;
                // The check becomes a 0/1 flag: it is set only when the hero is collected and its
                // level is at least Condition2. An uncollected hero keeps the initial 0.
                case GLEnum.QuestEndType.HeroLevel:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqHeroLevel);
                    if (DM.Inst.IsCollectedHero((int)mEndCondition.Condition1))
                    {
                        achiveCount = DM.Inst.GetCollectedHeroLevel((int)mEndCondition.Condition1) >= (int)mEndCondition.Condition2 ? 1 : 0;
                    }
                    heroUnitData = DM.Inst.GetHeroUnitData((int)mEndCondition.Condition1);
                    subTitle = heroUnitData != null ? heroUnitData.Name : string.Empty;
                    // With 1 as the required count, the line reads 0/1 or 1/1 whatever level is
                    // asked for. The title format receives Condition2 as {0} and the hero name as
                    // {1}.
                    sb.Append(GetReqAchieveCountString(1, achiveCount, title, mEndCondition.Condition2, subTitle));
                    break;
                // Compares the territory's maximum hiring capacity with Condition1.
                case GLEnum.QuestEndType.HiredHeroMax:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqHiredHeroMax);
                    achiveCount = territoryData.HiringHeroMaxCount;
                    sb.Append(GetReqAchieveCountString(title, subTitle, (int)mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.HeroDrill:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqHeroDrill);
                    achiveCount = questData.IsNew ? 0 : questData.GetConditionCount(mEndCondition.ID );
                    sb.Append(GetReqAchieveCountString(title, subTitle, (int)mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.SkillTrans:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqSkillTrans);
                    achiveCount = questData.IsNew ? 0 : questData.GetConditionCount(mEndCondition.ID );
                    sb.Append(GetReqAchieveCountString(title, subTitle, (int)mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.ConstructionCount:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqConstructionCount);
                    achiveCount = questData.IsNew ? 0 : questData.GetConditionCount(mEndCondition.ID );
                    sb.Append(GetReqAchieveCountString(title, subTitle, (int)mEndCondition.Condition1, achiveCount));
                    break;
                // Condition1 is a KingdomLandGroup whose name becomes the subtitle; Condition2 is
                // the required attack count taken from the quest counter.
                case GLEnum.QuestEndType.AttackCount:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqAttackCount);
                    achiveCount = questData.IsNew ? 0 : questData.GetConditionCount(mEndCondition.ID );
                    subTitle = GetKingdomLandGroup((GLEnum.KingdomLandGroup)mEndCondition.Condition1);
                    sb.Append(GetReqAchieveCountString(title, subTitle, mEndCondition.Condition2, achiveCount));
                    break;
                // Compares the territory's village count with Condition1.
                case GLEnum.QuestEndType.VillageCount:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqVillageCount);
                    achiveCount = territoryData.VilCount;
                    sb.Append(GetReqAchieveCountString(title, subTitle, (int)mEndCondition.Condition1, achiveCount));
                    break;
                // Condition1 is the shop item ID. Its name, when found, fills the title's format
                // slot, and Condition2 is the required purchase count.
                case GLEnum.QuestEndType.SpicialBuyItem:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqSpicialBuyItem);
                    achiveCount = questData.IsNew ? 0 : questData.GetConditionCount(mEndCondition.ID);
                    ShopItemData shopItemData = DM.Inst.GetShopItemData((int)mEndCondition.Condition1);
                    if (shopItemData != null) subTitle = shopItemData.Name;
                    sb.Append(GetReqAchieveCountString(mEndCondition.Condition2, achiveCount, title, subTitle));
                    break;
                case GLEnum.QuestEndType.DailyQuestTotal:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqDailyQuestTotal);
                    achiveCount = questData.IsNew ? 0 : questData.GetConditionCount(mEndCondition.ID );
                    sb.Append(GetReqAchieveCountString(title, subTitle, (int)mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.WeeklyQuestTotal:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqWeeklyQuestTotal);
                    achiveCount = questData.IsNew ? 0 : questData.GetConditionCount(mEndCondition.ID );
                    sb.Append(GetReqAchieveCountString(title, subTitle, (int)mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.UnionHeroCount:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqUnionHeroCount);
                    achiveCount = questData.IsNew ? 0 : questData.GetConditionCount(mEndCondition.ID );
                    sb.Append(GetReqAchieveCountString(title, subTitle, (int)mEndCondition.Condition1, achiveCount));
                    break;
                // Hired-hero conditions follow the collected ones, but progress comes from the
                // quest counter; for grade, Condition1 fills the format slot.
                case GLEnum.QuestEndType.HiredHeroGrade:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqHiredHeroGrade);
                    achiveCount = questData.IsNew ? 0 : questData.GetConditionCount(mEndCondition.ID);
                    sb.Append(GetReqAchieveCountString(mEndCondition.Condition2, achiveCount, title, mEndCondition.Condition1));
                    break;
                case GLEnum.QuestEndType.HiredHeroArea:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqHiredHeroArea);
                    achiveCount = questData.IsNew ? 0 : questData.GetConditionCount(mEndCondition.ID);
                    subTitle = GetRegionTypeString((GLEnum.RegionType)mEndCondition.Condition1);
                    sb.Append(GetReqAchieveCountString(mEndCondition.Condition2, achiveCount, title, subTitle));
                    break;
                case GLEnum.QuestEndType.HiredHeroPosition:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqHiredHeroPosition);
                    achiveCount = questData.IsNew ? 0 : questData.GetConditionCount(mEndCondition.ID);
                    subTitle = GetPositionName((GLEnum.HeroLikePosition)mEndCondition.Condition1);
                    sb.Append(GetReqAchieveCountString(mEndCondition.Condition2, achiveCount, title, subTitle));
                    break;
                case GLEnum.QuestEndType.VideoAdViewCount:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqVideoAdViewCount);
                    achiveCount = questData.IsNew ? 0 : questData.GetConditionCount(mEndCondition.ID);
                    sb.Append(GetReqAchieveCountString(title, subTitle, (int)mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.MsgSendSameKingdomCount:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqMsgSendSameKingdomCount);
                    achiveCount = questData.IsNew ? 0 : questData.GetConditionCount(mEndCondition.ID);
                    sb.Append(GetReqAchieveCountString(title, subTitle, (int)mEndCondition.Condition1, achiveCount));
                    break;
            }
        }

        // isHead is still true only when there were no end conditions, because the loop clears it
        // on its first pass. The mission's own message wins over the default one.
        if (isHead)
        {
            if (!string.IsNullOrEmpty(questData.MissionData.Message))
                sb.Append(questData.MissionData.Message);
            else
                sb.Append(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.QuestNoConditionMessage));
        }

        return sb.ToString();
    }

    /// <summary>
    /// Guild quest counterpart of the user quest builder, with the same line layout, IsNew rule and
    /// fallback message. It returns an empty string at once when the player has no guild, since
    /// several cases read member count, shrine count, villages and resources from MyGuild.
    /// </summary>
    public static string GetGuildQuestEndConditionString(GuildSubQuestData questData)
    {
        TerritoryData territoryData = questData.UserInfoData.CurrTerritoryData;
        // MyGuild is read once here; the null check below covers every guild-based case.
        GuildData.MyGuildData myGuild = DM.Inst.GuildData.MyGuild;

        if (myGuild == null) return string.Empty;

        List<MissionEndCondition> endConditionList = questData.MissionData.GetEndCoditionDataList();
        StringBuilder sb = new StringBuilder();
        bool isHead = true;

        foreach (MissionEndCondition mEndCondition in endConditionList)
        {
            if (isHead) isHead = false;
            else sb.Append(GetLineFeedSimbol());

            string title = string.Empty;
            string subTitle = string.Empty;
            string targetKingdomAddress = string.Empty;
            long achiveCount = 0;

            switch (mEndCondition.EndType)
            {
                case GLEnum.QuestEndType.GuildMember:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildQuestMember);
                    // Member and shrine counts are the guild's live totals, compared with
                    // Condition1.
                    achiveCount = myGuild.MemberCount;
                    sb.Append(GetReqAchieveCountString(title, subTitle, mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.GuildTrade:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildQuestTrade);
                    achiveCount = questData.IsNew ? 0 : questData.GetConditionCount(mEndCondition.ID );
                    sb.Append(GetReqAchieveCountString(title, subTitle, (int)mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.GuildArmUnit:
                    ArmUnitData armUnitData = DM.Inst.GetArmUnitData((int)mEndCondition.Condition1);
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildQuestArmUnit);
                    subTitle = armUnitData == null ? string.Empty : armUnitData.Name;
                    achiveCount = questData.IsNew ? 0 : questData.GetConditionCount(mEndCondition.ID );
                    sb.Append(GetReqAchieveCountString(title, subTitle, mEndCondition.Condition2, achiveCount));
                    break;
                case GLEnum.QuestEndType.GuildDailyQuest:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildQuestDailyQuest);
                    achiveCount = questData.IsNew ? 0 : questData.GetConditionCount(mEndCondition.ID);
                    sb.Append(GetReqAchieveCountString(title, subTitle, (int)mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.GuildDailyCrack:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildQuestCrack);
                    achiveCount = questData.IsNew ? 0 : questData.GetConditionCount(mEndCondition.ID );
                    sb.Append(GetReqAchieveCountString(title, subTitle, (int)mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.GuildDailyBigCrack:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildQuestBigCrack);
                    achiveCount = questData.IsNew ? 0 : questData.GetConditionCount(mEndCondition.ID );
                    sb.Append(GetReqAchieveCountString(title, subTitle, (int)mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.GuildShrineCount:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildQuestShrine);
                    achiveCount = myGuild.ShrineCount;
                    sb.Append(GetReqAchieveCountString(title, subTitle, mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.GuildVillageCount:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildQuestVillage);
                    achiveCount = myGuild.MemberVilCount ;
                    sb.Append(GetReqAchieveCountString(title, subTitle, mEndCondition.Condition1, achiveCount));
                    break;
                // Diplomacy conditions also show the target kingdom text stored with the quest
                // condition. When none is stored, the no-target word becomes the subtitle.
                case GLEnum.QuestEndType.GuildScout:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildQuestScout);
                    achiveCount = questData.IsNew ? 0 : questData.GetConditionCount(mEndCondition.ID);
                    targetKingdomAddress = questData.GetConditionData(mEndCondition.ID);
                    subTitle = string.IsNullOrEmpty(targetKingdomAddress) ? GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildQuestNoTarget) : targetKingdomAddress;
                    sb.Append(GetReqAchieveCountString(title, subTitle, mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.GuildAlliance:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildQuestAlliance);
                    achiveCount = questData.IsNew ? 0 : questData.GetConditionCount(mEndCondition.ID);
                    targetKingdomAddress = questData.GetConditionData(mEndCondition.ID);
                    subTitle = string.IsNullOrEmpty(targetKingdomAddress) ? GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildQuestNoTarget) : targetKingdomAddress;
                    sb.Append(GetReqAchieveCountString(title, subTitle, mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.GuildPeace:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildQuestPeace);
                    achiveCount = questData.IsNew ? 0 : questData.GetConditionCount(mEndCondition.ID);
                    targetKingdomAddress = questData.GetConditionData(mEndCondition.ID);
                    subTitle = string.IsNullOrEmpty(targetKingdomAddress) ? GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildQuestNoTarget) : targetKingdomAddress;
                    sb.Append(GetReqAchieveCountString(title, subTitle, mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.GuildWar:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildQuestWar);
                    achiveCount = questData.IsNew ? 0 : questData.GetConditionCount(mEndCondition.ID);
                    targetKingdomAddress = questData.GetConditionData(mEndCondition.ID);
                    subTitle = string.IsNullOrEmpty(targetKingdomAddress) ? GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildQuestNoTarget) : targetKingdomAddress;
                    sb.Append(GetReqAchieveCountString(title, subTitle, mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.GuildArmistice:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildQuestArmistice);
                    achiveCount = questData.IsNew ? 0 : questData.GetConditionCount(mEndCondition.ID);
                    targetKingdomAddress = questData.GetConditionData(mEndCondition.ID);
                    subTitle = string.IsNullOrEmpty(targetKingdomAddress) ? GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildQuestNoTarget) : targetKingdomAddress;
                    sb.Append(GetReqAchieveCountString(title, subTitle, mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.GuildDiamond:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildQuestDiamond);
                    // Guild resource conditions read the guild's stock of that resource through
                    // GetGuildResCount and compare it with Condition1.
                    achiveCount = myGuild.GetGuildResCount(GLEnum.GuildResourceType.Diamond);
                    sb.Append(GetReqAchieveCountString(title, subTitle, mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.GuildGold:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildQuestGold);
                    achiveCount = myGuild.GetGuildResCount(GLEnum.GuildResourceType.Gold);
                    sb.Append(GetReqAchieveCountString(title, subTitle, mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.GuildWater:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildQuestWater);
                    achiveCount = myGuild.GetGuildResCount(GLEnum.GuildResourceType.Water);
                    sb.Append(GetReqAchieveCountString(title, subTitle, mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.GuildFire:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildQuestFire);
                    achiveCount = myGuild.GetGuildResCount(GLEnum.GuildResourceType.Fire);
                    sb.Append(GetReqAchieveCountString(title, subTitle, mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.GuildLight:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildQuestLight);
                    achiveCount = myGuild.GetGuildResCount(GLEnum.GuildResourceType.Light);
                    sb.Append(GetReqAchieveCountString(title, subTitle, mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.GuildWind:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildQuestWind);
                    achiveCount = myGuild.GetGuildResCount(GLEnum.GuildResourceType.Wind);
                    sb.Append(GetReqAchieveCountString(title, subTitle, mEndCondition.Condition1, achiveCount));
                    break;
                case GLEnum.QuestEndType.GuildEarth:
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildQuestEarth);
                    achiveCount = myGuild.GetGuildResCount(GLEnum.GuildResourceType.Earth);
                    sb.Append(GetReqAchieveCountString(title, subTitle, mEndCondition.Condition1, achiveCount));
                    break;
                // Shows only a looked-up string that gets the condition's stored data as an extra
                // argument; no count, colour or status is added.
                case GLEnum.QuestEndType.GuildMemberContribution:
                    subTitle = questData.GetConditionData(mEndCondition.ID);
                    title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildQuestMemeberContribution2, subTitle);
                    sb.Append(title);
                    break;
            }
        }

        if (isHead)
        {
            if (!string.IsNullOrEmpty(questData.MissionData.Message))
            {
                sb.Append(questData.MissionData.Message);
            }
            else
            {
                sb.Append(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.QuestNoConditionMessage));
            }
        }

        return sb.ToString();
    }

    /// <summary>
    /// Short reward names. Resource rewards other than Gold are not listed and return an empty
    /// string, and both random hero card types share one string.
    /// </summary>
    public static string GetRewardTypeString(GLEnum.QuestRewardType rewardType)
    {
        switch (rewardType)
        {
            case GLEnum.QuestRewardType.Reputation:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RewardReputation);
            case GLEnum.QuestRewardType.Diamond:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RewardDiamond);
            case GLEnum.QuestRewardType.TradeGoods:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RewardTradeGoods);
            case GLEnum.QuestRewardType.VIPPoint:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RewardVIPPoint);
            case GLEnum.QuestRewardType.TempleFreeUpdate:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.TempleFreeUpdate);
            case GLEnum.QuestRewardType.HeroDrillCard:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RewardHeroDrillCard);
            case GLEnum.QuestRewardType.Gold:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RewardGold);
            case GLEnum.QuestRewardType.RandomHeroCard:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RewardRandomCard);
            case GLEnum.QuestRewardType.RandomHeroCardMoreGrade:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RewardRandomCard);
        }

        return string.Empty;
    }

    /// <summary>
    /// Fuller names: resources use the Res strings and VIPPoint uses the second VIP string; any
    /// other type returns an empty string. Gold maps to ResGold here but to RewardGold in
    /// GetRewardTypeString.
    /// </summary>
    public static string GetRewardTypeFullString(GLEnum.QuestRewardType rewardType)
    {
        switch (rewardType)
        {
            case GLEnum.QuestRewardType.Gold:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResGold);
            case GLEnum.QuestRewardType.Food:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResFood);
            case GLEnum.QuestRewardType.Wood:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResWood);
            case GLEnum.QuestRewardType.Iron:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResIron);
            case GLEnum.QuestRewardType.Water:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResWater);
            case GLEnum.QuestRewardType.Fire:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResFire);
            case GLEnum.QuestRewardType.Light:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResLight);
            case GLEnum.QuestRewardType.Wind:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResWind);
            case GLEnum.QuestRewardType.Earth:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResEarth);
            case GLEnum.QuestRewardType.Reputation:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RewardReputation);
            case GLEnum.QuestRewardType.Diamond:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RewardDiamond);
            case GLEnum.QuestRewardType.TradeGoods:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RewardTradeGoods);
            case GLEnum.QuestRewardType.VIPPoint:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RewardVIPPoint2);
            case GLEnum.QuestRewardType.TempleFreeUpdate:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.TempleFreeUpdate);
            case GLEnum.QuestRewardType.HeroDrillCard:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RewardHeroDrillCard);
            case GLEnum.QuestRewardType.RandomHeroCard:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RewardRandomCard);
            case GLEnum.QuestRewardType.RandomHeroCardMoreGrade:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RewardRandomCard);
        }

        return string.Empty;
    }

    /// <summary>
    /// Comma-and-space form, e.g. 1, 20, 3 for world 1, kingdom 20, land 3.
    /// </summary>
    public static string GetKingdomLandAddressString(int worldAddr, long kingdomAddr, int landAddr)
    {
        return string.Format("{0}, {1}, {2}", worldAddr, kingdomAddr, landAddr);
    }

    /// <summary>
    /// Colon form built from a territory, e.g. 1:20:3. KingdomLandID is cast to int, so its integer
    /// value is printed.
    /// </summary>
    public static string GetKingdomLandAddressString(TerritoryData territoryData)
    {
        return string.Format("{0}:{1}:{2}", territoryData.WorldAddress, territoryData.KingdomAddress, (int)territoryData.KingdomLandID);
    }

    /// <summary>
    /// Fills the KingdomAddress button string with the world name from ManageData.RealWorldName and
    /// the kingdom number as text.
    /// </summary>
    public static string GetWorldKingdomLandAddressString(int worldAddr, long kingdomAddr)
    {
        return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomAddress, DM.Inst.ManageData.RealWorldName(worldAddr) , kingdomAddr.ToString());
    }

    /// <summary>
    /// Shows resource / convoy point, both abbreviated with maxCount, in the lack colour when the
    /// resource exceeds the convoy point. Equal values are not a lack.
    /// </summary>
    public static string GetKingdomActionConvoyString(long resource, long convoyPoint, long maxCount)
    {
        StringBuilder sb = new StringBuilder();
        bool isLack = resource > convoyPoint;

        sb.Append(NGUIColorStartSimbol(isLack ? CLConst.LACK_CONDITION_COLOR : CLConst.DEFAULT_RESOURCES_COLOR));
        sb.Append(string.Format("{0} / {1}", GetCountString(maxCount, resource), GetCountString(maxCount, convoyPoint)));
        sb.Append(NGUIColorEndSimbol());

        return sb.ToString();
    }

    /// <summary>
    /// Shows only the required food, abbreviated with maxCount, in the lack colour when it exceeds
    /// the food held.
    /// </summary>
    public static string GetKingdomActionFoodString(long requiredCount, long foodCount, long maxCount)
    {
        StringBuilder sb = new StringBuilder();
        bool isLack = requiredCount > foodCount;

        sb.Append(NGUIColorStartSimbol(isLack ? CLConst.LACK_CONDITION_COLOR : CLConst.DEFAULT_RESOURCES_COLOR));
        sb.Append(GetCountString(maxCount, requiredCount));
        sb.Append(NGUIColorEndSimbol());

        return sb.ToString();
    }

    /// <summary>
    /// Multi-line unit breakdown: startMsg, an empty line, then seven lines, each a looked-up
    /// message formatted with the matching unit count. AppendLine adds Environment.NewLine, which
    /// may differ from the "\n" that GetLineFeedSimbol returns. No newline follows the last line.
    /// </summary>
    public static string GetArmUnitTypeString(string startMsg, ArmUnitTypeData armUnitTypeData)
    {
        StringBuilder attackUnitStateString = new StringBuilder();
        attackUnitStateString.Append(startMsg);
        attackUnitStateString.AppendLine();
        attackUnitStateString.AppendLine();
        // Each message is used as a composite format string, so it needs a {0} slot for the count
        // to appear.
        attackUnitStateString.AppendFormat(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.LordInfoArmUnitInfantry), armUnitTypeData.ArmUnitInfantryCount);
        attackUnitStateString.AppendLine();
        attackUnitStateString.AppendFormat(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.LordInfoArmUnitArchery), armUnitTypeData.ArmUnitArcheryCount);
        attackUnitStateString.AppendLine();
        attackUnitStateString.AppendFormat(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.LordInfoArmUnitCavalry), armUnitTypeData.ArmUnitCavalryCount);
        attackUnitStateString.AppendLine();
        attackUnitStateString.AppendFormat(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.LordInfoArmUnitWizardry), armUnitTypeData.ArmUnitWizardryCount);
        attackUnitStateString.AppendLine();
        attackUnitStateString.AppendFormat(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.LordInfoArmUnitSiegeUnit), armUnitTypeData.ArmUnitSiegeUnitCount);
        attackUnitStateString.AppendLine();
        attackUnitStateString.AppendFormat(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.LordInfoArmUnitSpecialForces), armUnitTypeData.ArmUnitSpecialForcesUnitCount);
        attackUnitStateString.AppendLine();
        attackUnitStateString.AppendFormat(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.LordInfoArmUnitTransport), armUnitTypeData.ArmUnitTransportUnitCount);

        return attackUnitStateString.ToString();
    }

    /// <summary>
    /// Turns the RGB channels into a six-digit upper-case hex string for NGUI colour tags, scaling
    /// each 0..1 channel to 0..255 with Mathf.RoundToInt. Alpha is ignored. Example: (1, 0.5, 0)
    /// gives 255, 128, 0, that is FF8000.
    /// </summary>
    public static string GetColorToHexString(Color color)
    {
        return string.Format("{0:X2}{1:X2}{2:X2}", Mathf.RoundToInt(color.r * 255.0f), Mathf.RoundToInt(color.g * 255.0f), Mathf.RoundToInt(color.b * 255.0f));
    }

    /// <summary>
    /// Opens an NGUI colour span as [RRGGBB]. Each builder in this class appends the end tag after
    /// its start tag, so the colour does not run into following text.
    /// </summary>
    public static string NGUIColorStartSimbol(Color color)
    {
        return string.Format("[{0}]", GetColorToHexString(color));
    }

    public static string NGUIColorEndSimbol()
    {
        // The literal [-] closes the most recent NGUI colour span.
        return "[-]";
    }

    public static string GetLineFeedSimbol()
    {
        // A bare line feed joins every requirement and quest line in this class.
        return "\n";
    }

    public static string GetPercentSimbol()
    {
        return "%";
    }

    /// <summary>
    /// true gives space, colon, space; false drops only the trailing space.
    /// </summary>
    public static string GetDelimiterSimbol(bool withSpace = true)
    {
        return withSpace ? " : " : " :";
    }

    public static string GetNoInfoSimbol()
    {
        return "-";
    }

    /// <summary>
    /// Unanchored pattern: word characters, @, word characters, a dot and a two- or three-character
    /// ending of word characters. Used with Regex, it matches such a run anywhere inside longer
    /// text.
    /// </summary>
    public static string GetMailCheckRegexPattern()
    {
        return "\\w+@\\w+\\.\\w{2,3}";
    }

    /// <summary>
    /// Matches an opening colour tag like those from NGUIColorStartSimbol, in either letter case.
    /// The end pattern below matches the literal [-], so together they can find or strip the tags
    /// this class inserts.
    /// </summary>
    public static string GetNGUIColorStartRegexpPattern()
    {
        return "\\[[a-fA-F0-9]{6}\\]";
    }

    public static string GetNGUIColorEndRegexpPattern()
    {
        return "\\[\\-\\]";
    }

    /// <summary>
    /// Encodes the UTF-8 bytes of the text, and GetBase64DecodedString reverses it. Decoding throws
    /// FormatException on input that is not valid Base64; bytes that are not valid UTF-8 decode to
    /// replacement characters.
    /// </summary>
    public static string GetBase64EncodedString(string plainText)
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(plainText));
    }

    public static string GetBase64DecodedString(string encodedText)
    {
        return Encoding.UTF8.GetString(Convert.FromBase64String(encodedText));
    }

    /// <summary>
    /// Status words placed in parentheses after the requirement counts.
    /// </summary>
    private static string GetConditionCompleteString()
    {
        return string.Format("({0})", GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ConditionComplete));
    }

    private static string GetConditionLackString()
    {
        return string.Format("({0})", GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ConditionLack));
    }

    /// <summary>
    /// Guild building counterpart of the building builder. Keys are guild building type numbers and
    /// -1 is skipped. Levels and the check come from guildData.MyGuild, so it needs MyGuild to be
    /// set.
    /// </summary>
    public static string GetReqGuildBuildingString(GuildData guildData, Dictionary<int, GuildBuildingData.ReqBuildingData> reqBuildingDict)
    {
        StringBuilder sb = new StringBuilder();
        int reqLevel = 0;
        bool isLack = false;
        bool isHead = true;

        foreach (int type in reqBuildingDict.Keys)
        {
            if (type == -1) continue;

            if (isHead) isHead = false;
			else sb.Append(GetLineFeedSimbol());

            reqLevel = reqBuildingDict[type].ReqBuildingLevel;
            GuildData.MyGuildData myGuildData = guildData.MyGuild;
            isLack = !myGuildData.CheckRequiredBuildingCondition(type, reqLevel);

            sb.Append(NGUIColorStartSimbol(isLack ? CLConst.LACK_CONDITION_COLOR : CLConst.DEFAULT_CONDITION_COLOR));
            sb.Append(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqBuilding));
            sb.Append(GetDelimiterSimbol(true));
            // Building names come from DM.Inst.GuildCodeData, keyed by the same number as the
            // dictionary.
            sb.Append(DM.Inst.GuildCodeData.GetGuildBuildingData(type).Name);
            sb.Append(" ");
            sb.Append(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.LevelMark));
            sb.Append(myGuildData.GetActualBuildingLevel(type).ToString());
            sb.Append("/");
            sb.Append(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.LevelMark));
            sb.Append(reqLevel.ToString());
            sb.Append(" ");
            sb.Append(isLack ? GetConditionLackString() : GetConditionCompleteString());
            sb.Append(NGUIColorEndSimbol());
        }

        return sb.ToString();
    }

    /// <summary>
    /// Single shrine-count requirement line for the player's guild. MyGuild's own check picks the
    /// colour, so, as with the building variant, MyGuild has to be set.
    /// </summary>
    public static string GetReqGuildShrineString(GuildData guildData, int reqShrineCnt)
    {
        StringBuilder sb = new StringBuilder();
        bool isLack = false;

        GuildData.MyGuildData myGuildData = guildData.MyGuild;
        isLack = !myGuildData.CheckRequiredShrineCountCondition(reqShrineCnt);

        sb.Append(NGUIColorStartSimbol(isLack ? CLConst.LACK_CONDITION_COLOR : CLConst.DEFAULT_CONDITION_COLOR));
        sb.Append(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqShrineCount));
        sb.Append(GetDelimiterSimbol(true));
        sb.Append(myGuildData.ShrineCount.ToString());
        sb.Append("/");
        sb.Append(reqShrineCnt.ToString());
        sb.Append(" ");
        sb.Append(isLack ? GetConditionLackString() : GetConditionCompleteString());
        sb.Append(NGUIColorEndSimbol());

        return sb.ToString();
    }

    /// <summary>
    /// Lists the buff descriptions of a guild building, taken from its level 1 data. With per-guild
    /// building data, each effect flagged IsShrineCountFlag has its value multiplied by the guild's
    /// building count and formatted into the description's {0} slot, while other effects show their
    /// description unchanged. Primary effects come before normal ones, one per line. Example: value
    /// 0.02 with 3 buildings gives 0.06, shown as 6.0% for a percent-type buff.
    /// </summary>
    public static string GetShrineBuffInfoString(GuildData guildData, GuildBuildingData guildBuildingData, GuildData.BuildingLevelData guildDataBuildingLevelData)
    {
        bool isHead = true;
        StringBuilder sb = new StringBuilder();

        // Level 1 is used whatever level the guild's building has; only the building count scales
        // the values.
        GuildBuildingData.LevelData levelData = guildBuildingData.GetLevelData(1);
        if (guildDataBuildingLevelData != null)
        {
            // BuildingCount multiplies every flagged effect, so a count of 0 shows zero values.
            int shrineCount = guildDataBuildingLevelData.BuildingCount;
            foreach (GuildBuildingData.PrimaryEffectData primaryEffectData in levelData.GetPrimaryEffectList())
            {
                // The line feed is added before the description check, so an effect with a missing
                // description still leaves an empty line. The gap is reported through
                // DebugLogWarning with the building name and effect type.
                if (isHead)
                {
                    isHead = false;
                }
                else
                {
                    sb.Append(GetLineFeedSimbol());
                }

                if (primaryEffectData.IsShrineCountFlag)
                {
                    string primaryDesc = guildBuildingData.GetPrimaryEffectDesc(primaryEffectData.EffectType);
                    string buffString = GetGuildBuffString(primaryEffectData.EffectType, primaryEffectData.EffectValue * shrineCount);
                    if (primaryDesc != null)
                    {
                        // The description is looked up again and used as a composite format
                        // string, with the coloured buff text as {0}.
                        sb.AppendFormat(guildBuildingData.GetPrimaryEffectDesc(primaryEffectData.EffectType), buffString);
                    }
                    else
                    {
                        GL.Inst.DebugLogWarning("StringUtil::GetShrineBuffInfoString:: GuildBuilding " + guildBuildingData.Name + " Primary BuffType : '" + primaryEffectData.EffectType + "' Description Empty");
                    }
                }
                else
                {
                    string primaryDesc = guildBuildingData.GetPrimaryEffectDesc(primaryEffectData.EffectType);
                    if (primaryDesc != null)
                    {
                        // Unscaled effects append the description as plain text, so a {0} in it
                        // stays literal.
                        sb.Append(guildBuildingData.GetPrimaryEffectDesc(primaryEffectData.EffectType));
                    }
                    else
                    {
                        GL.Inst.DebugLogWarning("StringUtil::GetShrineBuffInfoString:: GuildBuilding " + guildBuildingData.Name + " Primary BuffType : '" + primaryEffectData.EffectType + "' Description Empty");
                    }
                }
            }
            // isHead carries over from the primary loop, so the first normal effect gets a line
            // feed whenever any primary effect came before it.
            foreach (GuildBuildingData.EffectData effectData in levelData.GetEffectList())
            {
                if (isHead)
                {
                    isHead = false;
                }
                else
                {
                    sb.Append(GetLineFeedSimbol());
                }
                if (effectData.IsShrineCountFlag)
                {
                    string normalDesc = guildBuildingData.GetEffectDesc(effectData.EffectType);
                    string buffString = GetGuildBuffString(effectData.EffectType, effectData.EffectValue * shrineCount);
                    if (normalDesc != null)
                    {
                        sb.AppendFormat(guildBuildingData.GetEffectDesc(effectData.EffectType), buffString);
                    }
                    else
                    {
                        GL.Inst.DebugLogWarning("StringUtil::GetShrineBuffInfoString:: GuildBuilding " + guildBuildingData.Name + " Normal BuffType : '" + effectData.EffectType + "' Description Empty");
                    }
                }
                else
                {
                    string normalDesc = guildBuildingData.GetEffectDesc(effectData.EffectType);
                    if (normalDesc != null)
                    {
                        sb.Append(guildBuildingData.GetEffectDesc(effectData.EffectType));
                    }
                    else
                    {
                        GL.Inst.DebugLogWarning("StringUtil::GetShrineBuffInfoString:: GuildBuilding " + guildBuildingData.Name + " Normal BuffType : '" + effectData.EffectType + "' Description Empty");
                    }
                }
            }
        }
        else
        {
            // Without per-guild data, the ready-made BuffInfo of level 1 is shown as is.
            sb.Append(levelData.BuffInfo);
        }

        return sb.ToString();
    }

    /// <summary>
    /// Formats one buff value inside a colour span: yellow for zero or positive values, red for
    /// negative ones. Count-type buffs print as whole numbers with N0. Rate-type buffs are stored
    /// as fractions and print multiplied by 100 with one decimal and a percent sign. Example: 0.125
    /// prints 12.5%, and 3 for a count buff prints 3. Types without a case produce an empty colour
    /// span.
    /// </summary>
    private static string GetGuildBuffString(GLEnum.GuildBuffEffectType buffType, double buffValue)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(NGUIColorStartSimbol(buffValue >= 0 ? CLConst.TEXT_YELLOW_COLOR : CLConst.TEXT_RED_COLOR));

        switch (buffType)
        {
            case GLEnum.GuildBuffEffectType.PlusGuildMemberCount:
                {
                    sb.Append(buffValue.ToString("N0"));
                }
                break;
            case GLEnum.GuildBuffEffectType.PlusDailyDonationCount:
                {
                    sb.Append(buffValue.ToString("N0"));
                }
                break;
            case GLEnum.GuildBuffEffectType.PlusBlockUserCount:
                {
                    sb.Append(buffValue.ToString("N0"));
                }
                break;
            case GLEnum.GuildBuffEffectType.ReducingGuildBuildingTime:
                {
                    sb.Append((buffValue * 100).ToString("N1"));
                    sb.Append(GetPercentSimbol());
                }
                break;
            case GLEnum.GuildBuffEffectType.PlusGuildConstructionLineCount:
                {
                    sb.Append(buffValue.ToString("N0"));
                }
                break;
            case GLEnum.GuildBuffEffectType.IncreasingResCountPerHour:
                {
                    sb.Append((buffValue * 100).ToString("N1"));
                    sb.Append(GetPercentSimbol());
                }
                break;
            case GLEnum.GuildBuffEffectType.IncreasingResGold:
                {
                    sb.Append((buffValue * 100).ToString("N1"));
                    sb.Append(GetPercentSimbol());
                }
                break;
            case GLEnum.GuildBuffEffectType.IncreasingResFood:
                {
                    sb.Append((buffValue * 100).ToString("N1"));
                    sb.Append(GetPercentSimbol());
                }
                break;
            case GLEnum.GuildBuffEffectType.IncreasingResWood:
                {
                    sb.Append((buffValue * 100).ToString("N1"));
                    sb.Append(GetPercentSimbol());
                }
                break;
            case GLEnum.GuildBuffEffectType.IncreasingResIron:
                {
                    sb.Append((buffValue * 100).ToString("N1"));
                    sb.Append(GetPercentSimbol());
                }
                break;
            case GLEnum.GuildBuffEffectType.IncreasingTradeGoods:
                {
                    sb.Append((buffValue * 100).ToString("N1"));
                    sb.Append(GetPercentSimbol());
                }
                break;
            case GLEnum.GuildBuffEffectType.IncreasingResStorage:
                {
                    sb.Append((buffValue * 100).ToString("N1"));
                    sb.Append(GetPercentSimbol());
                }
                break;
            case GLEnum.GuildBuffEffectType.ReducingDrillTime:
                {
                    sb.Append((buffValue * 100).ToString("N1"));
                    sb.Append(GetPercentSimbol());
                }
                break;
            case GLEnum.GuildBuffEffectType.ReducingResearchTime:
                {
                    sb.Append((buffValue * 100).ToString("N1"));
                    sb.Append(GetPercentSimbol());
                }
                break;
            case GLEnum.GuildBuffEffectType.ReducingBuildingTime:
                {
                    sb.Append((buffValue * 100).ToString("N1"));
                    sb.Append(GetPercentSimbol());
                }
                break;
            case GLEnum.GuildBuffEffectType.IncreasingMovingPoint:
                {
                    sb.Append((buffValue * 100).ToString("N1"));
                    sb.Append(GetPercentSimbol());
                }
                break;
            case GLEnum.GuildBuffEffectType.IncreasingTerritoryWallHitPoint:
                {
                    sb.Append((buffValue * 100).ToString("N1"));
                    sb.Append(GetPercentSimbol());
                }
                break;
            case GLEnum.GuildBuffEffectType.IncreasingArmUnitDrillResIncRate:
                {
                    sb.Append((buffValue * 100).ToString("N1"));
                    sb.Append(GetPercentSimbol());
                }
                break;
            // This type prints the value times 100 with one decimal but adds no percent sign.
            case GLEnum.GuildBuffEffectType.IncreasingBigCrackProbability:
                {
                    sb.Append((buffValue * 100).ToString("N1"));
                }
                break;
            case GLEnum.GuildBuffEffectType.PlusArmUnitDrillLineCount:
                {
                    sb.Append(buffValue.ToString("N0"));
                }
                break;
            case GLEnum.GuildBuffEffectType.PlusTechResearchLineCount:
                {
                    sb.Append(buffValue.ToString("N0"));
                }
                break;
            case GLEnum.GuildBuffEffectType.PlusConstructionLineCount:
                {
                    sb.Append(buffValue.ToString("N0"));
                }
                break;
            case GLEnum.GuildBuffEffectType.ReducingShrineActionInterval:
                {
                    sb.Append((buffValue * 100).ToString("N1"));
                    sb.Append(GetPercentSimbol());
                }
                break;
            case GLEnum.GuildBuffEffectType.ReducingTradingTime:
                {
                    sb.Append((buffValue * 100).ToString("N1"));
                    sb.Append(GetPercentSimbol());
                }
                break;
            case GLEnum.GuildBuffEffectType.IncreasingAllianceTradeGoodsPrice:
                {
                    sb.Append((buffValue * 100).ToString("N1"));
                    sb.Append(GetPercentSimbol());
                }
                break;
            case GLEnum.GuildBuffEffectType.ReducingExplorationTime:
                {
                    sb.Append((buffValue * 100).ToString("N1"));
                    sb.Append(GetPercentSimbol());
                }
                break;
            case GLEnum.GuildBuffEffectType.IncreasingTempleHeroCount:
                {
                    sb.Append((buffValue * 100).ToString("N1"));
                    sb.Append(GetPercentSimbol());
                }
                break;
            case GLEnum.GuildBuffEffectType.ReducingTempleHeroUpdateInterval:
                {
                    sb.Append((buffValue * 100).ToString("N1"));
                    sb.Append(GetPercentSimbol());
                }
                break;
            case GLEnum.GuildBuffEffectType.ReducingBattleReqFood:
                {
                    sb.Append((buffValue * 100).ToString("N1"));
                    sb.Append(GetPercentSimbol());
                }
                break;
            case GLEnum.GuildBuffEffectType.ReducingDimMovementTime:
                {
                    sb.Append((buffValue * 100).ToString("N1"));
                    sb.Append(GetPercentSimbol());
                }
                break;
            case GLEnum.GuildBuffEffectType.IncreasingATKPoint:
                {
                    sb.Append((buffValue * 100).ToString("N1"));
                    sb.Append(GetPercentSimbol());
                }
                break;
            case GLEnum.GuildBuffEffectType.IncreasingHitPoint:
                {
                    sb.Append((buffValue * 100).ToString("N1"));
                    sb.Append(GetPercentSimbol());
                }
                break;
            case GLEnum.GuildBuffEffectType.PlusBattleAttackGroupCount:
                {
                    sb.Append((buffValue * 100).ToString("N1"));
                    sb.Append(GetPercentSimbol());
                }
                break;
            case GLEnum.GuildBuffEffectType.PlusIntelligencePoint:
                {
                    sb.Append((buffValue * 100).ToString("N1"));
                    sb.Append(GetPercentSimbol());
                }
                break;
            case GLEnum.GuildBuffEffectType.IncreasingHeroExpPoint:
                {
                    sb.Append((buffValue * 100).ToString("N1"));
                    sb.Append(GetPercentSimbol());
                }
                break;
            case GLEnum.GuildBuffEffectType.PlusNoneDiplomacyReputationPoint:
                {
                    sb.Append((buffValue * 100).ToString("N1"));
                    sb.Append(GetPercentSimbol());
                }
                break;
            case GLEnum.GuildBuffEffectType.InvalidityNoneDiplomacyReputationPoint:
                {
                    sb.Append((buffValue * 100).ToString("N1"));
                    sb.Append(GetPercentSimbol());
                }
                break;
            case GLEnum.GuildBuffEffectType.ReducingGuildDiplomacyReqInterval:
                {
                    sb.Append((buffValue * 100).ToString("N1"));
                    sb.Append(GetPercentSimbol());
                }
                break;
            default:
                break;
        }
        // The closing tag is added for every type, so the result is always a complete colour span.
        sb.Append(NGUIColorEndSimbol());

        return sb.ToString();
    }

    /// <summary>
    /// Resource name, a space, then the abbreviated count in yellow. Every type except Gold also
    /// gets the ResUnit suffix inside the colour span. Unlisted types look up ButtonStringType.None
    /// for the name.
    /// </summary>
    public static string GuildResourceGetCountString(GLEnum.GuildResourceType guildResType, long countMax, long count)
    {
        StringBuilder sb = new StringBuilder();
        GLEnum.ButtonStringType btnType = GLEnum.ButtonStringType.None;

        switch (guildResType)
        {
            case GLEnum.GuildResourceType.Diamond:
                btnType = GLEnum.ButtonStringType.ResDiamond;
                break;
            case GLEnum.GuildResourceType.Gold:
                btnType = GLEnum.ButtonStringType.ResGold;
                break;
            case GLEnum.GuildResourceType.Water:
                btnType = GLEnum.ButtonStringType.ResWater;
                break;
            case GLEnum.GuildResourceType.Fire:
                btnType = GLEnum.ButtonStringType.ResFire;
                break;
            case GLEnum.GuildResourceType.Light:
                btnType = GLEnum.ButtonStringType.ResLight;
                break;
            case GLEnum.GuildResourceType.Wind:
                btnType = GLEnum.ButtonStringType.ResWind;
                break;
            case GLEnum.GuildResourceType.Earth:
                btnType = GLEnum.ButtonStringType.ResEarth;
                break;
        }
        sb.Append(GL.Inst.LocalStringMgr.GetButtonString(btnType));
        sb.Append(" ");
        sb.Append(NGUIColorStartSimbol(CLConst.TEXT_YELLOW_COLOR));
        sb.Append(GetCountString(countMax, count));
        if (guildResType != GLEnum.GuildResourceType.Gold)
        {
            sb.Append(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResUnit));
        }
        sb.Append(NGUIColorEndSimbol());

        return sb.ToString();
    }

    /// <summary>
    /// count is a fraction and is printed times 100. Fixed mode uses the N format with exactly
    /// pointLength decimals plus group separators. Otherwise a custom 0.## style format shows up to
    /// pointLength decimals and drops trailing zeros. Examples with pointLength 2: 0.5 fixed gives
    /// 50.00%, 0.1 non-fixed gives 10%, and 0.125 non-fixed gives 12.5%. The plus mark appears only
    /// for strictly positive values.
    /// </summary>
    public static string GetPercentString(double count, int pointLength = 0, bool isFixedPoint = false, bool isPlusMark = false)
    {
        StringBuilder sb = new StringBuilder();

        if (isPlusMark && count > 0)
        {
            sb.Append("+");
        }


        if (isFixedPoint)
        {
            // N also inserts group separators, so 12.3456 in fixed mode with 2 decimals gives
            // 1,234.56%.
            string numFormat = string.Format("N{0}", pointLength.ToString());
            sb.Append((count * 100).ToString(numFormat));
        }
        else
        {
            StringBuilder format = new StringBuilder();
            format.Append("0");

            // Builds the custom format: pointLength 0 leaves 0, a rounded whole number; 1 gives
            // 0.# and 2 gives 0.##. The dot is added only before the first #.
            for (int i = 0; i < pointLength; i++)
            {
                if (i == 0) format.Append(".");
                format.Append("#");
            }
            sb.Append((count * 100).ToString(format.ToString()));
        }

        sb.Append(GetPercentSimbol());

        return sb.ToString();
    }

    /// <summary>
    /// Accepts only a non-empty string made entirely of ASCII letters and digits, Hangul syllables,
    /// Hiragana, Katakana or CJK unified ideographs. The ^ and $ anchors make spaces, punctuation
    /// or other scripts fail the whole match. A null input makes Regex.Match throw
    /// ArgumentNullException.
    /// </summary>
    public static bool InputStringValidate(string inputText)
    {
        string input = "^[a-zA-Z0-9\\p{IsHangulSyllables}\\p{IsHiragana}\\p{IsKatakana}\\p{IsCJKUnifiedIdeographs}]+$";

        Match match = Regex.Match(inputText, input);

        return match.Success;
    }
    
    /// <summary>
    /// Returns the enum key rather than text; unmatched button types give None.
    /// </summary>
    public static GLEnum.ButtonStringType GetMainBtnStringType(GLEnum.MainButtonType mainButtonType)
    {
		GLEnum.ButtonStringType btnType = GLEnum.ButtonStringType.None;
		
        switch (mainButtonType)
        {
            case GLEnum.MainButtonType.Territory:
                btnType = GLEnum.ButtonStringType.Main_Territory;
                break;
            case GLEnum.MainButtonType.Kingdom:
                btnType = GLEnum.ButtonStringType.Main_Kingdom;
                break;
            case GLEnum.MainButtonType.World:
                btnType = GLEnum.ButtonStringType.Main_World;
                break;
            case GLEnum.MainButtonType.Building:
                btnType = GLEnum.ButtonStringType.Main_Building;
                break;
            case GLEnum.MainButtonType.Hero:
                btnType = GLEnum.ButtonStringType.Main_Hero;
                break;
            case GLEnum.MainButtonType.Military:
                btnType = GLEnum.ButtonStringType.Main_Military;
                break;
            case GLEnum.MainButtonType.Trade:
                btnType = GLEnum.ButtonStringType.Main_Trade;
                break;
            case GLEnum.MainButtonType.Shop:
                btnType = GLEnum.ButtonStringType.Main_Shop;
                break;
            case GLEnum.MainButtonType.Option:
                btnType = GLEnum.ButtonStringType.Main_Option;
                break;
            case GLEnum.MainButtonType.Guild:
                btnType = GLEnum.ButtonStringType.Main_Guild;
                break;
            case GLEnum.MainButtonType.Quick:
                btnType = GLEnum.ButtonStringType.Main_Quick;
                break;
            case GLEnum.MainButtonType.Ranking:
                btnType = GLEnum.ButtonStringType.Main_Ranking;
                break;
            case GLEnum.MainButtonType.Kakao:
                btnType = GLEnum.ButtonStringType.Main_Kakao;
                break;
            case GLEnum.MainButtonType.Collection:
                btnType = GLEnum.ButtonStringType.Main_Collection;
                break;
		}
		
		return btnType;
    }
    
    /// <summary>
    /// In English the ordinal from GetOderText stands alone. Other languages append a looked-up
    /// rank message after the plain number.
    /// </summary>
    public static string GetRankText(long rank)
    {
        // LanguageCode is compared with Unity's SystemLanguage.English; every other language takes
        // the suffixed path.
        if (DM.Inst.ConfigData.LanguageCode == SystemLanguage.English)
            return GetOderText(rank);

        return GetOderText(rank) + GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildActionTextRank);
    }

    /// <summary>
    /// English ordinals: numbers whose last two digits are 11, 12 or 13 take th; otherwise the last
    /// digit picks st, nd or rd, and every other ending takes th. Examples: 1 gives 1st, 22 gives
    /// 22nd, 112 gives 112th, 1003 gives 1,003rd. Zero and negative values return 0 with no suffix.
    /// Other languages get the number with group separators only.
    /// </summary>
    public static string GetOderText(long cntNum)
    {
        if (DM.Inst.ConfigData.LanguageCode == SystemLanguage.English)
        {
            if (cntNum <= 0)
                return "0";

            // Only the last two digits matter, so 111 falls in the 11 to 13 range just like 11 and
            // takes th.
            long rankMod = cntNum % 100;
            string rankStr = "th";

            if (rankMod < 11 || rankMod > 13)
            {
                long rankSubMod = rankMod % 10;
                if (rankSubMod == 1)
                    rankStr = "st";
                else if (rankSubMod == 2)
                    rankStr = "nd";
                else if (rankSubMod == 3)
                    rankStr = "rd";
            }

            return GetCountString(cntNum) + rankStr;
        }


        return GetCountString(cntNum) ;
    }

    /// <summary>
    /// title은 string, ButtonStringType, MessageStringType 중 하나의 타입, value는 string, ButtonStringType, MessageStringType 중 하나의 타입. 
    /// </summary>
    public static string GetTitleWithValue(object title, object value)
    {
        // title and value each accept a literal string or one of the two string-key enums, which
        // are looked up. Any other type, null included, leaves that part empty. The two parts fill
        // {0} and {1} of the TitleAndValueFormatWithLightYellow format string.
        string localTitle = string.Empty;
        string localValue = string.Empty;

        if (title is string)
        {
            localTitle = (string)title;
        }
        else if (title is GLEnum.ButtonStringType)
        {
            localTitle = GL.Inst.LocalStringMgr.GetButtonString((GLEnum.ButtonStringType)title);
        }
        else if (title is GLEnum.MessageStringType)
        {
            localTitle = GL.Inst.LocalStringMgr.GetMessageString((GLEnum.MessageStringType)title);
        }

        if (value is string)
        {
            localValue = (string)value;
        }
        else if (value is GLEnum.ButtonStringType)
        {
            localValue = GL.Inst.LocalStringMgr.GetButtonString((GLEnum.ButtonStringType)value);
        }
        else if (value is GLEnum.MessageStringType)
        {
            localValue = GL.Inst.LocalStringMgr.GetMessageString((GLEnum.MessageStringType)value);
        }

        return string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.TitleAndValueFormatWithLightYellow), localTitle, localValue);
    }

    /// <summary>
    /// Unlike most mappers here, an unlisted attribute returns an empty string at once instead of
    /// looking up None.
    /// </summary>
    public static string GetItemAttriName(GLEnum.ItemAttribute itemAttr)
    {
        GLEnum.ButtonStringType btnType = GLEnum.ButtonStringType.None;

        switch (itemAttr)
        {
            case GLEnum.ItemAttribute.NoAttribute:
                btnType = GLEnum.ButtonStringType.ItemNoAttr;
                break;
            case GLEnum.ItemAttribute.Light:
                btnType = GLEnum.ButtonStringType.ItemAttrLight;
                break;
            case GLEnum.ItemAttribute.Fire:
                btnType = GLEnum.ButtonStringType.ItemAttrFire;
                break;
            case GLEnum.ItemAttribute.Water:
                btnType = GLEnum.ButtonStringType.ItemAttrWater;
                break;
            case GLEnum.ItemAttribute.Earth:
                btnType = GLEnum.ButtonStringType.ItemAttrEarth;
                break;
            case GLEnum.ItemAttribute.Wind:
                btnType = GLEnum.ButtonStringType.ItemAttrWind;
                break;
            default:
                return string.Empty;
        }

        return GL.Inst.LocalStringMgr.GetButtonString(btnType);
    }

    /// <summary>
    /// Returns the label through an out parameter, which every branch assigns: Close uses the OK
    /// string, and unlisted types get an empty string.
    /// </summary>
    public static void GetItemButtonLabelName(GLEnum.ItemButtonType itemBtnType, out string labelName)
    {
        switch (itemBtnType)
        {
            case GLEnum.ItemButtonType.Equip:
                labelName = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ItemEquip);
                break;
            case GLEnum.ItemButtonType.Unequip:
                labelName = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ItemUnequip);
                break;
            case GLEnum.ItemButtonType.Storage:
                labelName = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ItemStorage);
                break;
            case GLEnum.ItemButtonType.SendHero:
                labelName = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ItemSendHero);
                break;
            case GLEnum.ItemButtonType.Use:
                labelName = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ItemUse);
                break;
            case GLEnum.ItemButtonType.Drop:
                labelName = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ItemDrop);
                break;
            case GLEnum.ItemButtonType.Close:
                labelName = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);
                break;
            case GLEnum.ItemButtonType.Enchant:
                labelName = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ItemEnchant);
                break;
            case GLEnum.ItemButtonType.Decomp:
                labelName = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ItemDecompose);
                break;
            default:
                labelName = string.Empty;
                break;
        }
    }

    /// <summary>
    /// Maps enchant resource types to Res strings; unlisted types look up None.
    /// </summary>
    public static string GetHeroItemResourceString(GLEnum.ItemEnchantResourceType resType)
    {
        GLEnum.ButtonStringType btnType = GLEnum.ButtonStringType.None;

        switch (resType)
        {
            case GLEnum.ItemEnchantResourceType.Fire:
                btnType = GLEnum.ButtonStringType.ResFire;
                break;
            case GLEnum.ItemEnchantResourceType.Light:
                btnType = GLEnum.ButtonStringType.ResLight;
                break;
            case GLEnum.ItemEnchantResourceType.Water:
                btnType = GLEnum.ButtonStringType.ResWater;
                break;
            case GLEnum.ItemEnchantResourceType.Wind:
                btnType = GLEnum.ButtonStringType.ResWind;
                break;
            case GLEnum.ItemEnchantResourceType.Earth:
                btnType = GLEnum.ButtonStringType.ResEarth;
                break;
            case GLEnum.ItemEnchantResourceType.Diamond:
                btnType = GLEnum.ButtonStringType.ResDiamond;
                break;
        }

        return GL.Inst.LocalStringMgr.GetButtonString(btnType);
    }

    // 입력된 원본 URL의 치환문자열을 검색하여 지정된 정보에 연동
    public static string OpenURLStringConvert(string originalUrl)
    {
        // Replaces the first {...} token in the URL with Base64-encoded JSON of user and device
        // values. Only the span from the first { to the first } is used, so the first } must come
        // after the first {; otherwise Substring gets a negative length and throws. Keys are
        // chosen by markers found inside the token: a token containing Nick and SID yields
        // NickName and ServerID entries.
        string convertedUrl = originalUrl;
        string beginToken = "{";
        string endToken = "}";

        // Each brace is found independently by its first occurrence, so one call handles one
        // token.
        int beginTokenIndex = convertedUrl.IndexOf(beginToken);
        int endTokenIndex = convertedUrl.IndexOf(endToken);

        if (beginTokenIndex != -1 && endTokenIndex != -1)
        {
            UserInfoData userData = DM.Inst.UserInfoData;
            TerritoryData territoryData = userData == null ? null : userData.CurrTerritoryData;
            string encodedReplaceData = string.Empty;
            Dictionary<string, object> replaceDataDict = new Dictionary<string, object>();
            // originalStr includes both braces, so the braces go away along with the token when it
            // is replaced.
            string originalStr = convertedUrl.Substring(beginTokenIndex, endTokenIndex - beginTokenIndex + 1);

            // 데이터 정비
            if (userData != null)
            {
                // User-based keys are added only when user info exists. A token with none of the
                // known markers is still replaced, by the encoded result for an empty dictionary.
                if (originalStr.IndexOf("Nick") != -1) replaceDataDict.Add("NickName", userData.NickName);
                if (originalStr.IndexOf("UID") != -1) replaceDataDict.Add("UserID", userData.UserID);
            }
            if(userData != null && originalStr.IndexOf("TrName") != -1)
            {
                // When the token asks for TrName, CurrTerritoryData has to be set, since its Name
                // is read here.
                replaceDataDict.Add("TerritoryName", territoryData.Name);
            }
            // Server, country and language values do not depend on user info and are added
            // whenever their marker appears.
            if (originalStr.IndexOf("SID") != -1) replaceDataDict.Add("ServerID", DM.Inst.ConfigData.ServerID);
            if (originalStr.IndexOf("Country") != -1) replaceDataDict.Add("Country", GL.Inst.DeviceCountryCode);
            if (originalStr.IndexOf("LangCode") != -1) replaceDataDict.Add("LangCode", DM.Inst.ConfigData.LanguageCode);
            
            // The JSON from JsonUtil.JsonSerialize is Base64 encoded as UTF-8. The Base64 text can
            // contain +, / and =, which go into the URL unchanged, and Replace swaps every
            // occurrence of the exact token.
            encodedReplaceData = GetBase64EncodedString(JsonUtil.JsonSerialize(replaceDataDict));
            convertedUrl = convertedUrl.Replace(originalStr, encodedReplaceData);
        }

        return convertedUrl;
    }

    /// <summary>
    /// Needs each VIPBuffEffectType member to have a ButtonStringType member of the same name.
    /// Otherwise Enum.Parse throws ArgumentException, and nothing here catches it, unlike the
    /// Formation, Position and ArmSection lookups.
    /// </summary>
    public static string GetVIPBuffNameString(GLEnum.VIPBuffEffectType vipBuffType)
    {
        GLEnum.ButtonStringType tyep = (GLEnum.ButtonStringType)Enum.Parse(typeof(GLEnum.ButtonStringType), vipBuffType.ToString());

        return GL.Inst.LocalStringMgr.GetButtonString(tyep);
    }

    /// <summary>
    /// Picks a hero's state label by checking conditions in a fixed order and returning the first
    /// one that holds. The order is: the isDispatch flag, lordship in infoData, patrol, the states
    /// that show the lord label, training, shrine exploration, and finally the hero's kingdom
    /// action. Moving a check changes which label wins when several apply. A hero with no kingdom
    /// action is on standby, and an unlisted action type gives an empty string.
    /// </summary>
    static public string GetHeroStateNameString(TerritorySimpleData.TerrInfoData infoData, TerritoryHeroData heroData, bool isDispatch)
    {
        if (isDispatch)
            return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateDispatch);

        // Lordship is judged from infoData's lord hired ID.
        if (infoData.LordHeroHiredID == heroData.HiredID)
            return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateLord);

        UserInfoData userInfoData = DM.Inst.UserInfoData;
        TerritoryData territoryData = userInfoData.CurrTerritoryData;

        // 정찰중.
        if (territoryData.IsPatrolHero(heroData.HiredID) || infoData.IsPatrolHero(heroData.HiredID))
            return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateExploration);

        // Building deployment in the current territory, or not being ready in infoData, also gives
        // the lord label.
        bool cond1 = territoryData.IsHeroDeployedBuilding(heroData.HiredID) || territoryData.IsPatrolHero(heroData.HiredID) || !infoData.IsReadyHero(heroData.HiredID);
        if (cond1)
            return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateLord);

        // Training is checked in both the current territory and infoData.
        if (territoryData.IsTrainingHero(heroData.HiredID) || infoData.IsTrainingHero(heroData.HiredID))
            return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateTraining);

        // 탐색중.
        HeroShrineExpData shrineData = territoryData.GetShirineExploreHero(heroData);
        if (shrineData != null)
        {
            // Exploration counts as ready rather than in progress when its status is None or its
            // end time was never set and still equals DateTime.MinValue.
            if (shrineData.ExplorationStatus == GLEnum.ExplorationStatus.None ||
                DateTime.Compare(shrineData.EndTime, DateTime.MinValue) == 0)
            {
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateShrineExploreReady);
            }
            else
            {
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateShrineExplore);
            }
        }

        // The kingdom action is looked up last, so it decides the label only for heroes that
        // matched none of the territory states above.
        KingdomActionData.ActionData actionData = userInfoData.KingdomActionData.GetActionData(heroData);
        if (actionData == null)
        {
            return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateStandBy);
        }

        switch (actionData.ActionType)
        {
            case GLEnum.KingdomActionType.Attack:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateAttack);

            case GLEnum.KingdomActionType.Scouting:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateScouting);

            case GLEnum.KingdomActionType.Convoy:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateConvey);

            case GLEnum.KingdomActionType.Moving:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateMove);

            case GLEnum.KingdomActionType.Settlement:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateSettlement);

            case GLEnum.KingdomActionType.Dispatch:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateDispatch);

            // Both exploration action types share one label, and DispatchBack uses the plain Move
            // string instead of a HeroState string.
            case GLEnum.KingdomActionType.Exploration:
            case GLEnum.KingdomActionType.TotalExploration:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateExploration);

            case GLEnum.KingdomActionType.DispatchBack:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Move);
            case GLEnum.KingdomActionType.Capture:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateCapture);
            case GLEnum.KingdomActionType.LostBase:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateLostBase);
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Single-territory variant: it uses only the current territory's checks, in the order
    /// dispatch, lord, building or patrol (lord label), training, shrine exploration, then kingdom
    /// action.
    /// </summary>
    static public string GetHeroStateNameString(TerritoryHeroData heroData)
    {
        UserInfoData userInfoData = DM.Inst.UserInfoData;
        TerritoryData territoryData = userInfoData.CurrTerritoryData;

        // 파병 중
        if (territoryData.IsDispatchingHero(heroData))
            return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateDispatch);

        // 군주 성채
        if (territoryData.IsLordHero(heroData))
            return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateLord);

        // In this overload, building deployment and patrol share the lord label; patrol gets no
        // separate exploration label here.
        bool cond2 = territoryData.IsHeroDeployedBuilding(heroData.HiredID) || territoryData.IsPatrolHero(heroData.HiredID);
        if (cond2)
            return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateLord);

        bool cond3 = territoryData.IsTrainingHero(heroData.HiredID);
        if (cond3)
            return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateTraining);

        // 탐색 중
        HeroShrineExpData shrineData = territoryData.GetShirineExploreHero(heroData);
        if (shrineData != null)
        {
            if (shrineData.ExplorationStatus == GLEnum.ExplorationStatus.None ||
                DateTime.Compare(shrineData.EndTime, DateTime.MinValue) == 0)
            {
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateShrineExploreReady);
            }
            else
            {
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateShrineExplore);
            }
        }

        KingdomActionData.ActionData actionData = userInfoData.KingdomActionData.GetActionData(heroData);
        if (actionData == null)
        {
            return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateStandBy);
        }

        switch (actionData.ActionType)
        {
            case GLEnum.KingdomActionType.Attack:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateAttack);

            case GLEnum.KingdomActionType.Scouting:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateScouting);

            case GLEnum.KingdomActionType.Convoy:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateConvey);

            case GLEnum.KingdomActionType.Moving:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateMove);

            case GLEnum.KingdomActionType.Settlement:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateSettlement);

            case GLEnum.KingdomActionType.Dispatch:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateDispatch);

            case GLEnum.KingdomActionType.Exploration:
            case GLEnum.KingdomActionType.TotalExploration:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateExploration);

            case GLEnum.KingdomActionType.DispatchBack:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Move);
            case GLEnum.KingdomActionType.Capture:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateCapture);
            case GLEnum.KingdomActionType.LostBase:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStateLostBase);
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Returns a descriptive message rather than a short label. It checks, in order: any kingdom
    /// action (reported as moving), a hero from another territory, dispatch, hit points at or below
    /// zero, lordship (statue or castle wording by IsShrine), patrol, building, training, corps
    /// membership, shrine exploration, and otherwise waiting. Because any kingdom action is tested
    /// first, a hero on any action reads as moving.
    /// </summary>
    static public string GetHeroStateDescString(TerritoryHeroData heroData)
    {
        UserInfoData userInfoData = DM.Inst.UserInfoData;
        TerritoryData territoryData = userInfoData.CurrTerritoryData;

        KingdomActionData.ActionData actionData = userInfoData.KingdomActionData.GetActionData(heroData);
        if (actionData != null)
        {
            return GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroIsMoving);
        }

        // A hero whose TerritoryID differs from the current territory is reported as elsewhere
        // before any territory-based check runs.
        if (heroData.TerritoryID != territoryData.TerritoryID)
        {
            return GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroIsNotThisTerr);
        }

        if (territoryData.IsDispatchingHero(heroData))
        {
            return GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroIsDispatched);
        }

        // Hit points at or below zero take precedence over lordship and all assignments.
        if (heroData.HitPoint <= 0)
        {
            return GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroIsHurt);
        }

        if (territoryData.LordHeroHiredID == heroData.HiredID)
        {
            return GL.Inst.LocalStringMgr.GetMessageString(territoryData.IsShrine ? GLEnum.MessageStringType.HeroLordOfStatue : GLEnum.MessageStringType.HeroLordOfCastle);
        }

        if (territoryData.IsPatrolHero(heroData.HiredID))
        {
            return GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroIsPatrol);
        }

        if (territoryData.IsHeroDeployedBuilding(heroData.HiredID))
        {
            return GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroIsInBuilding);
        }

        if (territoryData.IsTrainingHero(heroData.HiredID))
        {
            return GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroIsTraining);
        }

        // Corps membership is checked only in this description method; the label methods do not
        // test it.
        HeroCorpsData corpsData = territoryData.GetHeroCorpsData(heroData.HiredID);
        if (corpsData != null)
        {
            return GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroIsCorpsMember);
        }

        HeroShrineExpData shrineData = territoryData.GetShirineExploreHero(heroData);
        if (shrineData != null)
        {
            if (shrineData.ExplorationStatus == GLEnum.ExplorationStatus.None ||
                DateTime.Compare(shrineData.EndTime, DateTime.MinValue) == 0)
            {
                return GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroIsExploreReady);
            }
            else
            {
                return GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroIsExplore);
            }
        }

        return GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroIsWaiting);
    }

    /// <summary>
    /// -1 means no guild building. Both it and a missing building entry give an empty string.
    /// </summary>
    public static string GetKingdomShrineStatueName(int guildBuildingType)
    {
        if (guildBuildingType == -1) return string.Empty;

        GuildBuildingData guildBuildingData = DM.Inst.GuildCodeData.GetGuildBuildingData(guildBuildingType);

        if (guildBuildingData != null) return guildBuildingData.Name;

        return string.Empty;
    }

    /// <summary>
    /// Builds the button string key by putting Formation before the enum value's name and parsing
    /// the result. If no such key exists, the ArgumentException is logged and the None key is
    /// looked up instead.
    /// </summary>
    public static string GetFormationName(GLEnum.HeroFormation formationType)
    {
        GLEnum.ButtonStringType btnType = GLEnum.ButtonStringType.None;
        try
        {
            // The enum name is used as text, so a member named X needs a ButtonStringType member
            // named FormationX.
            string localName = "Formation" + formationType.ToString();
            btnType = (GLEnum.ButtonStringType)Enum.Parse(typeof(GLEnum.ButtonStringType), localName);
        }
        catch (ArgumentException)
        {
            GL.Inst.DebugLog("StringUtil::GetArmSectionName:: GLEnum.ButtonStringType. " + formationType.ToString() + " is not defined");
        }

        return GL.Inst.LocalStringMgr.GetButtonString(btnType);
    }

    /// <summary>
    /// Same name-building pattern with the Position prefix; the hero position quest conditions use
    /// it for their subtitle.
    /// </summary>
    public static string GetPositionName(GLEnum.HeroLikePosition formationType)
    {
        GLEnum.ButtonStringType btnType = GLEnum.ButtonStringType.None;
        try
        {
            string localName = "Position" + formationType.ToString();
            btnType = (GLEnum.ButtonStringType)Enum.Parse(typeof(GLEnum.ButtonStringType), localName);
        }
        catch (ArgumentException)
        {
            GL.Inst.DebugLog("StringUtil::GetArmSectionName:: GLEnum.ButtonStringType. " + formationType.ToString() + " is not defined");
        }

        return GL.Inst.LocalStringMgr.GetButtonString(btnType);
    }

    /// <summary>
    /// Only the four diagonal regions have strings; any other region looks up None.
    /// </summary>
    public static string GetRegionTypeString(GLEnum.RegionType regionType)
    {
        GLEnum.ButtonStringType btnType = GLEnum.ButtonStringType.None;
        switch (regionType)
        {
            case GLEnum.RegionType.NorthWest:
                btnType = GLEnum.ButtonStringType.NorthWest;
                break;
            case GLEnum.RegionType.NorthEast:
                btnType = GLEnum.ButtonStringType.NorthEast;
                break;
            case GLEnum.RegionType.SouthWest:
                btnType = GLEnum.ButtonStringType.SouthWest;
                break;
            case GLEnum.RegionType.SouthEast:
                btnType = GLEnum.ButtonStringType.SouthEast;
                break;
        }

        return GL.Inst.LocalStringMgr.GetButtonString(btnType);
    }

    /// <summary>
    /// Same name-building pattern with the Military prefix, including the logged fallback to None.
    /// </summary>
    public static string GetArmSectionName(GLEnum.ArmSectionType armSectionType)
    {
        GLEnum.ButtonStringType btnType = GLEnum.ButtonStringType.None;
        try
        {
            string localName = "Military" + armSectionType.ToString();
            btnType = (GLEnum.ButtonStringType)Enum.Parse(typeof(GLEnum.ButtonStringType), localName);
        }
        catch (ArgumentException)
        {
            GL.Inst.DebugLog("StringUtil::GetArmSectionName:: GLEnum.ButtonStringType." + armSectionType.ToString() + " is not defined");
        }

        return GL.Inst.LocalStringMgr.GetButtonString(btnType);
    }

    /// <summary>
    /// Unlisted skill types return an empty string without a lookup.
    /// </summary>
    public static string GetHeroSkillType(GLEnum.HeroSkillType skillType)
    {
        switch (skillType)
        {
            case GLEnum.HeroSkillType.HeroLordDomesticBuff:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroLordDomesticBuff);
            case GLEnum.HeroSkillType.HeroCommanderBuff:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroCommanderBuff);
            case GLEnum.HeroSkillType.HeroOwnPassive:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroOwnPassive);
            case GLEnum.HeroSkillType.HeroBuildingDomesticBuff:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroBuildingDomestic);
        }

        return string.Empty;
    }

    /// <summary>
    /// Patrol has its own button string instead of building data. Other types use the building
    /// data's name, or an empty string when there is none.
    /// </summary>
    public static string GetBuildingName(GLEnum.BuildingType buildType)
    {
        if (buildType == GLEnum.BuildingType.Patrol)
            return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.PatrolBuilding);

        BuildingData data = DM.Inst.GetBuildingData(buildType);
        if (data != null)
        {
            return data.Name;
        }

        return string.Empty;
    }

    /// <summary>
    /// Unlisted requirement resource types return an empty string.
    /// </summary>
    public static string GetResourceString(GLEnum.ReqResourceType resType)
    {
        switch (resType)
        {
            case GLEnum.ReqResourceType.Diamond:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResDiamond);
            case GLEnum.ReqResourceType.Gold:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResGold);
            case GLEnum.ReqResourceType.Food:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResFood);
            case GLEnum.ReqResourceType.Wood:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResWood);
            case GLEnum.ReqResourceType.Iron:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResIron);
            case GLEnum.ReqResourceType.Water:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResWater);
            case GLEnum.ReqResourceType.Fire:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResFire);
            case GLEnum.ReqResourceType.Light:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResLight);
            case GLEnum.ReqResourceType.Wind:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResWind);
            case GLEnum.ReqResourceType.Earth:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResEarth);
        }

        return string.Empty;
    }

    /// <summary>
    /// Report types map to their update-time strings, and Shield to its expiry string; unmatched
    /// types look up None.
    /// </summary>
    public static string GetReportString(GLEnum.ReportInfoType infoType)
    {
        GLEnum.ButtonStringType btnType = GLEnum.ButtonStringType.None;
        switch (infoType)
        {
            case GLEnum.ReportInfoType.Trade:
                btnType = GLEnum.ButtonStringType.TradeUpdateTime;
                break;
            case GLEnum.ReportInfoType.Temple:
                btnType = GLEnum.ButtonStringType.TempleUpdateTime;
                break;
            case GLEnum.ReportInfoType.Training:
                btnType = GLEnum.ButtonStringType.TrainingUpdateTime;
                break;
            case GLEnum.ReportInfoType.Shield:
                btnType = GLEnum.ButtonStringType.ShieldExpireTime;
                break;
            case GLEnum.ReportInfoType.Construct:
                btnType = GLEnum.ButtonStringType.ConstructUpdateTime;
                break;
            case GLEnum.ReportInfoType.ArmUnit:
                btnType = GLEnum.ButtonStringType.ArmUnitUpdateTime;
                break;
            case GLEnum.ReportInfoType.Tech:
                btnType = GLEnum.ButtonStringType.TechUpdateTime;
                break;
        }
        return GL.Inst.LocalStringMgr.GetButtonString(btnType);
    }

    /// <summary>
    /// Only Temple has a go-to title; every other type looks up None. GetReportBtnString below
    /// follows the same rule for the button text.
    /// </summary>
    public static string GetReportGoTitleString(GLEnum.ReportInfoType infoType)
    {
        GLEnum.ButtonStringType btnType = GLEnum.ButtonStringType.None;

        switch (infoType)
        {
            case GLEnum.ReportInfoType.Temple:
                btnType = GLEnum.ButtonStringType.TempleGoTitle;
                break;
        }
        return GL.Inst.LocalStringMgr.GetButtonString(btnType);
    }

    public static string GetReportBtnString(GLEnum.ReportInfoType infoType)
    {
        GLEnum.ButtonStringType btnType = GLEnum.ButtonStringType.None;

        switch (infoType)
        {
            case GLEnum.ReportInfoType.Temple:
                btnType = GLEnum.ButtonStringType.TempleGoBtn;
                break;
        }
        return GL.Inst.LocalStringMgr.GetButtonString(btnType);
    }

    /// <summary>
    /// Used as the attack-count subtitle in the quest builder; unlisted groups return an empty
    /// string.
    /// </summary>
    public static string GetKingdomLandGroup(GLEnum.KingdomLandGroup kingdomLandGroup)
    {
        switch (kingdomLandGroup)
        {
            case GLEnum.KingdomLandGroup.Territory:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.LandTerritory);
            case GLEnum.KingdomLandGroup.Shrine:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.LandShrine);
            case GLEnum.KingdomLandGroup.ResVillage:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.LandResVillage);
            case GLEnum.KingdomLandGroup.AbandonTerr:
                return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.LandAbandonTerr);
        }

        return string.Empty;
    }

    /// <summary>
    /// Names a reward and, when it is countable and more than one, appends X and the count with
    /// group separators: Gold with count 5000 gives the gold name followed by X5,000. PreferPoint,
    /// ArmUnit, hero card and HeroItem rewards use the name of the data that RewardTarget selects,
    /// or an empty name when it is missing. Hero cards never show a count, and unlisted types give
    /// an empty name with no count.
    /// </summary>
    public static string GetRewardDescriptionString(CommonRewardBase rewardData)
    {
        GLEnum.QuestRewardType rewardType = rewardData.RewardType;
        string titleStr = string.Empty;
        bool haveCountString = true;
        switch (rewardType)
        {
            case GLEnum.QuestRewardType.Gold:
                titleStr = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResGold);
                break;
            case GLEnum.QuestRewardType.Food:
                titleStr = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResFood);
                break;
            case GLEnum.QuestRewardType.Wood:
                titleStr = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResWood);
                break;
            case GLEnum.QuestRewardType.Iron:
                titleStr = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResIron);
                break;
            case GLEnum.QuestRewardType.Water:
                titleStr = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResWater);
                break;
            case GLEnum.QuestRewardType.Fire:
                titleStr = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResFire);
                break;
            case GLEnum.QuestRewardType.Light:
                titleStr = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResLight);
                break;
            case GLEnum.QuestRewardType.Wind:
                titleStr = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResWind);
                break;
            case GLEnum.QuestRewardType.Earth:
                titleStr = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResEarth);
                break;
            case GLEnum.QuestRewardType.Reputation:
                titleStr = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RewardReputation);
                break;
            case GLEnum.QuestRewardType.Diamond:
                titleStr = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RewardDiamond);
                break;
            case GLEnum.QuestRewardType.TradeGoods:
                titleStr = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RewardTradeGoods);
                break;
            case GLEnum.QuestRewardType.VIPPoint:
                titleStr = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RewardVIPPoint2);
                break;
            case GLEnum.QuestRewardType.TempleFreeUpdate:
                titleStr = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.TempleFreeUpdate);
                break;
            case GLEnum.QuestRewardType.HeroDrillCard:
                titleStr = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RewardHeroDrillCard);
                break;
            case GLEnum.QuestRewardType.RandomHeroCard:
                titleStr = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RewardRandomCard);
                break;
            case GLEnum.QuestRewardType.RandomHeroCardMoreGrade:
                titleStr = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RewardRandomCard);
                break;
            case GLEnum.QuestRewardType.PreferPoint:
                // PreferPoint rewards are named after the NPC whose data RewardTarget selects in
                // DM.Inst.VNDataMgr.
                VisualNovelNPCData vnData = DM.Inst.VNDataMgr.GetNPCData(rewardData.RewardTarget);
                titleStr = vnData == null ? string.Empty : vnData.Name;
                break;
            case GLEnum.QuestRewardType.ArmUnit:
                ArmUnitData unitData = DM.Inst.GetArmUnitData(rewardData.RewardTarget);
                titleStr = unitData == null ? string.Empty : unitData.Name;
                break;
            case GLEnum.QuestRewardType.TakeHeroCard:
            case GLEnum.QuestRewardType.ExchangeHeroCard:
                HeroUnitData heroData = DM.Inst.GetHeroUnitData(rewardData.RewardTarget);
                // Hero names come from DM.Inst.GetHeroUnitName, called with the user's nickname,
                // rather than from the data's Name field.
                titleStr = heroData == null ? string.Empty : DM.Inst.GetHeroUnitName(heroData, DM.Inst.UserInfoData.NickName);
                haveCountString = false;
                break;
            case GLEnum.QuestRewardType.HeroItem:
                HeroItemData heroItemData = DM.Inst.GetHeroItemData(rewardData.RewardTarget);
                titleStr = heroItemData == null ? string.Empty : heroItemData.Name;
                break;
            default:
                haveCountString = false;
                break;
        }
        // The count test is strictly greater than 1, so a single item or a zero count shows no
        // multiplier.
        if (haveCountString && rewardData.RewardCount > 1)
        {
            return string.Format("{0}X{1}", titleStr, GetCountString(rewardData.RewardCount));
        }
        else
        {
            return titleStr;
        }
    }
}
