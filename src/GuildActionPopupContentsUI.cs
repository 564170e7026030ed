/*
 * Builds the contents of a guild diplomacy confirmation popup from fields the owner assigns before
 * Start runs, then records the player's choice in m_IsOK and closes through the owning
 * GuildActionPopup. Start looks up child objects by fixed hierarchy paths, binds the OK and Cancel
 * buttons, and fills the labels and sprites. Send and Recv show one diplomacy request between
 * m_FromGuildData and m_ToGuildData with a formatted info text. Attack and Defense instead show
 * two side-by-side guild columns built from m_AllianceInfo by cloning a hidden template row.
 * Confirming Attack or Defense sends a choose-alliance request to the server, and the popup closes
 * from its callback.
 */
using System.Collections.Generic;
using UnityEngine;
using static GLEnum;
using static GuildData;

//=============================================================================
// GuildActionPopupContentsUI
//=============================================================================

public class GuildActionPopupContentsUI : MonoBehaviour {
//=============================================================================
// 定数 
//=============================================================================
	private const long	MAX_ITEM_COST	= 999;
	/// <summary>
	/// Vertical step in local units between cloned rows; MakeAllianceList also uses it as the
	/// per-row height when stretching the list background.
	/// </summary>
	private const float INFO_ITEM_HEIGHT= 32.0f;
 
//=============================================================================
// 変数(Public)
//=============================================================================
	public  GuildActionPopup		m_GuildActionPopup			= null;
	/// <summary>
	/// Must be assigned before Start, because FindGameObjects derives the info panel depth from
	/// this panel's depth.
	/// </summary>
	public	UIPanel					m_GuildActionPopupPanel		= null;		// Popupのパネル

	public	GuildDiplomacyReqType	m_GuildDiplomacyRequest;
	/// <summary>
	/// Supplies the effect rates shown in request texts and maps guild mark IDs to sprite names;
	/// both layouts read it.
	/// </summary>
	public	GuildCodeData			m_GuildCodeData				= null;

	/// <summary>
	/// Selects the layout: Send and Recv use the from/to guild fields, Attack and Defense use
	/// m_AllianceInfo, and any other value leaves the prefab contents untouched.
	/// </summary>
	public GuildActionPopup.ActionType	m_ActionType;
	public IGuild						m_FromGuildData 		= null;
	public IGuild						m_ToGuildData		 	= null;
	/// <summary>
	/// Read only for Attack and Defense; its S side always fills the attack column and its D side
	/// the defense column.
	/// </summary>
	public GuildAllianceInfo			m_AllianceInfo		 	= null;
//=============================================================================
// 変数(Private)
//=============================================================================
	// 子ゲームオブエジェクト.
	private GameObject	m_AnchorMObj			= null;
	private GameObject	m_TitleLabelObj			= null;
	private GameObject	m_PopupUIObj			= null;
	private GameObject	m_InfoLabelObj			= null;
	private GameObject	m_InfoPanelUIObj		= null;
	private GameObject  m_ArrowSpriteObj		= null;
	private GameObject	m_InfoPanelObj			= null;
	private GameObject  m_InfoPanelBGSpriteObj	= null;
	private GameObject	m_InfoMyGuildBGSpriteObj= null;
	/// <summary>
	/// Hidden template row; SetAllianceList clones it once per listed guild under the same parent.
	/// </summary>
	private GameObject	m_InfoItemSrc			= null;
	private GameObject	m_PopupMsgLabelObj		= null;
	private GameObject	m_DiplomacyActionSpriteObj = null;

	private GameObject  m_FromDiplomacyIconSpriteObj	= null;
	private GameObject  m_FromGuildMarkSpriteObj		= null;
	private GameObject  m_FromGuildMarkRankingLabelObj	= null;
	private GameObject	m_ToDiplomacyIconSpriteObj		= null;
	private GameObject  m_ToGuildMarkSpriteObj			= null;
	private GameObject  m_ToGuildMarkRankingLabelObj	= null;

	private GameObject	m_OKBtnObj				= null;
	private GameObject	m_OKBtnLabelObj			= null;
	private GameObject	m_CancelBtnObj			= null;
	private GameObject	m_CancelBtnLabelObj		= null;

	// コンポーネント.
	private UIPanel		m_InfoPanel					= null;
	private UISprite	m_InfoPanelBGSprite			= null;
	private UISprite	m_DiplomacyActionSprite		= null;
	private UILabel		m_TitleLabel				= null;
	private UILabel		m_InfoLabel					= null;
	private UILabel		m_PopupMsgLabel				= null;
	private UILabel		m_OKBtnLabel				= null;
	private UILabel		m_CancelBtnLabel			= null;
	private UISprite	m_FromDiplomacyIconSprite	= null;
	private UISprite	m_FromGuildMarkSprite		= null;
	private UILabel		m_FromGuildMarkRankingLabel	= null;
	private UISprite	m_ToDiplomacyIconSprite		= null;
	private UISprite	m_ToGuildMarkSprite			= null;
	private UILabel		m_ToGuildMarkRankingLabel	= null;
	private UIAtlas		m_GuildMarkAtlas			= null;

	// 戻り値
	public	bool					m_IsOK						= false;

//=============================================================================
// マネージャーの初期化
//-----------------------------------------------------------------------------
// [Start]
//=============================================================================

	void Start() {
		// Reset so the result stays false unless the OK button is pressed.
		m_IsOK			= false;
		// FindGameObjects must run first because both later steps use the references it caches; a
		// missing child path makes Find return null and the following .gameObject access throws.
		FindGameObjects();
		InitScripts();
		SetUIData();
	}

	void FindGameObjects() {
		m_AnchorMObj			= transform.Find("Anchor_MM/Offset/Anchor_M").gameObject;
		m_TitleLabelObj			= m_AnchorMObj.transform.Find("TitleUI/LabelOffset/TitleLabel").gameObject;
		m_PopupUIObj			= m_AnchorMObj.transform.Find("PopupUI").gameObject;
		m_InfoLabelObj			= m_PopupUIObj.transform.Find("InfoUI/LabelOffset/InfoLabel").gameObject;
		m_InfoPanelUIObj		= m_PopupUIObj.transform.Find("InfoUI/InfoPanelUI").gameObject;
		m_ArrowSpriteObj		= m_InfoPanelUIObj.transform.Find("ArrowSprite").gameObject;
		m_InfoPanelObj			= m_InfoPanelUIObj.transform.Find("InfoPanel").gameObject;
		m_InfoPanelBGSpriteObj	= m_InfoPanelObj.transform.Find("BGSprite").gameObject;
		m_InfoMyGuildBGSpriteObj= m_InfoPanelObj.transform.Find("MyGuildBGSprite").gameObject;
		m_InfoItemSrc			= m_InfoPanelObj.transform.Find("InfoItem").gameObject;
		m_PopupMsgLabelObj		= m_PopupUIObj.transform.Find("LabelOffset/MsgLabel").gameObject;
		m_DiplomacyActionSpriteObj = m_PopupUIObj.transform.Find("DiplomacyActionSprite").gameObject;

		m_OKBtnObj				= m_PopupUIObj.transform.Find("ButtonUI/BtnOK").gameObject;
		m_OKBtnLabelObj			= m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_CancelBtnObj			= m_PopupUIObj.transform.Find("ButtonUI/BtnCancel").gameObject;
		m_CancelBtnLabelObj		= m_CancelBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
	
		m_FromDiplomacyIconSpriteObj	= m_PopupUIObj.transform.Find("FromDiplomacyIconSprite").gameObject;
		m_FromGuildMarkSpriteObj		= m_PopupUIObj.transform.Find("FromGuildMarkUI/MarkSprite").gameObject;
		m_FromGuildMarkRankingLabelObj	= m_PopupUIObj.transform.Find("FromGuildMarkUI/LabelOffset/RankingLabel").gameObject;
		m_ToDiplomacyIconSpriteObj		= m_PopupUIObj.transform.Find("ToDiplomacyIconSprite").gameObject;
		m_ToGuildMarkSpriteObj			= m_PopupUIObj.transform.Find("ToGuildMarkUI/MarkSprite").gameObject;
		m_ToGuildMarkRankingLabelObj	= m_PopupUIObj.transform.Find("ToGuildMarkUI/LabelOffset/RankingLabel").gameObject;

		// コンポーネント取得
		m_InfoPanel					= m_InfoPanelObj.GetComponent<UIPanel>();
		m_InfoPanelBGSprite			= m_InfoPanelBGSpriteObj.GetComponent<UISprite>();
		m_DiplomacyActionSprite		= m_DiplomacyActionSpriteObj.GetComponent<UISprite>();
		m_TitleLabel				= m_TitleLabelObj.GetComponent<UILabel>();
		m_InfoLabel					= m_InfoLabelObj.GetComponent<UILabel>();
		m_PopupMsgLabel				= m_PopupMsgLabelObj.GetComponent<UILabel>();
		m_OKBtnLabel				= m_OKBtnLabelObj.GetComponent<UILabel>();
		m_CancelBtnLabel			= m_CancelBtnLabelObj.GetComponent<UILabel>();
		m_FromDiplomacyIconSprite	= m_FromDiplomacyIconSpriteObj.GetComponent<UISprite>();
		m_FromGuildMarkSprite		= m_FromGuildMarkSpriteObj.GetComponent<UISprite>();
		m_FromGuildMarkRankingLabel	= m_FromGuildMarkRankingLabelObj.GetComponent<UILabel>();
		m_ToDiplomacyIconSprite		= m_ToDiplomacyIconSpriteObj.GetComponent<UISprite>();
		m_ToGuildMarkSprite			= m_ToGuildMarkSpriteObj.GetComponent<UISprite>();
		m_ToGuildMarkRankingLabel	= m_ToGuildMarkRankingLabelObj.GetComponent<UILabel>();

		m_GuildMarkAtlas			= GL.Inst.LoadResMgrGuildMarkAtlas();
		// With no atlas loaded, the mark sprites keep whatever atlas the prefab gave them.
		if (m_GuildMarkAtlas != null) {
			m_FromGuildMarkSprite.atlas = m_GuildMarkAtlas;
			m_ToGuildMarkSprite.atlas	= m_GuildMarkAtlas;
		}

		// One above the popup panel so the list panel draws over the popup background.
		m_InfoPanel.depth = m_GuildActionPopupPanel.depth + 1;
		// The template stays hidden; only the clones made in SetAllianceList are shown.
		m_InfoItemSrc.SetActive(false);
	}

//=============================================================================
// スクリプトの設定
//-----------------------------------------------------------------------------
// [InitScripts]
//=============================================================================

	void InitScripts() {
		// Handlers are bound by method name string, so renaming OnOKBtnClick or OnCancelBtnClick
		// requires changing these strings too.
		GL.Inst.InstallButtonMsg(m_OKBtnObj,     gameObject, "OnOKBtnClick");
		GL.Inst.InstallButtonMsg(m_CancelBtnObj, gameObject, "OnCancelBtnClick");
	}

//=============================================================================
// UIデータの設定
//-----------------------------------------------------------------------------
// [SetUIData]
//=============================================================================

	void SetUIData() {
		// Each branch only collects strings, mark IDs and ranks into these locals; the shared
		// widgets are written once after the branch.
		ButtonStringType	titleStrType	= ButtonStringType.None;
		MessageStringType	infoStrType1	= MessageStringType.None;
		MessageStringType	msgStrType2		= MessageStringType.None;
		string				infoStr			= string.Empty;
		string				msgStr			= string.Empty;
		string				msgStrArg		= string.Empty;
		string				spriteName		= null;
		int					fromGuildMarkID	= 0;
		int					toGuildMarkID	= 0;
		long				fromGuildRanking= 0;
		long				toGuildRanking	= 0;

		// For Send the message names the target guild (m_ToGuildData), for Recv it names the
		// sender (m_FromGuildData); an unexpected action type in an inner switch returns before
		// any label is set.
		if ((m_ActionType == GuildActionPopup.ActionType.Send) || (m_ActionType == GuildActionPopup.ActionType.Recv)) {
			switch (m_GuildDiplomacyRequest) {
			case GuildDiplomacyReqType.AskAlliance:			// 同盟申請するか？
				switch (m_ActionType) {
				case GuildActionPopup.ActionType.Send:	msgStrType2 = MessageStringType.GuildAskAllianceSendMsg; msgStrArg = m_ToGuildData.GuildName; break;
				case GuildActionPopup.ActionType.Recv:	msgStrType2 = MessageStringType.GuildAskAllianceRecvMsg; msgStrArg = m_FromGuildData.GuildName; break;
				default: return;
				}
			
				titleStrType= ButtonStringType.GuildAskAlliance;
				// Rates are multiplied by 100 before formatting, so 0.05 is passed as 5; the
				// reputation point is negated, so a stored 10 is passed as -10.
				infoStr		= string.Format(GL.Inst.LocalStringMgr.GetMessageString(MessageStringType.GuildAskAllianceInfo),
						m_GuildCodeData.AllianceTradeGoldIncRate  * 100.0f,
						m_GuildCodeData.AllianceATKPointRedRate   * 100.0f,
						-m_GuildCodeData.AllianceReputationPoint);
				msgStr		= string.Format(GL.Inst.LocalStringMgr.GetMessageString(msgStrType2), msgStrArg);
				// アイコンはアラインスアイコン
				m_FromDiplomacyIconSprite.spriteName	= SNConst.GetPopupIconSpriteName(PopupIconType.Alliance);
				m_ToDiplomacyIconSprite.spriteName		= SNConst.GetPopupIconSpriteName(PopupIconType.Alliance);
				break;

			case GuildDiplomacyReqType.DemandPeace:			// 降伏させるか？
				switch (m_ActionType) {
				case GuildActionPopup.ActionType.Send:	msgStrType2 = MessageStringType.GuildDemandPeaceSendMsg; msgStrArg = m_ToGuildData.GuildName; break;
				case GuildActionPopup.ActionType.Recv:	msgStrType2 = MessageStringType.GuildDemandPeaceRecvMsg; msgStrArg = m_FromGuildData.GuildName; break;
				default: return;
				}
			
				titleStrType					= ButtonStringType.GuildDemandPeace;
				infoStr		= string.Format(GL.Inst.LocalStringMgr.GetMessageString(MessageStringType.GuildDemandPeaceInfo),
						m_GuildCodeData.PeaceATKPointRedRate * 100.0f,
						-m_GuildCodeData.PeaceReputationPoint);
				msgStr		= string.Format(GL.Inst.LocalStringMgr.GetMessageString(msgStrType2), msgStrArg);
				//降伏させるアイコンを表示
				m_FromDiplomacyIconSprite.spriteName	= SNConst.GetPopupIconSpriteName(PopupIconType.DemandPeace);
				m_ToDiplomacyIconSprite.spriteName		= SNConst.GetPopupIconSpriteName(PopupIconType.DemandPeace);
				break;

			case GuildDiplomacyReqType.DeclarationWar:		// 宣戦布告するか？
				switch (m_ActionType) {
				case GuildActionPopup.ActionType.Send:	msgStrArg = m_ToGuildData.GuildName; break;
				case GuildActionPopup.ActionType.Recv:	msgStrArg = m_FromGuildData.GuildName; break;
				default: return;
				}
				
				titleStrType= ButtonStringType.GuildDeclarationWar;
				// Same 100 scaling as the other requests, with no value negated; the message
				// string here is the same for Send and Recv.
				infoStr		= string.Format(GL.Inst.LocalStringMgr.GetMessageString(MessageStringType.GuildDeclarationWarInfo),
						m_GuildCodeData.WarTradeGoldRedRate * 100.0f,
						m_GuildCodeData.WarATKPointIncRate  * 100.0f,
						m_GuildCodeData.WarExpPointIncRate  * 100.0f);
				msgStr		= string.Format(GL.Inst.LocalStringMgr.GetMessageString(MessageStringType.GuildDeclarationWarMsg), msgStrArg);
				//宣戦布告アイコンを表示
				m_FromDiplomacyIconSprite.spriteName	= SNConst.GetPopupIconSpriteName(PopupIconType.War);
				m_ToDiplomacyIconSprite.spriteName		= SNConst.GetPopupIconSpriteName(PopupIconType.War);

				break;
			case GuildDiplomacyReqType.Dependency:			// 従属市するか？
				switch (m_ActionType) {
				// Dependency is the only request whose info text also depends on direction; the
				// from side then gets the master icon and the to side the dependency icon.
				case GuildActionPopup.ActionType.Send:	infoStrType1 = MessageStringType.GuildDependencySendInfo; msgStrType2 = MessageStringType.GuildDependencySendMsg; msgStrArg = m_ToGuildData.GuildName;   break;
				case GuildActionPopup.ActionType.Recv:	infoStrType1 = MessageStringType.GuildDependencyRecvInfo; msgStrType2 = MessageStringType.GuildDependencyRecvMsg; msgStrArg = m_FromGuildData.GuildName; break;
				default: return;
				}
	
				titleStrType					= ButtonStringType.GuildDependency;
				infoStr		= string.Format(GL.Inst.LocalStringMgr.GetMessageString(infoStrType1),
						m_GuildCodeData.SlaveTaxRate * 100.0f);
				msgStr		= string.Format(GL.Inst.LocalStringMgr.GetMessageString(msgStrType2), msgStrArg);
				m_FromDiplomacyIconSprite.spriteName	= SNConst.GetPopupIconSpriteName(PopupIconType.DiplomacyMaster);
				m_ToDiplomacyIconSprite.spriteName		= SNConst.GetPopupIconSpriteName(PopupIconType.Dependency);
				break;

			// This and the RenounceAnAlliance and RequestIndependence cases name m_ToGuildData
			// whatever the action type, and their info text is shown without format arguments.
			case GuildDiplomacyReqType.CancelPeaceTreaty:	// 和平条約解消するか？
				titleStrType	= ButtonStringType.GuildCancelPeaceTreaty;
				infoStr			= GL.Inst.LocalStringMgr.GetMessageString(MessageStringType.GuildCancelPeaceTreatyInfo);
				msgStr			= string.Format(GL.Inst.LocalStringMgr.GetMessageString(MessageStringType.GuildCancelPeaceTreatyMsg),
															m_ToGuildData.GuildName);
				m_FromDiplomacyIconSprite.spriteName	= SNConst.GetPopupIconSpriteName(PopupIconType.CancelPeace);
				m_ToDiplomacyIconSprite.spriteName		= SNConst.GetPopupIconSpriteName(PopupIconType.CancelPeace);
				break;

			case GuildDiplomacyReqType.RenounceAnAlliance:	// 同盟を破棄するか？
				titleStrType	= ButtonStringType.GuildRenounceAnAlliance;
				infoStr			= GL.Inst.LocalStringMgr.GetMessageString(MessageStringType.GuildRenounceAnAllianceInfo);
				msgStr			= string.Format(GL.Inst.LocalStringMgr.GetMessageString(MessageStringType.GuildRenounceAnAllianceMsg),
															m_ToGuildData.GuildName);
				m_FromDiplomacyIconSprite.spriteName	= SNConst.GetPopupIconSpriteName(PopupIconType.RenounceAnAlliance);
				m_ToDiplomacyIconSprite.spriteName		= SNConst.GetPopupIconSpriteName(PopupIconType.RenounceAnAlliance);
				break;
			
			case GuildDiplomacyReqType.Armistice:			// 休戦するか？
				switch (m_ActionType) {
				case GuildActionPopup.ActionType.Send:	msgStrType2 = MessageStringType.GuildArmisticeSendMsg; msgStrArg = m_ToGuildData.GuildName; break;
				case GuildActionPopup.ActionType.Recv:	msgStrType2 = MessageStringType.GuildArmisticeRecvMsg; msgStrArg = m_FromGuildData.GuildName; break;
				default: return;
				}
			
				titleStrType			= ButtonStringType.GuildArmistice;
				infoStr					= GL.Inst.LocalStringMgr.GetMessageString(MessageStringType.GuildArmisticeInfo);
				msgStr					= string.Format(GL.Inst.LocalStringMgr.GetMessageString(msgStrType2), msgStrArg);
				m_FromDiplomacyIconSprite.spriteName	= SNConst.GetPopupIconSpriteName(PopupIconType.Armistice);
				m_ToDiplomacyIconSprite.spriteName		= SNConst.GetPopupIconSpriteName(PopupIconType.Armistice);
				break;

			case GuildDiplomacyReqType.RequestIndependence:	// 独立を要求
				titleStrType	= ButtonStringType.GuildRequestIndependence;
				infoStr			= GL.Inst.LocalStringMgr.GetMessageString(MessageStringType.GuildRequestIndependenceInfo);
				msgStr			= string.Format(GL.Inst.LocalStringMgr.GetMessageString(MessageStringType.GuildRequestIndependenceMsg),
												m_ToGuildData.GuildName);
				// The from side shows the independence icon and the to side the master icon.
				m_FromDiplomacyIconSprite.spriteName	= SNConst.GetPopupIconSpriteName(PopupIconType.Independence);
				m_ToDiplomacyIconSprite.spriteName		= SNConst.GetPopupIconSpriteName(PopupIconType.DiplomacyMaster);
				break;
			
			default:
				// An unknown request logs a warning and returns, leaving title, message, marks and
				// visibility as they are in the prefab.
				GL.Inst.DebugLogWarning("GuildActionPopupContentsUI::SetUIData Unknow GuildDiplomacyRequest : " + m_GuildDiplomacyRequest);
				return;
			}

			// Only Send and Recv fill the info label; the final SetActive calls hide it for Attack
			// and Defense.
			m_InfoLabel.text = infoStr;
			// Both guild fields are read here, so both must be non-null even for requests whose
			// text used only m_ToGuildData.
			fromGuildMarkID		= m_FromGuildData.GuildMarkID;
			toGuildMarkID		= m_ToGuildData.GuildMarkID;
			fromGuildRanking	= m_FromGuildData.Ranking;
			toGuildRanking		= m_ToGuildData.Ranking;

			spriteName		= SNConst.GetGuildDiplomacyReqSpriteName(m_GuildDiplomacyRequest);

		} else if ((m_ActionType == GuildActionPopup.ActionType.Attack) || (m_ActionType == GuildActionPopup.ActionType.Defense)) {
			string	fromGuildName;
			string	toGuildName;
			string	fromGuildSprite;
			string	toGuildSprite;

			// Attack names the S guild first with the alliance icon on the from side; Defense
			// swaps names and icons, so the first name is always the side MakeAllianceList adds my
			// guild to.
			switch (m_ActionType) {
			case GuildActionPopup.ActionType.Attack:
				fromGuildName	= m_AllianceInfo.SGuildData.GuildName;
				toGuildName		= m_AllianceInfo.DGuildData.GuildName;
				fromGuildSprite = SNConst.GetPopupIconSpriteName(PopupIconType.Alliance);
				toGuildSprite	= SNConst.GetPopupIconSpriteName(PopupIconType.War);
				break;
			case GuildActionPopup.ActionType.Defense:
				fromGuildName	= m_AllianceInfo.DGuildData.GuildName;
				toGuildName		= m_AllianceInfo.SGuildData.GuildName;
				fromGuildSprite = SNConst.GetPopupIconSpriteName(PopupIconType.War);
				toGuildSprite	= SNConst.GetPopupIconSpriteName(PopupIconType.Alliance);
				break;
			default:
				return;
			}
			
			// 同盟選択
			titleStrType= ButtonStringType.GuildChoiceAlliance;
			
			// The confirmation text comes from the button string table and takes the from name
			// then the to name.
			msgStr		= string.Format(GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.GuildChoiceAllianceConfirm), fromGuildName, toGuildName);

			// 同盟リストの設定
			MakeAllianceList();

			// Unlike the names and icons above, marks and ranks always put the S guild on the from
			// side and the D guild on the to side.
			fromGuildMarkID		= m_AllianceInfo.SGuildData.GuildMarkID;
			toGuildMarkID		= m_AllianceInfo.DGuildData.GuildMarkID;
			fromGuildRanking	= m_AllianceInfo.SGuildData.Ranking;
			toGuildRanking		= m_AllianceInfo.DGuildData.Ranking;

			// 同盟アイコンを表示
			m_FromDiplomacyIconSprite.spriteName	= fromGuildSprite;
			m_ToDiplomacyIconSprite.spriteName		= toGuildSprite;

			spriteName		= SNConst.GetGuildDiplomacyChoiceName();
		} else {
			return;
		}

		// Reached only after one of the two branches has set every local used below.
		m_DiplomacyActionSprite.spriteName	= spriteName;
		m_FromGuildMarkSprite.spriteName	= m_GuildCodeData.GetGuildMarkSpriteName(fromGuildMarkID);
		m_FromGuildMarkRankingLabel.text	= StringUtil.GetRankString(fromGuildRanking);
		m_ToGuildMarkSprite.spriteName		= m_GuildCodeData.GetGuildMarkSpriteName(toGuildMarkID);
		m_ToGuildMarkRankingLabel.text		= StringUtil.GetRankString(toGuildRanking);
		
		m_TitleLabel.text			= GL.Inst.LocalStringMgr.GetButtonString(titleStrType);
		m_PopupMsgLabel.text		= msgStr;
		m_OKBtnLabel.text			= GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.OK);
		m_CancelBtnLabel.text		= GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.Cancel);

		// Attack and Defense show only the guild columns, Send and Recv only the info text.
		m_InfoPanelUIObj.SetActive(m_ActionType == GuildActionPopup.ActionType.Attack ||
								   m_ActionType == GuildActionPopup.ActionType.Defense);
		m_InfoLabelObj.SetActive(m_ActionType == GuildActionPopup.ActionType.Send ||
								 m_ActionType == GuildActionPopup.ActionType.Recv);
	}

//=============================================================================
// 敵対リストの作成
//-----------------------------------------------------------------------------
// [MakeAllianceList]
//=============================================================================
	void MakeAllianceList() {
		// Each column starts with its principal guild at index 0; my guild is appended at index 1
		// on the side it joins, then that side's allies follow. Attack with two S allies gives S =
		// [S guild, my guild, ally, ally] and D = [D guild, D allies...].
		List<GuildBaseData>	sGuldList = new List<GuildBaseData>();
		List<GuildBaseData>	dGuldList = new List<GuildBaseData>();
		MyGuildData	myGuildData			= DM.Inst.GuildData.MyGuild;
		// Called only from the Attack/Defense branch, so this is Attack or Defense here.
		WarPosition	myWarPosition		= GetWarPosition();
	
		sGuldList.Add(m_AllianceInfo.SGuildData);
		dGuldList.Add(m_AllianceInfo.DGuildData);

		switch (m_ActionType) {
		case GuildActionPopup.ActionType.Attack:
			sGuldList.Add(myGuildData);
			break;
		case GuildActionPopup.ActionType.Defense:
			dGuldList.Add(myGuildData);
			break;

		default:	return;
		}

		sGuldList.AddRange(m_AllianceInfo.SAllianceList);
		dGuldList.AddRange(m_AllianceInfo.DAllianceList);
		SetAllianceList(sGuldList, WarPosition.Attack,  myWarPosition);
		SetAllianceList(dGuldList, WarPosition.Defense, myWarPosition);

		// The background height fits the longer column: 4 attack rows and 2 defense rows give 4 *
		// 32 = 128.
		int maxCount = Mathf.Max(sGuldList.Count, dGuldList.Count);
		GL.Inst.StretchUIWidget(m_InfoPanelBGSprite, m_InfoPanelBGSprite.width, maxCount * INFO_ITEM_HEIGHT);
		// The arrow is turned 180 degrees when my position is Attack and left at 0 otherwise.
		m_ArrowSpriteObj.transform.localEulerAngles	= new Vector3(0.0f, 0.0f, myWarPosition == WarPosition.Attack ? 180.0f : 0.0f);
	}

	/// <summary>
	/// Attack-side rows keep the template x and defense-side rows mirror it; each row sits
	/// INFO_ITEM_HEIGHT lower than the previous one. With the template at (120, 40), defense row 2
	/// lands at (-120, -24).
	/// </summary>
	void SetAllianceList(List<GuildBaseData> guildList, WarPosition dataPosition, WarPosition myPosition) {
		GameObject				img			= null;
		Vector3					pos			= Vector3.zero;
		InfoItemUI				infoItemUI	= null;
		bool					isAttack	= dataPosition == WarPosition.Attack;
		bool					isMyPos		= dataPosition == myPosition;
		float					itemHeight	= INFO_ITEM_HEIGHT;

		for (int i=0, iMax=guildList.Count; i<iMax; i++) {
			img						= GameObject.Instantiate(m_InfoItemSrc) as GameObject;
			img.transform.parent	= m_InfoItemSrc.transform.parent;
			img.transform.localScale= m_InfoItemSrc.transform.localScale;
			// The clone is inactive when InfoItemUI is added, so Unity defers its Awake until
			// SetActive(true) below, after all its fields are assigned; on an active object Awake
			// would read null data.
			img.SetActive(false);
			pos						= m_InfoItemSrc.transform.localPosition;
			pos.x					*= isAttack ? 1 : -1;
			pos.y					-= itemHeight * i;
			img.transform.localPosition	= pos;

			infoItemUI				= img.AddComponent<InfoItemUI>();
			// True for the column matching my war position, so those names get the alliance color
			// and the opposite column the war color.
			infoItemUI.m_IsAttack	= isMyPos;
			infoItemUI.m_GuildData	= guildList[i];
			infoItemUI.m_GuildCodeData	= m_GuildCodeData;
			infoItemUI.m_GuildMarkAtlas	= m_GuildMarkAtlas;

			img.SetActive(true);
			// Index 1 is where MakeAllianceList placed my guild, so the highlight background moves
			// to that row.
			if (isMyPos && (i == 1)) m_InfoMyGuildBGSpriteObj.transform.localPosition	= pos;
		}
	}

//=============================================================================
// ボタンイベント
//=============================================================================
	void OnOKBtnClick() {
		// Set before the request is sent, so m_IsOK is already true while the server call is
		// pending.
		m_IsOK			= true;
		if ((m_ActionType == GuildActionPopup.ActionType.Attack) || (m_ActionType == GuildActionPopup.ActionType.Defense)) {
			// The loading popup is hidden again in GuildChooseAllianceCallBack.
			GL.Inst.ShowLoadingPopup();
			// Sends the two principal guild IDs and my side as derived from the action type.
			GL.Inst.HttpNetMgr.GuildChooseAlliance(m_AllianceInfo.SGuildData.GuildID, m_AllianceInfo.DGuildData.GuildID, 
				GetWarPosition(), GuildChooseAllianceCallBack);
		} else {
			ClosePopup();
		}
	}

	// 同盟選択のコールバック
	void GuildChooseAllianceCallBack(CommonCBData cbData) {
		// Only a response accepted by CheckNTCommonCBData hides the loading popup and is handled.
		if (GL.Inst.CheckNTCommonCBData(cbData)) {
			GL.Inst.HideLoadingPopup();
			GuildChooseAllianceCBData	dData	= cbData as GuildChooseAllianceCBData;

			// Code 0 closes at once; codes 1 and 2 show an alert that closes the popup; any other
			// code leaves the popup open.
			switch (dData.ChooseResCode) {
			case 0:		//成功
				ClosePopup();
				break;
			case 1:		//失敗：無効なターゲット
				GL.Inst.ShowAlertPopup(MessageStringType.GuildChoiceAlliance, MessageStringType.InvalidTargetMessage, ClosePopup);
				break;
			case 2:		//失敗 認可されていないターゲット
				GL.Inst.ShowAlertPopup(MessageStringType.GuildChoiceAlliance, MessageStringType.GuildDiplomacyFailAuthorized, ClosePopup);
				break;
			default:	// ここにはこない
				break;
			}
		}
	}

	void OnCancelBtnClick() {
		m_IsOK			= false;
		ClosePopup();
	}

	/// <summary>
	/// Accepts and ignores a bool, then closes the same way as the parameterless overload.
	/// </summary>
	void ClosePopup(bool isOK) {
		ClosePopup();
	}

	/// <summary>
	/// Closing is delegated to the owner, so m_GuildActionPopup must be set before a button is
	/// pressed.
	/// </summary>
	void ClosePopup() {
		m_GuildActionPopup.ClosePopup();
	}

	/// <summary>
	/// Send, Recv and any other action type give WarPosition.None.
	/// </summary>
	WarPosition GetWarPosition() {
		switch (m_ActionType) {
		case GuildActionPopup.ActionType.Attack:	return WarPosition.Attack; 
		case GuildActionPopup.ActionType.Defense:	return WarPosition.Defense; 
		}
		return WarPosition.None; 
	}

	//=============================================================================
	// 情報アイテムスクリプト
	//-----------------------------------------------------------------------------
	private class InfoItemUI : MonoBehaviour {
		/// <summary>
		/// All four fields must be set before the row's GameObject is activated, because Awake
		/// reads them immediately.
		/// </summary>
		public bool				m_IsAttack			= false;
		public GuildBaseData	m_GuildData			= null;
		public GuildCodeData	m_GuildCodeData		= null;
		public UIAtlas			m_GuildMarkAtlas	= null;


		private GameObject	m_RankLabelObj			= null;
		private GameObject	m_IconSpriteObj			= null;
		private GameObject	m_GuildNameLabelObj		= null;

		private UILabel		m_RankLabel				= null;
		private UISprite	m_IconSprite			= null;
		private UILabel		m_GuildNameLabel		= null;
	
		/// <summary>
		/// Finds its children and fills them in one step, relying on the deferred activation set up
		/// in SetAllianceList.
		/// </summary>
		void Awake() {
			FindGameObjects();
			SetUIData();
		}
	
		void FindGameObjects() {
			m_RankLabelObj			= transform.Find("LabelOffset/RankLabel").gameObject;
			m_IconSpriteObj			= transform.Find("IconSprite").gameObject;
			m_GuildNameLabelObj		= transform.Find("LabelOffset/GuildNameLabel").gameObject;

			m_RankLabel				= m_RankLabelObj.GetComponent<UILabel>();
			m_IconSprite			= m_IconSpriteObj.GetComponent<UISprite>();
			m_GuildNameLabel		= m_GuildNameLabelObj.GetComponent<UILabel>();
		
			// With a null atlas the icon keeps the template's atlas.
			if (m_GuildMarkAtlas != null) {
				m_IconSprite.atlas	= m_GuildMarkAtlas;
			}
		}

		void SetUIData() {
			m_RankLabel.text			= StringUtil.GetRankString(m_GuildData.Ranking);
			m_IconSprite.spriteName		= m_GuildCodeData.GetGuildMarkSpriteName(m_GuildData.GuildMarkID);
			m_GuildNameLabel.text		= m_GuildData.GuildName;
			// Rows on my side use the alliance color, the other column the war color.
			m_GuildNameLabel.color		= m_IsAttack ? CLConst.GUILD_DIPLOMACY_ALLIANCE : CLConst.GUILD_DIPLOMACY_WAR;
		}
	}
}
