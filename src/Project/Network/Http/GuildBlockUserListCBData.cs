/*
 * Reply to the guild block list, holding the list of blocked users' data.
 */
using System.Collections.Generic;

public class GuildBlockUserListCBData : CommonCBData {
    public List<GuildData.BlockUserData> BlockUserList;
}
