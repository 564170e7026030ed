namespace Project.Network.Http {
    /// <summary>
    /// Result code of the reply's own ResCode field; 0 is success, as in every reply.
    /// </summary>
    public enum SHRINE_QUEST_PROGRESS_END_RESULT_CODE {
        SUCCESS = 0,
    }
}
