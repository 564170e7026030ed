/*
 * Turns each game request into a Unity component on one shared Protocols GameObject, copies the
 * caller's arguments into that component's fields, then calls SendRequest; results come back only
 * through the Action<CommonCBData> callback stored on the component. Init must run before any
 * request method, because all of them reach m_ProtocolObj, which Init creates. Three helpers
 * choose endpoint and timeout: GetProtocolComponent and GetChattingProtocolComponent add a fresh
 * component per call, while GetCodeProtocolComponent reuses one per code-data type. The four Load
 * methods build components by hand with a caller URL and zero timeout.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Project.Network.Http;
using Prime31;

/// <summary>
/// Lets the manager be added from Unity's Add Component menu under this path; it has to sit on a
/// GameObject, because Init reads this.transform.parent.
/// </summary>
[AddComponentMenu("Project/Global/Managers/Network/Http/HttpNetworkManager")]
/// <summary>
/// Http 통신 매니저
/// </summary>
public class HttpNetworkManager : NetworkManagerBase, IHttpNetworkManager
{
	#region Fields

	private int m_ServerID;					// 서버 ID
	private	string m_ServerName;			// 서버 이름
	/// <summary>
	/// Read by GetProtocolComponent and GetCodeProtocolComponent when a component is created, so a
	/// new value reaches only components created afterwards; a code-data component that already
	/// exists keeps the URL it was created with.
	/// </summary>
	private	string m_ServerURL;				// 서버 URL
	private string m_BundleURL;				// Bundle 다운로드 URL
	/// <summary>
	/// Read only by GetChattingProtocolComponent, so only ChatMessageList and ChatSendMessage go to
	/// this address; ChatUserInfo and ChatConfigData use m_ServerURL like every other request.
	/// </summary>
	private string m_ChatURL;				// 채팅 서버 URL
	private string m_VideoURL;				// 비디오 URL
	private long m_BundleMaxSize;			// Bundle 다운로드의 Max 사이즈
	/// <summary>
	/// Applied once, when GetCodeProtocolComponent first creates a component of a given type, and
	/// converted to float on assignment, e.g. 30 becomes 30.0f.
	/// </summary>
	private int m_CodeDataRequestTimeout;	// CodeData 요청 타임아웃 시간 (초)
	/// <summary>
	/// Assigned to each component made by GetProtocolComponent or GetChattingProtocolComponent at
	/// creation; the four Load methods pass 0 instead.
	/// </summary>
	private int m_RequestTimeout;			// 일반 요청 타임아웃 시간 (초)
	/// <summary>
	/// Null until Init runs; every request method dereferences it, so calling one before Init
	/// throws a NullReferenceException.
	/// </summary>
	private GameObject m_ProtocolObj;		// Protocol 객체

	#endregion // Fields

	#region Properties

	// 서버 ID
	public int ServerID
	{
		get { return this.m_ServerID; }
		set { this.m_ServerID = value; }
	}

	/// <summary>
	/// 서버 이름
	/// </summary>
	public string ServerName
	{
		get { return this.m_ServerName; }
		set { this.m_ServerName = value; }
	}

	/// <summary>
	/// 서버 URL
	/// </summary>
	public string ServerUrl
	{
		// A new ServerUrl takes effect on the next GetProtocolComponent call, but reused code-data
		// components keep the old address.
		get { return this.m_ServerURL; }
		set { this.m_ServerURL = value; }
	}

	/// <summary>
	/// Bundle 다운로드 URL
	/// </summary>
	public string BundleUrl
	{
		get { return this.m_BundleURL; }
		set { this.m_BundleURL = value; }
	}

	/// <summary>
	/// 채팅 서버 URL
	/// </summary>
	public string ChatServerUrl
	{
		get { return this.m_ChatURL; }
		set { this.m_ChatURL = value; }
	}

	/// <summary>
	/// 비디오 URL
	/// </summary>
	public string VideoUrl
	{
		get { return this.m_VideoURL; }
		set { this.m_VideoURL = value; }
	}

	/// <summary>
	/// Bundle 다운로드의 Max 사이즈
	/// </summary>
	public long BundleMaxSize
	{
		get { return this.m_BundleMaxSize; }
		set { this.m_BundleMaxSize = value; }
	}

	/// <summary>
	/// CodeData 요청 타임아웃 시간 (초)
	/// </summary>
	public int CodeDataRequestTimeout
	{
		// Changing this after a code-data type has been requested once has no effect on that type,
		// because its component is reused and its timeout is set only at creation.
		get { return this.m_CodeDataRequestTimeout; }
		set { this.m_CodeDataRequestTimeout = value; }
	}

	/// <summary>
	/// 일반 요청 타임아웃 시간 (초)
	/// </summary>
	public int RequestTimeout
	{
		// Each later component made through GetProtocolComponent or GetChattingProtocolComponent
		// takes the value current at its creation; components already created keep theirs.
		get { return this.m_RequestTimeout; }
		set { this.m_RequestTimeout = value; }
	}

	#endregion // Properties

	#region Public - Initialize Process

	/// <summary>
	/// 초기화 (GameMain Awake에서 호출된다.)
	/// </summary>
	public void Init()
	{
		// Protocols Game Object 생성 (Protocol 컴포넌트들이 생성될 곳)
		this.m_ProtocolObj = new GameObject("Protocols");
		// Protocols becomes a sibling of this manager under the same parent; if the manager sits
		// at the scene root, the parent is null and Protocols is also placed at the root. A second
		// Init call creates another Protocols object, and the field then refers only to the newest
		// one, so components on the earlier object are no longer looked up by the guards below.
		this.m_ProtocolObj.transform.parent = this.transform.parent;
	}
	#endregion // Public - Initialize Process

	#region Public - Login Process

	/// <summary>
	/// 서버 설정 파일 로드
	/// </summary>
	public void LoadServerConfig(string configServerUrl, Action<CommonCBData> callBack)
	{
		// Built by hand instead of through GetProtocolComponent, so the URL comes from the
		// argument rather than m_ServerURL and this request does not depend on ServerUrl having
		// been set; like GetProtocolComponent, it adds a new component on each call.
		LoadServerConfig protocol = m_ProtocolObj.AddComponent<LoadServerConfig>();

		protocol.m_NetworkMgr = this;
		protocol.m_URL = configServerUrl;							// 호출자가 확실하므로 URL도 선택할 수 있게 한다.
		// Zero instead of the configured m_RequestTimeout, the same as in the other three Load
		// methods.
		protocol.m_RequestTimeout = 0.0f;
		protocol.m_CallBack = callBack;

		// Every field is assigned before SendRequest, the order that every request method in this
		// class follows.
		protocol.SendRequest();
	}
	
	/// <summary>
	/// 서버 상세 정보 로드
	/// </summary>
	public void LoadServerDesc(string descServerUrl, Action<CommonCBData> callBack)
	{
		// Same hand-built pattern as LoadServerConfig: the caller chooses the URL, the timeout is
		// zero, and each call adds its own component.
		LoadServerDesc protocol = m_ProtocolObj.AddComponent<LoadServerDesc>();

		protocol.m_NetworkMgr = this;
		protocol.m_URL = descServerUrl;								// 호출자가 확실하므로 URL도 선택할 수 있게 한다.
		protocol.m_RequestTimeout = 0.0f;
		protocol.m_CallBack = callBack;

		protocol.SendRequest();
	}

	/// <summary>
	/// 로컬 언어 파일 로드
	/// </summary>
	public void LoadLocalLanguage(string langServerUrl, Action<CommonCBData> callBack)
	{
		// The language file URL comes from the caller, as in the other Load methods, so it can
		// point somewhere other than m_ServerURL.
		LoadLocalLanguage protocol = m_ProtocolObj.AddComponent<LoadLocalLanguage>();

		protocol.m_NetworkMgr = this;
		protocol.m_URL = langServerUrl;
		protocol.m_RequestTimeout = 0.0f;
		protocol.m_CallBack = callBack;

		protocol.SendRequest();
	}

	/// <summary>
	/// 이미지 파일 로드
	/// </summary>
	public void LoadImageData(string imageServerUrl, Action<CommonCBData> callBack)
	{
		// Last of the four hand-built loads; it also skips GetProtocolComponent and so ignores
		// both m_ServerURL and m_RequestTimeout.
		LoadImageData protocol = m_ProtocolObj.AddComponent<LoadImageData>();

		protocol.m_NetworkMgr = this;
		protocol.m_URL = imageServerUrl;
		protocol.m_RequestTimeout = 0.0f;
		protocol.m_CallBack = callBack;

		protocol.SendRequest();
	}

	/// <summary>
	/// 세션 생성
	/// </summary>
	public void CreateSession(
		SystemLanguage lang,
		Action<CommonCBData> callBack)
	{
		// Unlike the Load methods, this goes through GetProtocolComponent, so it targets
		// m_ServerURL with m_RequestTimeout.
		CreateSession protocol = GetProtocolComponent<CreateSession>(callBack);

		// Stores Unity's SystemLanguage value as given, with no mapping to another code.
		protocol.m_LangType = lang;

		protocol.SendRequest();
	}

	/// <summary>
	/// 로그인
	/// </summary>
	public void Login(
		GLEnum.LoginType type,
		int serverType,
		string id,
		string pw, 
		string deviceID,
		string country,
		string value,
		Action<CommonCBData> callBack)
	{
		// Runs before the Login component is created, so it happens on every Login call whatever
		// the outcome of the request.
		ActionProtocolBase.ResetActionTime();		// Caching 처리

		Login protocol = GetProtocolComponent<Login>(callBack);

		protocol.m_Type = type;
		// Caps the server type at 99: an input of 150 or 99 gives 99, and 42 stays 42; anything
		// below 99, negatives included, passes through unchanged.
		protocol.m_ServerType = (99 <= serverType) ? (int)99 : serverType;	
		// The ID, password, device ID, country and extra value are copied onto the component
		// exactly as given; no trimming or checks happen in this method.
		protocol.m_ID = id;
		protocol.m_PW = pw;
		protocol.m_DeviceID = deviceID;
		protocol.m_Country = country;
		protocol.m_Value = value;

		protocol.SendRequest();
	}

	/// <summary>
	/// 세션 체크
	/// </summary>
	public void CheckSession(Action<CommonCBData> callBack)
	{
		// Takes no arguments beyond the callback; all the request state comes from the component's
		// own defaults plus the URL and timeout set by GetProtocolComponent.
		CheckSession protocol = GetProtocolComponent<CheckSession>(callBack);

		protocol.SendRequest();
	}
	#endregion // Public - Login Process

	#region Public - GameSetting Process

	/// <summary>
	/// 서버 시간
	/// </summary>
	public void ServerTime(Action<CommonCBData> callBack, bool isForced)
	{
		// Sends only if no ServerTime component is attached to Protocols, or if the caller forces
		// it; with isForced true, a further component is added even when one exists, so two can be
		// in flight together.
		if (null == this.m_ProtocolObj.GetComponent<ServerTime>() || true == isForced)
		{
			ServerTime protocol = GetProtocolComponent<ServerTime>(callBack);

			protocol.SendRequest();
		}
		else
		{
			// No request is made on this branch, but the caller still gets its callback
			// synchronously, before ServerTime returns, with a new CommonCBData whose ResCode this
			// method sets to -4.
			CommonCBData cbData = new CommonCBData();
			cbData.ResCode = -4;

			callBack(cbData);
		}
	}

	/// <summary>
	/// 게임 ID 삭제
	/// </summary>
	public void DeleteUser(Action<CommonCBData> callBack)
	{
		// Each call adds a new DeleteUser component; nothing here guards against a second delete
		// being started while one is pending.
		DeleteUser protocol = GetProtocolComponent<DeleteUser>(callBack);
		
		protocol.SendRequest();		
	}

	/// <summary>
	/// 사용자 기초 정보 조회
	/// </summary>
	public void UserInfo(Action<CommonCBData> callBack)
	{
		// Plain fetch with only the callback; the shared URL and timeout come from
		// GetProtocolComponent.
		UserInfo protocol = GetProtocolComponent<UserInfo>(callBack);

		protocol.SendRequest();
	}

	/// <summary>
	/// 게임 ID 정보 변경
	/// </summary>
	public void ChangeGameIDInfo(
		string password,
		string email,
		Action<CommonCBData> callBack)
	{
		ChangeGameIDInfo protocol = GetProtocolComponent<ChangeGameIDInfo>(callBack);

		// The new password and email are stored as given; both are always assigned, so a caller
		// changing only one must still pass the other.
		protocol.m_Password = password;
		protocol.m_Email = email;

		protocol.SendRequest();
	}

	/// <summary>
	/// 지정 게임 ID 연동
	/// </summary>
	public void LinkAccountID(
		GLEnum.LoginType type,
		string id,
		string token,
		Action<CommonCBData> callBack)
	{	
		// 자신의 게임 계정과 지정 게임 계정 연동
		LinkAccountID protocol = GetProtocolComponent<LinkAccountID>(callBack);
		
		// Uses the same GLEnum.LoginType as Login; the id and token land in m_GameID and
		// m_AccessToken.
		protocol.m_Type = type;
		protocol.m_GameID = id;
		protocol.m_AccessToken = token;		
		
		protocol.SendRequest();		
	}

	/// <summary>
	/// 로그인 이벤트 정보
	/// </summary>
	public void LoginEventInfo(Action<CommonCBData> callBack)
	{
		// Request without parameters; every such call in this class adds a fresh component, so
		// repeated calls never share state.
		LoginEventInfo protocol = GetProtocolComponent<LoginEventInfo>(callBack);

		protocol.SendRequest();
	}

	/// <summary>
	/// 고객센터 메시지 송신 요청
	/// </summary>
	public void CustomerMessage(
		GLEnum.CustomerMessagePopupType customMsgType,
		string nickName,
		string email,
		string title,
		string contents,
		string deviceID,
		Action<CommonCBData> callBack)
	{
		CustomerMessage protocol = GetProtocolComponent<CustomerMessage>(callBack);
		
		// Six caller values map one to one onto the component, with the popup-type enum stored
		// unchanged.
		protocol.m_CustomMsgType = customMsgType;
		protocol.m_NickName = nickName;
		protocol.m_Email = email;
		protocol.m_MessageTitle = title;
		protocol.m_MessageContents = contents;
		protocol.m_DeviceID = deviceID;

		protocol.SendRequest();
	}

	/// <summary>
	/// 신규 공지사항 정보
	/// </summary>
	public void NewNoticeInfo(Action<CommonCBData> callBack)
	{
		// Parameterless fetch; the reply reaches the caller only through the callback.
		NewNoticeInfo protocol = GetProtocolComponent<NewNoticeInfo>(callBack);

		protocol.SendRequest();
	}
	#endregion // Public - GameSetting Process

	#region Public - CodeData Process

	/// <summary>
	/// 코드 테이블 데이터 해쉬 리스트
	/// </summary>
	public void CodeDataHashList(Action<CommonCBData> callBack)
	{
		// Goes through GetProtocolComponent, not GetCodeProtocolComponent, so unlike the code-data
		// methods below it gets a new component and the general m_RequestTimeout on each call.
		CodeDataHashList protocol = GetProtocolComponent<CodeDataHashList>(callBack);
		
		protocol.SendRequest();
	}

	// 각 코드 데이터
	public void BuildingCodeData(Action<CommonCBData> callBack, bool isPreLoad)
	{
		// Gets or creates the single BuildingCodeData component and hands it the callback; with
		// isPreLoad true nothing is sent, so a later call with isPreLoad false reuses the same
		// component and only replaces its callback before sending.
		BuildingCodeData protocol = GetCodeProtocolComponent<BuildingCodeData>(callBack);

		if(false == isPreLoad)
			protocol.SendRequest();
	}

	public void HeroUnitCodeData(Action<CommonCBData> callBack, bool isPreLoad)
	{
		// Same get-or-create flow as BuildingCodeData: one HeroUnitCodeData component serves every
		// call, and each call overwrites its m_CallBack, so only the most recent caller's callback
		// is held.
		HeroUnitCodeData protocol = GetCodeProtocolComponent<HeroUnitCodeData>(callBack);
		if(false == isPreLoad)
			protocol.SendRequest();
	}

	public void ArmUnitCodeData(Action<CommonCBData> callBack, bool isPreLoad)
	{
		// One shared ArmUnitCodeData component; its URL and timeout are the values present when it
		// was first created.
		ArmUnitCodeData protocol = GetCodeProtocolComponent<ArmUnitCodeData>(callBack);
		if(false == isPreLoad)
			protocol.SendRequest();
	}

	public void TechCodeData(Action<CommonCBData> callBack, bool isPreLoad)
	{
		// A preload call here only registers the callback on the shared TechCodeData component;
		// the request goes out on the first call with isPreLoad false.
		TechCodeData protocol = GetCodeProtocolComponent<TechCodeData>(callBack);
		if(false == isPreLoad)
			protocol.SendRequest();
	}

	public void VisualNovelCodeData(Action<CommonCBData> callBack, bool isPreLoad)
	{
		// Shares the code-data path: component reused across calls, timeout from
		// m_CodeDataRequestTimeout rather than m_RequestTimeout.
		VisualNovelCodeData protocol = GetCodeProtocolComponent<VisualNovelCodeData>(callBack);
		if(false == isPreLoad)
			protocol.SendRequest();
	}

	public void QuestCodeData(Action<CommonCBData> callBack, bool isPreLoad)
	{
		// Quest code data uses the same single-component pattern, so two overlapping calls share
		// one component and the second callback replaces the first.
		QuestCodeData protocol = GetCodeProtocolComponent<QuestCodeData>(callBack);
		if(false == isPreLoad)
			protocol.SendRequest();
	}

	public void ShopItemCodeData(Action<CommonCBData> callBack, bool isPreLoad)
	{
		// Shared ShopItemCodeData component; isPreLoad true leaves it prepared but idle.
		ShopItemCodeData protocol = GetCodeProtocolComponent<ShopItemCodeData>(callBack);
		if(false == isPreLoad)
			protocol.SendRequest();
	}

	public void BundleInfoCodeData(Action<CommonCBData> callBack, bool isPreLoad)
	{
		// Bundle info code data follows the same reuse rule; a change to ServerUrl after its first
		// call does not reach this component.
		BundleInfoCodeData protocol = GetCodeProtocolComponent<BundleInfoCodeData>(callBack);
		if(false == isPreLoad)
			protocol.SendRequest();
	}

	public void ManageInfoCodeData(Action<CommonCBData> callBack, bool isPreLoad)
	{
		// Same get-or-create pattern for ManageInfoCodeData.
		ManageInfoCodeData protocol = GetCodeProtocolComponent<ManageInfoCodeData>(callBack);
		if(false == isPreLoad)
			protocol.SendRequest();
	}

	public void VIPInfoCodeData(Action<CommonCBData> callBack, bool isPreLoad)
	{
		// VIP info code data: one component, callback replaced on each call, request sent only
		// when isPreLoad is false.
		VIPInfoCodeData protocol = GetCodeProtocolComponent<VIPInfoCodeData>(callBack);
		if (false == isPreLoad)
			protocol.SendRequest();
	}

	public void GuildCodeData(Action<CommonCBData> callBack, bool isPreLoad)
	{
		// Guild code data uses the shared code-data component, unlike the guild requests further
		// down, which each get a new component.
		GuildCodeData protocol = GetCodeProtocolComponent<GuildCodeData>(callBack);
		if (false == isPreLoad)
			protocol.SendRequest();
	}

	public void FormatCodeData(Action<CommonCBData> callBack, bool isPreLoad)
	{
		// Format code data follows the same preload rule as the other code-data methods.
		FormatCodeData protocol = GetCodeProtocolComponent<FormatCodeData>(callBack);
		if(false == isPreLoad)
			protocol.SendRequest();
	}

	public void EventCodeData(Action<CommonCBData> callBack, bool isPreLoad)
	{
		// Last of the code-data methods, with the same get-or-create flow and the same isPreLoad
		// handling.
		EventCodeData protocol = GetCodeProtocolComponent<EventCodeData>(callBack);
		if (false == isPreLoad)
			protocol.SendRequest();
	}
	#endregion // Public - CodeData Process

	#region Public - Sap / Player Propertise

	/// <summary>
	/// 보유 영지 리스트
	/// </summary>
	public void TerritoryList(Action<CommonCBData> callBack)
	{
		// Lists the territories held; a new component on each call.
		TerritoryList protocol = GetProtocolComponent<TerritoryList>(callBack);
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 영지 정보
	/// </summary>
	public void TerritoryInfo(Action<CommonCBData> callBack)
	{       
		// Fetches the territory info with no arguments; which territory is meant is not passed
		// from here.
		TerritoryInfo protocol = GetProtocolComponent<TerritoryInfo>(callBack);

		protocol.SendRequest();
	}

	/// <summary>
	/// 영지 자원 정보 갱신
	/// </summary>
    public void TerritoryInfoRefresh(Action<CommonCBData> callBack)
    {
		// Unlike TerritoryInfo, this one hands the component the client's current territory data
		// before sending.
		TerritoryInfoRefresh protocol = GetProtocolComponent<TerritoryInfoRefresh>(callBack);

		// Read at call time, and the component holds the same object reference, not a snapshot, so
		// later changes to that object are visible through the component.
		protocol.currTerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;

		protocol.SendRequest();
    }

	/// <summary>
	/// 현재 영지 선택
	/// </summary>
    public void SetCurrentTerritory(
		long territoryID, 
		Action<CommonCBData> callBack)
	{
		SetCurrentTerritory protocol = GetProtocolComponent<SetCurrentTerritory>(callBack);

		// The territory ID is a long and is passed unchanged; SetPrimaryTerritory below uses the
		// same shape but a different component type.
		protocol.m_TerritoryID = territoryID;

		protocol.SendRequest();
	}

	/// <summary>
	/// 영지 신성속성 체크
	/// </summary>
	public void CheckTerrKingdomType(Action<CommonCBData> callBack)
	{
		// Parameterless check; the shared URL and timeout apply.
		CheckTerrKingdomType protocol = GetProtocolComponent<CheckTerrKingdomType>(callBack);

		protocol.SendRequest();
	}

	/// <summary>
	/// Primary 영지 선택
	/// </summary>
	public void SetPrimaryTerritory(
		long territoryID,
		Action<CommonCBData> callBack)
	{
		SetPrimaryTerritory protocol = GetProtocolComponent<SetPrimaryTerritory>(callBack);

		// Same single long ID as SetCurrentTerritory, sent through the SetPrimaryTerritory
		// component.
		protocol.m_TerritoryID = territoryID;

		protocol.SendRequest();
	}

	/// <summary>
	/// 영주 정보
	/// </summary>
	public void LordInfo(Action<CommonCBData> callBack)
	{       
		// Fetches lord info with no arguments.
		LordInfo protocol = GetProtocolComponent<LordInfo>(callBack);

		protocol.SendRequest();
	}

	/// <summary>
	/// 알림창 정보
	/// </summary>
	public void NotifyInfo(
		GLEnum.CompleteType notifyType, 
		Action<CommonCBData> callBack)
	{       
		NotifyInfo protocol = GetProtocolComponent<NotifyInfo>(callBack);

		// The GLEnum.CompleteType given by the caller chooses which notify data is asked for and
		// is stored as m_NotifyType.
		protocol.m_NotifyType = notifyType;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 타영지 보유방위군 정보
	/// </summary>
	public void TerrArmUnitList(long kingdomID, GLEnum.KingdomLandIndex landID, Action<CommonCBData> callBack)
	{
		TerrArmUnitList protocol = GetProtocolComponent<TerrArmUnitList>(callBack);

		// Identifies another territory by kingdom ID plus a KingdomLandIndex, the same pair used
		// by the kingdom land methods later on.
		protocol.m_KingdomID = kingdomID;
		protocol.m_LandID = landID;

		protocol.SendRequest();
	}
	
	/// <summary>
	/// 전체 무역 정보
	/// </summary>
	public void AllTradeInfo(Action<CommonCBData> callBack)
	{
		// Parameterless fetch of all trade info.
		AllTradeInfo protocol = GetProtocolComponent<AllTradeInfo>(callBack);

		protocol.SendRequest();
	}

	/// <summary>
	/// 영지 균열 정보 리스트
	/// </summary>
	public void TerritoryCrackList(Action<CommonCBData> callBack)
	{
		// Parameterless fetch of the territory crack list.
		TerritoryCrackList protocol = GetProtocolComponent<TerritoryCrackList>(callBack);
		
		protocol.SendRequest();
	}

	public void SaveCurrUserInfoData()
	{
	}	
	#endregion // Public - Sap / Player Propertise

	#region Public - Building Process

	/// <summary>
	/// 건물 건설 요청
	/// </summary>
	public void StartConstruction(
		GLEnum.TerritoryLandIndex landID, 
		GLEnum.BuildingType buildingType, 
		Action<CommonCBData> callBack)
	{
		// Building requests identify the plot by GLEnum.TerritoryLandIndex; tech and unit requests
		// later use int type codes instead.
		StartConstruction protocol = GetProtocolComponent<StartConstruction>(callBack);

		protocol.m_LandID = landID;
		protocol.m_BuildingType = buildingType;

		protocol.SendRequest();
	}

	/// <summary>
	/// 건물 즉시 완료
	/// </summary>
	public void ImmediateConstruction(
		GLEnum.TerritoryLandIndex landID,
		DateTime startTime,
		long reqTime,
		Action<CommonCBData> callBack)
	{
		// The start time and required time are forwarded exactly as the caller passes them; this
		// method does not compute or check either one.
		ImmediateConstruction protocol = GetProtocolComponent<ImmediateConstruction>(callBack);

		protocol.m_LandID = landID;
		protocol.m_StartTime = startTime;
		protocol.m_ReqTime = reqTime;

		protocol.SendRequest();
	}
		
	/// <summary>
	/// 건물 파괴
	/// </summary>
	public void DestroyConstruction(
		GLEnum.TerritoryLandIndex landID, 
		GLEnum.BuildingType buildingType, 
		Action<CommonCBData> callBack)
	{
		// Destroy carries the land index and building type, the same pair used by
		// StartConstruction.
		DestroyConstruction protocol = GetProtocolComponent<DestroyConstruction>(callBack);

		protocol.m_LandID = landID;
		protocol.m_BuildingType = buildingType;

		protocol.SendRequest();
	}

	/// <summary>
	/// 건물 건설 취소
	/// </summary>
	public void CancelConstruction(
		GLEnum.TerritoryLandIndex landID, 
		DateTime startTime,
		long reqTime,
		Action<CommonCBData> callBack)
	{
		// Cancel carries the same land, start time and required time triple as
		// ImmediateConstruction.
		CancelConstruction protocol = GetProtocolComponent<CancelConstruction>(callBack);

		protocol.m_LandID = landID;
		protocol.m_StartTime = startTime;
		protocol.m_ReqTime = reqTime;

		protocol.SendRequest();
	}

	/// <summary>
	/// 건물 건설 시간 감소
	/// </summary>
	public void ReduceConstruction(
		GLEnum.TerritoryLandIndex landID,
		DateTime startTime,
		long reqTime,
		Action<CommonCBData> callBack)
	{
		// Reduce uses the same triple again; only the component type differs among these three
		// building actions.
		ReduceConstruction protocol = GetProtocolComponent<ReduceConstruction>(callBack);

		protocol.m_LandID = landID;
		protocol.m_StartTime = startTime;
		protocol.m_ReqTime = reqTime;

		protocol.SendRequest();
	}
	#endregion // Public - Building Process

	#region Public - Tech Process

	/// <summary>
	/// 기술 연구 시작
	/// </summary>
	public void StartTechResearch(
		int techType, 
		Action<CommonCBData> callBack)
	{
		// Tech type is a plain int here, not an enum, and is passed on unchanged.
		StartTechResearch protocol = GetProtocolComponent<StartTechResearch>(callBack);

		protocol.m_TechType = techType;

		protocol.SendRequest();
	}

	/// <summary>
	/// 기술 연구 즉시 완료
	/// </summary>
	public void ImmediateResearch(
		int techType,
		DateTime startTime,
		long reqTime,
		Action<CommonCBData> callBack)
	{
		// Immediate research follows the building pattern: tech type plus start time and required
		// time as given by the caller.
		ImmediateResearch protocol = GetProtocolComponent<ImmediateResearch>(callBack);

		protocol.m_TechType = techType;
		protocol.m_StartTime = startTime;
		protocol.m_ReqTime = reqTime;

		protocol.SendRequest();
	}
	
	/// <summary>
	/// 기술 비활성화
	/// </summary>
	public void TechInactivate(
		int techType, 
		Action<CommonCBData> callBack)
	{
		// Only the tech type is needed to inactivate a tech.
		TechInactivate protocol = GetProtocolComponent<TechInactivate>(callBack);

		protocol.m_TechType = techType;

		protocol.SendRequest();
	}
	
	/// <summary>
	/// 기술 연구 취소
	/// </summary>
	public void CancelTechResearch(
		int techType, 
		DateTime startTime,
		long reqTime,
		Action<CommonCBData> callBack)
	{
		// Cancel research takes the same triple as ImmediateResearch.
		CancelTechResearch protocol = GetProtocolComponent<CancelTechResearch>(callBack);

		protocol.m_TechType = techType;
		protocol.m_StartTime = startTime;
		protocol.m_ReqTime = reqTime;

		protocol.SendRequest();
	}
	
	/// <summary>
	/// 기술 다운 그레이드
	/// </summary>
	public void DowngradeTech(
		int techType, 
		Action<CommonCBData> callBack)
	{
		// Downgrade needs only the tech type.
		DowngradeTech protocol = GetProtocolComponent<DowngradeTech>(callBack);

		protocol.m_TechType = techType;

		protocol.SendRequest();
	}	

	/// <summary>
	/// 기술 연구 시간 감소
	/// </summary>
	public void ReduceResearch(
		int techType,
		DateTime startTime,
		long reqTime,
		Action<CommonCBData> callBack)
	{
		// Reduce research also takes the tech type, start time and required time.
		ReduceResearch protocol = GetProtocolComponent<ReduceResearch>(callBack);

		protocol.m_TechType = techType;
		protocol.m_StartTime = startTime;
		protocol.m_ReqTime = reqTime;

		protocol.SendRequest();
	}
	#endregion // Public - Tech Process

	#region Public - ArmUnit Process

	/// <summary>
	/// 방위 병력 훈련 요청
	/// </summary>
	public void StartArmUnitDrill(
		int unitType, 
		long drillCount, 
		Action<CommonCBData> callBack)
	{
		// The drill count is a long, so counts beyond int range can be passed through without
		// narrowing.
		StartArmUnitDrill protocol = GetProtocolComponent<StartArmUnitDrill>(callBack);
		
		protocol.m_UnitType = unitType;
		protocol.m_DrillCount = drillCount;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 방위 병력 삭제
	/// </summary>
	public void DeleteArmUnit(
		GLEnum.ArmUnitDeleteType deleteUnitType, 
		int unitType, 
		long unitCount, 
		Action<CommonCBData> callBack)
	{
		// The delete type enum, unit type and long unit count are all set before sending.
		DeleteArmUnit protocol = GetProtocolComponent<DeleteArmUnit>(callBack);
		
		protocol.m_UnitType = unitType;
		protocol.m_DeleteUnitType = deleteUnitType;
		protocol.m_UnitType = unitType;
		protocol.m_UnitCount = unitCount;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 방위 병력 훈련 즉시 완료
	/// </summary>
	public void ImmediateDrill(
		int unitType,
		DateTime startTime,
		long reqTime,
		Action<CommonCBData> callBack)
	{
		// Immediate drill uses the unit-type, start-time and required-time triple seen in the
		// building and tech groups.
		ImmediateDrill protocol = GetProtocolComponent<ImmediateDrill>(callBack);
		
		protocol.m_UnitType = unitType;
		protocol.m_StartTime = startTime;
		protocol.m_ReqTime = reqTime;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 방위 병력 훈련 취소
	/// </summary>
	public void CancelArmUnitDrill(
		int unitType, 
		DateTime startTime, 
		long reqTime, 
		Action<CommonCBData> callBack)
	{
		// Cancel drill carries the same triple.
		CancelArmUnitDrill protocol = GetProtocolComponent<CancelArmUnitDrill>(callBack);
		
		protocol.m_UnitType = unitType;
		protocol.m_StartTime = startTime;
		protocol.m_ReqTime = reqTime;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 방위 병력 훈련 시간 감소
	/// </summary>
	public void ReduceDrill(
		int unitType,
		DateTime startTime,
		long reqTime,
		Action<CommonCBData> callBack)
	{
		// Reduce drill carries the same triple again.
		ReduceDrill protocol = GetProtocolComponent<ReduceDrill>(callBack);

		protocol.m_UnitType = unitType;
		protocol.m_StartTime = startTime;
		protocol.m_ReqTime = reqTime;

		protocol.SendRequest();
	}

	/// <summary>
	/// 방위 병력 치유 요청
	/// </summary>
	public void StartArmUnitHealing(
		int unitType,
		long healingCount,
		Action<CommonCBData> callBack)
	{
		// Healing count is a long like the drill count; the unit type is an int code.
		StartArmUnitHealing protocol = GetProtocolComponent<StartArmUnitHealing>(callBack);

		protocol.m_UnitType = unitType;
		protocol.m_HealingCount = healingCount;

		protocol.SendRequest();
	}
	#endregion // Public - ArmUnit Process

	#region Public - Collect Info.

	/// <summary>
	/// 영지 Land 정보
	/// </summary>
	public void TerritoryLandInfo(GLEnum.TerritoryLandIndex landID, Action<CommonCBData> callBack)
	{       
		// Queries a single land plot by its TerritoryLandIndex.
		TerritoryLandInfo protocol = GetProtocolComponent<TerritoryLandInfo>(callBack);

		protocol.m_LandID = landID;

		protocol.SendRequest();
	}

	/// <summary>
	/// 영지 기술 정보
	/// </summary>
	public void TerritoryTechInfo(int techType, Action<CommonCBData> callBack)
	{       
		// Queries one tech by its int type.
		TerritoryTechInfo protocol = GetProtocolComponent<TerritoryTechInfo>(callBack);

		protocol.m_TechType = techType;

		protocol.SendRequest();
	}

	/// <summary>
	/// 영지 방위 병력 정보
	/// </summary>
	public void TerritoryArmUnitInfo(int unitType, Action<CommonCBData> callBack)
	{       
		// Queries one arm unit by its int type.
		TerritoryArmUnitInfo protocol = GetProtocolComponent<TerritoryArmUnitInfo>(callBack);

		protocol.m_UnitType = unitType;

		protocol.SendRequest();
	}

	/// <summary>
	/// 영지 배치/파견영웅 리스트
	/// </summary>
	public void TerritoryHeroList(Action<CommonCBData> callBack)
	{
		// Parameterless hero list; the two variants that follow use separate component types.
		TerritoryHeroList protocol = GetProtocolComponent<TerritoryHeroList>(callBack);

		protocol.SendRequest();
	}

	/// <summary>
	/// 영지 파견 영웅 리스트
	/// </summary>
	public void TerritoryDispatchList(Action<CommonCBData> callBack)
	{
		// Dispatch-only list, a separate component type from TerritoryHeroList.
		TerritoryDispatchList protocol = GetProtocolComponent<TerritoryDispatchList>(callBack);

		protocol.SendRequest();
	}

	/// <summary>
	/// 영지 배치 /파견 /치유 영웅 리스트
	/// </summary>
	public void TerritoryHeroListAll(Action<CommonCBData> callBack)
	{
		// The all-in-one list with its own component type; the three hero list calls do not share
		// components.
		TerritoryHeroListAll protocol = GetProtocolComponent<TerritoryHeroListAll>(callBack);

		protocol.SendRequest();
	}

	/// <summary>
	/// 신전 고용 영웅 리스트
	/// </summary>
	public void TempleHeroList(Action<CommonCBData> callBack)
	{
		// Fetches the temple hero list with no arguments.
		TempleHeroList protocol = GetProtocolComponent<TempleHeroList>(callBack);

		protocol.SendRequest();
	}
	
	/// <summary>
	/// 신전 고용 영웅 리스트 갱신
	/// </summary>
	public void UpdateTempleHeroList(
		GLEnum.TempleUpdateType updateType,
		Action<CommonCBData> callBack)
	{
		UpdateTempleHeroList protocol = GetProtocolComponent<UpdateTempleHeroList>(callBack);

		// The update type enum is passed as given to refresh the temple list.
		protocol.m_UpdateType = updateType;

		protocol.SendRequest();
	}

	/// <summary>
	/// 신전 고용 영웅 고용 요청
	/// </summary>
	public void HireTempleHero(
		int heroID,
		int hireType,
		Action<CommonCBData> callBack)
	{
		HireTempleHero protocol = GetProtocolComponent<HireTempleHero>(callBack);
		
		// The hero ID and hire type are both ints, unlike most hero requests, which identify a
		// hired hero by a long hired ID.
		protocol.m_HeroID = heroID;
		protocol.m_HireType = hireType;

		protocol.SendRequest();
	}

	/// <summary>
	/// 영주 고용 영웅 고용 요청
	/// </summary>
	public void HireLordHero(
		long heroHiredID,
		Action<CommonCBData> callBack)
	{
		HireLordHero protocol = GetProtocolComponent<HireLordHero>(callBack);

		// Takes a long hired ID, the identifier used by most later hero requests.
		protocol.m_HeroHiredID = heroHiredID;

		protocol.SendRequest();
	}

	/// <summary>
	/// 영지 영웅 삭제
	/// </summary>
	public void DeleteTerritoryHero(
		long heroHiredID,
		Action<CommonCBData> callBack)
	{
		DeleteTerritoryHero protocol = GetProtocolComponent<DeleteTerritoryHero>(callBack);

		// Deletes by hired ID only.
		protocol.m_HeroHiredID = heroHiredID;

		protocol.SendRequest();
	}

	/// <summary>
	/// 영지 영웅 결합 요청
	/// </summary>
	public void UnionTerritoryHero(
		long targetHeroHiredID,
		List<long> unionHeroHiredIDList,
		Action<CommonCBData> callBack)
	{
		UnionTerritoryHero protocol = GetProtocolComponent<UnionTerritoryHero>(callBack);

		// One target hired ID plus a list of hired IDs to merge into it; the component holds the
		// caller's list object, not a copy, so changing that list before the send changes what the
		// component sees.
		protocol.m_TargetHeroHiredID = targetHeroHiredID;
		protocol.m_UnionHeroHiredIDList = unionHeroHiredIDList;

		protocol.SendRequest();
	}

	/// <summary>
	/// 영웅 인사말 변경
	/// </summary>
	public void ChangeLordHeroGreeting(
		string lordHeroGreeting,
		Action<CommonCBData> callBack)
	{
		ChangeLordHeroGreeting protocol = GetProtocolComponent<ChangeLordHeroGreeting>(callBack);

		// The greeting string is passed unchanged; no length or content check happens here.
		protocol.m_LordHeroGreeting = lordHeroGreeting;

		protocol.SendRequest();
	}

	/// <summary>
	/// 영웅 등급 별 보상 수령
	/// </summary>
	public void RewardHeroGradeCollect(
		int type,
		int step,
		Action<CommonCBData> callBack)
	{
		RewardHeroGradeCollect protocol = GetProtocolComponent<RewardHeroGradeCollect>(callBack);

		// Type and step are plain ints identifying which grade reward to collect.
		protocol.m_Type = type;
		protocol.m_Step = step;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 신전 영웅 교체 요청
	/// </summary>
	public void ChangeTempleHero(
		long targetHeroHiredID,
		Action<CommonCBData> callBack)
	{
		ChangeTempleHero protocol = GetProtocolComponent<ChangeTempleHero>(callBack);

		// Swaps a temple hero, identified by the target hired ID.
		protocol.m_TargetHeroHiredID = targetHeroHiredID;

		protocol.SendRequest();
	}	

	/// <summary>
	/// 영웅 속성 전이 정보 요청
	/// </summary>
	public void HeroAttributeTransInfo(
		long targetHiredID,
		int targetSlotID,
		long transHiredID,
		int transSlotID,
		GLEnum.HeroAttrTransType transType,
		Action<CommonCBData> callBack)
	{
		// Pairs a target hero slot with a source hero slot, each as a hired ID plus a slot ID, as
		// HeroAttributeTransmission does below.
		HeroAttributeTransInfo protocol = GetProtocolComponent<HeroAttributeTransInfo>(callBack);

		protocol.m_TargetHeroHiredID = targetHiredID;
		protocol.m_TargetSlotID = targetSlotID;
		protocol.m_TransHeroHiredID = transHiredID;
		protocol.m_TransSlotID = transSlotID;
		// The enum goes to the component as its underlying int; HeroAttributeTransmission has no
		// such type field.
		protocol.m_TransType = (int)transType;

		protocol.SendRequest();
	}

	/// <summary>
	/// 영웅 속성 전이 요청
	/// </summary>
	public void HeroAttributeTransmission(
		long targetHiredID,
		int targetSlotID,
		long transHiredID,
		int transSlotID,
		Action<CommonCBData> callBack)
	{
		// The same four identifiers as HeroAttributeTransInfo, minus the transfer type.
		HeroAttributeTransmission protocol = GetProtocolComponent<HeroAttributeTransmission>(callBack);

		protocol.m_TargetHeroHiredID = targetHiredID;
		protocol.m_TargetSlotID = targetSlotID;
		protocol.m_TransHeroHiredID = transHiredID;
		protocol.m_TransSlotID = transSlotID;

		protocol.SendRequest();
	}

	/// <summary>
	/// 영웅 속성 전이 취소 요청
	/// </summary>
	public void HeroAttributeTransCancel(Action<CommonCBData> callBack)
	{
		// Takes nothing beyond the callback; whichever transfer is being cancelled is not named
		// here.
		HeroAttributeTransCancel protocol = GetProtocolComponent<HeroAttributeTransCancel>(callBack);
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 영웅 방위 병력 장착 요청
	/// </summary>
	public void DeployHeroArmUnitList(
		long heroHiredID,
		Dictionary<int, long> armUnitDict,
		Dictionary<int, long> unsetUnitDict,
		Action<CommonCBData> callBack)
	{
		DeployHeroArmUnitList protocol = GetProtocolComponent<DeployHeroArmUnitList>(callBack);

		// Two dictionaries are passed by reference: one for units to set and one for units to
		// unset, both keyed by int with long values.
		protocol.m_HeroHiredID = heroHiredID;
		protocol.m_ArmUnitDict = armUnitDict;
		protocol.m_UnsetUnitDict = unsetUnitDict;

		protocol.SendRequest();
	}

	/// <summary>
	/// 영웅 스텟 리셋 요청
	/// </summary>
	public void HeroStatReset(
		long heroHiredID,
		Action<CommonCBData> callBack)
	{
		// Resets stats for one hired hero.
		HeroStatReset protocol = GetProtocolComponent<HeroStatReset>(callBack);

		protocol.m_HeroHiredID = heroHiredID;

		protocol.SendRequest();
	}

	/// <summary>
	/// 영웅 스킬 전수 요청
	/// </summary>
	public void HeroSkillTransmission(
		long targetHiredID,
		int targetSloID,
		long transHiredID,
		int transSlotID,
		GLEnum.SkillTransPayType payType,
		Action<CommonCBData> callBack)
	{
		// The parameter targetSloID feeds m_TargetSlotID; the pay type enum is stored as given.
		HeroSkillTransmission protocol = GetProtocolComponent<HeroSkillTransmission>(callBack);

		protocol.m_TargetHiredID = targetHiredID;
		protocol.m_TargetSlotID = targetSloID;
		protocol.m_TransHiredID = transHiredID;
		protocol.m_TransSlotID = transSlotID;
		protocol.m_PayType = payType;

		protocol.SendRequest();
	}
	
	/// <summary>
	/// 영웅 방위 병력 해제 요청
	/// </summary>
	public void ReleaseHeroArmUnit(
		long heroHiredID,
		Action<CommonCBData> callBack)
	{
		// Releases all arm units from one hired hero; no unit list is sent.
		ReleaseHeroArmUnit protocol = GetProtocolComponent<ReleaseHeroArmUnit>(callBack);

		protocol.m_HeroHiredID = heroHiredID;

		protocol.SendRequest();
	}

	/// <summary>
	/// 영주 영웅 훈련 량 상승
	/// </summary>
	public void HeroDrill(
		long heroHiredID,
		int heroDrillCount,
		Action<CommonCBData> callBack)
	{
		HeroDrill protocol = GetProtocolComponent<HeroDrill>(callBack);

		// The hired ID is a long and the drill count an int.
		protocol.m_HeroHiredID = heroHiredID;
		protocol.m_HeroDrillCount = heroDrillCount;

		protocol.SendRequest();
	}

	/// <summary>
	/// 영웅 스킬 알림 삭제
	/// </summary>
	public void DeleteHeroSkillNotify(
		List<long> skillNotifyIDList,
		Action<CommonCBData> callBack)
	{
		DeleteHeroSkillNotify protocol = GetProtocolComponent<DeleteHeroSkillNotify>(callBack);

		// The list of skill notify IDs is held by the component as the same list object.
		protocol.m_SkillNotifyIDList = skillNotifyIDList;

		protocol.SendRequest();
	}

	/// <summary>
	/// 영웅 잠금 설정
	/// </summary>
	public void HeroLock(
		long hiredID,
		GLEnum.HeroLockType heroLockType,
		Action<CommonCBData> callBack)
	{
		HeroLock protocol = GetProtocolComponent<HeroLock>(callBack);

		// The hired ID and lock type enum are stored unchanged.
		protocol.m_HiredID = hiredID;
		protocol.m_HeroLockType = heroLockType;

		protocol.SendRequest();
	}

	/// <summary>
	/// 영웅 치유 처리 시작
	/// </summary>
	public void StartHeroHealing(
		long heroHiredID,
		int healType,
		Action<CommonCBData> callBack)
	{
		StartHeroHealing protocol = GetProtocolComponent<StartHeroHealing>(callBack);

		// healType becomes m_HealingType on the component.
		protocol.m_HeroHiredID = heroHiredID;
		protocol.m_HealingType = healType;

		protocol.SendRequest();
	}

	/// <summary>
	/// 영웅 치유 처리 즉시 완료
	/// </summary>
	public void ImmediateHealing(
		long heroHealingID,
		Action<CommonCBData> callBack)
	{
		ImmediateHealing protocol = GetProtocolComponent<ImmediateHealing>(callBack);

		// Identified by a healing ID, not a hired ID.
		protocol.m_HeroHealingID = heroHealingID;

		protocol.SendRequest();
	}

	/// <summary>
	/// 영지 치유 요약 정보
	/// </summary>
	public void TerritoryHealingList(Action<CommonCBData> callBack)
	{
		// Parameterless fetch of the healing list.
		TerritoryHealingList protocol = GetProtocolComponent<TerritoryHealingList>(callBack);

		protocol.SendRequest();
	}

	/// <summary>
	/// 영지 이웃 리스트
	/// </summary>
    public void TerritoryNeighborList(Action<CommonCBData> callBack)
    {
        // Parameterless fetch of the neighbor list.
        TerritoryNeighborList protocol = GetProtocolComponent<TerritoryNeighborList>(callBack);

		protocol.SendRequest();
    }

	/// <summary>
	/// 영지 무역 리스트
	/// </summary>
    public void TerritoryTradeList(Action<CommonCBData> callBack)
    {
		// Parameterless fetch of the trade list.
		TerritoryTradeList protocol = GetProtocolComponent<TerritoryTradeList>(callBack);

		protocol.SendRequest();
    }
    
    // 교역 요청
	public void RequestTrade(
		long receivingTerritoryID, 
		Action<CommonCBData> callBack)
	{
		// Targets the receiving territory by its long ID.
		RequestTrade protocol = GetProtocolComponent<RequestTrade>(callBack);

		protocol.m_ReceivingTerritoryID = receivingTerritoryID;

		protocol.SendRequest();
	}

	// 교역 수송	
	public void ReceiveTrade(
		long tradeID, 
		Action<CommonCBData> callBack)
	{
		// Trade follow-ups from here on are keyed by a long trade ID.
		ReceiveTrade protocol = GetProtocolComponent<ReceiveTrade>(callBack);

		protocol.m_TradeID = tradeID;

		protocol.SendRequest();
	}

	// 교역 즉시 완료
	public void ImmediateTrade(
		long tradeID, 
		Action<CommonCBData> callBack)
	{
		// Immediate completion, keyed by the trade ID.
		ImmediateTrade protocol = GetProtocolComponent<ImmediateTrade>(callBack);

		protocol.m_TradeID = tradeID;

		protocol.SendRequest();
	}

	// 교역 취소
	public void CancelTrade(
		long tradeID, 
		Action<CommonCBData> callBack)
	{
		// Cancellation, keyed by the trade ID.
		CancelTrade protocol = GetProtocolComponent<CancelTrade>(callBack);

		protocol.m_TradeID = tradeID;

		protocol.SendRequest();
	}
    
    // 교역 도착 처리 요청
	public void QuickSaleTrade(
		long tradeID, 
		Action<CommonCBData> callBack)
	{
		// QuickSaleTrade takes the trade ID like the other trade follow-ups.
		QuickSaleTrade protocol = GetProtocolComponent<QuickSaleTrade>(callBack);

		protocol.m_TradeID = tradeID;

		protocol.SendRequest();
	}

	// 교역 홍보 리스트
	public void TradePromotionList(
		long index,
		Action<CommonCBData> callBack)
	{
		TradePromotionList protocol = GetProtocolComponent<TradePromotionList>(callBack);

		// The index argument is stored as m_PageIndex.
		protocol.m_PageIndex = index;

		protocol.SendRequest();
	}

	// 교역 골드 수금 처리
	public void CollectTradeGoldCount(
		long tradeGoldCount,
		Action<CommonCBData> callBack)
	{
		CollectTradeGoldCount protocol = GetProtocolComponent<CollectTradeGoldCount>(callBack);

		// The gold count to collect is set by the caller; nothing here limits it.
		protocol.m_TradeGoldCount = tradeGoldCount;

		protocol.SendRequest();
	}


	/// <summary>
	/// 무역 진행 상황 정보
	/// </summary>
    public void TerrTradeStatusList(Action<CommonCBData> callBack)
    {
		// Parameterless trade status list.
		TerrTradeStatusList protocol = GetProtocolComponent<TerrTradeStatusList>(callBack);

		protocol.SendRequest();
    }

    /// <summary>
    /// 영지 전체 교역 리스트 (영지 사용자용)
    /// </summary>
    public void TerrAllTrade(Action<CommonCBData> callBack)
    {
		// Parameterless list of all trades.
		TerrAllTrade protocol = GetProtocolComponent<TerrAllTrade>(callBack);

		protocol.SendRequest();
    }


	// 영지 아이템 사용 리스트
	public void TerritoryItemUsingList(Action<CommonCBData> callBack)
	{
		// Parameterless fetch of the item-using list.
		TerritoryItemUsingList protocol = GetProtocolComponent<TerritoryItemUsingList>(callBack);

		protocol.SendRequest();
	}

	/// <summary>
	/// 영웅 아이템 전이 요청
	/// </summary>
	public void HeroItemTransfer(
		long hiredID,
		List<HeroTransItemInfoData> storeList,
		List<HeroTransItemInfoData> itemList,
		List<HeroTransItemInfoData> invenList,
		Action<CommonCBData> callBack)
	{
		HeroItemTransfer protocol = GetProtocolComponent<HeroItemTransfer>(callBack);

		// Three lists of HeroTransItemInfoData are forwarded as separate store, item and inventory
		// lists, each held by reference.
		protocol.m_HiredID = hiredID;
		protocol.m_ItemStoreList = storeList;
		protocol.m_ItemList = itemList;
		protocol.m_InvenList = invenList;

		protocol.SendRequest();
	}

	/// <summary>
	/// 영웅 아이템 일괄 삭제
	/// </summary>
	public void HeroItemDelete(
		long hiredID,
		int deleteType,
		Dictionary<long, int> deleteItemDict,
		Action<CommonCBData> callBack)
	{
		HeroItemDelete protocol = GetProtocolComponent<HeroItemDelete>(callBack);

		// The delete type is an int; the dictionary maps long keys to int values and is held by
		// reference.
		protocol.m_HiredID = hiredID;
		protocol.m_DeleteType = deleteType;
		protocol.m_DeleteItemDict = deleteItemDict;

		protocol.SendRequest();
	}

	/// <summary>
	/// 영웅 아이템 사용 요청
	/// </summary>
	public void HeroItemConsume(
		HeroItemData heroItemData,
		long hiredID,
		long itemGainedID,
		int consumeType,
		int itemCount,
		Action<CommonCBData> callBack)
	{
		HeroItemConsume protocol = GetProtocolComponent<HeroItemConsume>(callBack);

		// Sends the full HeroItemData object alongside the hired ID, gained ID, consume type and
		// count.
		protocol.m_HeroItemData = heroItemData;
		protocol.m_HiredID = hiredID;
		protocol.m_ItemGainedID = itemGainedID;
		protocol.m_ConsumeType = consumeType;
		protocol.m_ItemCount = itemCount;

		protocol.SendRequest();
	}

	/// <summary>
	/// 영웅 아이템 강화 요청
	/// </summary>
	public void HeroItemEnchant(
		long hiredID,
		int enchantType,		
		long itemGainedID,
		Action<CommonCBData> callBack)
	{
		HeroItemEnchant protocol = GetProtocolComponent<HeroItemEnchant>(callBack);

		// Enchant identifies the item by its gained ID and the method by an int enchant type.
		protocol.m_HiredID = hiredID;
		protocol.m_EnchantType = enchantType;		
		protocol.m_ItemGainedID = itemGainedID;

		protocol.SendRequest();
	}

	/// <summary>
	/// 영웅 아이템 분해 요청
	/// </summary>
	public void HeroItemBreak(
		long hiredID,
		int breakType,
		List<long> itemGainedIDList,
		Action<CommonCBData> callBack)
	{
		HeroItemBreak protocol = GetProtocolComponent<HeroItemBreak>(callBack);

		// Break takes a list of gained IDs, so several items can go in one request.
		protocol.m_HiredID = hiredID;
		protocol.m_BreakType = breakType;
		protocol.m_ItemGainedIDList = itemGainedIDList;

		protocol.SendRequest();
	}

	/// <summary>
	/// 영웅 아이템 열람 요청
	/// </summary>
	public void HeroItemLook(
		List<long> itemGainedIDList,
		Action<CommonCBData> callBack)
	{
		HeroItemLook protocol = GetProtocolComponent<HeroItemLook>(callBack);

		// Only the list of gained IDs is sent; no hero is named.
		protocol.m_ItemGainedIDList = itemGainedIDList;

		protocol.SendRequest();
	}

	/// <summary>
	/// 영웅 부대 편성 요청
	/// </summary>
	public void HeroCorpsAssign(
		long corpsID,
		long masterHiredID,
		int corpsFlagID,
		int formationID,
		Dictionary<int, long> corpsHeroDict,
		Action<CommonCBData> callBack)
	{
		HeroCorpsAssign protocol = GetProtocolComponent<HeroCorpsAssign>(callBack);

		// The corps ID, master hired ID, flag and formation are set along with a dictionary of
		// slot to hired ID.
		protocol.m_CorpsID = corpsID;
		protocol.m_MasterHiredID = masterHiredID;
		protocol.m_CorpsFlagID = corpsFlagID;
		protocol.m_FormationID = formationID;
		protocol.m_CorpsHeroDict = corpsHeroDict;

		protocol.SendRequest();
	}

	/// <summary>
	/// 영웅 거점 배치 요청
	/// </summary>
	public void HeroBuildingDeploy(
		GLEnum.TerritoryLandIndex landID,
		long heroHiredID,
		Action<CommonCBData> callBack)
	{
		HeroBuildingDeploy protocol = GetProtocolComponent<HeroBuildingDeploy>(callBack);

		// The land index and hired ID place one hero in one building.
		protocol.m_LandID = landID;
		protocol.m_HiredID = heroHiredID;

		protocol.SendRequest();
	}

	/// <summary>
	/// 영웅 순찰 배치 요청
	/// </summary>
	public void HeroPatrolDeploy(
		bool isDeploy,
		List<long> hiredIDList,
		Action<CommonCBData> callBack)
	{
		HeroPatrolDeploy protocol = GetProtocolComponent<HeroPatrolDeploy>(callBack);

		// The bool chooses deploy or withdraw for every hired ID in the list.
		protocol.m_IsDeploy = isDeploy;
		protocol.m_HiredIDList = hiredIDList;

		protocol.SendRequest();
	}

	/// <summary>
	/// 영지 레포트 정보 요청
	/// </summary>
	public void TerritoryReport(
		Action<CommonCBData> callBack)
	{
		// Parameterless report fetch.
		TerritoryReport protocol = GetProtocolComponent<TerritoryReport>(callBack);

		protocol.SendRequest();
	}

	/// <summary>
	/// 영웅 훈련소 배치 요청
	/// </summary>
	public void HeroTrainingDeploy(
		long heroHiredID,
		Action<CommonCBData> callBack)
	{
		HeroTrainingDeploy protocol = GetProtocolComponent<HeroTrainingDeploy>(callBack);
		
		// Places one hired hero in training.
		protocol.m_HiredID = heroHiredID;
		
		protocol.SendRequest();
	}

	// 영지 각종 기능 요청
	public void TerritoryETCFunction(
		GLEnum.FuncType funcType,
		Dictionary<string, object> funcValue,
		Action<CommonCBData> callBack)
	{
		TerritoryETCFunction protocol = GetProtocolComponent<TerritoryETCFunction>(callBack);

		// A generic call: the function type enum picks the action and a string-to-object
		// dictionary carries its values, held by reference.
		protocol.m_FuncType	= funcType;
		protocol.m_FuncValues	= funcValue;

		protocol.SendRequest();
	}	

	// 영지 각종 기능 요청 - 신성세율 설정
	public void SetShrineTaxRate(
		float taxRate,
		Action<CommonCBData> callBack)
	{
		SetShrineTaxRate protocol = GetProtocolComponent<SetShrineTaxRate>(callBack);
		
		// The tax rate is a float passed as given, with no clamping here.
		protocol.m_TaxRate = taxRate;
		
		protocol.SendRequest();
	}	

	// 영지 각종 기능 요청 - 신성 공지사항
	public void SetShrineNotice(
		string notice,
		Action<CommonCBData> callBack)
	{
		SetShrineNotice protocol = GetProtocolComponent<SetShrineNotice>(callBack);
		
		// Shrine notice text is passed unchanged.
		protocol.m_Notice = notice;
		
		protocol.SendRequest();
	}	

	// 영지 각종 기능 요청 - 영지 한마디
	public void SetShrineMessage(
		string message,
		Action<CommonCBData> callBack)
	{
		SetShrineMessage protocol = GetProtocolComponent<SetShrineMessage>(callBack);
		
		// The shrine message text is passed unchanged.
		protocol.m_Message = message;
		
		protocol.SendRequest();
	}	

	// 영지 신성 - 문구 리스트
    public void ShrineMessageInfo(Action<CommonCBData> callBack)
    {
        // Parameterless shrine message info.
        ShrineMessageInfo protocol = GetProtocolComponent<ShrineMessageInfo>(callBack);

		protocol.SendRequest();
    }

	// 영지 신성 - 삭제 대기 기간
	public void ShrineMessageDelay(Action<CommonCBData> callBack)
	{
		// The public method name differs from its component: ShrineMessageDelay creates a
		// ShrineMessageDelayDuration component.
		ShrineMessageDelayDuration protocol = GetProtocolComponent<ShrineMessageDelayDuration>(callBack);
	
		protocol.SendRequest();
	}
	
	// 영지 신성 - 영지 한마디 삭제
	public void ShrineMessageDelete(Action<CommonCBData> callBack)
	{
		// Deletion takes no message ID; only the callback is passed.
		ShrineMessageDelete protocol = GetProtocolComponent<ShrineMessageDelete>(callBack);

		protocol.SendRequest();
	}
	
	// 영지 신성 - 영지 한마디 변경
	public void ShrineMessageChange(
		string message,
		Action<CommonCBData> callBack)
	{
		ShrineMessageChange protocol = GetProtocolComponent<ShrineMessageChange>(callBack);
		
		// Replaces the message with the given text.
		protocol.m_Message = message;

		protocol.SendRequest();
	}

	// 영지 각종 기능 요청 - 교역 통행세 리스트 요청 (신성속성만 요청 가능)
	public void ShrineTradeTaxList(Action<CommonCBData> callBack)
	{
		// Parameterless tax list fetch.
		ShrineTradeTaxList protocol = GetProtocolComponent<ShrineTradeTaxList>(callBack);
		
		protocol.SendRequest();
	}

	// 영지 각종 기능 요청 - 교역 통행세 수령
	public void ShrineTradeTaxReceive(
		long taxTerritoryID,
		Action<CommonCBData> callBack)
	{
		ShrineTradeTaxReceive protocol = GetProtocolComponent<ShrineTradeTaxReceive>(callBack);
		
		// Selects whose trade tax to receive by territory ID.
		protocol.m_TaxTerritoryID = taxTerritoryID;

		protocol.SendRequest();
	}

	// 영지 각종 기능 요청 - 영지 숙제 리스트
	public void ShrineQuestList(Action<CommonCBData> callBack)
	{
		// Parameterless shrine quest list.
		ShrineQuestList protocol = GetProtocolComponent<ShrineQuestList>(callBack);

		protocol.SendRequest();
	}

	// 영지 각종 기능 요청 - 영지 숙제 진행
	public void ShrineQuestProgressOrder(
		long orderedID,
		Action<CommonCBData> callBack)
	{
		ShrineQuestProgressOrder protocol = GetProtocolComponent<ShrineQuestProgressOrder>(callBack);
		
		// Shrine quests are keyed by ordered ID, as the main quests are.
		protocol.m_OrderedID = orderedID;
		
		protocol.SendRequest();
	}	


	// 영지 각종 기능 요청 - 영지 숙제 완료
	public void ShrineQuestProgressEnd(
		long orderedID,
		Action<CommonCBData> callBack)
	{
		ShrineQuestProgressEnd protocol = GetProtocolComponent<ShrineQuestProgressEnd>(callBack);
		
		// Completing uses the same ordered ID as progressing.
		protocol.m_OrderedID = orderedID;
		
		protocol.SendRequest();
	}	

	// 영지 각종 기능 요청 - 영역탐방 리스트
	public void ShrineExplorationList(Action<CommonCBData> callBack)
	{
		// Parameterless exploration list.
		ShrineExplorationList protocol = GetProtocolComponent<ShrineExplorationList>(callBack);
		
		protocol.SendRequest();
	}

	// 영지 각종 기능 요청 - 영역탐방 초대 요청
	public void ShrineExplorationInvite(
		int inviteType,
		long explorationID,
		List<long> inviteUserIDList,
		Action<CommonCBData> callBack)
	{
		ShrineExplorationInvite protocol = GetProtocolComponent<ShrineExplorationInvite>(callBack);

		// The invite type, exploration ID and list of user IDs to invite are sent together.
		protocol.m_InviteType = inviteType;
		protocol.m_ExplorationID = explorationID;
		protocol.m_InviteUserIDList = inviteUserIDList;

		protocol.SendRequest();
	}

	// 영지 각종 기능 요청 - 영역탐방 초대 승인
	public void ShrineExpInvitationApprove(
		long explorationID,
		long hiredID,
		bool isApproveFlag,
		bool isHeroMasterFlag,
		Action<CommonCBData> callBack)
	{
		ShrineExpInvitationApprove protocol = GetProtocolComponent<ShrineExpInvitationApprove>(callBack);

		// isHeroMasterFlag is stored as m_IsMasterFlag; both flags and the two IDs are set before
		// sending.
		protocol.m_ExplorationID = explorationID;
		protocol.m_HiredID = hiredID;
		protocol.m_IsApproveFlag = isApproveFlag;
		protocol.m_IsMasterFlag = isHeroMasterFlag;

		protocol.SendRequest();
	}

	// 영지 각종 기능 요청 - 영역탐방 초대 멤버 삭제
	public void ShrineExpMemberDelete(
		long explorationID,
		bool shrineOwnerFlag,
		List<long> hiredIDList,
		Action<CommonCBData> callBack)
	{
		ShrineExpMemberDelete protocol = GetProtocolComponent<ShrineExpMemberDelete>(callBack);
		
		// The owner flag and the list of hired IDs to drop go with the exploration ID.
		protocol.m_ExplorationID = explorationID;
		protocol.m_ShrineOwnerFlag = shrineOwnerFlag;
		protocol.m_HiredIDList = hiredIDList;
		
		protocol.SendRequest();
	}

	// 영지 각종 기능 요청 - 영역탐방 시작 요청
	public void ShrineExplorationStart(
		long explorationID,
		Action<CommonCBData> callBack)
	{
		ShrineExplorationStart protocol = GetProtocolComponent<ShrineExplorationStart>(callBack);
		
		// Start, reward and cancel for explorations each take only the exploration ID.
		protocol.m_ExplorationID = explorationID;
		
		protocol.SendRequest();
	}	

	// 영지 각종 기능 요청 - 영역탐방 보상 받기
	public void ShrineExplorationReward(
		long explorationID,
		Action<CommonCBData> callBack)
	{
		ShrineExplorationReward protocol = GetProtocolComponent<ShrineExplorationReward>(callBack);
		
		// Reward collection for one exploration.
		protocol.m_ExplorationID = explorationID;
		
		protocol.SendRequest();
	}


	// 영지 각종 기능 요청 - 영역탐방 취소
	public void ShrineExplorationCancel(
		long explorationID,
		Action<CommonCBData> callBack)
	{
		ShrineExplorationCancel protocol = GetProtocolComponent<ShrineExplorationCancel>(callBack);
		
		// Cancellation of one exploration.
		protocol.m_ExplorationID = explorationID;
		
		protocol.SendRequest();
	}	
	#endregion // Public - Collect Info.

	#region Public - Kingdom & Territory Process

	/// <summary>
	/// 작전 정보 리스트 요청
	/// </summary>
	public void KingdomActionList(Action<CommonCBData> callBack)
	{
		// Parameterless list of kingdom actions.
		KingdomActionList protocol = GetProtocolComponent<KingdomActionList>(callBack);

		protocol.SendRequest();
	}

	/// <summary>
	/// 현재 작전 정보 요청
	/// </summary>
	public void KingdomActionInfo(long actionID, Action<CommonCBData> callBack)
	{
		KingdomActionInfo protocol = GetProtocolComponent<KingdomActionInfo>(callBack);

		// Fetches one action by its long ID.
		protocol.m_ActionID = actionID;

		protocol.SendRequest();
	}

	/// <summary>
	/// 작전 정규화 체크
	/// </summary>
	public void KingdomActionCheck(Action<CommonCBData> callBack, bool isForced)
	{
		// Same guard as ServerTime: a send happens only when no KingdomActionCheck component is
		// attached or isForced is true.
		if (null == this.m_ProtocolObj.GetComponent<KingdomActionCheck>() || true == isForced)
		{
			KingdomActionCheck protocol = GetProtocolComponent<KingdomActionCheck>(callBack);

			protocol.SendRequest();
		}
		else
		{
			// Answers at once, without a request, with ResCode -4 set on a new CommonCBData.
			CommonCBData cbData = new CommonCBData();
			cbData.ResCode = -4;

			callBack(cbData);
		}
	}
	
	/// <summary>
	/// 작전 출발 요청
	/// </summary>
	public void KingdomActionStart(KingdomActionData.ReqData actionReqData, Action<CommonCBData> callBack)
	{
		KingdomActionStart protocol = GetProtocolComponent<KingdomActionStart>(callBack);

		// All start parameters arrive in one KingdomActionData.ReqData object, which the component
		// holds as given.
		protocol.m_ActionReqData = actionReqData;

		protocol.SendRequest();
	}

	/// <summary>
	/// 작전 돌아가기 요청
	/// </summary>
	public void KingdomActionBack(long actionID, Action<CommonCBData> callBack)
	{
		KingdomActionBack protocol = GetProtocolComponent<KingdomActionBack>(callBack);

		// Back, cancel and inactivate each take just the action ID.
		protocol.m_ActionID = actionID;

		protocol.SendRequest();
	}

	/// <summary>
	/// 작전 철회 요청
	/// </summary>
	public void KingdomActionCancel(long actionID, Action<CommonCBData> callBack)
	{
		KingdomActionCancel protocol = GetProtocolComponent<KingdomActionCancel>(callBack);

		// Cancellation of one action by ID.
		protocol.m_ActionID = actionID;

		protocol.SendRequest();
	}

	/// <summary>
	/// 신전 원군 요청
	/// </summary>
	public void KingdomShrineCorpsCall(long kingdomID, GLEnum.KingdomLandIndex landID, Action<CommonCBData> callBack)
	{
		KingdomShrineCorpsCall protocol = GetProtocolComponent<KingdomShrineCorpsCall>(callBack);

		// Kingdom ID plus land index picks the shrine that the corps call targets.
		protocol.m_KingdomID = kingdomID;
		protocol.m_LandID   = landID;

		protocol.SendRequest();
	}

	/// <summary>
	/// 완료 작전 비활성화
	/// </summary>
	public void KingdomActionInactivate(long actionID, Action<CommonCBData> callBack)
	{
		KingdomActionInactivate protocol = GetProtocolComponent<KingdomActionInactivate>(callBack);

		// Inactivates one completed action by ID.
		protocol.m_ActionID = actionID;

		protocol.SendRequest();
	}
						
	/// <summary>
	/// 왕국 정보 요청
	/// </summary>
	public void KingdomInfo(long kingdomID, Action<CommonCBData> callBack)
	{
		KingdomInfo protocol = GetProtocolComponent<KingdomInfo>(callBack);

		// Fetches one kingdom by ID.
		protocol.m_KingdomID = kingdomID;

		protocol.SendRequest();
	}

	/// <summary>
	/// 왕국 땅 정보 요청
	/// </summary>
	public void KingdomLandList(long kingdomID, GLEnum.KingdomLandIndex landID, Action<CommonCBData> callBack)
	{
		KingdomLandList protocol = GetProtocolComponent<KingdomLandList>(callBack);
		
		protocol.m_KingdomID = kingdomID;
		// Wraps the single land index in a one-element list so both overloads fill the same
		// m_LandIDList field; landID X gives {X}.
		protocol.m_LandIDList = new List<GLEnum.KingdomLandIndex>() {landID};
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 왕국 땅 정보 요청
	/// </summary>
	public void KingdomLandList(long kingdomID, List<GLEnum.KingdomLandIndex> landIDList, Action<CommonCBData> callBack)
	{
		KingdomLandList protocol = GetProtocolComponent<KingdomLandList>(callBack);
		
		protocol.m_KingdomID = kingdomID;
		// The caller's list is held as is, not copied, so adding to it before the send changes the
		// request.
		protocol.m_LandIDList = landIDList;

		protocol.SendRequest();
	}

	/// <summary>
	/// 왕국 Addr 정보 요청
	/// </summary>
	public void KingdomAddrInfo(Int32 worldAddress, Int64 kingdomAddress, Action<CommonCBData> callBack)
	{
		KingdomAddrInfo protocol = GetProtocolComponent<KingdomAddrInfo>(callBack);

		// Int32 and Int64 are the same types as int and long; the world address is 32-bit and the
		// kingdom address 64-bit.
		protocol.m_WorldAddress = worldAddress;
		protocol.m_KingdomAddress = kingdomAddress;

		protocol.SendRequest();
	}

	/// <summary>
	/// 왕국 땅 마을 정보 요청
	/// </summary>
	public void KingdomLandVilInfo(long kingdomID, GLEnum.KingdomLandIndex landID, Action<CommonCBData> callBack)
	{
		KingdomLandVilInfo protocol = GetProtocolComponent<KingdomLandVilInfo>(callBack);

		// Village info uses the same kingdom ID and land index pair.
		protocol.m_KingdomID = kingdomID;
		protocol.m_LandID   = landID;

		protocol.SendRequest();
	}

	/// <summary>
	/// 마을 모집 요청
	/// </summary>
	public void KingdomVilRecruit(
		long kingdomID, 
		GLEnum.KingdomLandIndex landID, 
		int unitType, 
		long unitCount,
		TerritoryData vilTerritoryData,
		Action<CommonCBData> callBack)
	{
		KingdomVilRecruit protocol = GetProtocolComponent<KingdomVilRecruit>(callBack);

		// Besides the location and unit type and count, the component receives the village
		// TerritoryData object itself.
		protocol.m_KingdomID = kingdomID;
		protocol.m_LandID   = landID;
		protocol.m_UnitType = unitType;
		protocol.m_UnitCount = unitCount;
		protocol.m_VilTerritoryData = vilTerritoryData;

		protocol.SendRequest();
	}

	/// <summary>
	/// 마을 수비 포기 요청
	/// </summary>
	public void KingdomVilAbandon(long kingdomID, GLEnum.KingdomLandIndex landID, Action<CommonCBData> callBack)
	{		
		KingdomVilAbandon protocol = GetProtocolComponent<KingdomVilAbandon>(callBack);
		
		// Abandon village by kingdom ID and land index.
		protocol.m_KingdomID = kingdomID;
		protocol.m_LandID   = landID;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 영지 수비 포기 요청
	/// </summary>
	public void KingdomTerrAbandon(long kingdomID, GLEnum.KingdomLandIndex landID, Action<CommonCBData> callBack)
	{
		KingdomTerrAbandon protocol = GetProtocolComponent<KingdomTerrAbandon>(callBack);
		
		// Abandon territory uses the same pair.
		protocol.m_KingdomID = kingdomID;
		protocol.m_LandID   = landID;
		
		protocol.SendRequest();
	}	

	/// <summary>
	/// 신전 수비 포기 요청
	/// </summary>
	public void KingdomShrineAbandon(long kingdomID, GLEnum.KingdomLandIndex landID, Action<CommonCBData> callBack)
	{
		KingdomShrineAbandon protocol = GetProtocolComponent<KingdomShrineAbandon>(callBack);
		
		// Abandon shrine uses the same pair.
		protocol.m_KingdomID = kingdomID;
		protocol.m_LandID   = landID;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 신전 지원 정보 초기화 요청 : 신전 관련 정보는 데이터만 보존되고 화면 표시 안 함
	/// </summary>
	public void KingdomShrineActReset(Action<CommonCBData> callBack)
	{
		// Parameterless shrine support reset.
		KingdomShrineActReset protocol = GetProtocolComponent<KingdomShrineActReset>(callBack);
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 영지 지원 정보 초기화 요청 : 영지 관련 정보는 데이터만 보존되고 화면 표시 안 함
	/// </summary>
	public void KingdomSettleActReset(Action<CommonCBData> callBack)
	{
		// Parameterless settle support reset.
		KingdomSettleActReset protocol = GetProtocolComponent<KingdomSettleActReset>(callBack);
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 파견된 영웅 포획 요청
	/// </summary>
	public void DispatchedHeroCapture(
		Int64 ActionID,
		List<Int64> HiredIDList,
		Action<CommonCBData> callBack)
	{
		DispatchedHeroCapture protocol = GetProtocolComponent<DispatchedHeroCapture>(callBack);

		// The parameter names are capitalised but map to m_ActionID and m_HiredIDList as usual.
		protocol.m_ActionID = ActionID;
		protocol.m_HiredIDList = HiredIDList;

		protocol.SendRequest();
	}

	/// <summary>
	/// 포획한 파견 영웅 정보 요청
	/// </summary>
	public void DispatchedHeroCaptureInfo(
		Int64 ActionID,
		Int64 HiredID,
		Action<CommonCBData> callBack)
	{
		DispatchedHeroCaptureInfo protocol = GetProtocolComponent<DispatchedHeroCaptureInfo>(callBack);

		// One action ID and one hired ID select the captured hero.
		protocol.m_ActionID = ActionID;
		protocol.m_HiredID = HiredID;

		protocol.SendRequest();
	}

	/// <summary>
	/// 서버 별 왕국  리스트 요청
	/// </summary>
	public void WorldKingdomList(
		Int32 worldID,
		Int32 countPerPage,
		Int64 pageIndex,
		Action<CommonCBData> callBack)
	{
		WorldKingdomList protocol = GetProtocolComponent<WorldKingdomList>(callBack);

		// Paging uses an int count per page and a long page index.
		protocol.m_WorldID = worldID;
		protocol.m_CountPerPage = countPerPage;
		protocol.m_PageIndex = pageIndex;

		protocol.SendRequest();
	}

	/// <summary>
	/// 서버 별 왕국  리스트 요청 (WorldAddr 기반)
	/// </summary>
	public void WorldAddrKingdomList(
		Int32 worldAddress,
		Int32 countPerPage,
		Int64 pageIndex,
		Action<CommonCBData> callBack)
	{
		WorldAddrKingdomList protocol = GetProtocolComponent<WorldAddrKingdomList>(callBack);
		
		// Same paging as WorldKingdomList, keyed by world address instead of world ID.
		protocol.m_WorldAddress = worldAddress;
		protocol.m_CountPerPage = countPerPage;
		protocol.m_PageIndex = pageIndex;
		
		protocol.SendRequest();
	}
	#endregion // Public - Kingdom & Territory Process

	#region Public - Quest Process

	/// <summary>
	/// 퀘스트 목록
	/// </summary>
	public void QuestList(Action<CommonCBData> callBack)
	{
		// Parameterless quest list.
		QuestList protocol = GetProtocolComponent<QuestList>(callBack);

		protocol.SendRequest();
	}

	/// <summary>
	/// 퀘스트  정보 (상세정보 및 진행내역 리스트)
	/// </summary>
	public void QuestInfo(long orderedID, Action<CommonCBData> callBack)
	{
		QuestInfo protocol = GetProtocolComponent<QuestInfo>(callBack);

		// Quest info is keyed by ordered ID.
		protocol.m_OrderedID = orderedID;

		protocol.SendRequest();
	}

	/// <summary>
	/// 퀘스트  카운트(일일 수락, 완료토벌 수)
	/// </summary>
	public void QuestCount(Action<CommonCBData> callBack)
	{
		// Parameterless quest count fetch.
		QuestCount protocol = GetProtocolComponent<QuestCount>(callBack);

		protocol.SendRequest();
	}

	/// <summary>
	/// 퀘스트 진행 요청
	/// </summary>
	public void QuestProgressOrder(
		long orderedID,
		GLEnum.QuestProgressType progressType,
		Action<CommonCBData> callBack)
	{
		QuestProgressOrder protocol = GetProtocolComponent<QuestProgressOrder>(callBack);

		// The progress type enum is stored as m_QuestProgressType.
		protocol.m_OrderedID = orderedID;
		protocol.m_QuestProgressType = progressType;	

		protocol.SendRequest();
	}

	/// <summary>
	/// 퀘스트 완료 요청
	/// </summary>
	public void QuestProgressEnd(
		long orderedID,
		Action<CommonCBData> callBack)
	{
		QuestProgressEnd protocol = GetProtocolComponent<QuestProgressEnd>(callBack);

		// Completion uses the same ordered ID as QuestProgressOrder.
		protocol.m_OrderedID = orderedID;

		protocol.SendRequest();
	}

	#endregion // Public - Quest Process

	#region Public - Visual Novel Process

	/// <summary>
	/// 비주얼노벨 현재 스테이지 정보 요청
	/// </summary>
	public void VisualNovelLogList(int visualNovelID, Action<CommonCBData> callBack)
	{
		VisualNovelLogList protocol = GetProtocolComponent<VisualNovelLogList>(callBack);

		// Visual novel requests use int IDs, not longs.
		protocol.m_VisualNovelID = visualNovelID;

		protocol.SendRequest();
	}

	/// <summary>
	/// 비주얼노벨  씬 리스트 정보 요청
	/// </summary>
	public void VisualNovelSceneDataList(int visualNovelID, Action<CommonCBData> callBack)
	{
		VisualNovelSceneDataList protocol = GetProtocolComponent<VisualNovelSceneDataList>(callBack);

		// Same int visual novel ID as the log list.
		protocol.m_VisualNovelID = visualNovelID;

		protocol.SendRequest();
	}

	/// <summary>
	/// 비주얼노벨  씬 별 정보 요청
	/// </summary>
	public void VisualNovelSceneLog(int visualNovelSceneID, int branchNodeID, Action<CommonCBData> callBack)
	{
		VisualNovelSceneLog protocol = GetProtocolComponent<VisualNovelSceneLog>(callBack);

		// The scene ID and branch node ID together pick the scene log.
		protocol.m_SceneID = visualNovelSceneID;
		protocol.m_BranchNodeID = branchNodeID;

		protocol.SendRequest();
	}

	/// <summary>
	/// 비주얼노벨 별명 변경
	/// </summary>
	public void VNChangeNickName(
		int visualNovelSceneID,
		string nickName,
		Action<CommonCBData> callBack)
	{
		VNChangeNickName protocol = GetProtocolComponent<VNChangeNickName>(callBack);

		// The nickname change is tied to a scene ID.
		protocol.m_SceneID = visualNovelSceneID;
		protocol.m_NickName = nickName;

		protocol.SendRequest();
	}

	/// <summary>
	/// 비주얼노벨 영지 이름 변경
	/// </summary>
	public void VNChangeTerrName(
		int visualNovelSceneID,
		string territoryName,
		Action<CommonCBData> callBack)
	{
		VNChangeTerrName protocol = GetProtocolComponent<VNChangeTerrName>(callBack);

		// The territory name change is tied to a scene ID.
		protocol.m_SceneID = visualNovelSceneID;
		protocol.m_TerritoryName = territoryName;

		protocol.SendRequest();
	}

	/// <summary>
	/// 비주얼노벨 문장, 깃발 변경
	/// </summary>
	public void VNChangeUserSymbol(
		int visualNovelSceneID,
		int markID,
		int markColorID,
		int flagID,
		int flagColorID,
		Action<CommonCBData> callBack)
	{
		VNChangeUserSymbol protocol = GetProtocolComponent<VNChangeUserSymbol>(callBack);

		// Mark and flag, each with a color ID, are sent with the scene ID.
		protocol.m_SceneID = visualNovelSceneID;
		protocol.m_MarkID = markID;
		protocol.m_MarkColorID = markColorID;
		protocol.m_FlagID = flagID;
		protocol.m_FlagColorID = flagColorID;

		protocol.SendRequest();
	}
	
	#endregion // Public - Visual Novel Process

	#region Public - InAppPurchase Process

	/// <summary>
	/// 상점 품목 구매 (개별 결제 건)
	/// </summary>
	public void BuyShopItem(
		int itemID,
		Int64 territoryID,
		string stringValue,
		int extensionCount,
		Action<CommonCBData> callBack)
	{
		BuyShopItem protocol = GetProtocolComponent<BuyShopItem>(callBack);

		// The item ID, territory ID, a free string value and an extension count are set together
		// for a single purchase.
		protocol.m_ShopItemID = itemID;
		protocol.m_TerritoryID = territoryID;
		protocol.m_StringValue = stringValue;
		protocol.m_ExtensionCount = extensionCount;

		protocol.SendRequest();
	}

	/// <summary>
	/// 일반 상점 품목 일괄 구매 (묶음 결제건)
	/// </summary>
	public void BuyShopItemList(
		List<int> itemIDList,
		Action<CommonCBData> callBack)
	{
		BuyShopItemList protocol = GetProtocolComponent<BuyShopItemList>(callBack);

		// A list of item IDs for one bundled purchase, held by reference.
		protocol.m_ItemIDList = itemIDList;

		protocol.SendRequest();
	}

	/// <summary>
	/// 상점 품목 구매 (패키지 상품)
	/// </summary>
	public void BuyShopItemPackage(
		int itemID,
		Action<CommonCBData> callBack)
	{
		BuyShopItemPackage protocol = GetProtocolComponent<BuyShopItemPackage>(callBack);

		// Package purchase by item ID only.
		protocol.m_ItemID = itemID;

		protocol.SendRequest();
	}

	/// <summary>
	/// 상점 영웅 아이템 구매 (랜덤 박스)
	/// </summary>
	public void BuyShopHeroItem(
		int itemID,
		Action<CommonCBData> callBack)
	{
		BuyShopHeroItem protocol = GetProtocolComponent<BuyShopHeroItem>(callBack);

		// Random box purchase by item ID only.
		protocol.m_ItemID = itemID;
		
		protocol.SendRequest();
	}
	
	/// <summary>
	/// 해시키 생성 (결제 요청 시 반드시 요청)
	/// 구글 : 클라이언트 - c# 웹서버(JAVA) - IAP
	/// 애플 : 클라이언트 - Objective-c 웹서버(JAVA) - IAP
	/// </summary>
	public void InAppPayload(int itemID, Action<CommonCBData> callBack)
	{
		InAppPayload protocol = GetProtocolComponent<InAppPayload>(callBack);
		
		// The payload request carries only the item ID.
		protocol.m_ItemID = itemID;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 구글 인 앱 결재 정보 보내기
	/// </summary>
	public void BuyGoogleInAppItem(Prime31.GooglePurchase googlePurchase, Action<CommonCBData> callBack)
	{
		BuyGoogleInAppItem protocol = GetProtocolComponent<BuyGoogleInAppItem>(callBack);
		
		// The Prime31 GooglePurchase object is handed over as given.
		protocol.m_GooglePurchase = googlePurchase;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 원스토어 인 앱 결재 정보 보내기
	/// </summary>
	public void BuyOneInAppItem(IapResponse.Response onePurchase, IapVerifyReceipt.VerifyReceipt verifyReceipt, Action<CommonCBData> callBack)
	{
		// Receipt overload: fills the purchase and verify receipt and clears the product field.
		BuyOneInAppItem protocol = GetProtocolComponent<BuyOneInAppItem>(callBack);
		
		protocol.m_OnePurchase = onePurchase;
		protocol.m_OneProduct = null;
		protocol.m_OneVerifyReceipt = verifyReceipt;
		
		protocol.SendRequest();
	}
	
	/// <summary>
	/// Product-only overload: sets m_OneProduct and explicitly nulls the other two fields, the
	/// reverse of the overload above.
	/// </summary>
	public void BuyOneInAppItem(IapResponse.Product oneProduct, Action<CommonCBData> callBack)
	{
		BuyOneInAppItem protocol = GetProtocolComponent<BuyOneInAppItem>(callBack);
		
		protocol.m_OnePurchase = null;
		protocol.m_OneProduct = oneProduct;
		protocol.m_OneVerifyReceipt = null;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 애플 인 앱 결재 정보 보내기
	/// </summary>
	/// <param name="transactionData">Transaction data.</param>
	/// <param name="receiptData">Receipt data.</param>
	///  <param name="developerPayload">Developer payload.</param>
	public void BuyAppleInAppItem(Prime31.StoreKitTransaction transactionData,
		string receiptData,
		string developerPayload,
		Action<CommonCBData> callBack)
	{
		BuyAppleInAppItem protocol = GetProtocolComponent<BuyAppleInAppItem>(callBack);
		
		// The StoreKitTransaction, receipt string and developer payload are stored unchanged.
		protocol.m_TransactionData = transactionData;
		protocol.m_ReceiptData = receiptData;
		protocol.m_DeveloperPayload = developerPayload;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 페이스북 인 앱 결재 정보 보내기
	/// </summary>
	/// <param name="purchaseData">Purchase data.</param>
	public void BuyFacebookInAppItem(
		FBIapData.IPurchaseData purchaseData,
		Action<CommonCBData> callBack)
	{
		BuyFacebookInAppItem protocol = GetProtocolComponent<BuyFacebookInAppItem>(callBack);
		
		// The Facebook purchase data interface object is passed through.
		protocol.m_PurchaseData = purchaseData;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 아마존 인 앱 결재 정보 보내기
	/// </summary>
	/// <param name="purchaseData">Purchase data.</param>
	public void BuyAmazonInAppItem(
		AmazonIapData purchaseData,
		Action<CommonCBData> callBack)
	{
		BuyAmazonInAppItem protocol = GetProtocolComponent<BuyAmazonInAppItem>(callBack);
		
		// The Amazon purchase data is stored as m_AmazonPurchase.
		protocol.m_AmazonPurchase = purchaseData;
		
		protocol.SendRequest();
	}
	#endregion // Public - InAppPurchase Process
	
	#region Public - HeroComment Process

	/// <summary>
	/// 영웅 코멘트 리스트
	/// </summary>
	public void HeroCommentList(int heroID, long pageIndex, Action<CommonCBData> callBack)
	{
		HeroCommentList protocol = GetProtocolComponent<HeroCommentList>(callBack);

		// Comments are paged by a long page index per int hero ID.
		protocol.m_HeroID = heroID;
		protocol.m_PageIndex = pageIndex;

		protocol.SendRequest();
	}

	/// <summary>
	/// 영웅 코멘트 작성
	/// </summary>
	public void HeroComment(int heroID, string contents, Action<CommonCBData> callBack)
	{
		HeroComment protocol = GetProtocolComponent<HeroComment>(callBack);

		// Comment text is sent as given.
		protocol.m_HeroID = heroID;
		protocol.m_Contents = contents;

		protocol.SendRequest();
	}

	/// <summary>
	/// 영웅 코멘트 삭제
	/// </summary>
	public void HeroCommentDelete(long commentID, Action<CommonCBData> callBack)
	{
		HeroCommentDelete protocol = GetProtocolComponent<HeroCommentDelete>(callBack);

		// Deletion by comment ID.
		protocol.m_CommentID = commentID;

		protocol.SendRequest();
	}

	/// <summary>
	/// 영웅 코멘트 좋아요 싫어요
	/// </summary>
	public void HeroCommentAction(long commentID, GLEnum.HeroCommentActionType actionType, Action<CommonCBData> callBack)
	{
		HeroCommentAction protocol = GetProtocolComponent<HeroCommentAction>(callBack);

		// The like or dislike choice comes from the action type enum.
		protocol.m_CommentID = commentID;
		protocol.m_ActionType = actionType;

		protocol.SendRequest();
	}
	#endregion // Public - HeroComment Process

	#region Public - Ranking Process
	/// <summary>
	/// 랭킹 리스트	
	/// </summary>
	public void UserRankingList(GLEnum.RankingType rankingType, long pageIndex, Action<CommonCBData> callBack)
	{
		UserRankingList protocol = GetProtocolComponent<UserRankingList>(callBack);

		// The ranking type plus page index select one page of rankings.
		protocol.m_RankingType = rankingType;
		protocol.m_PageIndex = pageIndex;

		protocol.SendRequest();
	}
	#endregion // Public - Ranking Process

	#region Public - Facebook Process

	/// <summary>
	/// 페이스북 로그인
	/// </summary>
	public void FBLogin(
		Int64 facebookID,
		Action<CommonCBData> callBack)
	{
		FBLogin protocol = GetProtocolComponent<FBLogin>(callBack);
		
		// The Facebook ID is a 64-bit integer.
		protocol.m_FacebookID = facebookID;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 페이스북 초대요청 승인
	/// </summary>
	public void FBInviteFriends(
		Int64 requestID,
		List<long> inviteeIDList,
		Action<CommonCBData> callBack)
	{
		FBInviteFriends protocol = GetProtocolComponent<FBInviteFriends>(callBack);
		
		// The request ID and list of invitee IDs go together.
		protocol.m_RequestID = requestID;
		protocol.m_InviteeIDList = inviteeIDList;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 페이스북 초대승인 리스트
	/// </summary>
	public void FBInvitationList(Action<CommonCBData> callBack)
	{
		// Parameterless invitation list.
		FBInvitationList protocol = GetProtocolComponent<FBInvitationList>(callBack);
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 페이스북 자랑하기 리워드 수령처리
	/// </summary>
	public void FBBoastRewardReceive(
		int fbBoastID,
		long conditionValue,
		Action<CommonCBData> callBack)
	{
		FBBoastRewardReceive protocol = GetProtocolComponent<FBBoastRewardReceive>(callBack);
		
		// The boast ID is an int and the condition value a long.
		protocol.m_FBBoastID = fbBoastID;
		protocol.m_ConditionValue = conditionValue;
		
		protocol.SendRequest();
	}
	#endregion // Public - Facebook Process

	#region Public - Kakao Talk Process

	/// <summary>
	/// 카카오톡 초대 리스트		
	/// </summary>
	public void KakaoInvitationList(Action<CommonCBData> callBack)
	{
		// Parameterless Kakao invitation list.
		KakaoInvitationList protocol = GetProtocolComponent<KakaoInvitationList>(callBack);

		protocol.SendRequest();
	}

	/// <summary>
	/// 카카오 초대 요청 승인		
	/// </summary>
	public void KakaoInviteFriends(
		List<string> inviteFriendIDList,
		List<string> inviteBlockFriendIDList,
		List<string> inviteAlreadyFriendIDList,
		Action<CommonCBData> callBack)
	{
		KakaoInviteFriends protocol = GetProtocolComponent<KakaoInviteFriends>(callBack);
		
		// Three string lists separate invited, blocked and already-friend IDs; all are held by
		// reference.
		protocol.m_InviteFriendIDList = inviteFriendIDList;
		protocol.m_InviteBlockFriendIDList = inviteBlockFriendIDList;
		protocol.m_InviteAlreadyFriendIDList = inviteAlreadyFriendIDList;
		
		protocol.SendRequest();
	}
	#endregion // Public - Kakao Talk Process

	#region Public - Advertisement Process

	/// <summary>
	/// 광고 보기 정보
	/// </summary>
	public void AdvertisementRewardInfo(Action<CommonCBData> callBack)
	{
		// Parameterless ad reward info.
		AdvertisementRewardInfo protocol = GetProtocolComponent<AdvertisementRewardInfo>(callBack);

		protocol.SendRequest();
	}

	/// <summary>
	/// 광고 보기 보상 수령
	/// </summary>
	public void AdvertisementRewardReceive(Action<CommonCBData> callBack)
	{
		// Parameterless reward receipt.
		AdvertisementRewardReceive protocol = GetProtocolComponent<AdvertisementRewardReceive>(callBack);

		protocol.SendRequest();
	}
	#endregion // Public - Advertisement Process

	#region Public - Message Process
		
	/// <summary>
	/// 메시지 정보
	/// </summary>
	public void MessageCount(Action<CommonCBData> callBack)
	{
		// Parameterless message count.
		MessageCount protocol = GetProtocolComponent<MessageCount>(callBack);

		protocol.SendRequest();
	}

	/// <summary>
	/// 메시지 리스트
	/// </summary>
	public void MessageList(
		long pageIndex, 
		GLEnum.MessageGroupType messageGroupType,
		GLEnum.NormalMessageType normalMessageType, 
		Action<CommonCBData> callBack)
	{
		MessageList protocol = GetProtocolComponent<MessageList>(callBack);

		// The page index and two message-type enums select the list.
		protocol.m_PageIndex = pageIndex;
		protocol.m_MessageGroupType = messageGroupType;
		protocol.m_NormalMessageType = normalMessageType;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 메시지 상세 정보
	/// </summary>
	public void MessageDetailInfo(
		long messageID, 
		int messageKeepFlag, 
		Action<CommonCBData> callBack)
	{
		MessageDetailInfo protocol = GetProtocolComponent<MessageDetailInfo>(callBack);

		// Most message calls carry the int keep flag alongside the message ID.
		protocol.m_MessageID = messageID;
		protocol.m_MessageKeepFlag = messageKeepFlag;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 메시지 선물 수령
	/// </summary>
	public void MessageGift(
		long messageID, 
		int messageKeepFlag, 
		Action<CommonCBData> callBack)
	{
		MessageGift protocol = GetProtocolComponent<MessageGift>(callBack);

		// Gift receipt, keyed by message ID and keep flag.
		protocol.m_MessageID = messageID;
		protocol.m_MessageKeepFlag = messageKeepFlag;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 메시지 선물 차익 수령
	/// </summary>
	public void MessageGiftResell(
		long messageID,
		int messageKeepFlag,
		Action<CommonCBData> callBack)
	{
		// Resell receipt uses the same two values.
		MessageGiftResell protocol = GetProtocolComponent<MessageGiftResell>(callBack);
		
		protocol.m_MessageID = messageID;
		protocol.m_MessageKeepFlag = messageKeepFlag;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 전투 로그 상세 정보
	/// </summary>
	public void MessageBattleLogInfo(
		long logID, 
		int messageKeepFlag, 
		GLEnum.BattleResultType result, 
		Action<CommonCBData> callBack)
	{
		MessageBattleLogInfo protocol = GetProtocolComponent<MessageBattleLogInfo>(callBack);

		// The battle log ID, keep flag and result enum are sent together.
		protocol.m_LogID = logID;
		protocol.m_MessageKeepFlag = messageKeepFlag;
		protocol.m_BattleResult = result;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 메시지 발송 요청
	/// </summary>
	public void MessageSend(
		string targetNickName,
		string title,
		string contents,
		Action<CommonCBData> callBack)
	{
		MessageSend protocol = GetProtocolComponent<MessageSend>(callBack);

		// The target is named by nickname, not by ID.
		protocol.m_TargetNickName = targetNickName;
		protocol.m_MessageTitle = title;
		protocol.m_MessageContents = contents;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 메시지 삭제
	/// </summary>
	public void MessageDelete(
		List<long> messageIDList, 
		int messageKeepFlag, 
		Action<CommonCBData> callBack)
	{
		MessageDelete protocol = GetProtocolComponent<MessageDelete>(callBack);

		// Deletes a list of message IDs under one keep flag.
		protocol.m_MessageIDList = messageIDList;
		protocol.m_MessageKeepFlag = messageKeepFlag;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 메시지 보관함 정보
	/// </summary>
	public void MessageKeepList(
		Action<CommonCBData> callBack)
	{
		// Parameterless keep list.
		MessageKeepList protocol = GetProtocolComponent<MessageKeepList>(callBack);
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 메시지 보관 요청
	/// </summary>
	public void MessageKeep(
		long messageID,
		Action<CommonCBData> callBack)
	{
		MessageKeep protocol = GetProtocolComponent<MessageKeep>(callBack);
		
		// Keeping a message needs only its ID.
		protocol.m_MessageID = messageID;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 메시지 전달 요청
	/// </summary>
	public void MessageForwarding(
		int targetType,
		string targetValue,
		long messageID, 
		int messageKeepFlag,
		Action<CommonCBData> callBack)
	{
		MessageForwarding protocol = GetProtocolComponent<MessageForwarding>(callBack);
		
		// The target type and target value string say where to forward; the message is named by ID
		// and keep flag.
		protocol.m_TargetType = targetType;
		protocol.m_TargetValue = targetValue;
		protocol.m_MessageID = messageID;
		protocol.m_MessageKeepFlag = messageKeepFlag;
		
		protocol.SendRequest();
	}
	#endregion // Public - Message Process

	#region Public - Guild Process	

	/// <summary>
	/// 연맹 리스트
	/// </summary>
	public void GuildList(	
		long pageIndex,
		Action<CommonCBData> callBack)
	{
		// Guild paging uses a long page index.
		GuildList protocol = GetProtocolComponent<GuildList>(callBack);
		
		protocol.m_PageIndex = pageIndex;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 내 연맹 정보
	/// </summary>
	public void MyGuildInfo(
		Action<CommonCBData> callBack)
	{
		// Parameterless own guild info.
		MyGuildInfo protocol = GetProtocolComponent<MyGuildInfo>(callBack);
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 연맹 검색 리스트
	/// </summary>
	public void GuildSearchList(	
		string guildName,
		Action<CommonCBData> callBack)
	{
		GuildSearchList protocol = GetProtocolComponent<GuildSearchList>(callBack);
		
		// Search is by guild name string.
		protocol.m_GuildName = guildName;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 멤버 리스트
	/// </summary>
	public void GuildMemberList(	
		long pageIndex,
		Action<CommonCBData> callBack)
	{
		GuildMemberList protocol = GetProtocolComponent<GuildMemberList>(callBack);
		
		// Member list page by index.
		protocol.m_PageIndex = pageIndex;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 멤버 관리 리스트
	/// </summary>
	public void GuildMemberMgrList(	
		long pageIndex,
		Action<CommonCBData> callBack)
	{
		// Management member list page by index.
		GuildMemberMgrList protocol = GetProtocolComponent<GuildMemberMgrList>(callBack);
		
		protocol.m_PageIndex = pageIndex;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 가입 요청 리스트
	/// </summary>
	public void GuildRequestList(	
		long pageIndex,
		Action<CommonCBData> callBack)
	{
		// Join request list page by index.
		GuildRequestList protocol = GetProtocolComponent<GuildRequestList>(callBack);
		
		protocol.m_PageIndex = pageIndex;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 초대 요청 리스트
	/// </summary>
	public void GuildInvitationList(	
		long pageIndex,
		Action<CommonCBData> callBack)
	{
		// Invitation list page by index.
		GuildInvitationList protocol = GetProtocolComponent<GuildInvitationList>(callBack);
		
		protocol.m_PageIndex = pageIndex;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 연맹 상세 보기
	/// </summary>
	public void GuildInfo(	
		long guildID,
		Action<CommonCBData> callBack)
	{
		// Guild detail by guild ID.
		GuildInfo protocol = GetProtocolComponent<GuildInfo>(callBack);
		
		protocol.m_GuildID = guildID;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 보유 건물 리스트
	/// </summary>
	public void GuildBuildingList(
		Action<CommonCBData> callBack)
	{
		// Parameterless guild building list.
		GuildBuildingList protocol = GetProtocolComponent<GuildBuildingList>(callBack);
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 가입 거부자 리스트
	/// </summary>
	public void GuildBlockUserList(
		Action<CommonCBData> callBack)
	{
		// Parameterless block list.
		GuildBlockUserList protocol = GetProtocolComponent<GuildBlockUserList>(callBack);
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 외교/군사 현황
	/// </summary>
	public void GuildDiplomacyList(	
		long guildID,
		bool isSlave,
		Action<CommonCBData> callBack)
	{
		GuildDiplomacyList protocol = GetProtocolComponent<GuildDiplomacyList>(callBack);
		
		// The guild ID and isSlave flag are passed unchanged.
		protocol.m_GuildID = guildID;
		protocol.m_IsSlave = isSlave;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 외교/군사 요청 리스트
	/// </summary>
	public void GuildDiplomacyReqList(	
		Action<CommonCBData> callBack)
	{
		// Parameterless diplomacy request list.
		GuildDiplomacyReqList protocol = GetProtocolComponent<GuildDiplomacyReqList>(callBack);
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 진영선택 정보
	/// </summary>
	public void GuildAllianceInfo(	
		long sGuildID,
		long dGuildID,
		Action<CommonCBData> callBack)
	{
		GuildAllianceInfo protocol = GetProtocolComponent<GuildAllianceInfo>(callBack);
		
		// The source and destination guild IDs select the alliance pair.
		protocol.m_SGuildID = sGuildID;
		protocol.m_DGuildID = dGuildID;
		
		protocol.SendRequest();
	}
	
	/// <summary>
	/// 교역세 리스트
	/// </summary>
	public void GuildTradeTaxList(	
		Action<CommonCBData> callBack)
	{
		// Parameterless trade tax list.
		GuildTradeTaxList protocol = GetProtocolComponent<GuildTradeTaxList>(callBack);
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 건물 건설 요청
	/// </summary>
	public void GuildStartConstruction(
		int buildingType, 
		int buildingCount, 
		Action<CommonCBData> callBack)
	{
		GuildStartConstruction protocol = GetProtocolComponent<GuildStartConstruction>(callBack);

		// Guild buildings use int type codes with an int count.
		protocol.m_BuildingType = buildingType;
		protocol.m_BuildingCount = buildingCount;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 건물 즉시 완료
	/// </summary>
	public void GuildImmediateConst(
		int buildingType, 
		Action<CommonCBData> callBack)
	{
		// Immediate completion by building type.
		GuildImmediateConst protocol = GetProtocolComponent<GuildImmediateConst>(callBack);

		protocol.m_BuildingType = buildingType;

		protocol.SendRequest();
	}

	/// <summary>
	/// 건물 활성화
	/// </summary>
	public void GuildBuildingActivate(
		int buildingType, 
		Action<CommonCBData> callBack)
	{
		// Activation by building type.
		GuildBuildingActivate protocol = GetProtocolComponent<GuildBuildingActivate>(callBack);

		protocol.m_BuildingType = buildingType;

		protocol.SendRequest();
	}

	/// <summary>
	/// 활성화 건물 초기화
	/// </summary>
	public void GuildActiveBuildingReset(
		Action<CommonCBData> callBack)
	{
		// Parameterless reset of active buildings.
		GuildActiveBuildingReset protocol = GetProtocolComponent<GuildActiveBuildingReset>(callBack);
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 신전 설정 기간 변경
	/// </summary>
	public void GuildShrinePeriodSet(
		int buildingType, 
		int usingPeriod, 
		Action<CommonCBData> callBack)
	{
		GuildShrinePeriodSet protocol = GetProtocolComponent<GuildShrinePeriodSet>(callBack);

		// Sets the usage period for one building type.
		protocol.m_BuildingType = buildingType;
		protocol.m_UsingPeriod = usingPeriod;

		protocol.SendRequest();
	}

	/// <summary>
	/// 신전 갯수 변경
	/// </summary>
	public void GuildShrineCountChange(
		int buildingType, 
		int buildingCount, 
		Action<CommonCBData> callBack)
	{
		GuildShrineCountChange protocol = GetProtocolComponent<GuildShrineCountChange>(callBack);

		// Changes the count for one building type.
		protocol.m_BuildingType = buildingType;
		protocol.m_BuildingCount = buildingCount;

		protocol.SendRequest();
	}

	/// <summary>
	/// 신전 리셋
	/// </summary>
	public void GuildShrineBuildingReset(
		int resetType, 
		Action<CommonCBData> callBack)
	{
		GuildShrineBuildingReset protocol = GetProtocolComponent<GuildShrineBuildingReset>(callBack);

		// The reset type is an int code.
		protocol.m_ResetType = resetType;

		protocol.SendRequest();
	}

	/// <summary>
	/// 파산 신청
	/// </summary>
	public void GuildBankruptcy( 
		Action<CommonCBData> callBack)
	{
		// Parameterless bankruptcy request.
		GuildBankruptcy protocol = GetProtocolComponent<GuildBankruptcy>(callBack);

		protocol.SendRequest();
	}

	/// <summary>
	/// 연맹 생성
	/// </summary>
	public void CreateGuild(
		string guildName,
		string description,
		int markID, 
		Action<CommonCBData> callBack)
	{
		CreateGuild protocol = GetProtocolComponent<CreateGuild>(callBack);
		
		// Name, description and mark ID are set together when creating a guild.
		protocol.m_GuildName = guildName;
		protocol.m_Description = description;
		protocol.m_markID = markID;	
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 연맹 가입 신청 요청
	/// </summary>
	public void GuildRequestJoin(	
		long guildID,
		Action<CommonCBData> callBack)
	{
		GuildRequestJoin protocol = GetProtocolComponent<GuildRequestJoin>(callBack);
		
		// Joining is keyed by guild ID.
		protocol.m_GuildID = guildID;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 연맹 가입 신청 철회
	/// </summary>
	public void GuildCancelJoin( 
		Action<CommonCBData> callBack)
	{
		// Cancelling a join takes no guild ID.
		GuildCancelJoin protocol = GetProtocolComponent<GuildCancelJoin>(callBack);
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 연맹 가입 신청 승인
	/// </summary>
	public void GuildJoinApprove(	
		long memberUserID,
		Action<CommonCBData> callBack)
	{
		GuildJoinApprove protocol = GetProtocolComponent<GuildJoinApprove>(callBack);
		
		// Approve, refuse, force-leave, delegate and dismiss all key on the member's user ID.
		protocol.m_MemberUserID = memberUserID;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 연맹 가입 신청 거절 (거절자는 일정시간동안 연맹 가입신청할 수 없다)
	/// </summary>
	public void GuildJoinRefuse(	
		long memberUserID,
		Action<CommonCBData> callBack)
	{
		GuildJoinRefuse protocol = GetProtocolComponent<GuildJoinRefuse>(callBack);
		
		// Refusal by member user ID.
		protocol.m_MemberUserID = memberUserID;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 연맹 탈퇴
	/// </summary>
	public void GuildLeave( 
		Action<CommonCBData> callBack)
	{
		// Parameterless leave.
		GuildLeave protocol = GetProtocolComponent<GuildLeave>(callBack);
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 연맹원 강제 탈퇴
	/// </summary>
	public void GuildForceLeave(
		long memberUserID,
		Action<CommonCBData> callBack)
	{
		GuildForceLeave protocol = GetProtocolComponent<GuildForceLeave>(callBack);
		
		// Force leave by member user ID.
		protocol.m_MemberUserID = memberUserID;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 연맹 맴버에게 메세지 보내기
	/// </summary>
	public void GuildMessageSend(
		long targetGuildID,
		string title,
		string contents,
		Action<CommonCBData> callBack)
	{
		GuildMessageSend protocol = GetProtocolComponent<GuildMessageSend>(callBack);
		
		// The target guild ID, title and contents go in one message.
		protocol.m_TargetGuildID = targetGuildID;
		protocol.m_MessageTitle = title;
		protocol.m_MessageContents = contents;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 연맹 설명 변경
	/// </summary>
	public void GuildChangeDesc(	
		string description,
		Action<CommonCBData> callBack)
	{
		GuildChangeDesc protocol = GetProtocolComponent<GuildChangeDesc>(callBack);
		
		// Description text as given.
		protocol.m_Description = description;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 연맹 공지 변경
	/// </summary>
	public void GuildChangeNotice(	
		string notice,
		Action<CommonCBData> callBack)
	{
		GuildChangeNotice protocol = GetProtocolComponent<GuildChangeNotice>(callBack);
		
		// Notice text as given.
		protocol.m_Notice = notice;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 연맹 마스터 권한 위임요청
	/// </summary>
	public void GuildMasterDelegate(
		long memberUserID,
		Action<CommonCBData> callBack)
	{
		GuildMasterDelegate protocol = GetProtocolComponent<GuildMasterDelegate>(callBack);
		
		// Delegation by member user ID.
		protocol.m_MemberUserID = memberUserID;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 연맹 화폐 기부 요청
	/// </summary>
	public void GuildResourceDonation(
		List<GuildData.GuildResourceData> guildResourceList, 
		Action<CommonCBData> callBack)
	{
		GuildResourceDonation protocol = GetProtocolComponent<GuildResourceDonation>(callBack);
		
		// The list of GuildResourceData is held by reference.
		protocol.m_GuildResourceList = guildResourceList;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 연맹 부관 권한 사임 요청
	/// </summary>
	public void GuildAuthorityResign(
		Action<CommonCBData> callBack)
	{
		// Parameterless resignation.
		GuildAuthorityResign protocol = GetProtocolComponent<GuildAuthorityResign>(callBack);
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 연맹 마크 구매 요청
	/// </summary>
	public void GuildBuyMark(
		int guildMarkID,
		Action<CommonCBData> callBack)
	{
		GuildBuyMark protocol = GetProtocolComponent<GuildBuyMark>(callBack);
		
		// Buy and change both take an int mark ID.
		protocol.m_MarkID = guildMarkID;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 연맹 마크 변경 요청
	/// </summary>
	public void GuildChangeMark(
		int guildMarkID,
		Action<CommonCBData> callBack)
	{
		GuildChangeMark protocol = GetProtocolComponent<GuildChangeMark>(callBack);
		
		// Change to a mark ID.
		protocol.m_MarkID = guildMarkID;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 연맹 이름 변경 요청
	/// </summary>
	public void GuildChangeName(
		string guildName,
		Action<CommonCBData> callBack)
	{
		GuildChangeName protocol = GetProtocolComponent<GuildChangeName>(callBack);
		
		// New guild name as given.
		protocol.m_GuildName = guildName;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 연맹 삭제 요청
	/// </summary>
	public void GuildDelete(
		Action<CommonCBData> callBack)
	{
		// Parameterless guild deletion.
		GuildDelete protocol = GetProtocolComponent<GuildDelete>(callBack);
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 연맹원 권한 부여
	/// </summary>
	public void GuildAuthorityAppoint(
		long memberUserID,
		int authorityID,
		string authorityName,
		Action<CommonCBData> callBack)
	{
		GuildAuthorityAppoint protocol = GetProtocolComponent<GuildAuthorityAppoint>(callBack);
		
		// The member ID, authority ID and authority name are set together.
		protocol.m_MemberUserID = memberUserID;
		protocol.m_AuthorityID = authorityID;
		protocol.m_AuthorityName = authorityName;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 연맹 가입 허셕 처리 변경
	/// </summary>
	public void GuildChangeJoin(	
		bool isJoin,
		Action<CommonCBData> callBack)
	{
		GuildChangeJoin protocol = GetProtocolComponent<GuildChangeJoin>(callBack);
		
		// The bool becomes m_JoinFlag.
		protocol.m_JoinFlag = isJoin;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 다른 주민님을 초대하기
	/// </summary>
	public void GuildInviteMember(
		string nickName,
		Action<CommonCBData> callBack)
	{
		GuildInviteMember protocol = GetProtocolComponent<GuildInviteMember>(callBack);
		
		// Invitations name the member by nickname.
		protocol.m_NickName = nickName;
	
		protocol.SendRequest();
	}

	/// <summary>
	/// 초대 요청 철회
	/// </summary>
	public void GuildInviteCancel(	
		long memberUserID,
		Action<CommonCBData> callBack)
	{
		GuildInviteCancel protocol = GetProtocolComponent<GuildInviteCancel>(callBack);
		
		// Withdraws an invitation by member user ID.
		protocol.m_MemberUserID = memberUserID;
	
		protocol.SendRequest();
	}
	/// <summary>
	/// 초대 신청 승인
	/// </summary>
	public void GuildInviteApprove(	
		long guildID,
		Action<CommonCBData> callBack)
	{
		GuildInviteApprove protocol = GetProtocolComponent<GuildInviteApprove>(callBack);
		
		// Accepting an invitation keys on the guild ID, not a member ID.
		protocol.m_GuildID = guildID;
	
		protocol.SendRequest();
	}

	/// <summary>
	/// 초대 신청 거절
	/// </summary>
	public void GuildInviteRefuse(	
		long guildID,
		Action<CommonCBData> callBack)
	{
		GuildInviteRefuse protocol = GetProtocolComponent<GuildInviteRefuse>(callBack);
		
		// Refusing an invitation also keys on the guild ID.
		protocol.m_GuildID = guildID;
	
		protocol.SendRequest();
	}

	/// <summary>
	/// 연맹 부관 사임
	/// </summary>
	public void GuildAuthorityDismiss(	
		long memberUserID,
		Action<CommonCBData> callBack)
	{
		GuildAuthorityDismiss protocol = GetProtocolComponent<GuildAuthorityDismiss>(callBack);
		
		// Dismissal by member user ID.
		protocol.m_MemberUserID = memberUserID;
	
		protocol.SendRequest();
	}

	/// <summary>
	/// 가입 거부자 추가
	/// </summary>
	public void GuildBlockUser( 
		string nickName,
		Action<CommonCBData> callBack)
	{
		GuildBlockUser protocol = GetProtocolComponent<GuildBlockUser>(callBack);

		// Blocking names the user by nickname, while unblocking below uses a numeric ID.
		protocol.m_NickName = nickName;

		protocol.SendRequest();
	}

	/// <summary>
	/// 가입 거부자 삭제
	/// </summary>
	public void GuildDeleteBlockUser( 
		long blockUserID, 
		Action<CommonCBData> callBack)
	{
		GuildDeleteBlockUser protocol = GetProtocolComponent<GuildDeleteBlockUser>(callBack);
		
		// Unblocking by block user ID.
		protocol.m_BlockUserID = blockUserID;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 협상/불가침 요청
	/// </summary>
	public void GuildDiplomacyRequest(	
		long guildID,
		GLEnum.GuildDiplomacyReqType type,
		Action<CommonCBData> callBack)
	{
		GuildDiplomacyRequest protocol = GetProtocolComponent<GuildDiplomacyRequest>(callBack);
		
		// The guild ID and request type enum select the diplomacy request.
		protocol.m_GuildID = guildID;
		protocol.m_Type = type;
	
		protocol.SendRequest();
	}

	/// <summary>
	/// 공격/중립 요청
	/// </summary>
	public void GuildDiplomacyDelete(	
		long guildID,
		GLEnum.GuildDiplomacyReqType type,
		Action<CommonCBData> callBack)
	{
		GuildDiplomacyDelete protocol = GetProtocolComponent<GuildDiplomacyDelete>(callBack);
		
		// Delete uses the same guild ID and request type pair.
		protocol.m_GuildID = guildID;
		protocol.m_Type = type;
	
		protocol.SendRequest();
	}

	/// <summary>
	/// 흥정/요청 승인
	/// </summary>
	public void GuildDiplomacyApprove(	
		GLEnum.GuildDiplomacyStatus diplomacyStatus,
		long guildID,
		bool approveFlag,
		Action<CommonCBData> callBack)
	{
		GuildDiplomacyApprove protocol = GetProtocolComponent<GuildDiplomacyApprove>(callBack);

		// The diplomacy status, guild ID and approve flag are set together.
		protocol.m_DiplomacyStatus = diplomacyStatus;		
		protocol.m_GuildID = guildID;
		protocol.m_ApproveFlag = approveFlag;	
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 진영 선택
	/// </summary>
	public void GuildChooseAlliance(	
		long sGuildID,
		long dGuildID,
		GLEnum.WarPosition allianceFlag,
		Action<CommonCBData> callBack)
	{
		GuildChooseAlliance protocol = GetProtocolComponent<GuildChooseAlliance>(callBack);
		
		// Both guild IDs plus the war position enum are sent.
		protocol.m_SGuildID = sGuildID;
		protocol.m_DGuildID = dGuildID;
		protocol.m_AllianceFlag = allianceFlag;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 교역세 수령
	/// </summary>
	public void GuildReceiveTradeTax(
		long guildID,
		Action<CommonCBData> callBack)
	{
		GuildReceiveTradeTax protocol = GetProtocolComponent<GuildReceiveTradeTax>(callBack);
		
		// Collecting trade tax by guild ID.
		protocol.m_GuildID = guildID;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 연맹 퀘스트 목록
	/// </summary>
	public void GuildQuestList(Action<CommonCBData> callBack)
	{
		// Parameterless guild quest list.
		GuildQuestList protocol = GetProtocolComponent<GuildQuestList>(callBack);

		protocol.SendRequest();
	}

	/// <summary>
	/// 연맹 퀘스트  진행 요청
	/// </summary>
	public void GuildQuestProgressOrder(
		long orderedID, 
		GLEnum.GuildQuestProgressType progressType,
		Action<CommonCBData> callBack)
	{
		GuildQuestProgressOrder protocol = GetProtocolComponent<GuildQuestProgressOrder>(callBack);

		// Guild quests key on ordered ID plus their own progress type enum.
		protocol.m_OrderedID = orderedID;
		protocol.m_QuestProgressType = progressType;

		protocol.SendRequest();
	}

	/// <summary>
	/// 연맹 퀘스트  완료
	/// </summary>
	public void GuildQuestProgressEnd(
		long orderedID,
		Action<CommonCBData> callBack)
	{
		GuildQuestProgressEnd protocol = GetProtocolComponent<GuildQuestProgressEnd>(callBack);

		// Completion by ordered ID.
		protocol.m_OrderedID = orderedID;

		protocol.SendRequest();
	}

	/// <summary>
	/// 연맹 퀘스트  초기화
	/// </summary>
	public void GuildQuestReset(
		int questID,
		Action<CommonCBData> callBack)
	{
		GuildQuestReset protocol = GetProtocolComponent<GuildQuestReset>(callBack);
		
		// Reset is keyed by an int quest ID, not an ordered ID.
		protocol.m_QuestID = questID;
		
		protocol.SendRequest();
	}
	#endregion // Public - Guild Process

	#region Public - Family Process

	/// <summary>
	/// 패밀리 리스트
	/// </summary>
	public void FamilyList(	
		int startIndex,
		int pageIndex,
		Action<CommonCBData> callBack)
	{
		FamilyList protocol = GetProtocolComponent<FamilyList>(callBack);
		
		// Family paging uses an int start index and an int page index, unlike guild paging, which
		// uses a long.
		protocol.m_StartIndex = startIndex;
		protocol.m_PageIndex = pageIndex;
		
		protocol.SendRequest();
	}

	/// <summary>
	/// 패밀리 관리 리스트
	/// </summary>
	public void FamilyMgrList(	
		int pageIndex,
		Action<CommonCBData> callBack)
	{
		FamilyMgrList protocol = GetProtocolComponent<FamilyMgrList>(callBack);

		// Management list page by int index.
		protocol.m_PageIndex = pageIndex;

		protocol.SendRequest();
	}

	/// <summary>
	/// 패밀리 요청 리스트
	/// </summary>
	public void FamilyMgrReqList(	
		int pageIndex,
		Action<CommonCBData> callBack)
	{
		FamilyMgrReqList protocol = GetProtocolComponent<FamilyMgrReqList>(callBack);

		// Request list page by int index.
		protocol.m_PageIndex = pageIndex;

		protocol.SendRequest();
	}

	/// <summary>
	/// 패밀리 요청
	/// </summary>
	public void FamilyRequest(	
		string lordName,
		Action<CommonCBData> callBack)
	{
		FamilyRequest protocol = GetProtocolComponent<FamilyRequest>(callBack);

		// Family requests name the target lord by name.
		protocol.m_LordName = lordName;

		protocol.SendRequest();
	}

	/// <summary>
	/// 패밀리 승낙
	/// </summary>
	public void FamilyApprove(	
		long familyID,
		Action<CommonCBData> callBack)
	{
		FamilyApprove protocol = GetProtocolComponent<FamilyApprove>(callBack);

		// Approve, refuse, bonus and cancel all key on a long family ID.
		protocol.m_FamilyID = familyID;

		protocol.SendRequest();
	}

	/// <summary>
	/// 패밀리 거절
	/// </summary>
	public void FamilyRefuse(	
		long familyID,
		Action<CommonCBData> callBack)
	{
		FamilyRefuse protocol = GetProtocolComponent<FamilyRefuse>(callBack);

		// Refusal by family ID.
		protocol.m_FamilyID = familyID;

		protocol.SendRequest();
	}

	/// <summary>
	/// 패밀리 삭제
	/// </summary>
	public void FamilyDelete(	
		List<long> familyIDList,
		Action<CommonCBData> callBack)
	{
		FamilyDelete protocol = GetProtocolComponent<FamilyDelete>(callBack);

		// Deletes a list of family IDs, held by reference.
		protocol.m_FamilyIDList = familyIDList;

		protocol.SendRequest();
	}

	/// <summary>
	/// 패밀리 일일 보상 수령
	/// </summary>
	public void FamilyBonusDiaReceive(	
		long familyID,
		Action<CommonCBData> callBack)
	{
		FamilyBonusDiaReceive protocol = GetProtocolComponent<FamilyBonusDiaReceive>(callBack);

		// Daily bonus by family ID.
		protocol.m_FamilyID = familyID;

		protocol.SendRequest();
	}

	/// <summary>
	/// 패밀리 요청 취소
	/// </summary>
	public void FamilyRequestCancel(	
		long familyID,
		Action<CommonCBData> callBack)
	{
		FamilyRequestCancel protocol = GetProtocolComponent<FamilyRequestCancel>(callBack);

		// Cancel a request by family ID.
		protocol.m_FamilyID = familyID;

		protocol.SendRequest();
	}

	/// <summary>
	/// 패밀리 메시지 보내기
	/// </summary>
	public void FamilyMessageSend(	
		string title,
		string contents,
		Action<CommonCBData> callBack)
	{
		FamilyMessageSend protocol = GetProtocolComponent<FamilyMessageSend>(callBack);

		// Title and contents go to the whole family; no target ID is passed.
		protocol.m_MessageTitle = title;
		protocol.m_MessageContents = contents;

		protocol.SendRequest();
	}

	#endregion // Public - Family Process

	#region Public - Chat Process

	/// <summary>
	/// 채팅 메시지 리스트 (Polling)
	/// </summary>
	public void ChatMessageList(List<ChattingData.ReqData> reqChannelList, 
		Action<CommonCBData> callBack)
	{
		// Only one ChatMessageList may be attached at a time, and there is no isForced override; a
		// poll while one is still attached is answered at once.
		if (null == this.m_ProtocolObj.GetComponent<ChatMessageList>())
		{
			// Goes to m_ChatURL through GetChattingProtocolComponent, not to the main server.
			ChatMessageList protocol = GetChattingProtocolComponent<ChatMessageList>(callBack);
		
			protocol.m_ReqChannelList = reqChannelList;

			protocol.SendRequest();
		}
		else
		{
			// The same synchronous ResCode -4 reply used by ServerTime and KingdomActionCheck.
			CommonCBData cbData = new CommonCBData();
			cbData.ResCode = -4;
	
			callBack(cbData);
		}
	}

	/// <summary>
	/// 채팅 메시지 보내기
	/// </summary>
	public void ChatSendMessage(
		string chatChannel,
		long lastMessageID,
		string nickName, 
		string country, 
		string contents,
		Action<CommonCBData> callBack)
	{
		// No guard here: each send adds its own ChatSendMessage component aimed at m_ChatURL.
		ChatSendMessage protocol = GetChattingProtocolComponent<ChatSendMessage>(callBack);

		protocol.m_ChatChannel = chatChannel;
		protocol.m_LastMessageID = lastMessageID;
		protocol.m_NickName = nickName;
		protocol.m_Country = country;
		protocol.m_Contents = contents;

		protocol.SendRequest();
	}

	/// <summary>
	/// 채팅 유저 정보
	/// </summary>
	public void ChatUserInfo(string nickName, Action<CommonCBData> callBack)
	{
		// Unlike the two chat calls above, this goes through GetProtocolComponent and so to
		// m_ServerURL.
		ChatUserInfo protocol = GetProtocolComponent<ChatUserInfo>(callBack);

		protocol.m_NickName = nickName;

		protocol.SendRequest();
	}

	/// <summary>
	/// 채팅 설정 데이터
	/// </summary>
	public void ChatConfigData(Action<CommonCBData> callBack)
	{
		// Also on the main server URL, not the chat URL.
		ChatConfigData protocol = GetProtocolComponent<ChatConfigData>(callBack);

		protocol.SendRequest();
	}
	#endregion // Public - Chat Process

	#region Protected - Extension Process

	/// <summary>
	/// 코드 프로토콜 컴포넌트를 가져온다
	/// </summary>
	protected T GetCodeProtocolComponent<T>(Action<CommonCBData> callBack) where T : CTProtocolBase
	{
		// Looks up an existing component of this exact type first, so each code-data type has at
		// most one component created here.
		T protocol = m_ProtocolObj.GetComponent<T>();
		
		if (null == protocol)
		{
			// The URL, manager and timeout are set only here, on first creation; later calls skip
			// this block and keep those values.
			protocol = this.m_ProtocolObj.AddComponent<T>();

			protocol.m_NetworkMgr = this;
			protocol.m_URL = this.m_ServerURL;
			// The int timeout widens to float, e.g. 60 becomes 60.0f.
			protocol.m_RequestTimeout = this.m_CodeDataRequestTimeout;
		}
		
		// Overwritten on every call, so if two requests for the same type overlap, only the later
		// callback is held.
		protocol.m_CallBack = callBack;
		
		return protocol;
	}

	/// <summary>
	/// 기본 프로토콜 컴포넌트를 가져온다
	/// </summary>
	protected T GetProtocolComponent<T>(Action<CommonCBData> callBack) where T : ProtocolBase
	{
		// Always adds a new component, so several of the same type can coexist on Protocols;
		// nothing in this class removes them.
		T protocol = this.m_ProtocolObj.AddComponent<T>();

		protocol.m_NetworkMgr = this;
		protocol.m_URL = this.m_ServerURL;
		// Timeout and URL are read now, so later property changes do not reach this component.
		protocol.m_RequestTimeout = this.m_RequestTimeout;
		protocol.m_CallBack = callBack;
		
		return protocol;
	}

	/// <summary>
	/// 채팅 프로토콜 컴포넌트를 가져온다
	/// </summary>
	protected T GetChattingProtocolComponent<T>(Action<CommonCBData> callBack) where T : ProtocolBase
	{
		// Same as GetProtocolComponent except that the URL is m_ChatURL.
		T protocol = this.m_ProtocolObj.AddComponent<T>();

		protocol.m_NetworkMgr = this;
		protocol.m_URL = this.m_ChatURL;
		protocol.m_RequestTimeout = this.m_RequestTimeout;
		protocol.m_CallBack = callBack;
		
		return protocol;
	}
	#endregion // Protected - Extension Process
}
