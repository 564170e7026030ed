/*
 * Exploration start reply: StartResCode and EndTime, which needs System's DateTime.
 */
using System;

public class ShrineExplorationStartCBData : CommonCBData {
    public int StartResCode;
    public DateTime EndTime;
}
