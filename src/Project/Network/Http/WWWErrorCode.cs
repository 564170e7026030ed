namespace Project.Network.Http {
    /// <summary>
    /// Transport errors, carried in CommonCBData.ResCode until ProcessWWWError folds them into the
    /// server codes (99 or 1). The negative ones can't be mistaken for a server code (-4 is taken by
    /// the skipped polls).
    /// </summary>
    public enum WWWErrorCode {
        NetworkError = -1,
        Timeout = -2,
        ServiceUnavaliable = -3,
        ServerInternal = 99,
    }
}
