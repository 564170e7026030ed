/*
 * Crack log reply: a list, created empty with each instance, of territory names and their crack
 * counts.
 */
using System.Collections.Generic;

public class TerritoryCrackListCBData : CommonCBData {
    public List<TerritoryCrackData> TerritoryCrackDataList = new List<TerritoryCrackData>();

    public class TerritoryCrackData {
        public string TerritoryName;
        public int CrackCount;
    }
}
