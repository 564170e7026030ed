/*
 * Holds the comment lists for a hero screen, filled from parsed JSON dictionaries.
 * ParseTopUserCommentList and ParseUserCommentList each empty their own list, read MyContents from
 * the payload, and build one comment object per entry of CommentList. Both parsers write the same
 * MyContents field, so the value from whichever ran last is the one returned. The two list
 * properties sort their list in place on every read, so the order callers see comes from the
 * comparers on the comment classes, not from the payload order.
 */
using System.Collections.Generic;

public class HeroCommentData
{
	//--------------------------------------------------------------------------
	public class UserComment : System.IComparable<UserComment>
	{
		// Basic Info
		//----------------------------------------------
		protected long		m_CommentID		= 0;
		protected long		m_UserID		= 0;
		protected string	m_NickName		= string.Empty;
		protected long		m_RankingID		= 0;
		protected string	m_Contents		= string.Empty;
		protected int		m_LikeCount		= 0;
		/// <summary>
		/// The only constructor overwrites this with the parsed CreatedTime, so the current-time
		/// default is never seen on a constructed comment.
		/// </summary>
		protected System.DateTime	m_CreatedTime	= System.DateTime.Now;

		//----------------------------------------------
		// properties
		//----------------------------------------------
		public long		CommentID		{ get{ return m_CommentID; } }
		public long		UserID			{ get{ return m_UserID; } }
		public string	NickName		{ get{ return m_NickName; } }
		public long		RankingID		{ get{ return m_RankingID; } }
		public string	Contents		{ get{ return m_Contents; } }
		public int		LikeCount		{ get{ return m_LikeCount; } }
		public System.DateTime	CreatedTime { get{ return m_CreatedTime; } }

		//----------------------------------------------
		// ctor
		//----------------------------------------------
		public UserComment(Dictionary<string, object> dataDict)
		{
			m_CommentID		= JsonUtil.GetLongValue(dataDict, "CommentID");
			m_UserID		= JsonUtil.GetLongValue(dataDict, "UserID");
			m_NickName		= JsonUtil.GetStringValue(dataDict, "NickName");
			m_RankingID		= JsonUtil.GetLongValue(dataDict, "RankingID");
			m_Contents		= JsonUtil.GetStringValue(dataDict, "Contents");
			m_LikeCount		= JsonUtil.GetIntValue(dataDict, "LikeCount");
			// CreatedTime arrives as a string and is turned into a DateTime by the time manager;
			// this value drives the default sort order.
			m_CreatedTime	= GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, "CreatedTime"));
            
		}

		//----------------------------------------------
		// method
		//----------------------------------------------
		public int CompareTo(UserComment other)
		{
			// Arguments are reversed, so the newest comment comes first: one made at 11:00 sorts
			// before one made at 10:00. When the times match, the larger CommentID comes first.
			if(m_CreatedTime != other.m_CreatedTime)
				return other.m_CreatedTime.CompareTo(m_CreatedTime);
			return other.m_CommentID.CompareTo(m_CommentID);
		}
	} // end class
	
	/// <summary>
	/// Top comments are ranked by likes instead of time. List&lt;TopUserComment&gt;.Sort picks up
	/// this IComparable&lt;TopUserComment&gt; through the default comparer, so it takes precedence
	/// over the inherited time order.
	/// </summary>
	public class TopUserComment : UserComment, System.IComparable<TopUserComment>
	{
		//----------------------------------------------
		// ctor
		//----------------------------------------------
		public TopUserComment(Dictionary<string, object> dataDict) : base(dataDict) {}

		//----------------------------------------------
		// method
		//----------------------------------------------
		public int CompareTo(TopUserComment other)
		{
			// Most likes first, so 12 likes sort before 5; equal like counts fall back to the
			// larger CommentID first.
			if (m_LikeCount != other.m_LikeCount) 
				return other.m_LikeCount.CompareTo(m_LikeCount);
			return other.m_CommentID.CompareTo(m_CommentID);
		}
	}  // end class

	/// <summary>
	/// Text of the current user's own comment from the last parse; it stays null until a parse
	/// runs.
	/// </summary>
	string									m_MyContents		= null;
	List<TopUserComment>					m_TopCommentList	= null;
	List<UserComment>						m_CommentList		= null;

	//--------------------------------------------------------------------------
	// properties
	//--------------------------------------------------------------------------

	public string							MyContents			{ get { return m_MyContents; } }
	/// <summary>
	/// Reading either property re-sorts the backing list in place and returns that same list, so
	/// callers share the stored list and can modify it.
	/// </summary>
	public List<TopUserComment>				GetTopUserCommentList	{ get { m_TopCommentList.Sort(); return m_TopCommentList; } }
	public List<UserComment>				GetUserCommentList		{ get { m_CommentList.Sort(); return m_CommentList; } }
	
	
	//--------------------------------------------------------------------------
	// ctor
	//--------------------------------------------------------------------------
	public HeroCommentData()
	{
		m_TopCommentList = new List<TopUserComment>();
		m_CommentList = new List<UserComment>();
	}

	//--------------------------------------------------------------------------
	// parsing
	//--------------------------------------------------------------------------
	public void ParseTopUserCommentList(Dictionary<string, object> dataDict)
	{
		// Clearing first makes each call replace the previous top list rather than append to it.
		m_TopCommentList.Clear();
		m_MyContents = JsonUtil.GetStringValue(dataDict, "MyContents");
        List<object> topUserList = JsonUtil.GetListValue(dataDict, "CommentList");
		
		// Each CommentList entry is cast to a dictionary as it is enumerated and becomes one
		// TopUserComment.
		foreach (Dictionary<string, object> data in topUserList)
		{
			m_TopCommentList.Add(new TopUserComment(data));
		}
	}

	public void ParseUserCommentList(Dictionary<string, object> dataDict)
	{
		// Clearing first makes each call replace the previous list; MyContents is overwritten here
		// as well.
		m_CommentList.Clear();
		m_MyContents = JsonUtil.GetStringValue(dataDict, "MyContents");
        List<object> userCommentList = JsonUtil.GetListValue(dataDict, "CommentList");
	
		foreach (Dictionary<string, object> data in userCommentList)
		{
			m_CommentList.Add(new UserComment(data));
		}

	
	}
} // end class
