/// <summary>
/// Holds one chat message and turns it into display strings. An instance is filled field by field
/// through the setters, or from a ChattingData.Message. The public Get...ForUI methods then pick a
/// localized format string by channel type, or a preview format, and pass it to a private overload.
/// That overload fills in NGUI color tags, the nickname, the contents and a time. Channel text and
/// private whisper text use separate overloads with different argument layouts, while
/// GetMessageRawText builds a similar line with no color tags. Instances sort oldest first by
/// CreatedTime, with MessageID breaking ties.
/// </summary>
public class ChattingMessageData : System.IComparable<ChattingMessageData>
{
    public ChattingMessageData()
    {
    }

    /// <summary>
    /// Copies the message's ID, nickname, country, class, contents and creation time. UserID, the
    /// target fields, MessageType and MessageTypeID keep their defaults of 0 or null, so a caller
    /// must set them afterwards if they are needed. ContentsFmID is set to -1 rather than left at
    /// 0.
    /// </summary>
    public ChattingMessageData(ChattingData.Message msg)
    {
        m_MessageID = msg.MessageID;
        m_UserNickName = msg.UserNickName;
        m_Country = msg.Country;
        m_MessageClass = msg.MessageClass;
        m_MessageContents = msg.MessageContents;
        m_ContentsFmID = -1;
        m_CreatedTime = msg.CreatedTime;
    }

    public long MessageID
    {
        get
        {
            return m_MessageID;
        }
        set
        {
            m_MessageID = value;
        }
    }

    public long UserID
    {
        get
        {
            return m_UserID;
        }
        set
        {
            m_UserID = value;
        }
    }

    public string UserNickName
    {
        get
        {
            return m_UserNickName;
        }
        set
        {
            m_UserNickName = value;
        }
    }

    public string Country
    {
        get
        {
            return m_Country;
        }
        set
        {
            m_Country = value;
        }
    }

    public long TargetUserID
    {
        get
        {
            return m_TargetUserID;
        }
        set
        {
            m_TargetUserID = value;
        }
    }

    public string TargetNickName
    {
        get
        {
            return m_TargetNickName;
        }
        set
        {
            m_TargetNickName = value;
        }
    }

    public GLEnum.ChattingMessageType MessageType
    {
        get
        {
            return m_MessageType;
        }
        set
        {
            m_MessageType = value;
        }
    }

    public long MessageTypeID
    {
        get
        {
            return m_MessageTypeID;
        }
        set
        {
            m_MessageTypeID = value;
        }
    }

    public GLEnum.ChattingMessageClass MessageClass
    {
        get
        {
            return m_MessageClass;
        }
        set
        {
            m_MessageClass = value;
        }
    }

    public long ContentsFmID
    {
        get
        {
            return m_ContentsFmID;
        }
        set
        {
            m_ContentsFmID = value;
        }
    }

    /// <summary>
    /// The getter does not return the stored text as is: it passes ContentsFmID and the stored text
    /// to FormatCode.GetFormatContents and returns that result, so reading the value back after a
    /// set can give a different string.
    /// </summary>
    public string MessageContents
    {
        get
        {
            return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_ContentsFmID, m_MessageContents);
        }
        set
        {
            m_MessageContents = value;
        }
    }

    public System.DateTime CreatedTime
    {
        get
        {
            return m_CreatedTime;
        }
        set
        {
            m_CreatedTime = value;
        }
    }

    /// <summary>
    /// Chooses the Kingdom or Guild format string by the channel passed in, and any other channel
    /// value falls through to the general chat format. The private overload below fills in the
    /// chosen format.
    /// </summary>
    public string GetMessageContentsForUI(bool isMine,GLEnum.ChattingMessageType chatMsgtype)
    {
        switch (chatMsgtype)
        {
            case GLEnum.ChattingMessageType.Kingdom :
                return GetMessageContentsForUI(isMine, GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ChatMessageKingdomFormat));
            case GLEnum.ChattingMessageType.Guild :
                return GetMessageContentsForUI(isMine, GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ChatMessageGuildFormat));
        }
        return GetMessageContentsForUI(isMine, GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ChatMessageFormat));
    }

    public string GetMessageContentsForPreviewUI(bool isMine)
    {
        return GetMessageContentsForUI(isMine, GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ChatMessagePreviewFormat));
    }

    /// <summary>
    /// Fills msgFormat with six arguments: {0} text color start, {1} contents, {2} color end, {3}
    /// time color start, {4} time and {5} color end. The nickname is not one of the format
    /// arguments; it is put in front of the result afterwards with a space.
    /// </summary>
    string GetMessageContentsForUI(bool isMine, string msgFormat)
    {
        // isMine only picks the starting text color, and the notice branch below overrides it for
        // non-user messages.
        string myTextColor = StringUtil.NGUIColorStartSimbol((isMine) ? CLConst.CHATTING_TEXT_COLOR_MINE : CLConst.CHATTING_TEXT_COLOR);
        string timeTextColor = StringUtil.NGUIColorStartSimbol(CLConst.CHATTING_TEXT_TIME_COLOR);
        string textColorEnd = StringUtil.NGUIColorEndSimbol();

        // The bracketed nickname starts with the U+FEFF character, and GetMessageRawText builds
        // the same bracket without it.
        string userNickName = string.Format("\uFEFF[ {0} ]", new object[] { UserNickName });
        // Common messages show only the time, and every other MessageType shows the short date and
        // time.
        string time = (MessageType == GLEnum.ChattingMessageType.Common) ? GL.Inst.TimeMgr.TimeString(CreatedTime) : GL.Inst.TimeMgr.DateTimeShortString(CreatedTime);

        // For any class other than User, the notice color replaces the mine or other color and the
        // nickname is emptied, so the result is the formatted contents alone.
        if (MessageClass != GLEnum.ChattingMessageClass.User)
        {
            myTextColor = StringUtil.NGUIColorStartSimbol(CLConst.CHATTING_TEXT_COLOR_NOTICE);
            userNickName = "";
        }

        string messageContents = string.Format(msgFormat, new object[] { myTextColor, MessageContents, textColorEnd, timeTextColor, time, textColorEnd });

        string resultForUI;

        if (string.IsNullOrEmpty(userNickName))
        {
            resultForUI = string.Format("{0}", new object[] { messageContents });
        }
        else
        {
            resultForUI = string.Format("{0} {1}", new object[] { userNickName, messageContents });
        }

        return resultForUI;
    }
    
    /// <summary>
    /// Same channel selection as GetMessageContentsForUI, but it uses the private-message format
    /// strings.
    /// </summary>
    public string GetPrivateMessageContentsForUI(bool isMine, GLEnum.ChattingMessageType chatMsgtype)
    {
        switch (chatMsgtype)
        {
            case GLEnum.ChattingMessageType.Kingdom:
                return GetPrivateMessageContentsForUI(isMine, GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ChatPrivateMessageKingdomFormat));
            case GLEnum.ChattingMessageType.Guild:
                return GetPrivateMessageContentsForUI(isMine, GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ChatPrivateMessageGuildFormat));
        }
        return GetPrivateMessageContentsForUI(isMine, GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ChatPrivateMessageFormat));
    }

    public string GetPrivateMessageContentsForPreviewUI(bool isMine)
    {
        return GetPrivateMessageContentsForUI(isMine, GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ChatPrivateMessagePreviewFormat));
    }

    /// <summary>
    /// Here the flag means this side sent the whisper: the sender sees the "to" label with
    /// TargetNickName, and the receiver sees the "from" label with UserNickName. The color is
    /// always the private color, whatever MessageClass is.
    /// </summary>
    string GetPrivateMessageContentsForUI(bool isSender, string msgFormat)
    {
        string myTextColor = StringUtil.NGUIColorStartSimbol(CLConst.CHATTING_TEXT_COLOR_PRIVATE);
        string timeTextColor = StringUtil.NGUIColorStartSimbol(CLConst.CHATTING_TEXT_TIME_COLOR);
        string textColorEnd = StringUtil.NGUIColorEndSimbol();
        string userNickName = null;

        if (isSender)
        {
            userNickName = string.Format("[{0} {1}]", GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ChattingPrivateTo), TargetNickName);
        }
        else
        {
            userNickName = string.Format("[{0} {1}]", GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ChattingPrivateFrom), UserNickName);
        }

        // This uses the msgFormat chosen for Kingdom, Guild, preview or the general private
        // format. The format takes seven arguments, with the nickname at index 1
        // and the contents at index 2. The time here is always TimeString, without the date.
        string resultForUI = string.Format(msgFormat, 
                                            new object[] { myTextColor, userNickName, MessageContents, textColorEnd, timeTextColor, GL.Inst.TimeMgr.TimeString(CreatedTime), textColorEnd });

        return resultForUI;
    }

    /// <summary>
    /// Builds "nickname contents - time" with no color tags and no localized format, for example "[
    /// nick ] hello - &lt;time&gt;" for a user message. For any other class the nickname is dropped
    /// and only "hello - &lt;time&gt;" remains.
    /// </summary>
    public string GetMessageRawText()
    {
        string userNickName = string.Format("[ {0} ]", UserNickName);
        string time = (MessageType == GLEnum.ChattingMessageType.Common) ? GL.Inst.TimeMgr.TimeString(CreatedTime) : GL.Inst.TimeMgr.DateTimeShortString(CreatedTime);

        if (MessageClass != GLEnum.ChattingMessageClass.User)
        {
            userNickName = "";
        }

        string messageContents = string.Format("{0} - {1}", new object[] { MessageContents, time });

        string resultForUI;

        if (string.IsNullOrEmpty(userNickName))
        {
            resultForUI = string.Format("{0}", new object[] { messageContents });
        }
        else
        {
            resultForUI = string.Format("{0} {1}", new object[] { userNickName, messageContents });
        }

        return resultForUI;
    }

    /// <summary>
    /// Orders by CreatedTime first and falls back to MessageID only when the times are equal, so
    /// two messages created at the same instant sort by ascending ID. other must not be null,
    /// because its properties are read without a check.
    /// </summary>
    public int CompareTo(ChattingMessageData other)
    {
        if (m_CreatedTime != other.CreatedTime)
        {
            return m_CreatedTime.CompareTo(other.CreatedTime);
        }
        else
        {
            return m_MessageID.CompareTo(other.MessageID);
        }
    }

    long m_MessageID;
    long m_UserID;
    string m_UserNickName;
    string m_Country;
    long m_TargetUserID;
    string m_TargetNickName;
    GLEnum.ChattingMessageType m_MessageType;
    long m_MessageTypeID;
    GLEnum.ChattingMessageClass m_MessageClass;
    long m_ContentsFmID;
    string m_MessageContents;
    System.DateTime m_CreatedTime;
}
