using System;

/// <summary>
/// Reply of every protocol: ResCode (0 is success) and ResMessage, plus the fields that the error
/// replies carry (the latest client version and market URL, the maintenance or ban state and its
/// period). Each protocol's own reply class derives from it.
/// </summary>
public class CommonCBData {
    public int ResCode;
    public string ResMessage;

    public GLEnum.CommonState State;
    public DateTime StartTime;
    public long DurationTime;

    public string ClientVersion;
    public string MarketURL;
}
