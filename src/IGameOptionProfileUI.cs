/// <summary>
/// Profile option UI contract: callers set config, user and manage data, then call UpdateUIData.
/// </summary>
public interface IGameOptionProfileUI
{
    ConfigData m_ConfigData { get; set; }
    UserInfoData m_UserInfoData { get; set; }
    ManageInfoData m_ManageInfoData { get; set; }
    void UpdateUIData();
}
