/*
 * Facebook session contract that exposes init and login state; login, friends list and invites
 * report back through a success flag and a string.
 */
using System.Collections.Generic;

public interface IFacebookManager
{
    bool IsInitiated { get; }
    bool IsLoggedIn { get; }
    string FacebookID { get; }

    void Init();
    void Login(System.Action<bool, string> callBack);
    void Logout();
    void FriendsList(System.Action<bool, string> callBack);
    void InviteFriends(string title, string message, int maxRecipients, List<long> excludeIDList, System.Action<bool, string> callBack);
}
