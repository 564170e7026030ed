/*
 * Server time reply; CurrServerTime is a DateTime, so System is imported.
 */
using System;

public class ServerTimeCBData : CommonCBData {
    public DateTime CurrServerTime;
}
