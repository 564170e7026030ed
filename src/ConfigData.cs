/*
 * ConfigData keeps client settings and progress markers in Unity PlayerPrefs. Each property or
 * method maps to a fixed key, and some keys are formatted with an enum name, chat channel, server
 * ID or user ID. All reads and writes go through the nested CPlayerPrefs, which keeps one
 * in-memory dictionary per value type in front of PlayerPrefs, so repeated reads of a key skip the
 * store. Structured values such as arm presets, purchases, receipts, the chat block list and
 * quest-state snapshots become Base64 strings through the nested Serializer, and loading them back
 * runs every type through a binder allow-list. Time-based checks compare stored date strings with
 * GL.Inst.TimeMgr.ServerTime and intervals from DM.Inst.ManageData. Unregister wipes the store but
 * keeps bundle versions.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Only m_Close_Notice_Popup and m_LastMilitaryMovementType live in instance memory; every other
/// value is read from and written to CPlayerPrefs at each access.
/// </summary>
public class ConfigData
{
	/// <summary>
	/// Used as the default for both the code data version and the stored event code, so
	/// ShowEventPopup compares -1 with -1 and is false when neither has been written.
	/// </summary>
	public const int CODEDATA_VERSION_NONE = -1;
	/// <summary>
	/// Default for the three server ID properties; RestoreDefaultValue also writes it into
	/// LoginServer.
	/// </summary>
	public const int SERVER_ID_NONE = -1;

	private const string SHOW_PROVISION_KEY = "ShowProvision";
	private const string SHOW_MOVIE_KEY = "ShowMovie";
	private const string NEW_VERSION_CHECK_DATE_KEY = "NewVersionCheckDate";
	private const string NEW_VERSION_CHECK_VER_KEY = "NewVersionCheckVer";
	private const string CODEDATA_VERSION_KEY = "CodeDataVersion";
	/// <summary>
	/// Keys with {0} are templates filled by string.Format, and enum arguments insert the member
	/// name, so each bundle type gets its own stored version.
	/// </summary>
	private const string BUNDLE_VERSION_KEY = "BundleVersion_{0}";
	private const string SERVER_ID_KEY = "LoginServerID";
	private const string SERVER_LASTID_KEY = "LastServerID";
	private const string SERVER_SAVEID_KEY = "SaveServerID";
	private const string LANGUAGE_CODE_KEY = "LanguageCode";
	private const string LANGUAGE_SAVECODE_KEY = "SaveLanguageCode";
	private const string LANGUAGE_VER = "LanguageVer";
	private const string LOGIN_TYPE_KEY = "LoginType";
	private const string LOGIN_SERVER_KEY = "LoginServer";
	private const string LOGIN_ID_KEY = "LoginID";
	private const string LOGIN_PW_KEY = "LoginPW";
	private const string DEVICE_TOKEN_KEY = "DeviceToken";
	private const string BGMON_PREF_KEY = "BGMOn";
	private const string EFMON_PREF_KEY = "EFMOn";
	private const string VIBRATE_PREF_KEY = "VibrateOn";
	private const string CHAT_COMMONON_PREF_KEY = "ChatCommonOn";
	private const string CHAT_KINGDOMON_PREF_KEY = "ChatKingdomOn";
	private const string CHAT_GUILDON_PREF_KEY = "ChatGuildOn";
	private const string CHAT_COUNTRYON_PREF_KEY = "ChatCountryOn";
	/// <summary>
	/// One key per channel string, so last-seen message IDs and new-flag IDs are tracked separately
	/// for each chat channel.
	/// </summary>
	private const string CHAT_LASTID_KEY = "Chat_{0}";
	private const string CHAT_NEW_FLAGID_KEY = "ChatNewFlag_{0}";
	private const string FRAME_PREF_KEY = "FrameRate";
	private const string NOTIFY_ALARM_PREF_KEY = "NotifyAlarmOn";
	private const string NOTIFY_SOUND_PREF_KEY = "NotifySoundOn";
	private const string NOTIFY_VIBRATE_PREF_KEY = "NotifyVibrateOn";
	private const string TOUCH_EFFECT_PREF_KEY = "TouchEffectOn";
	private const string VOICE_EFFECT_PREF_KEY = "VoiceEffectOn";
	private const string SCENE_EFFECT_PREF_KEY = "SceneEffectOn";
	private const string HEROINDEX_PREF_KEY = "HiredHeroIndex";
	private const string NOTICE_LAST_ID_KEY = "LastNoticeID";
	private const string NOTICE_CLOSE_DATE = "NoticeDisplayDate";
	/// <summary>
	/// Set by SetCloseNoticeDate to hide the notice for the rest of this instance's life; nothing
	/// in this class sets it back to false.
	/// </summary>
	private bool m_Close_Notice_Popup = false;

	private const string DEVICE_UUID_KEY = "UUID";

	/// <summary>
	/// Notification number and end time are stored under separate keys per CompleteType, and
	/// SetNotifyData writes both together.
	/// </summary>
	private const string NOTIFY_NO_KEY = "NotifyNo_{0}";
	private const string NOTIFY_TIME_KEY = "NotifyTime_{0}";

	private const string SHOP_ITEM_HASH_KEY = "ShopItemHash_{0}";
	private const string SHOP_ITEM_CHANGE_KEY = "ShopItemChange_{0}";

	private const string LAST_REQ_FAMILY_TIME_KEY = "LastReqFamilyTime";
	private const string SHOW_AD_REWARD_KEY = "ADRewardShowFlag";

	private const string LAST_MAIN_QUEST_CHAPTER = "LastMainQuestChapter";

	private const string SORT_ORDER_KEY = "SortOrder{0}";

	/// <summary>
	/// Not persisted, so the last military movement tab resets to AllMove whenever a new ConfigData
	/// is created.
	/// </summary>
	private GLEnum.MilitaryMovementType m_LastMilitaryMovementType = GLEnum.MilitaryMovementType.AllMove;

	private const string PURCHASE_KEY = "Purchase";
	private const string PURCHASE_DATA_KEY = "PurchaseData";
	private const string PURCHASE_RECEIPT_DATA_KEY = "PurchaseReceiptData";
	private const string CHAT_BLACK_LIST_KEY = "ChatBlackList";
	private const string MENU_ORDER_KEY = "MenuOrder{0}";

	private const string IAP_PAYLOAD_KEY = "PayLoadKey";

	private const string ARM_PRESET_KEY = "ArmPreset";

	private const string RECENT_ADDR_KEY = "RecentAddr";

	private const string EVENT_CODE_KEY = "EventLastCode";

	private const string LAST_CRACK_DATE = "LastCrackDate";

	private const string CUR_MAIN_QUEST_CHAPTER = "CurMainQuestCapter";

	private const string COFFEE_LAST_CHECK_KEY = "CoffeeCheckDate";

	private const string ALL_EXPLORE_COMMANDER = "AllExploreCommander";
	private const string HERO_LIST_ALLTERRITORY = "HeroListAllTerritory";

	private const string HERO_LIST_PRIORITY_TERR = "HeroListPriorityTerrOrder";

	private const string NEXT_QUEST_CHECK = "QuestNextCheckDate";
	private const string QUEST_STATE_DATA = "QuestData{0}";

	private const string ACCESS_PERMISTION= "AppAccessPermission";

	/// <summary>
	/// Formatted with the current user ID and a type string, so social values from one account do
	/// not match another account's on the same device.
	/// </summary>
	private const string SOCIAL_DATA = "Social_{0}_{1}";

	private const string RES_BUNDLE_TYPE = "ResBundleType";

	public ConfigData()
	{

	}

	/// <summary>
	/// True whenever the stored version differs from curVersion. Because the stored default is 0,
	/// any nonzero version shows on a fresh install; stored 3 with curVersion 4 also returns true
	/// until SetPolicyVersion(4) runs.
	/// </summary>
	public bool ShowProvision(int curVersion)
	{
		return curVersion != CPlayerPrefs.GetInt(SHOW_PROVISION_KEY, 0);
	}

	public void SetPolicyVersion(int curVersion)
	{
		CPlayerPrefs.SetInt(SHOW_PROVISION_KEY, curVersion);
	}

	public bool ShowMovie
	{
		get { return CPlayerPrefs.GetInt(SHOW_MOVIE_KEY, 1) == 1; }
		set { CPlayerPrefs.SetInt(SHOW_MOVIE_KEY, value ? 1 : 0); }
	}

	/// <summary>
	/// True if the version string changed since the last SetNewVerCheck, or if
	/// ClientVerCheckInterval days have passed since then. For example, a check at 10:00 with an
	/// interval of 1 gives 10:00 the next day: at 09:59 the span is positive and the result is
	/// false, and at 10:00 it is zero and the result is true.
	/// </summary>
	public bool IsNewVerCheck(string ver)
	{
		string verStr = CPlayerPrefs.GetString(NEW_VERSION_CHECK_VER_KEY, string.Empty);
		if (verStr != ver)
		{
			return true;
		}

		DateTime preDateTime = GL.Inst.TimeMgr.ParseExact(CPlayerPrefs.GetString(NEW_VERSION_CHECK_DATE_KEY,"0000-00-00 00:00:00")).AddDays(DM.Inst.ManageData.ClientVerCheckInterval);
		TimeSpan compareDateTime = (preDateTime - GL.Inst.TimeMgr.ServerTime);
		if(compareDateTime.TotalSeconds <= 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Stamps the current server time and version, so IsNewVerCheck stays false for the same
	/// version until the interval elapses.
	/// </summary>
	public void SetNewVerCheck(string ver)
	{
		CPlayerPrefs.SetString(NEW_VERSION_CHECK_DATE_KEY, GL.Inst.TimeMgr.DateTimeBaseString(GL.Inst.TimeMgr.ServerTime));
		CPlayerPrefs.SetString(NEW_VERSION_CHECK_VER_KEY, ver);
	}

	public int CodeDataVersion
	{
		get { return CPlayerPrefs.GetInt(CODEDATA_VERSION_KEY, CODEDATA_VERSION_NONE); }
		set { CPlayerPrefs.SetInt(CODEDATA_VERSION_KEY, value); }
	}

	public int ServerID
	{
		get { return CPlayerPrefs.GetInt(SERVER_ID_KEY, SERVER_ID_NONE); }
		set { CPlayerPrefs.SetInt(SERVER_ID_KEY, value); }
	}

	public int LastServerID
	{
		get { return CPlayerPrefs.GetInt(SERVER_LASTID_KEY, SERVER_ID_NONE); }
		set { CPlayerPrefs.SetInt(SERVER_LASTID_KEY, value); }
	}

	public int SavedServerID
	{
		get { return CPlayerPrefs.GetInt(SERVER_SAVEID_KEY, SERVER_ID_NONE); }
		set { CPlayerPrefs.SetInt(SERVER_SAVEID_KEY, value); }
	}

	public SystemLanguage LanguageCode
	{
		get
		{
			// The stored int is cast back to SystemLanguage, and nothing stored gives
			// SystemLanguage.Unknown.
			return (SystemLanguage)CPlayerPrefs.GetInt(LANGUAGE_CODE_KEY, (int)SystemLanguage.Unknown);
		}
		set { CPlayerPrefs.SetInt(LANGUAGE_CODE_KEY, (int)value); }
	}

	public SystemLanguage SavedLanguageCode
	{
		get
		{
			return (SystemLanguage)CPlayerPrefs.GetInt(LANGUAGE_SAVECODE_KEY, (int)SystemLanguage.Unknown);
		}
		set { CPlayerPrefs.SetInt(LANGUAGE_SAVECODE_KEY, (int)value); }
	}

	public int LanguageVer
	{
		get { return CPlayerPrefs.GetInt(LANGUAGE_VER, 0); }
		set{ CPlayerPrefs.SetInt(LANGUAGE_VER, value); }
	}

	/// <summary>
	/// The stored value is cast to the enum, with -1 when unset. Non-Kakao builds turn a stored
	/// KakaoID into None, and a Facebook Gameroom build always reports FacebookID whatever was
	/// stored.
	/// </summary>
	public GLEnum.LoginType LoginType
	{
		get
		{
			GLEnum.LoginType type = (GLEnum.LoginType)CPlayerPrefs.GetInt(LOGIN_TYPE_KEY, -1);
			if (!GL.Inst.IsKakao)
			{
				if (type == GLEnum.LoginType.KakaoID)
					return GLEnum.LoginType.None;
			}

			if(GL.Inst.IsFBGameroom)
			{
				return GLEnum.LoginType.FacebookID;
			}

			return type;
		}
		set { CPlayerPrefs.SetInt(LOGIN_TYPE_KEY, (int)value); }
	}

	public int LoginServer
	{
		get { return CPlayerPrefs.GetInt(LOGIN_SERVER_KEY, -1); }
		set { CPlayerPrefs.SetInt(LOGIN_SERVER_KEY, value); }
	}

	public string LoginID
	{
		get { return CPlayerPrefs.GetString(LOGIN_ID_KEY, string.Empty); }
		set { CPlayerPrefs.SetString(LOGIN_ID_KEY, value); }
	}

	public string LoginPW
	{
		get { return CPlayerPrefs.GetString(LOGIN_PW_KEY, string.Empty); }
		set { CPlayerPrefs.SetString(LOGIN_PW_KEY, value); }
	}

	public string DeviceToken
	{
		get { return CPlayerPrefs.GetString(DEVICE_TOKEN_KEY, string.Empty); }
		set { CPlayerPrefs.SetString(DEVICE_TOKEN_KEY, value); }
	}

	public bool BGMOn
	{
		get { return CPlayerPrefs.GetInt(BGMON_PREF_KEY, 1) == 1; }
		set { CPlayerPrefs.SetInt(BGMON_PREF_KEY, value ? 1 : 0); }
	}

	public bool EFMOn
	{
		get { return CPlayerPrefs.GetInt(EFMON_PREF_KEY, 1) == 1; }
		set { CPlayerPrefs.SetInt(EFMON_PREF_KEY, value ? 1 : 0); }
	}

	public bool VibrateOn
	{
		get { return CPlayerPrefs.GetInt(VIBRATE_PREF_KEY, 1) == 1; }
		set { CPlayerPrefs.SetInt(VIBRATE_PREF_KEY, value ? 1 : 0); }
	}

	/// <summary>
	/// Picks the first enabled channel in the order Common, Kingdom, Guild, Country. All four
	/// default to on, so the result is Common unless it has been switched off.
	/// </summary>
	public GLEnum.ChattingMessageType ChatCurrentType
	{
		get
		{
			if (ChatCommonOn)
				return GLEnum.ChattingMessageType.Common;

			if (ChatKingdomOn)
				return GLEnum.ChattingMessageType.Kingdom;

			if (ChatGuildOn)
				return GLEnum.ChattingMessageType.Guild;

			if (ChatCountryOn)
				return GLEnum.ChattingMessageType.Country;

			return GLEnum.ChattingMessageType.None;
		}
	}

	/// <summary>
	/// Every chat toggle stores 1 or 0 and reads as on when nothing is stored.
	/// </summary>
	public bool ChatCommonOn
	{
		get { return CPlayerPrefs.GetInt(CHAT_COMMONON_PREF_KEY, 1) == 1; }
		set { CPlayerPrefs.SetInt(CHAT_COMMONON_PREF_KEY, value ? 1 : 0); }
	}

	public bool ChatKingdomOn
	{
		get { return CPlayerPrefs.GetInt(CHAT_KINGDOMON_PREF_KEY, 1) == 1; }
		set { CPlayerPrefs.SetInt(CHAT_KINGDOMON_PREF_KEY, value ? 1 : 0); }
	}

	public bool ChatGuildOn
	{
		get { return CPlayerPrefs.GetInt(CHAT_GUILDON_PREF_KEY, 1) == 1; }
		set { CPlayerPrefs.SetInt(CHAT_GUILDON_PREF_KEY, value ? 1 : 0); }
	}

	public bool ChatCountryOn
	{
		get { return CPlayerPrefs.GetInt(CHAT_COUNTRYON_PREF_KEY, 1) == 1; }
		set { CPlayerPrefs.SetInt(CHAT_COUNTRYON_PREF_KEY, value ? 1 : 0); }
	}

	public bool NotifyAlarmOn
	{
		get { return CPlayerPrefs.GetInt(NOTIFY_ALARM_PREF_KEY, 1) == 1; }
		set { CPlayerPrefs.SetInt(NOTIFY_ALARM_PREF_KEY, value ? 1 : 0); }
	}

	public bool NotifySoundOn
	{
		get { return CPlayerPrefs.GetInt(NOTIFY_SOUND_PREF_KEY, 1) == 1; }
		set { CPlayerPrefs.SetInt(NOTIFY_SOUND_PREF_KEY, value ? 1 : 0); }
	}

	public bool NotifyVibrateOn
	{
		get { return CPlayerPrefs.GetInt(NOTIFY_VIBRATE_PREF_KEY, 1) == 1; }
		set { CPlayerPrefs.SetInt(NOTIFY_VIBRATE_PREF_KEY, value ? 1 : 0); }
	}

	/// <summary>
	/// Defaults to 60 when unset, the same value RestoreDefaultValue writes.
	/// </summary>
	public int FrameRate
	{
		get { return CPlayerPrefs.GetInt(FRAME_PREF_KEY, 60); }
		set { CPlayerPrefs.SetInt(FRAME_PREF_KEY, value); }
	}

	public bool TouchEffectOn
	{
		get { return CPlayerPrefs.GetInt(TOUCH_EFFECT_PREF_KEY, 1) == 1; }
		set { CPlayerPrefs.SetInt(TOUCH_EFFECT_PREF_KEY, value ? 1 : 0); }
	}

	public bool VoiceEffectOn
	{
		get { return CPlayerPrefs.GetInt(VOICE_EFFECT_PREF_KEY, 1) == 1; }
		set { CPlayerPrefs.SetInt(VOICE_EFFECT_PREF_KEY, value ? 1 : 0); }
	}

	public bool SceneEffectOn
	{
		get { return CPlayerPrefs.GetInt(SCENE_EFFECT_PREF_KEY, 1) == 1; }
		set { CPlayerPrefs.SetInt(SCENE_EFFECT_PREF_KEY, value ? 1 : 0); }
	}

	/// <summary>
	/// Unlike most toggles here this defaults to off: an unset key reads 0, which is false.
	/// </summary>
	public bool AppAccessPermision
	{
		get { return CPlayerPrefs.GetInt(ACCESS_PERMISTION, 0) == 1; }
		set { CPlayerPrefs.SetInt(ACCESS_PERMISTION, value ? 1 : 0); }
	}

	/// <summary>
	/// Written in the TimeMgr.DateTimeString format and read back with ParseExact; IsNewFamily
	/// compares against this value.
	/// </summary>
	public DateTime LastReqFamilyTime
	{
		get
		{
			return GL.Inst.TimeMgr.ParseExact(CPlayerPrefs.GetString(LAST_REQ_FAMILY_TIME_KEY, "0000-00-00 00:00:00"));
		}
		set { CPlayerPrefs.SetString(LAST_REQ_FAMILY_TIME_KEY, GL.Inst.TimeMgr.DateTimeString(value)); }
	}

	/// <summary>
	/// Reading this property advances a persisted counter. With nothing stored it parses "-1", adds
	/// 1, stores "0" and returns 0; the next read returns 1. Every access uses up a number, so read
	/// it only when a new index is wanted. It is kept as a string so the full long range survives.
	/// </summary>
	public long HiredHeroIndex
	{
		get
		{
			long heroIndex = long.Parse(CPlayerPrefs.GetString(HEROINDEX_PREF_KEY, "-1")) + 1;
			CPlayerPrefs.SetString(HEROINDEX_PREF_KEY, heroIndex.ToString());
			GL.Inst.DebugLog("ConfigData::HiredHeroIndex(" + heroIndex + ")");
			return heroIndex;
		}
	}

	public bool ShowADReward
	{
		get { return CPlayerPrefs.GetInt(SHOW_AD_REWARD_KEY, 1) == 1; }
		set { CPlayerPrefs.SetInt(SHOW_AD_REWARD_KEY, value ? 1 : 0); }
	}

	/// <summary>
	/// Defaults to IncludeBundle when nothing is stored.
	/// </summary>
	public GLEnum.ResBundleType ResBundleType
	{
		get
		{
			return (GLEnum.ResBundleType)CPlayerPrefs.GetInt(RES_BUNDLE_TYPE, (int)(GLEnum.ResBundleType.IncludeBundle));
		}
		set { CPlayerPrefs.SetInt(RES_BUNDLE_TYPE, (int)value); }
	}

	public GLEnum.MilitaryMovementType LastMilitaryMovementTab
	{
		get
		{
			return m_LastMilitaryMovementType;
		}
		set { m_LastMilitaryMovementType = value; }
	}

	/// <summary>
	/// Returns whether curChapter differs from the stored chapter, then stores it. With stored 0, a
	/// call with 2 returns true and a second call with 2 returns false.
	/// </summary>
	public bool ChangeLastMainQuestChapter(int curChapter)
	{
		bool bLastestChapter = LastMainQuestChapter != curChapter;
		LastMainQuestChapter = curChapter;
		return bLastestChapter;
	}

	public int LastMainQuestChapter
	{
		get
		{
			return CPlayerPrefs.GetInt(LAST_MAIN_QUEST_CHAPTER, 0);
		}
		set { CPlayerPrefs.SetInt(LAST_MAIN_QUEST_CHAPTER, value); }
	}

	/// <summary>
	/// Only compares; the result stays true until CurMainQuestChapter is set to curChap.
	/// </summary>
	public bool IsCurMainQuestChapterUpdated(int curChap)
	{
		int lastestChapter = CPlayerPrefs.GetInt(CUR_MAIN_QUEST_CHAPTER, 0);
		return lastestChapter != curChap;
	}

	public int CurMainQuestChapter
	{
		get
		{
			return CPlayerPrefs.GetInt(CUR_MAIN_QUEST_CHAPTER, 0);
		}
		set { CPlayerPrefs.SetInt(CUR_MAIN_QUEST_CHAPTER, value); }
	}

	/// <summary>
	/// Setting false first deletes the saved purchase data and receipt, then clears the flag.
	/// Setting true only raises the flag, so the data must be saved separately.
	/// </summary>
	public bool IsPurchaseData
	{
		get
		{
			return CPlayerPrefs.GetInt(PURCHASE_KEY, 0) > 0;
		}
		set
		{
			if( value == false )
			{
				RemovePurchaseData();
				RemovePurchaseReceiptData();
			}
			CPlayerPrefs.SetInt(PURCHASE_KEY, (value) ? 1 : 0);
		}
	}

	public string IAPPayload
	{
		get 
		{
			return CPlayerPrefs.GetString(IAP_PAYLOAD_KEY, string.Empty);
		}
		set
		{
			CPlayerPrefs.SetString(IAP_PAYLOAD_KEY, value);
		}

	}


	/// <summary>
	/// True when the code data version last acknowledged through SetEventLastCode differs from the
	/// current one. It reads the raw keys with the same defaults as CodeDataVersion, so both views
	/// agree.
	/// </summary>
	public bool ShowEventPopup
	{
		get
		{
			return (CPlayerPrefs.GetInt(EVENT_CODE_KEY, CODEDATA_VERSION_NONE) != CPlayerPrefs.GetInt(CODEDATA_VERSION_KEY, CODEDATA_VERSION_NONE));
		}
	}

	public void SetEventLastCode()
	{
		// Copies the current code data version into the event key, making ShowEventPopup false
		// until the version changes.
		CPlayerPrefs.SetInt( EVENT_CODE_KEY , CPlayerPrefs.GetInt(CODEDATA_VERSION_KEY, CODEDATA_VERSION_NONE) );
	}

	public void ClearArmPresetData()
	{
		CPlayerPrefs.DeleteKey(ARM_PRESET_KEY);
	}

	/// <summary>
	/// An empty store gives default(T). Any exception from loading, such as a binder rejection,
	/// corrupt bytes or a failed cast, deletes the stored preset and also returns default(T).
	/// </summary>
	public T LoadArmPresetData<T>()
	{
		string strData = CPlayerPrefs.GetString(ARM_PRESET_KEY, string.Empty);
		try
		{
			return Serializer.Deserialize<T>(strData);
		}
		catch (Exception)
		{
			// 형식이 틀린 경우 데이터 지움
			ClearArmPresetData();
			return default(T);
		}
	}

	public void SaveArmPresetData<T>(T data)
	{
		string strData = Serializer.ObjectToStringSerialize(data);
		CPlayerPrefs.SetString(ARM_PRESET_KEY, strData);
	}

	/// <summary>
	/// The key carries the current ServerID, e.g. RecentAddr_5, so each server keeps its own list
	/// and changing ServerID changes which list loads. Unlike LoadArmPresetData, exceptions from
	/// Deserialize reach the caller.
	/// </summary>
	public T LoadRecentAddrData<T>()
	{
		string strData = CPlayerPrefs.GetString($"{RECENT_ADDR_KEY}_{ServerID.ToString()}", string.Empty);
		return Serializer.Deserialize<T>(strData);
	}

	public void SaveRecentAddrData<T>(T data)
	{
		string strData = Serializer.ObjectToStringSerialize(data);
		CPlayerPrefs.SetString($"{RECENT_ADDR_KEY}_{ServerID.ToString()}", strData);
	}

	/// <summary>
	/// A non-serializable T only logs a warning here and loading still proceeds, while
	/// SavePurchaseData returns without writing in the same case.
	/// </summary>
	public T LoadPurchaseData<T>()
	{
		if( !typeof(T).IsSerializable )
		{
			GL.Inst.DebugLogWarning("ConfigData::LoadPurchaseData Error : Not Serializable Type");
		}

		string strData = CPlayerPrefs.GetString(PURCHASE_DATA_KEY, string.Empty);
		return Serializer.Deserialize<T>(strData);
	}

	public void SavePurchaseData<T>(T data)
	{
		if (!typeof(T).IsSerializable)
		{
			GL.Inst.DebugLogWarning("ConfigData::SavePurchaseData Error : Not Serializable Type");
			return;
		}

		string strData = Serializer.ObjectToStringSerialize(data);
		CPlayerPrefs.SetString(PURCHASE_DATA_KEY, strData);
	}

	public void RemovePurchaseData()
	{
		CPlayerPrefs.DeleteKey( PURCHASE_DATA_KEY );
	}

	/// <summary>
	/// Receipts use their own key, apart from the purchase data, and IsPurchaseData = false removes
	/// both.
	/// </summary>
	public T LoadPurchaseReceiptData<T>()
	{
		string strData = CPlayerPrefs.GetString(PURCHASE_RECEIPT_DATA_KEY, string.Empty);
		return Serializer.Deserialize<T>(strData);
	}

	public void SavePurchaseReceiptData<T>(T data)
	{
		string strData = Serializer.ObjectToStringSerialize(data);
		CPlayerPrefs.SetString(PURCHASE_RECEIPT_DATA_KEY, strData);
	}

	public void RemovePurchaseReceiptData()
	{
		CPlayerPrefs.DeleteKey(PURCHASE_RECEIPT_DATA_KEY);
	}

	public T LoadChatBlackListData<T>()
	{
		string strData = CPlayerPrefs.GetString(CHAT_BLACK_LIST_KEY, string.Empty);
		return Serializer.Deserialize<T>(strData);
	}

	public void SaveChatBlackListData<T>(T data)
	{
		string strData = Serializer.ObjectToStringSerialize(data);
		CPlayerPrefs.SetString(CHAT_BLACK_LIST_KEY, strData);
	}

	public void RemoveChatBlackListData()
	{
		CPlayerPrefs.DeleteKey(CHAT_BLACK_LIST_KEY);
	}

	/// <summary>
	/// The checks run in order. No current notice (-1) returns false, and a notice closed during
	/// this session returns false. A stored ID differing from the current notice returns true, as
	/// does a missing close date. Otherwise the notice shows again only 7 days after its close
	/// date: closed at 12:00 on day 1, it is hidden until 12:00 on day 8.
	/// </summary>
	public bool IsDisplayNotice()
	{
		if( GL.Inst.NoticeID == -1 )
		{
			return false;
		}

		if( m_Close_Notice_Popup == true )
		{
			return false;
		}

		// Stored as an int and compared with the long NoticeID; SetCloseNoticeDate casts the ID to
		// int when saving.
		long lastestNoticeID = CPlayerPrefs.GetInt(NOTICE_LAST_ID_KEY, -1);

		if (lastestNoticeID != GL.Inst.NoticeID)
		{
			return true;
		}

		string strCloseDate = CPlayerPrefs.GetString(NOTICE_CLOSE_DATE, null);

		if(string.IsNullOrEmpty(strCloseDate))
		{
			return true;
		}	

		var dateCompleteValue = (GL.Inst.TimeMgr.ParseExact(strCloseDate).AddDays(7) - GL.Inst.TimeMgr.ServerTime);
		if (dateCompleteValue.TotalSeconds > 0)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Writes -1 and an empty date, so any real notice ID differs and IsDisplayNotice returns true
	/// again.
	/// </summary>
	public void SetClearNoticeID()
	{
		CPlayerPrefs.SetInt(NOTICE_LAST_ID_KEY, -1);
		CPlayerPrefs.SetString(NOTICE_CLOSE_DATE, string.Empty);
	}

	/// <summary>
	/// Always hides the notice for this instance. With isDelay, it also saves the notice ID and the
	/// current server time, which starts the 7-day hold checked by IsDisplayNotice.
	/// </summary>
	public void SetCloseNoticeDate(bool isDelay)
	{
		m_Close_Notice_Popup = true;
		if(isDelay)
		{
			CPlayerPrefs.SetInt(NOTICE_LAST_ID_KEY, (int)GL.Inst.NoticeID);
			CPlayerPrefs.SetString(NOTICE_CLOSE_DATE, GL.Inst.TimeMgr.DateTimeString(GL.Inst.TimeMgr.ServerTime));
		}
	}

	public void SetBundleVersion(GLEnum.BundleType bundleType, int version)
	{
		string key = string.Format(BUNDLE_VERSION_KEY, bundleType.ToString());
		CPlayerPrefs.SetInt(key, version);
	}

	/// <summary>
	/// Returns -1 for a bundle type whose version was never set; Unregister uses that value to skip
	/// unset types.
	/// </summary>
	public int GetBundleVersion(GLEnum.BundleType bundleType)
	{
		string key = string.Format(BUNDLE_VERSION_KEY, bundleType.ToString());
		return CPlayerPrefs.GetInt(key, -1);
	}

	/// <summary>
	/// Returns null when no UUID has been made, because null is the default passed; MakeDeviceUUID
	/// creates one.
	/// </summary>
	public string GetDeviceUUID()
	{
		return CPlayerPrefs.GetString(DEVICE_UUID_KEY, null);
	}

	private void SetNotifyNo(GLEnum.CompleteType type, int no)
	{
		string key = string.Format(NOTIFY_NO_KEY, type);
		CPlayerPrefs.SetInt(key, no);
	}

	public int GetNotifyNo(GLEnum.CompleteType type)
	{
		string key = string.Format(NOTIFY_NO_KEY, type);
		return CPlayerPrefs.GetInt(key, 0);
	}

	private void SetNotifyTime(GLEnum.CompleteType type, string endTime)
	{
		string key = string.Format(NOTIFY_TIME_KEY, type);
		CPlayerPrefs.SetString(key, endTime);
	}

	public string GetNotifyTime(GLEnum.CompleteType type)
	{
		string key = string.Format(NOTIFY_TIME_KEY, type);
		return CPlayerPrefs.GetString(key, string.Empty);
	}

	/// <summary>
	/// Deletes only the end time, so GetNotifyNo still returns the last number stored for that
	/// type.
	/// </summary>
	public void RemoveNotifyTime(GLEnum.CompleteType type)
	{
		string key = string.Format(NOTIFY_TIME_KEY, type);
		CPlayerPrefs.DeleteKey(key);
	}

	public void SetNotifyData(GLEnum.CompleteType type, int no, string endTime)
	{
		SetNotifyNo(type, no);
		SetNotifyTime(type, endTime);
	}

	/// <summary>
	/// Writes only when the hash differs from the stored one, and then raises the change flag.
	/// Sending the same hash again leaves a flag that the caller has cleared still cleared.
	/// </summary>
	public void SetShopItemHash(GLEnum.ShopItemCategory category, string hash)
	{
		string key = string.Format(SHOP_ITEM_HASH_KEY, category);
		string curHash = GetShopItemHash(category);
		if(curHash != hash)
		{
			CPlayerPrefs.SetString(key, hash);
			SetShopItemChange(category, true);
		}
	}

	private string GetShopItemHash(GLEnum.ShopItemCategory category)
	{
		string key = string.Format(SHOP_ITEM_HASH_KEY, category);
		return CPlayerPrefs.GetString(key, string.Empty);
	}

	public void SetShopItemChange(GLEnum.ShopItemCategory category, bool isChange)
	{
		string key = string.Format(SHOP_ITEM_CHANGE_KEY, category);
		CPlayerPrefs.SetInt(key, isChange ? 1 : 0);
	}

	/// <summary>
	/// Defaults to true, so a category never seen before counts as changed.
	/// </summary>
	public bool GetShopItemChange(GLEnum.ShopItemCategory category)
	{
		string key = string.Format(SHOP_ITEM_CHANGE_KEY, category);
		return CPlayerPrefs.GetInt(key, 1) > 0;
	}


	/// <summary>
	/// DateTime.MinValue means no request and gives false. Otherwise the result is true only when
	/// the given time is later than LastReqFamilyTime.
	/// </summary>
	public bool IsNewFamily(DateTime lastReqFamilyTime)
	{
		if( lastReqFamilyTime == DateTime.MinValue )
		{
			return false;
		}

		if( LastReqFamilyTime < lastReqFamilyTime )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// With nothing stored, the default is the user's KingdomCrackStartTime, so a crackDate equal
	/// to that start is not new until SetLastCrackDate stores something else.
	/// </summary>
	public bool IsNewCrackLog(DateTime crackDate)
	{
		return GL.Inst.TimeMgr.ParseExact(CPlayerPrefs.GetString(LAST_CRACK_DATE, GL.Inst.TimeMgr.DateTimeString(DM.Inst.UserInfoData.KingdomCrackStartTime)))  != crackDate;
	}

	public void SetLastCrackDate(DateTime crackDate)
	{
		CPlayerPrefs.SetString(LAST_CRACK_DATE, GL.Inst.TimeMgr.DateTimeString(crackDate));
	}

	/// <summary>
	/// If server time is already at or past the parsed daily quest time, the check moves one day
	/// later. For example, with a parsed time of 05:00 on the current day and a server time of
	/// 06:00, the stored value becomes 05:00 the next day.
	/// </summary>
	public void SetNextQuestDate()
	{
		DateTime currentTime = GL.Inst.TimeMgr.ServerTime;
		DateTime nextCheckTime = GL.Inst.TimeMgr.ParseExactTime(DM.Inst.ManageData.DailyQuestTime);
		if( DateTime.Compare(currentTime, nextCheckTime) >= 0 )
		{
			nextCheckTime = nextCheckTime.AddDays(1);
		}

		CPlayerPrefs.SetString(NEXT_QUEST_CHECK, GL.Inst.TimeMgr.DateTimeString(nextCheckTime));
	}

	/// <summary>
	/// Strictly after: a server time equal to the stored check time still returns false.
	/// </summary>
	public bool IsReloadQuestData()
	{
		DateTime nextCheckTime = GL.Inst.TimeMgr.ParseExact(CPlayerPrefs.GetString(NEXT_QUEST_CHECK, "0000-00-00 00:00:00"));
		DateTime currentTime = GL.Inst.TimeMgr.ServerTime;
		if( DateTime.Compare(currentTime, nextCheckTime) > 0 )
		{
			return true;
		}

		return false;

	}

	#region SortOrder
	/// <summary>
	/// Unset sort types read as -1.
	/// </summary>
	public void SetSortOrder(GLEnum.SortOrderType sortType, int order)
	{
		string key = string.Format(SORT_ORDER_KEY, sortType);
		CPlayerPrefs.SetInt(key, order);
	}

	public int GetSortOrder(GLEnum.SortOrderType sortType)
	{
		string key = string.Format(SORT_ORDER_KEY, sortType);
		return CPlayerPrefs.GetInt(key, -1);
	}

	#endregion

	#region GameMenuMng

	public void SetMenuOrder(GLEnum.GameMenuMngPopupType menuType, string menuInfo)
	{
		string key = string.Format(MENU_ORDER_KEY, menuType);
		CPlayerPrefs.SetString(key, menuInfo);
	}

	/// <summary>
	/// Returns an empty string when no menu order is stored for that popup type.
	/// </summary>
	public string GetMenuOrder(GLEnum.GameMenuMngPopupType menuType)
	{
		string key = string.Format(MENU_ORDER_KEY, menuType);
		return CPlayerPrefs.GetString(key, string.Empty);		
	}

	public void ClearMenuOrder(GLEnum.GameMenuMngPopupType menuType)
	{
		string key = string.Format(MENU_ORDER_KEY, menuType);
		CPlayerPrefs.DeleteKey(key);
	}

	#endregion

	#region Shop
	/// <summary>
	/// TimeSpan.Days counts whole days, rounding down. With an interval of 1 and a last check at
	/// 10:00, the result is still false at 09:59 the next day (0 days) and becomes true at 10:00.
	/// </summary>
	public bool IsCoffeeLastCheckOver()
	{
		DateTime nextCheckDate = GL.Inst.TimeMgr.ParseExact(CPlayerPrefs.GetString(COFFEE_LAST_CHECK_KEY, "0000-00-00 00:00:00"));
		DateTime nowDate = GL.Inst.TimeMgr.ServerTime;

		TimeSpan compareTime = (nowDate - nextCheckDate);
		int coffeeTimeInterval = DM.Inst.ManageData.ShopItemCoffeeInterval;

		return compareTime.Days >= coffeeTimeInterval;
	}

	public void SetCoffeeLastCheckDate()
	{
		CPlayerPrefs.SetString(COFFEE_LAST_CHECK_KEY, GL.Inst.TimeMgr.DateTimeString(GL.Inst.TimeMgr.ServerTime));
	}
	#endregion


	#region PosingHero

	/// <summary>
	/// Loads the single stored AllExploreCommander, or a new one if nothing is stored, updates one
	/// territory and writes it all back. A non-serializable type only logs a warning, and
	/// deserialization exceptions are not caught.
	/// </summary>
	public void SaveAllExplorerCommander(long territoryID, long hiredID)
	{
		if (!typeof(AllExploreCommander).IsSerializable)
		{
			GL.Inst.DebugLogWarning("ConfigData::SaveAllExplorerCommander Error : Not Serializable Type");
		}

		string strData = CPlayerPrefs.GetString(ALL_EXPLORE_COMMANDER, string.Empty);

		AllExploreCommander data = Serializer.Deserialize<AllExploreCommander>(strData);

		if (data == null)
			data = new AllExploreCommander();

		data.SaveAllExplorerCommander(territoryID, hiredID);

		string newData = Serializer.ObjectToStringSerialize(data);

		CPlayerPrefs.SetString(ALL_EXPLORE_COMMANDER, newData);

	}

	/// <summary>
	/// Returns -1 when nothing is stored; otherwise the stored object answers for the territory.
	/// </summary>
	public long LoadAllExPloreCommander(long territoryID)
	{
		if (!typeof(AllExploreCommander).IsSerializable)
		{
			GL.Inst.DebugLogWarning("ConfigData::LoadAllExPloreCommander Error : Not Serializable Type");
		}


		string strData = CPlayerPrefs.GetString(ALL_EXPLORE_COMMANDER, string.Empty);

		AllExploreCommander data = Serializer.Deserialize<AllExploreCommander>(strData);

		if (data == null)
			return -1;

		return data.LoadAllExPloreCommander(territoryID);

	}

	#endregion

	#region QuestState

	/// <summary>
	/// 해당 Category퀘스트의 현재 퀘스트 상태 저장 
	/// 마지막 저장 데이터와 비교하여 최신 저장
	/// </summary>
	public void SaveQuestSate(GLEnum.QuestListType questType)
	{
		if( !typeof(QuestStateData).IsSerializable )
		{
			GL.Inst.DebugLogWarning("ConfigData::SaveQuestSate Error : Not Serializable Type");
			return;
		}

		//Type별 현재 퀘스트 상태
		List<UserQuestData> queslist = DM.Inst.UserInfoData.GetUserQuestValidList(GetQuestType(questType));
		List<long> newList = new List<long>();
		List<long> ordredList = new List<long>();
		List<long> rewardList = new List<long>();

		foreach (UserQuestData item in queslist)
		{
			if (item.ProgressType == GLEnum.QuestProgressType.None)
			{
				newList.Add(item.OrderedID);
			}
			else if (item.ProgressType == GLEnum.QuestProgressType.Ordered)
			{
				ordredList.Add(item.OrderedID);
			}
			else if (item.ProgressType == GLEnum.QuestProgressType.Reward)
			{
				rewardList.Add(item.OrderedID);
			}
		}

		//이전 상태 데이터
		string key = string.Format(QUEST_STATE_DATA, questType.ToString());

		string strData = CPlayerPrefs.GetString(key, string.Empty);
		QuestStateData oldData = Serializer.Deserialize<QuestStateData>(strData);
		// Compared with the stored snapshot, so an unchanged state causes no write.
		QuestStateData curData = new QuestStateData(newList, ordredList, rewardList);

		//같은 데이터면 기존 데이터 유지
		if (oldData != null && oldData.IsEqual(curData))
		{
			Debug.LogWarning( $"{key} is Equal Data");
			return;
		}

		Debug.LogWarning($"{key} :: SaveQuestSate n:{newList.Count} O:{ordredList.Count} r:{rewardList.Count}");

		string newData = Serializer.ObjectToStringSerialize(curData);

		CPlayerPrefs.SetString(key, newData);
	}

	/// <summary>
	/// 기존 퀘스트의 상태변경에 대한 New표시 검토 
	/// 값이 다르면 new표시
	/// </summary>
	public bool IsNewQuestState(GLEnum.QuestListType questType)
	{
		// IsNewQuestState groups the quests exactly as SaveQuestSate does, so a snapshot saved
		// there compares cleanly here. Weekly lists pass false to IsEmpty and IsNewData, and every
		// other list type passes true.
		if( !typeof(QuestStateData).IsSerializable )
		{
			GL.Inst.DebugLogWarning("ConfigData::IsNewQuestSate Error : Not Serializable Type");
			return false;
		}

		//주간 퀘스트 데이터는 체크안하기.
		string key = string.Format(QUEST_STATE_DATA, questType.ToString());
		bool cateCheck = true;
		if(questType == GLEnum.QuestListType.Weekly)
		{
			cateCheck = false;
		}

		//과거 상태 데이터
		string savedata = CPlayerPrefs.GetString(key, string.Empty);
		QuestStateData oldData = Serializer.Deserialize<QuestStateData>(savedata);

		//현재 상태
		List<UserQuestData> userQuestInfo = DM.Inst.UserInfoData.GetUserQuestValidList(GetQuestType(questType));
		List<long> newList = new List<long>();
		List<long> ordredList = new List<long>();
		List<long> rewardList = new List<long>();

		foreach (UserQuestData item in userQuestInfo)
		{
			if (item.ProgressType == GLEnum.QuestProgressType.None)
			{
				newList.Add(item.OrderedID);
			}
			else if (item.ProgressType == GLEnum.QuestProgressType.Ordered)
			{
				ordredList.Add(item.OrderedID);
			}
			else if (item.ProgressType == GLEnum.QuestProgressType.Reward)
			{
				rewardList.Add(item.OrderedID);
			}
		}

		QuestStateData curData = new QuestStateData(newList, ordredList, rewardList);

		// Without a saved snapshot, any non-empty current state counts as new.
		if (oldData == null)
		{
			//이전 데이터가 아예없는 경우에도 주간은 걸려야함
			//Normal더라도 보상받는 경우가 있을수 있음
			return !curData.IsEmpty(cateCheck); //데이트 가지고 있으면 New 표시 
		}
		else
		{
			return oldData.IsNewData(curData , cateCheck);
		}
	}

	/// <summary>
	/// Main maps to four quest types and Daily and Weekly map to one each. Any other list type
	/// gives an empty array.
	/// </summary>
	GLEnum.QuestType[] GetQuestType(GLEnum.QuestListType questType)
	{
		List<GLEnum.QuestType> qList = new List<GLEnum.QuestType>();
		switch (questType)
		{
			case GLEnum.QuestListType.Main:
				qList.Add(GLEnum.QuestType.Main);
				qList.Add(GLEnum.QuestType.CondNormal);
				qList.Add(GLEnum.QuestType.CondSocial);
				qList.Add(GLEnum.QuestType.CondCheck);
				break;
			case GLEnum.QuestListType.Daily:
				qList.Add(GLEnum.QuestType.Daily);
				break;
			case GLEnum.QuestListType.Weekly:
				qList.Add(GLEnum.QuestType.Weekly);
				break;				
		}

		return qList.ToArray();
	}

	/// <summary>
	/// Uses the fixed key QuestDataSpecial and, unlike SaveQuestSate, writes every time without
	/// comparing with the old snapshot.
	/// </summary>
	public void SaveMerchantState()
	{
		//Type별 현재 퀘스트 상태
		List<UserQuestData> queslist = DM.Inst.UserInfoData.GetUserMerchantQuestValidList();
		List<long> newList = new List<long>();
		List<long> ordredList = new List<long>();
		List<long> rewardList = new List<long>();

		foreach (UserQuestData item in queslist)
		{
			if (item.ProgressType == GLEnum.QuestProgressType.None)
			{
				newList.Add(item.OrderedID);
			}
			else if (item.ProgressType == GLEnum.QuestProgressType.Ordered)
			{
				ordredList.Add(item.OrderedID);
			}
			else if (item.ProgressType == GLEnum.QuestProgressType.Reward)
			{
				rewardList.Add(item.OrderedID);
			}
		}

		string key = string.Format(QUEST_STATE_DATA, "Special");

		QuestStateData curData = new QuestStateData(newList, ordredList, rewardList);

		if (!typeof(QuestStateData).IsSerializable)
		{
			GL.Inst.DebugLogWarning("ConfigData::SaveQuestSate Error : Not Serializable Type");
			return;
		}
		
		string newData = Serializer.ObjectToStringSerialize(curData);

		CPlayerPrefs.SetString(key, newData);
	}

	/// <summary>
	/// Same grouping as SaveMerchantState, with true always passed to IsEmpty and IsNewData.
	/// </summary>
	public bool IsNewMerchantState()
	{
		if (!typeof(QuestStateData).IsSerializable)
		{
			GL.Inst.DebugLogWarning("ConfigData::IsNewQuestSate Error : Not Serializable Type");
			return false;
		}

		string key = string.Format(QUEST_STATE_DATA, "Special");		

		//과거 상태 데이터
		string savedata = CPlayerPrefs.GetString(key, string.Empty);
		QuestStateData oldData = Serializer.Deserialize<QuestStateData>(savedata);

		//현재 상태
		List<UserQuestData> userQuestInfo = DM.Inst.UserInfoData.GetUserMerchantQuestValidList();
		List<long> newList = new List<long>();
		List<long> ordredList = new List<long>();
		List<long> rewardList = new List<long>();

		foreach (UserQuestData item in userQuestInfo)
		{
			if (item.ProgressType == GLEnum.QuestProgressType.None)
			{
				newList.Add(item.OrderedID);
			}
			else if (item.ProgressType == GLEnum.QuestProgressType.Ordered)
			{
				ordredList.Add(item.OrderedID);
			}
			else if (item.ProgressType == GLEnum.QuestProgressType.Reward)
			{
				rewardList.Add(item.OrderedID);
			}
		}

		QuestStateData curData = new QuestStateData(newList, ordredList, rewardList);

		if (oldData == null)
		{
			return !curData.IsEmpty(true ); //데이트 가지고 있으면 New 표시 
		}
		else
		{
			return oldData.IsNewData(curData, true);
		}
	}
	#endregion

	#region HeroList
	/// <summary>
	/// Defaults to on, while HeroOrderPriorityTerr below defaults to off.
	/// </summary>
	public bool ShowAllTerrHero
	{
		get { return CPlayerPrefs.GetInt(HERO_LIST_ALLTERRITORY, 1) == 1; }
		set { CPlayerPrefs.SetInt(HERO_LIST_ALLTERRITORY, value ? 1 : 0); }
	}

	public bool HeroOrderPriorityTerr
	{
		get { return CPlayerPrefs.GetInt(HERO_LIST_PRIORITY_TERR, 0) == 1; }
		set { CPlayerPrefs.SetInt(HERO_LIST_PRIORITY_TERR, value ? 1 : 0); }
	}

	#endregion

	//채팅 messageID 기반의 누락 방지.
	public void SetChatLastID(string channel , long msgID)
	{
		// Stored as a long through SetLong, which writes the number as a string. GetChatLastID
		// returns 0 for a channel never set, because an empty string fails to parse.
		string key = string.Format(CHAT_LASTID_KEY, channel);
		CPlayerPrefs.SetLong(key, msgID);
	}
	public long GetChatLastID(string channel)
	{
		string key = string.Format(CHAT_LASTID_KEY, channel);
		return CPlayerPrefs.GetLong(key);
	}

	public void SetChatNewFlagLastID(string channel, long msgID)
	{
		string key = string.Format(CHAT_NEW_FLAGID_KEY, channel);
		CPlayerPrefs.SetLong(key, msgID);
	}

	public long GetChatNewFlagLastID(string channel)
	{
		string key = string.Format(CHAT_NEW_FLAGID_KEY, channel);
		return CPlayerPrefs.GetLong(key);
	}

	/// <summary>
	/// The key combines the current user ID and type, e.g. Social_ followed by the ID and the type
	/// name.
	/// </summary>
	public void SetSocialData(string type, long value)
	{
		string key = string.Format(SOCIAL_DATA, DM.Inst.UserInfoData.UserID, type);

		CPlayerPrefs.SetLong(key, value);
	}

	/// <summary>
	/// UserID에 맞는 소셜이벤트 데이터 값이 이미 있는지 체크
	/// 있으면 값일치 
	/// 없으면 새로운 소셜이벤트 데이터
	/// </summary>
	/// <param name="type"></param>
	/// <param name="value"></param>
	/// <returns></returns>
	public bool AlreadSocialData(string type, long value)
	{
		// Exact comparison with the stored long: a stored 5 gives true for value 5 and false for
		// 6.
		string key = string.Format(SOCIAL_DATA, DM.Inst.UserInfoData.UserID, type);

		//기본값이 0이니 체크부분이 변경되면 변경해줘야한다.
		return (CPlayerPrefs.GetLong(key) == value);
	}

	#region DeviceUUID

	/// <summary>
	/// Every call makes a new random GUID and replaces any stored one.
	/// </summary>
	public string MakeDeviceUUID()
	{
		string uuid = System.Guid.NewGuid().ToString();
		CPlayerPrefs.SetString(DEVICE_UUID_KEY, uuid);
		return uuid;
	}

	public void RemoveDeviceUUID()
	{
		CPlayerPrefs.DeleteKey(DEVICE_UUID_KEY);
	}
	#endregion

	/// <summary>
	/// Bundle versions that are set are collected first. Defaults are then written, DeleteAll
	/// clears both the caches and PlayerPrefs, and the collected bundle versions are written back.
	/// The result is that only bundle versions survive an unregister.
	/// </summary>
	public void Unregister()
	{
		Dictionary<GLEnum.BundleType, int> bundleVerDict = new Dictionary<GLEnum.BundleType, int>();
		int bundleVer = -1;
		foreach(GLEnum.BundleType type in Enum.GetValues(typeof(GLEnum.BundleType)))
		{
			bundleVer = GetBundleVersion(type);
			if (bundleVer != -1)
			{
				bundleVerDict.Add(type, bundleVer);
			}
		}

		RestoreDefaultValue();

		CPlayerPrefs.DeleteAll();

		foreach(GLEnum.BundleType type in bundleVerDict.Keys)
		{
			SetBundleVersion(type, bundleVerDict[type]);
		}

	}

	/// <summary>
	/// Also resets the in-memory military movement tab, the one non-stored value handled here.
	/// </summary>
	private void RestoreDefaultValue()
	{
		SetPolicyVersion(0);
		ShowMovie = true;
		SetClearNoticeID();
		CodeDataVersion = CODEDATA_VERSION_NONE;
		ServerID = SERVER_ID_NONE;
		LastServerID = SERVER_ID_NONE;
		LoginType = GLEnum.LoginType.None;
		LoginServer = SERVER_ID_NONE;
		LoginID = string.Empty;
		LoginPW = string.Empty;
		BGMOn = true;
		EFMOn = true;
		ChatCommonOn = true;
		ChatKingdomOn = true;
		ChatCommonOn = true;
		ChatGuildOn = true;
		NotifyAlarmOn = true;
		NotifySoundOn = true;
		NotifyVibrateOn = true;
		FrameRate = 60;
		m_LastMilitaryMovementType = GLEnum.MilitaryMovementType.AllMove;
	}

	/// <summary>
	/// 객체 직렬화, 역직렬화 중개자
	/// </summary>
	private class Serializer
	{
		/// <summary>
		/// A single shared binder is set on every deserializing formatter, so each loaded type
		/// passes IsAllowed; serializing does not use it.
		/// </summary>
		private static readonly StoredDataBinder s_Binder = new StoredDataBinder();

		/// <summary>
		/// 저장 데이터에 포함될 수 있는 형식만 허용
		/// </summary>
		private sealed class StoredDataBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				// Resolves the type by its assembly-qualified name without throwing on a miss. A
				// type that cannot be resolved or is not allowed raises SerializationException,
				// which ends the whole Deserialize call.
				Type type = Type.GetType(typeName + ", " + assemblyName, false);
				if (type == null || !IsAllowed(type))
				{
					throw new SerializationException("Unexpected type in stored data: " + typeName);
				}
				return type;
			}

			/// <summary>
			/// Allowed types are arrays of allowed elements, primitives, enums and a few value
			/// types, plus generics from System.Collections.Generic whose type arguments are all
			/// allowed. Types from this class's own assembly, and from the store plugins' assembly
			/// (the purchases that SavePurchaseData keeps), are also allowed. Delegates are always
			/// refused.
			/// </summary>
			private static bool IsAllowed(Type type)
			{
				// Arrays are judged by their element type, recursively: long[][] reduces to long
				// and is allowed.
				if (type.IsArray)
					return IsAllowed(type.GetElementType());

				if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
					|| type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid))
					return true;

				if (typeof(Delegate).IsAssignableFrom(type))
					return false;

				// Every type argument must pass, so List<long> is allowed, while a Dictionary
				// whose value type is a delegate is refused at that argument.
				if (type.IsGenericType)
				{
					foreach (Type arg in type.GetGenericArguments())
					{
						if (!IsAllowed(arg))
							return false;
					}
					if (type.Namespace == "System.Collections.Generic")
						return true;
				}

				// Generic types outside System.Collections.Generic also land here. They pass only
				// if they are defined in this assembly or the store plugins'.
				return type.Assembly == typeof(ConfigData).Assembly || type.Assembly == typeof(Prime31.GooglePurchase).Assembly;
			}
		}

		/// <summary>
		/// Runs BinaryFormatter into memory and returns the bytes as a Base64 string, the form
		/// every structured value here is stored in.
		/// </summary>
		public static string ObjectToStringSerialize<T>(T obj)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				var formatter = new BinaryFormatter();
				formatter.Serialize(stream, obj);
				stream.Flush();
				stream.Position = 0;
				return System.Convert.ToBase64String(stream.ToArray());
			}
		}

		public static byte[] ObjectToByteArraySerialize<T>(T obj)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				var formatter = new BinaryFormatter();
				formatter.Serialize(stream, obj);
				stream.Flush();
				stream.Position = 0;
				return stream.ToArray();
			}
		}

		/// <summary>
		/// xmlText holds the Base64 text. Null or empty gives default(T), and bad Base64 logs a
		/// warning and gives default(T). A binder rejection or corrupt bytes throw, and a stored
		/// object of another type throws on the cast to T.
		/// </summary>
		public static T Deserialize<T>(string xmlText)
		{
			if (xmlText != null && xmlText != string.Empty)
			{
				byte[] bytes = null;

				try
				{
					bytes = System.Convert.FromBase64String(xmlText);
				}
				catch (FormatException fe)
				{
					GL.Inst.DebugLogWarning("ConfigData:: " + fe.Message + (" " + typeof(T).FullName) + "  - Deserialize Failed ");
					return default(T);

				}

				using (MemoryStream stream = new MemoryStream(bytes))
				{
					var formatter = new BinaryFormatter();
					formatter.Binder = s_Binder;
					stream.Seek(0, SeekOrigin.Begin);
					return (T)formatter.Deserialize(stream);
				}
			}
			else
				return default(T);
		}

		/// <summary>
		/// Has no empty-input check, unlike the string overload, so all input goes straight to the
		/// formatter.
		/// </summary>
		public static T Deserialize<T>(byte[] byteData)
		{
			using (MemoryStream stream = new MemoryStream(byteData))
			{
				var formatter = new BinaryFormatter();
				formatter.Binder = s_Binder;
				stream.Seek(0, SeekOrigin.Begin);
				return (T)formatter.Deserialize(stream);
			}
		}
	}

	/// <summary>
	/// PlayerPrefs를 관리하기 위한 중간자 1
	/// 초기 접근시에 가격해서 속도 개선 
	/// </summary>
	private class CPlayerPrefs
	{
		/// <summary>
		/// There is one cache per value type, so a key's cached value lives only in the dictionary
		/// of the type it was read or written as.
		/// </summary>
		static Dictionary<string, float> m_FloatDict; 
		static Dictionary<string, int> m_IntDict;
		static Dictionary<string, long> m_LongDict;
		static Dictionary<string, string> m_StringDict;
		static CPlayerPrefs()
		{
			m_FloatDict = new Dictionary<string, float>();
			m_IntDict = new Dictionary<string, int>();
			m_LongDict = new Dictionary<string, long>();
			m_StringDict = new Dictionary<string, string>();
		}
		/// <summary>
		/// The caches are cleared along with PlayerPrefs, so no stale value outlives the wipe.
		/// </summary>
		public static void DeleteAll()
		{
			m_StringDict.Clear();
			m_IntDict.Clear();
			m_LongDict.Clear();
			m_FloatDict.Clear();
			PlayerPrefs.DeleteAll();
		}

		public static void DeleteKey(string key)
		{
			m_StringDict.Remove(key);
			m_IntDict.Remove(key);
			m_LongDict.Remove(key);
			m_FloatDict.Remove(key);
			PlayerPrefs.DeleteKey(key);
		}

		/// <summary>
		/// The first read of a key stores the result in the cache, including a default. Later reads
		/// return the cached value and ignore any default passed then: GetInt("X", 1) with nothing
		/// stored caches 1, and a later GetInt("X", 0) returns 1.
		/// </summary>
		public static float GetFloat(string key)
		{
			float value = 0.0f;
			if (!m_FloatDict.TryGetValue(key, out value))
			{
				value = PlayerPrefs.GetFloat(key);
				m_FloatDict[key] = value;
			}
			return value;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			float value = 0.0f;
			if (!m_FloatDict.TryGetValue(key, out value))
			{
				value = PlayerPrefs.GetFloat(key, defaultValue);
				m_FloatDict[key] = value;
			}
			return value;
		}

		public static int GetInt(string key)
		{
			int value = 0;
			if (!m_IntDict.TryGetValue(key, out value))
			{
				value = PlayerPrefs.GetInt(key);
				m_IntDict[key] = value;
			}
			return value;
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value = 0;
			if (!m_IntDict.TryGetValue(key, out value))
			{
				value = PlayerPrefs.GetInt(key, defaultValue);
				m_IntDict[key] = value;
			}
			return value;
		}

		/// <summary>
		/// Longs are kept as strings in PlayerPrefs. Text that fails to parse, including a missing
		/// key's empty string, gives 0, and that 0 is cached.
		/// </summary>
		public static long GetLong(string key)
		{
			long value = 0L;
			if (!m_LongDict.TryGetValue(key, out value))
			{
				string strData = PlayerPrefs.GetString(key);
				long.TryParse(strData, out value);
				m_LongDict[key] = value;
			}
			return value;
		}

		public static long GetLong(string key, long defaultValue)
		{
			long value = 0L;
			if (!m_LongDict.TryGetValue(key, out value))
			{
				// The default is passed as text, so a missing key parses back to defaultValue.
				string strData = PlayerPrefs.GetString(key, defaultValue.ToString());
				long.TryParse(strData, out value);
				m_LongDict[key] = value;
			}
			return value;
		}

		public static string GetString(string key)
		{
			string value = string.Empty;
			if (!m_StringDict.TryGetValue(key, out value))
			{
				value = PlayerPrefs.GetString(key);
				m_StringDict[key] = value;
			}
			return value;
		}

		/// <summary>
		/// A null default is cached too, so later reads return null until SetString writes a value.
		/// </summary>
		public static string GetString(string key, string defaultValue)
		{
			string value = string.Empty;
			if (!m_StringDict.TryGetValue(key, out value))
			{
				value = PlayerPrefs.GetString(key, defaultValue);
				m_StringDict[key] = value;
			}
			return value;
		}

		/// <summary>
		/// Asks PlayerPrefs directly, so it ignores the caches.
		/// </summary>
		public static bool HasKey(string key)
		{
			return PlayerPrefs.HasKey(key);
		}

		public static void Save()
		{
			PlayerPrefs.Save();
		}

		public static void SetFloat(string key, float value)
		{
			m_FloatDict[key] = value;
			PlayerPrefs.SetFloat(key, value);
		}

		/// <summary>
		/// Each setter updates its own type's cache and PlayerPrefs together, so the next read of
		/// that type sees the value without touching the store.
		/// </summary>
		public static void SetInt(string key, int value)
		{
			m_IntDict[key] = value;
			PlayerPrefs.SetInt(key, value);
		}

		public static void SetLong(string key, long value)
		{
			m_LongDict[key] = value;
			PlayerPrefs.SetString(key, value.ToString());
		}

		public static void SetString(string key, string value)
		{
			m_StringDict[key] = value;
			PlayerPrefs.SetString(key, value);
		}
	}
}
