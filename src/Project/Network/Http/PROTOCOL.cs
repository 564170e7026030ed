/*
 * Names protocol IDs as enum members with explicit values. The guild IDs run from 2202 to 2283
 * with gaps, and the three CS_HERO_TRANS IDs run from 3030 to 3032.
 */
namespace Project.Network.Http {
    /// <summary>
    /// ProtocolIDs of the guild and hero attribute protocols that name theirs by enum (see
    /// briefs/protocol-ids.md).
    /// </summary>
    public enum PROTOCOL {
        /// <summary>
        /// Every member has an explicit value, so its position in the list does not change its
        /// number.
        /// </summary>
        CS_GUILD_SEARCH_REQ = 2202,
        CS_GUILD_MEMBER_LIST_REQ = 2203,
        CS_GUILD_MANAGE_MEMBER_LIST_REQ = 2204,
        CS_GUILD_REQ_JOIN_LIST_REQ = 2205,
        CS_GUILD_REQ_JOIN_REQ = 2211,
        CS_GUILD_MASTER_DELEGATE_REQ = 2217,
        CS_GUILD_MESSAGE_SEND_REQ = 2220,
        CS_GUILD_RESOURCE_DONATION_REQ = 2221,
        CS_GUILD_DEPENDENCY_LIST_REQ = 2263,
        CS_GUILD_RECEIVE_TRADE_TAX_REQ = 2264,
        CS_GUILD_CONSTRUCTION_REQ = 2270,
        CS_GUILD_SHRINE_BUILDING_RESET_REQ = 2274,
        CS_GUILD_SHRINE_COUNT_CHANGE_REQ = 2275,
        CS_GUILD_SHRINE_PERIOD_SET_REQ = 2276,
        CS_GUILD_MISSION_LIST_REQ = 2280,
        CS_GUILD_MISSION_PROGRESS_ORDER_REQ = 2281,
        CS_GUILD_MISSION_END_PROGRESS_REQ = 2282,
        CS_GUILD_MISSION_RESET_REQ = 2283,

        /// <summary>
        /// A separate range; it does not follow on from the guild values above.
        /// </summary>
        CS_HERO_TRANS_INFO_REQ = 3030,
        CS_HERO_TRANS_REQ = 3031,
        /// <summary>
        /// A member added after this one without a value would get 3033, one more than this.
        /// </summary>
        CS_HERO_TRANS_CANCEL_REQ = 3032,
    }
}
