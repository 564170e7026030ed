/*
 * Holds a fixed-size popup and its contents component for a dispatched hero. The contents runs in
 * one of two modes. It is either an ongoing dispatch action, set through ActionData, or a
 * dispatched hero, set through DispatchHeroData, with m_IsDispatching telling them apart. The
 * capture button first asks the server for capture info and shows a confirm with probability and
 * period, and only then sends the capture request. The return button confirms and then either
 * cancels the action or starts a DispatchBack action. Result callbacks close the popup, and
 * DestroyPopup fires the close callback.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class DispatchActionPopup : Mini2FramePopupBase
{
	/// <summary>
	/// The popup size is fixed at 600 by 440 and applied in InitScripts.
	/// </summary>
	private const float POPUP_WIDTH = 600;
	private const float POPUP_HEIGHT = 440;

	public KingdomActionData.ActionData m_ActionData;
	public DispatchHeroData m_DispatchHeroData;
	public Action m_PopupCloseCallBack;

	private DispatchActionPopupContentsUI m_ContentsUI;
	private GameObject m_ContentsUIObj;

	public DispatchActionPopup()
	{
		m_PopupCloseCallBack = null;
	}

	public override void LoadPopup()
	{
		base.LoadPopup ();
	}

	public override void LateLoadPopup()
	{
		base.LateLoadPopup();
	}

	public override void DestroyPopup()
	{
		// The callback is cleared after being invoked, so a repeated DestroyPopup call does not
		// fire it twice.
		if( m_PopupCloseCallBack != null ) m_PopupCloseCallBack();
		m_PopupCloseCallBack = null;

		base.DestroyPopup ();
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Popup/DispatchActionPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
		
		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects ();
	}

	protected override void InitScripts()
	{
		m_PopupWidth = POPUP_WIDTH;
		m_PopupHeight = POPUP_HEIGHT;

		// The contents component's Start runs after AddComponent returns, so the data assigned
		// below is in place before it reads it.
		m_ContentsUI = m_ContentsUIObj.AddComponent<DispatchActionPopupContentsUI>();
		m_ContentsUI.m_DispatchActionPopup = this;
		// The order matters: if both values are non-null, DispatchHeroData is set last, overwrites
		// the shared fields and leaves m_IsDispatching false.
		m_ContentsUI.ActionData = m_ActionData;
		m_ContentsUI.DispatchHeroData = m_DispatchHeroData;

		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		// The title comes from the localized popup title for this popup type.
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.DispatchActionPopup);
	}
}

[AddComponentMenu("Project/Popup/DispatchActionPopup/DispatchActionPopupContentsUI")]
public class DispatchActionPopupContentsUI : MonoBehaviour
{
	public DispatchActionPopup m_DispatchActionPopup;

	// Scene Object
	private GameObject m_AnchorMObj;

	private GameObject m_TipUIObj;
	private GameObject m_ProfileUIObj;
	private GameObject m_MessageUIObj;
	private GameObject m_ButtonUIObj;

	private GameObject m_TipLabelObj;
	private GameObject m_MessageLabelObj;

	private GameObject m_CancelBtnObj;
	private GameObject m_CancelBtnLabelObj;
	private GameObject m_CaptureBtnObj;
	private GameObject m_CaptureBtnLabelObj;
	private GameObject m_ReturnBtnObj;
	private GameObject m_ReturnBtnLabelObj;

	//UI Label Component
	private UILabel m_TipLabel;
	private UILabel m_MessageLabel;

	private UILabel m_CancelBtnLabel;
	private UILabel m_CaptureBtnLabel;
	private UILabel m_ReturnBtnLabel;

	// UI Sprite Component
	private UISprite m_ProfileSprite;

	// Atlas
	private UIAtlas m_HeroProfileAtlas;	// HeroProfile

	// Data
	private long m_ActionID; //Dispatching
	private string m_LandNameForUI;
	private string m_AddrString;
	private HeroUnitData m_MyHeroData;
	private HeroUnitData m_EnemyHeroData;
	private string m_EnemyNickName;

	private TerritoryHeroData m_HeroUnitData; //Dispatched
	private KingdomActionData.ReqData m_ActionReqData;
	
	/// <summary>
	/// True in the ActionData mode and false in the DispatchHeroData mode; it selects labels,
	/// messages and which server calls are made.
	/// </summary>
	private bool m_IsDispatching; //진행중인 파견

	public KingdomActionData.ActionData ActionData
	{
		set
		{
			// A null value is ignored, so the other setter's state is kept.
			if( value != null )
			{
				m_IsDispatching = true;

				m_ActionID = value.ActionID;
				m_LandNameForUI = value.TargetLandData.LandNameForUI;
				m_AddrString = value.TargetLandData.AddrString;
				// In this mode the enemy is the action's master hero and the start land's owner,
				// while "my" hero is the target land's lord.
				m_EnemyHeroData = value.MasterHeroData;
				m_EnemyNickName = value.StartLandData.UserNickName;
				m_MyHeroData = value.TargetLandData.LordHeroData;
			}
		}
	}

	public DispatchHeroData DispatchHeroData
	{
		set
		{
			if( value != null )
			{
				m_IsDispatching = false;

				m_HeroUnitData = value.TerritoryHeroData;

				// This only matters if the setter runs again; the old request's hero list is
				// cleared before it is replaced.
				if( m_ActionReqData != null )
					m_ActionReqData.ClearHeroCollaboHeroList();

				m_ActionReqData = new KingdomActionData.ReqData();
				// The request is prepared here with the DispatchBack type; the return button later
				// sends it through KingdomActionStart.
				m_ActionReqData.ActionType = GLEnum.KingdomActionType.DispatchBack;

				// For a corps, every hired hero of that corps in the current territory is
				// registered; otherwise only the single dispatched hero is.
				if( value.IsCorps == true )
				{
					List<long> IDList = DM.Inst.UserInfoData.CurrTerritoryData.GetDispatchCorpsHiredIDList(value.CorpsID);
					List<TerritoryHeroData> HeroDataList = DM.Inst.UserInfoData.CurrTerritoryData.GetHeroData(IDList);
					foreach( TerritoryHeroData HeroData in HeroDataList )
					{
						m_ActionReqData.RegisterCorpsHero(HeroData);
					}
				}
				else
				{
					m_ActionReqData.RegisterCorpsHero(m_HeroUnitData);	
				}

				TerritoryData territoryData = value.CurrTerritory;
				m_LandNameForUI = territoryData.Name;
				// The address string is built from the territory's world address, kingdom address
				// and land ID.
				m_AddrString = StringUtil.GetKingdomLandAddressString(territoryData.WorldAddress, territoryData.KingdomAddress, (int)territoryData.KingdomLandID);
				// Here the enemy and "my" hero are the same hero data, used by both the profile
				// sprite and the action sounds.
				m_EnemyHeroData = m_HeroUnitData;
				m_EnemyNickName = value.DispatchLandData.UserNickName;
				m_MyHeroData = m_HeroUnitData;
			}
		}
	}

	void Start()
	{
		// The order is required: lookups first, then button binding, then UI filling, which uses
		// the components found.
		FindGameObjects();
		InitScripts();
		SetUIData();
	}

	private void FindGameObjects()
	{
		m_AnchorMObj = transform.Find("Anchor_MM/Offset/Anchor_M").gameObject;
		m_ProfileUIObj = m_AnchorMObj.transform.Find("ProfileUI").gameObject;

		m_TipUIObj = m_AnchorMObj.transform.Find("TipUI").gameObject;
		m_MessageUIObj = m_AnchorMObj.transform.Find("MessageUI").gameObject;
		m_ButtonUIObj = m_AnchorMObj.transform.Find("ButtonUI").gameObject;

		m_TipLabelObj = m_TipUIObj.transform.Find("LabelOffset/TipLabel").gameObject;
		m_MessageLabelObj = m_MessageUIObj.transform.Find("LabelOffset/MsgLabel").gameObject;

		m_CancelBtnObj = m_ButtonUIObj.transform.Find("Cancel").gameObject;
		m_CancelBtnLabelObj = m_CancelBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_CaptureBtnObj = m_ButtonUIObj.transform.Find("Capture").gameObject;
		m_CaptureBtnLabelObj = m_CaptureBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_ReturnBtnObj = m_ButtonUIObj.transform.Find("Return").gameObject;
		m_ReturnBtnLabelObj = m_ReturnBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		m_ProfileSprite = m_ProfileUIObj.GetComponent<UISprite>();

		m_TipLabel = m_TipLabelObj.GetComponent<UILabel>();
		m_MessageLabel = m_MessageLabelObj.GetComponent<UILabel>();

		m_CancelBtnLabel = m_CancelBtnLabelObj.GetComponent<UILabel>();
		m_CaptureBtnLabel = m_CaptureBtnLabelObj.GetComponent<UILabel>();
		m_ReturnBtnLabel = m_ReturnBtnLabelObj.GetComponent<UILabel>();
	}

	private void InitScripts()
	{
		// Each button sends a message by method name to this object, so the handler names must
		// match these strings.
		GL.Inst.InstallButtonMsg(m_CancelBtnObj,	this.gameObject, "OnCancelBtnOKClick");
		GL.Inst.InstallButtonMsg(m_CaptureBtnObj,	this.gameObject, "OnCaptureBtnOKClick");
		GL.Inst.InstallButtonMsg(m_ReturnBtnObj,	this.gameObject, "OnReturnBtnOKClick");
	}

	private void SetUIData()
	{
		// The profile object is hidden while its atlas, sprite and depth change, and shown again
		// afterwards.
		m_ProfileUIObj.SetActive(false);
		string archetypeKey = m_EnemyHeroData.ProfileSpriteName;
		m_HeroProfileAtlas = GL.Inst.LoadResMgrHeroProfileAtlas(archetypeKey);
		m_ProfileSprite.atlas = m_HeroProfileAtlas;
		// If the atlas lacks a sprite under the profile key, the sprite falls back to
		// "TransParent".
		m_ProfileSprite.spriteName = (GL.Inst.HasAtlasSprite(m_HeroProfileAtlas, archetypeKey) == true) ? archetypeKey : "TransParent";
		// The depth is raised by the atlas number on top of the current depth, so calling this
		// again would raise it again; Start calls it once.
		m_ProfileSprite.depth = m_ProfileSprite.depth + GL.Inst.GetAtlasNumber(m_HeroProfileAtlas);
		m_ProfileUIObj.SetActive(true);

		m_CancelBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Cancel);
		m_CaptureBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.DispatchHeroCapture);
		m_ReturnBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(m_IsDispatching ? GLEnum.ButtonStringType.AreaMerge_ActionCancle : GLEnum.ButtonStringType.Back);
		m_TipLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.DispatchTipMessage);
		// The localized message is formatted with the enemy nickname, the land name and the
		// address, in that order.
		m_MessageLabel.text = string.Format(GL.Inst.LocalStringMgr.GetMessageString(m_IsDispatching ? GLEnum.MessageStringType.DispatchActionMessage : GLEnum.MessageStringType.DispatchBackMessage), m_EnemyNickName, m_LandNameForUI, m_AddrString);
	}

	private void OnCancelBtnOKClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		m_DispatchActionPopup.ClosePopup();
	}

	private void OnCaptureBtnOKClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		
		// Capture does not send the request directly; it fetches capture info first, and the
		// confirm shown from that reply sends the request.
		CheckDispatchedHeroCaptureInfo();
	}

	private void OnReturnBtnOKClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		GL.Inst.ShowConfirmPopup(GL.Inst.LocalStringMgr.GetButtonString(m_IsDispatching ? GLEnum.ButtonStringType.AreaMerge_ActionCancle : GLEnum.ButtonStringType.Back),
		                         GL.Inst.LocalStringMgr.GetMessageString(m_IsDispatching ? GLEnum.MessageStringType.DispatchActionCancelMessage : GLEnum.MessageStringType.DispatchBackConfirmMessage),
		                         OnReturnBtnOKClickCallBack);
	}

	private void CheckDispatchedHeroCaptureInfo()
	{
		GL.Inst.ShowLoadingPopup();

		// -1 marks the unused identifier: the action ID is sent in the dispatching mode and the
		// hero's hired ID otherwise.
		if( m_IsDispatching )
			GL.Inst.HttpNetMgr.DispatchedHeroCaptureInfo(m_ActionID, -1, DispatchedHeroCaptureInfoCallBack);
		else
			GL.Inst.HttpNetMgr.DispatchedHeroCaptureInfo(-1, m_HeroUnitData.HiredID, DispatchedHeroCaptureInfoCallBack);
	}

	/// <summary>
	/// This runs from the confirm shown in DispatchedHeroCaptureInfoCallBack; declining ends
	/// without any request.
	/// </summary>
	private void OnCaptureBtnOKClickCallBack(bool ok)
	{
		if( ok == false )
			return;
		
		GL.Inst.ShowLoadingPopup();

		if( m_IsDispatching )
			GL.Inst.HttpNetMgr.DispatchedHeroCapture(m_ActionID, new List<long>(), DispatchedHeroCaptureCallBack);
		else
			GL.Inst.HttpNetMgr.DispatchedHeroCapture(-1, m_ActionReqData.HeroHiredIDList, DispatchedHeroCaptureCallBack);
	}

	private void OnReturnBtnOKClickCallBack(bool ok)
	{
		if( ok == false )
			return;

		GL.Inst.ShowLoadingPopup();

		// The dispatching mode cancels the running action by ID; the other mode starts the
		// DispatchBack request built in the DispatchHeroData setter.
		if( m_IsDispatching )
			GL.Inst.HttpNetMgr.KingdomActionBack(m_ActionID, KingdomActionBackCallBack);
		else
			GL.Inst.HttpNetMgr.KingdomActionStart(m_ActionReqData, KingdomActionStartCallBack);
	}

	private void DispatchedHeroCaptureInfoCallBack(CommonCBData cbData)
	{
		if( GL.Inst.CheckNTCommonCBData(cbData) == true )
		{
			GL.Inst.HideLoadingPopup();

			DispatchedHeroCaptureInfoCBData cb_data = cbData as DispatchedHeroCaptureInfoCBData;
			switch( cb_data.InfoResCode )
			{
			case 0:
				TimeSpan capturePeriod = new TimeSpan();
				// The server period is in seconds, so 3600 becomes a one-hour TimeSpan for the
				// time string.
				capturePeriod = TimeSpan.FromSeconds(cb_data.CapturePeriod);

				// The confirm shows the capture probability, the capture period and the
				// manage-data red rate, then routes its answer to OnCaptureBtnOKClickCallBack.
				GL.Inst.ShowConfirmPopup(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.DispatchHeroCapture),
				                         string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.DispatchCatchNewMessage),
				         				               StringUtil.GetPercentString(cb_data.CaptureProbability, 2),
				         				               StringUtil.GetBuildTimeString(capturePeriod),
				         				               StringUtil.GetPercentString(DM.Inst.ManageData.HeroCaptureUnitRedRate, 0)),
				                         OnCaptureBtnOKClickCallBack);
				break;
			case 1:
				// Code 1 shows an invalid-target alert, and the popup stays open.
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
				break;
			default:
				GL.Inst.ShowNoResCodeAlertPopup();
				break;
			}
		}
	}

	private void DispatchedHeroCaptureCallBack(CommonCBData cbData)
	{
		if( GL.Inst.CheckNTCommonCBData(cbData) == true )
		{
			GL.Inst.HideLoadingPopup();
			// The capture sound plays before the result code is read, so it sounds for every code,
			// including failures.
			GL.Inst.PlayKingdomActionSound(GLEnum.KingdomActionType.Capture, m_MyHeroData.Sex);
			DispatchedHeroCaptureCBData cb_data = cbData as DispatchedHeroCaptureCBData;

			switch( cb_data.CaptureResCode )
			{
			case 0:
				GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.DispatchCaptureSuccessMessage);
				break;
			case 1:
				GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.DispatchCaptureFailMessage);
				break;
			case 2:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
				break;
			default:
				GL.Inst.ShowNoResCodeAlertPopup();
				break;
			}

			// The popup closes for every result code once the common check passes.
			m_DispatchActionPopup.ClosePopup();
		}
	}

	private void KingdomActionBackCallBack(CommonCBData cbData)
	{
		if( GL.Inst.CheckNTCommonCBData(cbData) == true )
		{
			GL.Inst.HideLoadingPopup();
			// Cancelling the action plays the DispatchBack sound using "my" hero's sex and then
			// closes.
			GL.Inst.PlayKingdomActionSound(GLEnum.KingdomActionType.DispatchBack, m_MyHeroData.Sex);

			m_DispatchActionPopup.ClosePopup();
		}
	}

	private void KingdomActionStartCallBack(CommonCBData cbData)
	{
		if( GL.Inst.CheckNTCommonCBData(cbData) == true )
		{
			GL.Inst.HideLoadingPopup();
			KingdomActionStartCBData cb_data = cbData as KingdomActionStartCBData;
			// Only code 0 plays the return sound; codes 11, 12 and 99 show alerts, other codes
			// show nothing, and the popup closes in every case.
			switch( cb_data.ActionResCode )
			{
			case 0:
				GL.Inst.PlayKingdomActionSound(GLEnum.KingdomActionType.DispatchBack, m_MyHeroData.Sex);
				break;
			case 11:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionLackResourcesTitle,
				                       GLEnum.MessageStringType.CantActionLackResourcesMessage);
				break;	
			case 12:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionLackConvoyTitle,
				                       GLEnum.MessageStringType.CantActionLackConvoyMessage);
				break;
			case 99:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionAbnormalDataTitle,
				                       GLEnum.MessageStringType.CantActionAbnormalDataMessage);
				break;
			}

			m_DispatchActionPopup.ClosePopup();
		}
	}
}
