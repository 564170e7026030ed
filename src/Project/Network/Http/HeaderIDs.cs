using System;

namespace Project.Network.Http {
    /// <summary>
    /// Names of the ProtocolIDs for the request and reply logs.
    /// </summary>
    public static class HeaderIDs {
        private static readonly Type[] m_HeaderIDTypes = { typeof(EKProtocolID), typeof(PROTOCOL_IN_GAME), typeof(PROTOCOL) };

        /// <summary>
        /// The enum name of an enum-named ProtocolID, else the number itself.
        /// </summary>
        public static string GetHeaderIDString(int headerID) {
            foreach (Type headerIDType in m_HeaderIDTypes) {
                if (Enum.IsDefined(headerIDType, headerID))
                    return Enum.GetName(headerIDType, headerID);
            }
            return headerID.ToString();
        }
    }
}
