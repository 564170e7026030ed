using System.Collections.Generic;

namespace Project.Network.Http {
    /// <summary>
    /// Base of the protocols whose replies carry the kingdom actions. Each request sends the
    /// ActionTime of the last reply, so the server can answer with what changed since; Login resets
    /// it (ResetActionTime) so the first request after a login gets everything.
    /// </summary>
    public abstract class ActionProtocolBase : ProtocolBase {
        protected const string ACTIONTIME_KEYSTRING = "ActionTime";

        private static string m_ActionTime = string.Empty;

        public static void ResetActionTime() {
            m_ActionTime = string.Empty;
        }

        protected override void AppendCommonSendingFields(Dictionary<string, object> dataDict) {
            base.AppendCommonSendingFields(dataDict);
            dataDict.Add(ACTIONTIME_KEYSTRING, m_ActionTime);
        }

        protected override bool CheckResponseCode(Dictionary<string, object> resDataDict) {
            if (!base.CheckResponseCode(resDataDict))
                return false;

            if (resDataDict.ContainsKey(ACTIONTIME_KEYSTRING))
                m_ActionTime = JsonUtil.GetStringValue(resDataDict, ACTIONTIME_KEYSTRING);
            return true;
        }
    }
}
