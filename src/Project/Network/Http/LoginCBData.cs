/*
 * Login reply data; both lists start empty, so they are never null even when Login adds nothing.
 */
using System.Collections.Generic;

public class LoginCBData : CommonCBData {
    public int LoginResCode;
    public int LoginServer;
    public List<GLEnum.LoginType> LoginTypeList = new List<GLEnum.LoginType>();
    public List<LoginServerData> LoginServerList = new List<LoginServerData>();
}
