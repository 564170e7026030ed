/*
 * Reply to breaking a hero item: the enchant resources taken, and the result code.
 */
using System.Collections.Generic;

public class HeroItemBreakCBData : CommonCBData {
    public Dictionary<GLEnum.ItemEnchantResourceType, int> TakenResDict;
    public int BreakResCode;
}
