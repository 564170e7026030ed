namespace Project.Network.Http {
    /// <summary>
    /// ResCode values of the server's replies that the client handles by name. The numbers that
    /// ProtocolBase also uses as literals (1 session, 99/101 server, 100 not ready) are not listed.
    /// </summary>
    public enum ServerAPIResCode {
        OK = 0,
        ClientVersionDifferent = 2,
        CodeDataVersionDifferent = 3,
        Maintenance = 4,
        BannedUser = 10,
    }
}
