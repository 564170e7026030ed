namespace Project.Network.Http {
    /// <summary>
    /// Result code of the reply's own ResCode field; 0 is success, as in every reply.
    /// </summary>
    public enum REWARD_HERO_GRADE_COLLECT_CODE {
        SUCCESS = 0,
    }
}
