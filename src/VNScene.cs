/*
 * Turns one scene record, read as a string-keyed dictionary, into a VNSceneData object that holds
 * scalar fields plus keyed collections of branch, effect, character and reward entries, and also
 * defines WorldData, which holds KingdomData entries keyed by address. The VNSceneData constructor
 * first creates every collection, then reads scalars and nested lists in a fixed order, and sends
 * each nested entry through the matching Add method; on a duplicate key that method keeps the
 * first entry and calls GL.Inst.DebugLogWarning. The Get methods return null for a missing key.
 * Apart from the map effect list, the list getters build a new list on each call, and some of them
 * sort it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// VNScene 데이터 클래스
/// </summary>
public class VNSceneData
{
	/*-----------------------------------------------------------------------------
    	member function
    -----------------------------------------------------------------------------*/
	public VNSceneData( Dictionary<string, object> dataDict )
	{
		// The collections are created before any parsing because the Add methods called further
		// down in this constructor write into them.
		m_MapEffectDataList = new List<VNSceneMapEffectData>();
		m_BranchDataDict = new Dictionary<int, VNSceneBranchData>();
		m_EffectDataDict = new Dictionary<int, VNSceneEffectData>();
		m_CharDataDict = new Dictionary<int, VNSceneCharData>();
		m_RewardDataDict = new Dictionary<GLEnum.QuestRewardType, VNSceneRewardData> ();
		// The running maximum starts at zero, so an effect whose delay plus duration is negative
		// never lowers EffectMaxDelay below 0.
		m_EffectMaxDelay = 0.0f;

		// Each scalar is read by its short key exactly as the data names it. The JsonUtil helpers
		// set the value used when a key is absent.
		m_ID = JsonUtil.GetIntValue( dataDict, "SceneID" );
		// The raw int is cast to the enum without a range check, so a number that matches no
		// member still gets through as an unnamed enum value.
		m_SceneMode = (GLEnum.VNSceneMode)JsonUtil.GetIntValue( dataDict, "SM" );
		m_BGSprite = JsonUtil.GetStringValue( dataDict, "BI" );
		m_BGEffectType = JsonUtil.GetIntValue( dataDict, "BE" );
		m_BGSound = JsonUtil.GetStringValue( dataDict, "BS" );
		m_MapBundleType = (GLEnum.VNMapResType)JsonUtil.GetIntValue( dataDict, "MB" );
		m_MapBGSprite = JsonUtil.GetStringValue( dataDict, "MN" );
		m_MapStartPosX = JsonUtil.GetIntValue( dataDict, "SX" );
		m_MapStartPosY = JsonUtil.GetIntValue( dataDict, "SY" );
		m_MapEndPosX = JsonUtil.GetIntValue( dataDict, "EX" );
		m_MapEndPosY = JsonUtil.GetIntValue( dataDict, "EY" );
		m_MapMoveTime = JsonUtil.GetFloatValue( dataDict, "MT" );
		m_MapStartScale = JsonUtil.GetFloatValue( dataDict, "MSS" );
		m_MapEndScale = JsonUtil.GetFloatValue( dataDict, "MES" );
		m_MapScaleTime = JsonUtil.GetFloatValue( dataDict, "MST" );
		m_Title = JsonUtil.GetStringValue( dataDict, "TN" );

		// Map effect entries go straight into a list with no key check, so duplicates are kept and
		// the source order is preserved.
		List<object> list = JsonUtil.GetListValue( dataDict, "ML" );
		// The foreach casts each element to Dictionary<string, object>, so an element of any other
		// type throws InvalidCastException and aborts construction.
		foreach(Dictionary<string, object> data in list)
		{
			m_MapEffectDataList.Add( new VNSceneMapEffectData(data) );
		}

		m_Content1 = JsonUtil.GetStringValue( dataDict, "C1" );
		m_Content2 = JsonUtil.GetStringValue( dataDict, "C2" );
		m_Content3 = JsonUtil.GetStringValue( dataDict, "C3" );
		m_ContentBGName = JsonUtil.GetStringValue ( dataDict, "CB" );
		m_ContentEffect1Type = JsonUtil.GetIntValue( dataDict, "CE1" );
		m_ContentEffect2Type = JsonUtil.GetIntValue( dataDict, "CE2" );
		m_ContentEffect3Type = JsonUtil.GetIntValue ( dataDict, "CE3" );
		m_ContentNextTime = JsonUtil.GetFloatValue( dataDict, "CN" );

		// Branches, effects, characters and rewards go through their Add methods, so for each key
		// only the first occurrence in the source list is kept.
		List<object> bList = JsonUtil.GetListValue( dataDict, "BL" );
		foreach(Dictionary<string, object> data in bList)
		{
			AddBranchData ( new VNSceneBranchData(data) );
		}

		List<object> eList = JsonUtil.GetListValue( dataDict, "EL" );
		foreach(Dictionary<string, object> data in eList)
		{
			AddEffectData( new VNSceneEffectData(data) );
		}

		List<object> cList = JsonUtil.GetListValue( dataDict, "CL" );
		foreach(Dictionary<string, object> data in cList)
		{
			AddCharacterData( new VNSceneCharData(data) );
		}

		List<object> rList = JsonUtil.GetListValue ( dataDict, "RL" );
		foreach(Dictionary<string, object> data in rList)
		{
			AddRewardData ( new VNSceneRewardData(data) );
		}

		// The hero's sprite and name come from the entry returned by DM.Inst.GetHeroUnitData when
		// one exists. The record's own "HN" name is used only when that call returns null.
		m_HeroID = JsonUtil.GetIntValue( dataDict, "HI" );
		HeroUnitData heroUnitData = DM.Inst.GetHeroUnitData( m_HeroID );
		if(heroUnitData != null)
		{
			// m_HeroSprite is assigned only on this branch; otherwise it stays null, which
			// HeroSpriteName turns into an empty string.
			m_HeroSprite = heroUnitData.ProfileSpriteName;
			m_HeroName = heroUnitData.Name;
		}
		else
		{
			// The record's "HN" value is read only when no hero entry was found, and m_HeroSprite
			// is left null here.
			m_HeroName = JsonUtil.GetStringValue( dataDict, "HN" );
		}

		// "HS" is read whether or not a hero entry was found, and when it is non-empty HeroSprite
		// returns it ahead of the profile sprite.
		m_HeroSpriteExtend = JsonUtil.GetStringValue( dataDict, "HS" );
		m_HeroFGName = JsonUtil.GetStringValue ( dataDict, "HF" );
		m_HeroShowEffectType = JsonUtil.GetIntValue( dataDict, "HSE" );
		m_HeroEffectName = JsonUtil.GetStringValue ( dataDict, "HE" );
		m_HeroEffectPosX = JsonUtil.GetFloatValue ( dataDict, "HEX" );
		m_HeroEffectPosY = JsonUtil.GetFloatValue ( dataDict, "HEY" );
	}

	/*-----------------------------------------------------------------------------
    	properties
    -----------------------------------------------------------------------------*/
	public int ID { get { return m_ID; } }
	public GLEnum.VNSceneMode SceneMode { get { return m_SceneMode; } }

	public string BGSprite { get { return m_BGSprite; } }
	/// <summary>
	/// BGSound, Title and Content1 to Content3 have setters, so callers can replace these parsed
	/// values after construction. The other scene values are read-only.
	/// </summary>
	public string BGSound { get { return m_BGSound; } set { m_BGSound = value; } }
	public GLEnum.VNMapResType MapBundleType { get { return m_MapBundleType; } }
	public string MapBGSprite { get { return m_MapBGSprite; } }
	public int BGEffectType { get { return m_BGEffectType; } }
	public int MapStartPosX { get { return m_MapStartPosX; } }
	public int MapStartPosY { get { return m_MapStartPosY; } }
	public int MapEndPosX { get { return m_MapEndPosX; } }
	public int MapEndPosY { get { return m_MapEndPosY; } }
	public float MapMoveTime { get { return m_MapMoveTime; } }
	public float MapStartScale { get { return m_MapStartScale; } }
	public float MapEndScale { get { return m_MapEndScale; } }
	public float MapScaleTime { get { return m_MapScaleTime; } }
	public string Title { get { return m_Title; } set { m_Title = value; } }

	public string Content1 { get { return m_Content1; } set { m_Content1 = value; } }
	public string Content2 { get { return m_Content2; } set { m_Content2 = value; } }
	public string Content3 { get { return m_Content3; } set { m_Content3 = value; } }
	public string ContentBGName { get { return m_ContentBGName; } }
	public int ContentEffect1Type { get { return m_ContentEffect1Type; } }
	public int ContentEffect2Type { get { return m_ContentEffect2Type; } }
	public int ContentEffect3Type { get { return m_ContentEffect3Type; } }
	public float ContentNextTime { get { return m_ContentNextTime; } }
	/// <summary>
	/// Any non-negative time turns on auto advance, including 0. A value such as -1 turns it off.
	/// </summary>
	public bool IsAutoNext { get { return m_ContentNextTime >= 0.0f; } }
	public int BranchCount { get { return m_BranchDataDict.Count; } }

	/// <summary>
	/// Scans the character entries on every read and returns the first Narrator the dictionary's
	/// enumeration yields, or null when there is none. If several narrators exist, which one comes
	/// back depends on that enumeration.
	/// </summary>
	public VNSceneCharData Narrator { get { foreach(VNSceneCharData charData in m_CharDataDict.Values) { if(charData.CharacterType == GLEnum.VNSceneCharType.Narrator) return charData; } return null; } }

	public int HeroID { get { return m_HeroID; } }
	/// <summary>
	/// If HS was "EX_SPRITE" and the profile sprite was "P01", this returns "EX_SPRITE". With HS
	/// empty or null it returns "P01", and it returns an empty string if no hero entry was found.
	/// </summary>
	public string HeroSprite { get { if(!string.IsNullOrEmpty(m_HeroSpriteExtend)) { return m_HeroSpriteExtend; } else { return HeroSpriteName; }} }
	/// <summary>
	/// Never returns null, so callers can use the result without a null check.
	/// </summary>
	public string HeroSpriteName { get { return m_HeroSprite == null ? string.Empty : m_HeroSprite; } }
	public string HeroSpriteExtend { get { return m_HeroSpriteExtend; } }
	public string HeroName { get { return m_HeroName; } }
	public string HeroFGName { get { return m_HeroFGName; } }
	public int HeroShowEffectType { get { return m_HeroShowEffectType; } }
	public string HeroEffectName { get { return m_HeroEffectName; } }
	public float HeroEffectPosX { get { return m_HeroEffectPosX; } }
	public float HeroEffectPosY { get { return m_HeroEffectPosY; } }

	/// <summary>
	/// Returns the internal list itself, so changes a caller makes to it change this scene's data.
	/// </summary>
	public List<VNSceneMapEffectData> GetMapEffectDataList() { return m_MapEffectDataList; }

	/// <summary>
	/// Branches are keyed by their ID. A second branch with the same ID is ignored after the
	/// warning call, so the first one wins.
	/// </summary>
	public void AddBranchData( VNSceneBranchData data )
	{
		if(m_BranchDataDict.ContainsKey(data.ID))
		{
			GL.Inst.DebugLogWarning( "VNSceneData::AddBranchData(" + data.ID.ToString() + ") key has already existed!" );
			return;
		}
		
		m_BranchDataDict.Add( data.ID, data );
	}
	/// <summary>
	/// On a missing ID this calls GL.Inst.DebugLogWarning and returns null. Callers must check for
	/// null.
	/// </summary>
	public VNSceneBranchData GetBranchData( int id )
	{
		VNSceneBranchData data = null;
		if(!m_BranchDataDict.TryGetValue( id, out data ))
		{
			GL.Inst.DebugLogWarning( "VNSceneData::GetBranchData(" + id.ToString() + "): key has not found!" );
		}
		
		return data;
	}
	/// <summary>
	/// Returns the branch whose key is 0, not the first one added. Whenever any branch exists, a
	/// branch with ID 0 must exist too, or the indexer below throws KeyNotFoundException.
	/// </summary>
	public VNSceneBranchData GetFirstBranchData()
	{
		if(m_BranchDataDict.Count <= 0)
			return null;
		
		return m_BranchDataDict[ 0 ];
	}
	/// <summary>
	/// Builds a new list from the dictionary values, so adding or removing items does not touch the
	/// stored branches. The entries themselves are the same objects, and the order is the
	/// dictionary's enumeration order, not sorted.
	/// </summary>
	public List<VNSceneBranchData> GetBranchDataList() { return new List<VNSceneBranchData>( m_BranchDataDict.Values ); }

	/// <summary>
	/// Effects are keyed by Order. A duplicate Order is skipped before the max-delay update, so a
	/// rejected effect never changes EffectMaxDelay.
	/// </summary>
	public void AddEffectData( VNSceneEffectData data )
	{
		if(m_EffectDataDict.ContainsKey(data.Order))
		{
			GL.Inst.DebugLogWarning( "VNSceneData::AddEffectData(" + data.Order.ToString() + ") key has already existed!" );
			return;
		}

		m_EffectDataDict.Add( data.Order, data );
		// Tracks the latest end time over all accepted effects. For example, effects with
		// delay/duration of 0.5/1.0 and 2.0/0.3 give 1.5 and then 2.3, so EffectMaxDelay ends at
		// 2.3.
		m_EffectMaxDelay = System.Math.Max ( data.EffectDelay + data.EffectDuration, m_EffectMaxDelay );
	}
	public VNSceneEffectData GetEffectData( int order )
	{
		VNSceneEffectData data = null;
		if(!m_EffectDataDict.TryGetValue( order, out data ))
		{
			GL.Inst.DebugLogWarning( "VNSceneData::GetEffectData(" + order.ToString() + "): key has not found!" );
		}
		
		return data;
	}
	public List<VNSceneEffectData> GetEffectDataList() { return new List<VNSceneEffectData>( m_EffectDataDict.Values ); }
	/// <summary>
	/// Filters with a fresh list on every call, and returns an empty list when no effect has the
	/// given type.
	/// </summary>
	public List<VNSceneEffectData> GetEffectDataList( GLEnum.VNSceneEffectType effectType )
	{
		List<VNSceneEffectData> list = new List<VNSceneEffectData>();
		foreach(VNSceneEffectData data in m_EffectDataDict.Values)
		{
			if(data.EffectType == effectType)
				list.Add( data );
		}

		return list;
	}
	/// <summary>
	/// Gives the same result as GetEffectDataList(GLEnum.VNSceneEffectType.BG).
	/// </summary>
	public List<VNSceneEffectData> GetBGEffectDataList()
	{
		List<VNSceneEffectData> list = new List<VNSceneEffectData> ();
		foreach( VNSceneEffectData data in m_EffectDataDict.Values )
		{
			if( data.EffectType == GLEnum.VNSceneEffectType.BG )
				list.Add( data );
		}
		return list;
	}

	/// <summary>
	/// Characters are keyed by Order, and the first entry with a given Order wins.
	/// </summary>
	public void AddCharacterData( VNSceneCharData data )
	{
		if(m_CharDataDict.ContainsKey(data.Order))
		{
			GL.Inst.DebugLogWarning( "VNSceneData::AddCharacterData(" + data.Order.ToString() + ") key has already existed!" );
			return;
		}
		
		m_CharDataDict.Add( data.Order, data );
	}
	public VNSceneCharData GetCharacterData( int order )
	{
		VNSceneCharData data = null;
		if(!m_CharDataDict.TryGetValue( order, out data ))
		{
			GL.Inst.DebugLogWarning( "VNSceneData::GetCharacterData(" + order.ToString() + "): key has not found!" );
		}
		
		return data;
	}
	public List<VNSceneCharData> GetCharacterDataList() { return new List<VNSceneCharData>( m_CharDataDict.Values ); }

	/// <summary>
	/// Rewards are keyed by reward type, so a scene holds at most one reward of each
	/// QuestRewardType.
	/// </summary>
	public void AddRewardData( VNSceneRewardData data )
	{
		if(m_RewardDataDict.ContainsKey(data.RewardType))
		{
			GL.Inst.DebugLogWarning( "VNSceneData::AddRewardData(" + data.RewardType.ToString() + ") key has already existed!" );
			return;
		}

		m_RewardDataDict.Add( data.RewardType, data );
	}
	public VNSceneRewardData GetRewardData( GLEnum.QuestRewardType rewardType )
	{
		VNSceneRewardData data = null;
		if(!m_RewardDataDict.TryGetValue ( rewardType, out data ))
		{
			GL.Inst.DebugLogWarning( "VNSceneData::GetRewardData(" + rewardType.ToString() + "): key has not found!" );
		}

		return data;
	}
	/// <summary>
	/// Sorting uses the default comparer for VNSceneRewardData, so the element type must provide a
	/// usable ordering, or List.Sort throws InvalidOperationException.
	/// </summary>
	public List<VNSceneRewardData> GetRewardDataList()
	{
		List<VNSceneRewardData> list = new List<VNSceneRewardData>( m_RewardDataDict.Values);
		list.Sort();
		return list;
	}
	/// <summary>
	/// Each VNSceneRewardData is added as a CommonRewardBase, and the list is then sorted with that
	/// base type's default comparer.
	/// </summary>
	public List<CommonRewardBase> GetCommonRewardDataList()
	{
		List<CommonRewardBase> list = new List<CommonRewardBase>();

		foreach( VNSceneRewardData data in m_RewardDataDict.Values )
		{
			list.Add( data );
		}
		list.Sort();
		return list;
	}
	/// <summary>
	/// Only AddEffectData updates this value, so it reflects every effect accepted so far and is 0
	/// when there are none.
	/// </summary>
	public float EffectMaxDelay { get { return m_EffectMaxDelay; } }

	/*-----------------------------------------------------------------------------
    	member variable
    -----------------------------------------------------------------------------*/
	#region << Scene Info >>
	private int						m_ID;											// Scene ID
	private GLEnum.VNSceneMode		m_SceneMode;									// Scene Mode
	#endregion

	#region << Background Info >>
	private string					m_BGSprite;										// 배경 스프라이트 명칭
	private int						m_BGEffectType;									// 배경 효과 타입
	private string					m_BGSound;										// 배경 사운드 명칭
	#endregion

	#region << Map Info >>
	private GLEnum.VNMapResType		m_MapBundleType;								// 맵 이미지 리소스 에셋번들 타입
	private string					m_MapBGSprite;									// 맵 배경 스프라이트 명칭
	private int						m_MapStartPosX, m_MapStartPosY;					// 맵 이미지 초기 위치 X,Y
	private int						m_MapEndPosX, m_MapEndPosY;						// 맵 이미지 최종 위치 X,Y
	private float					m_MapMoveTime;									// 맵 이미지 이동 시간
	private float					m_MapStartScale;								// 맵 이미지 초기 스케일
	private float					m_MapEndScale;									// 맵 이미지 최종 스케일
	private float					m_MapScaleTime;									// 맵 이미지 확대 시간
	#endregion

	#region << Scene Content >>
	private string					m_Title;										// 타이틀텍스트
	private string					m_Content1;										// 스토리 텍스트1
	private string					m_Content2;										// 스토리 텍스트2
	private string					m_Content3;										// 스토리 텍스트3
	private string					m_ContentBGName;								// 컨텐츠 배경 이미지 명칭
	private int						m_ContentEffect1Type;							// 컨텐츠 글씨 효과 타입1
	private int						m_ContentEffect2Type;							// 컨텐츠 글씨 효과 타입2
	private int						m_ContentEffect3Type;							// 컨텐츠 글씨 효과 타입3
	private float					m_ContentNextTime;								// 자동 넘김 시간
	#endregion

	#region << Data List >>
	/// <summary>
	/// The only collection here without a key and without duplicate checks. Entries stay in source
	/// order.
	/// </summary>
	private List<VNSceneMapEffectData> m_MapEffectDataList;							// Map 위치 변경 효과 데이터 리스트
	/// <summary>
	/// The branch key is VNSceneBranchData.ID, and GetFirstBranchData depends on an entry with key
	/// 0.
	/// </summary>
	private Dictionary<int, VNSceneBranchData> m_BranchDataDict;					// Scene 분기 데이터 Dictionary
	private Dictionary<int, VNSceneEffectData> m_EffectDataDict;					// Scene 연출 데이터 Dictionary
	private Dictionary<int, VNSceneCharData> m_CharDataDict;						// Scene 캐릭터 데이터 Dictionary
	/// <summary>
	/// Keyed by reward type, so the same reward type coming in twice keeps only the first entry.
	/// </summary>
	private Dictionary<GLEnum.QuestRewardType, VNSceneRewardData>	m_RewardDataDict;		// Reward 목록 리스트
	#endregion

	#region << Hero Info >>
	private int m_HeroID;															// 영웅 ID
	/// <summary>
	/// Null when DM.Inst.GetHeroUnitData found no entry for m_HeroID.
	/// </summary>
	private string m_HeroSprite;													// 영웅 스프라이트 명칭
	private string m_HeroSpriteExtend;												// 영웅 스프라이트 명칭
	private string m_HeroName;														// 영웅 명칭
	private string m_HeroFGName;														// 영웅 전신 이미지 명칭
	private int m_HeroShowEffectType;												// 영웅 등장 효과 유형
	private string m_HeroEffectName;												// 영웅 등장 연출 프리팹 명칭
	private float m_HeroEffectPosX;													// 영웅 연출 X 위치
	private float m_HeroEffectPosY;													// 영웅 연출 Y 위치
	#endregion

	#region << Runtime Variable >>


	/// <summary>
	/// Built up during construction by AddEffectData, and later calls to AddEffectData can raise it
	/// further.
	/// </summary>
	private float m_EffectMaxDelay;													// 모든 연출 이펙트 중 가장 긴 Delay시간
	#endregion
}





/// <summary>
/// 월드 정보 데이터 클래스
/// </summary>
public class WorldData
{
	/// <summary>
	/// 국가 정보 데이터 클래스
	/// </summary>
	public class KingdomData : System.IComparable<KingdomData>
	{
		/// <summary>
		/// Set by WorldData.AddKingdomData only when this kingdom is accepted. A kingdom rejected
		/// as a duplicate keeps whatever value it had before.
		/// </summary>
		private WorldData			m_WorldData;										// 상위 월드 데이터

		private long				m_KingdomID;										// 국가 ID
		/// <summary>
		/// This value is the WorldData dictionary key and also the sort key in CompareTo. Changing
		/// it after the kingdom is added does not move the dictionary entry.
		/// </summary>
		private long				m_KingdomAddress;									// 국가 Address

		private string				m_NameValue;
		private float				m_KingdomTaxRate;									// 국가 조세율
		private string				m_KingdomNotice;									// 국가 공지사항 메시지
		private string				m_KingdomMessage;									// 국가 발령 메시지
		private int					m_KingdomType;										// 국가 분류 타입

		private string				m_ShrineNickName;									// 국가 신전 닉네임
		private int					m_ShrineMarkID;										// 국가 신전 문양 ID
		private int					m_ShrineMarkColorID;								// 국가 신전 문양 색상 ID
		private int					m_ShrineFlagID;										// 국가 신전 휘장 ID
		private int					m_ShrineFlagColorID;								// 국가 신전 휘장 색상 ID

		private string				m_ShrineGuildName;									// 국가 신전 길드 명칭
		private long				m_ShrineGuildID;									// 국가 신전 길드 ID
		private int					m_ShrineGuildMarkID;								// 국가 신전 길드 마크 ID
		private int					m_ShrineGuildBankruptcyState;						// 국가 신전 길드 파산상태
		private int					m_ShrineLordHeroID;									// 국가 신전 주군 영웅 ID

		private int					m_CrackCount;										// 국가 DC 개수
		private int					m_BigCrackCount;									// 국가 대 DC 개수
		private int					m_AbanTerrCount;									// 국가 방치된 땅 개수

		/// <summary>
		/// properties
		/// </summary>
		public WorldData WorldData { get { return m_WorldData; } set { m_WorldData = value; } }
		public long KingdomID { get { return m_KingdomID; } set { m_KingdomID = value; } }
		public long KingdomAddress { get { return m_KingdomAddress; } set { m_KingdomAddress = value; } }

		public string NameValue { get { return m_NameValue; } set { m_NameValue = value; } }
		/// <summary>
		/// Worked out again from NameValue on every read by passing it to
		/// GL.Inst.LocalStringMgr.FormatCode.GetFormatContents; the result is not cached.
		/// </summary>
		public string Name { get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_NameValue); } }

		public float KingdomTaxRate { get { return m_KingdomTaxRate; } set { m_KingdomTaxRate = value; } }
		public string KingdomNotice { get { return m_KingdomNotice; } set { m_KingdomNotice = value; } }
		public string KingdomMessage { get { return m_KingdomMessage; } set { m_KingdomMessage = value; } }
		public int KingdomType { get { return m_KingdomType; } set { m_KingdomType = value; } }

		public string ShrineNickName { get { return m_ShrineNickName; } set { m_ShrineNickName = value; } }
		public int ShrineMarkID { get { return m_ShrineMarkID; } set { m_ShrineMarkID = value; } }
		public int ShrineMarkColorID { get { return m_ShrineMarkColorID; } set { m_ShrineMarkColorID = value; } }
		public int ShrineFlagID { get { return m_ShrineFlagID; } set { m_ShrineFlagID = value; } }
		public int ShrineFlagColorID { get { return m_ShrineFlagColorID; } set { m_ShrineFlagColorID = value; } }

		public string ShrineGuildName { get { return m_ShrineGuildName; } set { m_ShrineGuildName = value; } }
		public long ShrineGuildID { get { return m_ShrineGuildID; } set { m_ShrineGuildID = value; } }
		public int ShrineGuildMarkID { get { return m_ShrineGuildMarkID; } set { m_ShrineGuildMarkID = value; } }
		public int ShrineGuildBankruptcyState { get { return m_ShrineGuildBankruptcyState; } set { m_ShrineGuildBankruptcyState = value; } }
		public int ShrineLordHeroID { get { return m_ShrineLordHeroID; } set { m_ShrineLordHeroID = value; } }

		public int CrackCount { get { return m_CrackCount; } set { m_CrackCount = value; } }
		public int BigCrackCount { get { return m_BigCrackCount; } set { m_BigCrackCount = value; } }
		public int AbanTerrCount { get { return m_AbanTerrCount; } set { m_AbanTerrCount = value; } }

		public bool HasNotice { get { return !string.IsNullOrEmpty(KingdomNotice); } }
		/// <summary>
		/// True only for a state above zero, so 0 and negative values both count as not bankrupt.
		/// </summary>
		public bool IsBankruptcy { get { return m_ShrineGuildBankruptcyState > 0; } }

		/// <summary>
		/// Orders kingdoms by ascending KingdomAddress, which is the order GetKingdomDataList
		/// returns. other must not be null, because its property is read directly.
		/// </summary>
		public int CompareTo( KingdomData other )
		{
			return m_KingdomAddress.CompareTo( other.KingdomAddress );
		}
	}




	/// <summary>
	/// properties
	/// </summary>
	private UserInfoData		m_UserInfoData;										// 사용자 정보

	/// <summary>
	/// The getter and setter read and write the field directly, with no checks.
	/// </summary>
	public UserInfoData UserInfoData
	{
		get
		{
			return m_UserInfoData;
		}
		set
		{
			m_UserInfoData = value;
		}
	}
	private int					m_WorldID;											// 월드 ID
	private int					m_WorldAddress;										// 월드 Address
	public int WorldID
	{
		get
		{
			return m_WorldID;
		}
		set
		{
			m_WorldID = value;
		}
	}
	public int WorldAddress
	{
		get
		{
			return m_WorldAddress;
		}
		set
		{
			m_WorldAddress = value;
		}
	}
	private string				m_Name;												// 월드 명칭
	public string Name
	{
		get
		{
			return m_Name;
		}
		set
		{
			m_Name = value;
		}
	}
	/// <summary>
	/// This count is set from outside and is separate from the number of entries in
	/// m_KingdomDataDict, so the two values can differ.
	/// </summary>
	private long				m_TotalKingdomCount;								// 전체 국가 개수
	public long TotalKingdomCount
	{
		get
		{
			return m_TotalKingdomCount;
		}
		set
		{
			m_TotalKingdomCount = value;
		}
	}


	/// <summary>
	/// Kingdoms are keyed by KingdomAddress, not by KingdomID.
	/// </summary>
	private Dictionary<long,KingdomData> m_KingdomDataDict;					// 국가 정보 데이터 Dictionary

	/// <summary>
	/// member function
	/// </summary>
	public WorldData()
	{
		m_KingdomDataDict = new Dictionary<long,KingdomData>();
	}

	/// <summary>
	/// On a duplicate address the earlier kingdom stays, and the new one is neither stored nor
	/// linked back to this world.
	/// </summary>
	public void AddKingdomData ( KingdomData data )
	{
		if( m_KingdomDataDict.ContainsKey( data.KingdomAddress ) )
		{
			GL.Inst.DebugLogWarning( "WorldData::AddKingdomData(" + data.KingdomAddress.ToString() + ") key has already existed!" );
			return;
		}

		// The back-reference is set before the kingdom is stored, so every kingdom held here
		// points to this WorldData.
		data.WorldData = this;
		m_KingdomDataDict.Add ( data.KingdomAddress, data );
	}
	/// <summary>
	/// Unlike the VNSceneData getters, this returns null for a missing address without calling any
	/// warning.
	/// </summary>
	public KingdomData GetKingdomData ( long kingdomAddress )
	{
		KingdomData data = null;
		m_KingdomDataDict.TryGetValue ( kingdomAddress, out data );
		return data;
	}
	/// <summary>
	/// Returns a new list sorted by ascending KingdomAddress through KingdomData.CompareTo. It is
	/// empty when no kingdoms have been added.
	/// </summary>
	public List<KingdomData> GetKingdomDataList () { var dataList = new List<KingdomData> ( m_KingdomDataDict.Values ); dataList.Sort(); return dataList; }

}
