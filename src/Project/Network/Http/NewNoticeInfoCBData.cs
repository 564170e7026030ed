/// <summary>
/// Notice reply: NoticeResCode plus the Title, Contents and NoticeURL strings.
/// </summary>
public class NewNoticeInfoCBData : CommonCBData {
    public int NoticeResCode;
    public string Contents;
    public string NoticeURL;
    public string Title;
}
