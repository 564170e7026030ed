using System.Collections.Generic;

/// <summary>
/// Chat channel naming and the wire models of the chat protocols. A channel string is the
/// one-letter GLEnum.ChattingChannel name followed by the channel number (e.g. "K12" for kingdom
/// 12); ChattingManager parses only its first letter back.
/// </summary>
public static class ChattingData
{
	/// <summary>
	/// One message of a channel's MessageList in a chat reply.
	/// </summary>
	public class Message
	{
		public Message(Dictionary<string, object> dataDict)
		{
			m_MessageID = JsonUtil.GetLongValue(dataDict, "MessageID");
			m_MessageClass = (GLEnum.ChattingMessageClass)JsonUtil.GetIntValue(dataDict, "MessageClass");
			m_UserNickName = JsonUtil.GetStringValue(dataDict, "NickName");
			m_Country = JsonUtil.GetStringValue(dataDict, "Country");
			m_MessageContents = JsonUtil.GetStringValue(dataDict, "Contents");
			m_CreatedTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, "CreatedTime"));
		}

		public long MessageID { get { return m_MessageID; } }
		public GLEnum.ChattingMessageClass MessageClass { get { return m_MessageClass; } }
		public string UserNickName { get { return m_UserNickName; } }
		public string Country { get { return m_Country; } }
		public string MessageContents { get { return m_MessageContents; } }
		public System.DateTime CreatedTime { get { return m_CreatedTime; } }

		long m_MessageID;
		GLEnum.ChattingMessageClass m_MessageClass;
		string m_UserNickName;
		string m_Country;
		string m_MessageContents;
		System.DateTime m_CreatedTime;
	}

	/// <summary>
	/// One entry of ChatMessageList's ChattingReqList: a channel and the newest message ID the
	/// client already holds for it.
	/// </summary>
	public class ReqData
	{
		public ReqData(GLEnum.ChattingMessageType msgType, long lastMessageID, long channelNumber)
		{
			m_MessageChannel = MakeChannel(msgType, channelNumber);
			m_LastMessageID = lastMessageID;
		}

		public string MessageChannel { get { return m_MessageChannel; } }
		public long LastMessageID { get { return m_LastMessageID; } }

		string m_MessageChannel;
		long m_LastMessageID;
	}

	public static string MakeChannel(GLEnum.ChattingMessageType msgType, long channelNumber)
	{
		return string.Format("{0}{1}", MsgTypeToChannel(msgType), channelNumber);
	}

	/// <summary>
	/// Personal chat goes over the private channel (P); Country, the one type left without a
	/// letter of its own, takes the remaining one (F).
	/// </summary>
	public static GLEnum.ChattingChannel MsgTypeToChannel(GLEnum.ChattingMessageType msgType)
	{
		switch (msgType)
		{
			case GLEnum.ChattingMessageType.Common:
				return GLEnum.ChattingChannel.C;
			case GLEnum.ChattingMessageType.Kingdom:
				return GLEnum.ChattingChannel.K;
			case GLEnum.ChattingMessageType.Guild:
				return GLEnum.ChattingChannel.G;
			case GLEnum.ChattingMessageType.Personal:
				return GLEnum.ChattingChannel.P;
			case GLEnum.ChattingMessageType.Country:
				return GLEnum.ChattingChannel.F;
		}
		return GLEnum.ChattingChannel.None;
	}

	public static GLEnum.ChattingMessageType ChannelToMsgType(GLEnum.ChattingChannel channel)
	{
		switch (channel)
		{
			case GLEnum.ChattingChannel.C:
				return GLEnum.ChattingMessageType.Common;
			case GLEnum.ChattingChannel.K:
				return GLEnum.ChattingMessageType.Kingdom;
			case GLEnum.ChattingChannel.G:
				return GLEnum.ChattingMessageType.Guild;
			case GLEnum.ChattingChannel.P:
				return GLEnum.ChattingMessageType.Personal;
			case GLEnum.ChattingChannel.F:
				return GLEnum.ChattingMessageType.Country;
		}
		return GLEnum.ChattingMessageType.None;
	}
}
