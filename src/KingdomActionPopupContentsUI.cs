/*
 * Builds and swaps the body of a kingdom action popup. On Start it creates one request data object
 * from the public fields, finds the template children under fixed paths and hides them, widens the
 * message widgets to the screen, and shows the corps view. SetContentsType destroys any current
 * view, clones a template beside it and attaches a corps, resource or lord component that shares
 * this object, the popup panel and the same request data. The reset and refresh methods rebuild
 * the request's hero registrations from the start territory, then rebuild or update the shown
 * view, while the update methods forward to whichever view matches the current type.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Project/Popup/KingdomActionPopup/KingdomActionPopupContentsUI")]
public class KingdomActionPopupContentsUI : MonoBehaviour
{
	private const string CHILD_PATH_CORPS_UI = "Anchor_TL/Offset/CorpsUI";
	private const string CHILD_PATH_RES_UI = "Anchor_TL/Offset/ResUI";
	private const string CHILD_PATH_MESSAGE_UI = "Anchor_TM/Offset/MessageUI";

	private const string CHILD_PATH_MESSAGE_BG_SPRITE = "BGSprite";
	private const string CHILD_PATH_MESSAGE_LABEL = "LabelOffset/MessageLabel";

	public KingdomActionPopup m_ActionPopup;
	public UIPanel m_ActionPopupPanel;

	/// <summary>
	/// These four values are copied into the request data once, in Start, so they must be assigned
	/// before Start runs; later changes do not reach the request data.
	/// </summary>
	public KingdomData.LandData m_LandData = null;
	public GLEnum.KingdomActionType m_ActionType;
	public long m_Target;
	public TerritoryData m_CurrTerritoryData = null;

	/// <summary>
	/// Templates found by FindGameObjects and kept inactive; only their clones are shown.
	/// </summary>
	private GameObject m_CorpsUISrcObj;
	private GameObject m_ResUISrcObj;

	private GameObject m_CorpsUIObj;
	private GameObject m_ResUIObj;
	private GameObject m_LordUIObj;
	private GameObject m_MessageUIObj;

	private GameObject m_MessageBGSpriteObj;
	private GameObject m_MessageLabelObj;

	private UISprite m_MessageBGSprite;
	private UILabel m_MessageLabel;

	private KingdomActionCorpsUI m_CorpsUI;
	private KingdomActionResUI m_ResUI;
	private KingdomActionLordUI m_LordUI;

	/// <summary>
	/// One request object, handed by reference to every view this class creates, so all views and
	/// this class work on the same data.
	/// </summary>
	private KingdomActionData.ReqData m_ActionReqData;
	private GLEnum.KingdomActionPopupType m_ContentsType;

	/// <summary>
	/// The order matters: the request data must exist and the template and message objects must be
	/// found before SetContentsType clones a template and hands over the request.
	/// </summary>
	private void Start()
	{
		ResetActionReqData();
		FindGameObjects();
		InitScripts();
		DoStretch();

		SetContentsType(GLEnum.KingdomActionPopupType.Corps);
	}

	public void SetContentsType(GLEnum.KingdomActionPopupType type)
	{
		m_ContentsType = type;
		// Destroying first leaves at most one view alive, and resetting the title stops the lord
		// title from staying on other views.
		DestroyContentUI();
		m_MessageUIObj.SetActive(false);
		m_ActionPopup.SetDefaultTitle();

		switch (type)
		{
		case GLEnum.KingdomActionPopupType.Corps:
		{
			m_CorpsUIObj = Instantiate(m_CorpsUISrcObj);
			m_CorpsUIObj.transform.parent = m_CorpsUISrcObj.transform.parent;
			m_CorpsUIObj.transform.localPosition = m_CorpsUISrcObj.transform.localPosition;
			m_CorpsUIObj.transform.localScale = m_CorpsUISrcObj.transform.localScale;
			// The clone stays inactive until its component has its references, because Unity
			// defers Awake and OnEnable on an inactive object until it is activated.
			m_CorpsUIObj.SetActive(false);

			m_CorpsUI = m_CorpsUIObj.AddComponent<KingdomActionCorpsUI>();
			m_CorpsUI.m_ContentsUI = this;
			m_CorpsUI.m_PopupPanel = m_ActionPopupPanel;
			m_CorpsUI.m_ActionReqData = m_ActionReqData;

			m_CorpsUIObj.SetActive(true);
		}
		break;

		case GLEnum.KingdomActionPopupType.Resource:
		{
			m_ResUIObj = Instantiate(m_ResUISrcObj);
			m_ResUIObj.transform.parent = m_ResUISrcObj.transform.parent;
			m_ResUIObj.transform.localPosition = m_ResUISrcObj.transform.localPosition;
			m_ResUIObj.transform.localScale = m_ResUISrcObj.transform.localScale;
			m_ResUIObj.SetActive(false);

			m_ResUI = m_ResUIObj.AddComponent<KingdomActionResUI>();
			m_ResUI.m_ContentsUI = this;
			m_ResUI.m_PopupPanel = m_ActionPopupPanel;
			m_ResUI.m_ActionReqData = m_ActionReqData;

			m_ResUIObj.SetActive(true);
		}
		break;

		case GLEnum.KingdomActionPopupType.Lord:
		{
			m_ActionPopup.SetTitle(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.SelectActionLord));

			// The lord view reuses the corps template and differs only in its component and title.
			m_LordUIObj = Instantiate(m_CorpsUISrcObj);
			m_LordUIObj.transform.parent = m_CorpsUISrcObj.transform.parent;
			m_LordUIObj.transform.localPosition = m_CorpsUISrcObj.transform.localPosition;
			m_LordUIObj.transform.localScale = m_CorpsUISrcObj.transform.localScale;
			m_LordUIObj.SetActive(false);

			m_LordUI = m_LordUIObj.AddComponent<KingdomActionLordUI>();
			m_LordUI.m_ContentsUI = this;
			m_LordUI.m_PopupPanel = m_ActionPopupPanel;
			m_LordUI.m_ActionReqData = m_ActionReqData;

			m_LordUIObj.SetActive(true);
		}
		break;
		}
	}

	/// <summary>
	/// The label text is set on every call, but the message panel is visible only when isEmpty is
	/// true.
	/// </summary>
	public void ShowMessage(bool isEmpty, GLEnum.MessageStringType messageType)
	{
		m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(messageType);
		m_MessageUIObj.SetActive(isEmpty);
	}

	public void ResetCorpsData()
	{
		if (null == m_ActionReqData)
			return;

		// The heroes are copied into a separate list first, so changes that RegisterCorpsHero
		// might make to HeroList cannot break the loop.
		Dictionary<long, TerritoryHeroData> prevData = m_ActionReqData.StartTerritory.GetTerritoryHeroDataDict(false);

		List<TerritoryHeroData> lordHeroList = new List<TerritoryHeroData>();
		List<TerritoryHeroData> crewList = new List<TerritoryHeroData>();

		foreach (TerritoryHeroData heroData in m_ActionReqData.HeroList)
			lordHeroList.Add(heroData);

		foreach (TerritoryHeroData heroData in lordHeroList)
		{
			m_ActionReqData.RegisterCorpsHero(heroData);

			// Crew are the start territory's entries keyed by each lord's HiredID. For example,
			// lords with HiredID 7 and 9, where only 7 is a key, give one crew entry, which is
			// registered after both lords.
			if (prevData.ContainsKey(heroData.HiredID))
				crewList.Add(prevData[heroData.HiredID]);
		}

		foreach (TerritoryHeroData heroData in crewList)
			m_ActionReqData.RegisterCorpsHero(heroData);

		// With no crew found, the popup falls back to the corps view; otherwise the current view
		// is rebuilt.
		if (0 >= crewList.Count)
			SetContentsType(GLEnum.KingdomActionPopupType.Corps);
		else
			SetContentsType(m_ContentsType);
	}

	public void ResetActionReqHeroData()
	{
		if (null == m_ActionReqData)
			return;

		// The alert is shown before all heroes are unregistered, and the view is not rebuilt here.
		GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroApproveTitle, GLEnum.MessageStringType.ResetSelectedHeroMessage);
		m_ActionReqData.UnregisterCorpsAllHero();
	}

	public void RefreshHeroListData()
	{
		if (null == m_ActionReqData)
			return;

		Dictionary<long, TerritoryHeroData> prevData = m_ActionReqData.StartTerritory.GetTerritoryHeroDataDict(false);

		List<TerritoryHeroData> lordHeroList = new List<TerritoryHeroData>();
		List<TerritoryHeroData> crewList = new List<TerritoryHeroData>();

		foreach (TerritoryHeroData heroData in m_ActionReqData.HeroList)
			lordHeroList.Add(heroData);

		foreach (TerritoryHeroData heroData in lordHeroList)
		{
			m_ActionReqData.RegisterCorpsHero(heroData);

			if (prevData.ContainsKey(heroData.HiredID))
				crewList.Add(prevData[heroData.HiredID]);
		}

		foreach (TerritoryHeroData heroData in crewList)
			m_ActionReqData.RegisterCorpsHero(heroData);

		// Unlike ResetCorpsData, an existing corps view is refreshed in place rather than
		// destroyed and cloned again.
		if(GLEnum.KingdomActionPopupType.Corps == m_ContentsType && null != m_CorpsUIObj)
		{
			m_CorpsUI.RefreshHeroListDataUI();
		}
		else
		{
			if (0 >= crewList.Count)
				SetContentsType(GLEnum.KingdomActionPopupType.Corps);
			else
				SetContentsType(m_ContentsType);
		}
	}

	public void UpdateCorpArmData()
	{
		// Arm units are reloaded only when a view of the current type exists. m_ActionReqData is
		// not null-checked here because Start has already created it.
		if (GLEnum.KingdomActionPopupType.Corps == m_ContentsType)
		{
			if (null != m_CorpsUIObj)
			{
				m_ActionReqData.ReloadArmUnitList();
				m_CorpsUI.UpdateUI();
			}
		}
		else if (GLEnum.KingdomActionPopupType.Resource == m_ContentsType)
		{
			if (null != m_ResUI)
			{
				m_ActionReqData.ReloadArmUnitList();
				m_ResUI.UpdateUI();
			}
		}
		else if (GLEnum.KingdomActionPopupType.Lord == m_ContentsType)
		{
			if (null != m_LordUI)
			{
				m_ActionReqData.ReloadArmUnitList();
				m_LordUI.UpdateUI();
			}
		}
	}

	/// <summary>
	/// Only the corps view uses the hired ID; the resource and lord views get a full UpdateUI.
	/// </summary>
	public void UpdateUIState(long heroHiredID)
	{
		if (GLEnum.KingdomActionPopupType.Corps == m_ContentsType)
		{
			if(null != m_CorpsUIObj)
				m_CorpsUI.UpdateUIState(heroHiredID);
		}

		if (GLEnum.KingdomActionPopupType.Resource == m_ContentsType)
		{
			if (null != m_ResUIObj)
				m_ResUI.UpdateUI();
		}

		if (GLEnum.KingdomActionPopupType.Lord == m_ContentsType)
		{
			if (null != m_LordUIObj)
				m_LordUI.UpdateUI();
		}
	}

	public void ClosePopup()
	{
		m_ActionPopup.ClosePopup();
	}

	private void ResetActionReqData()
	{
		// At Start this field is still null, so only the new object is created; on a later call,
		// the old request's collabo list is cleared before it is replaced.
		if(null != m_ActionReqData)
			m_ActionReqData.ClearHeroCollaboHeroList();

		m_ActionReqData = new KingdomActionData.ReqData();

		m_ActionReqData.ActionType = m_ActionType;
		m_ActionReqData.TargetLandData = m_LandData;
		// The target id is stored as a decimal string, for example 1025 becomes "1025".
		m_ActionReqData.Value = m_Target.ToString();
		m_ActionReqData.StartTerritory = m_CurrTerritoryData;
	}

	private void FindGameObjects()
	{
		// transform.Find returns null for a missing path, so each of these children must exist
		// under this object, or reading gameObject throws.
		m_CorpsUISrcObj = transform.Find(CHILD_PATH_CORPS_UI).gameObject;
		m_ResUISrcObj = transform.Find(CHILD_PATH_RES_UI).gameObject;
		m_MessageUIObj = transform.Find(CHILD_PATH_MESSAGE_UI).gameObject;
		m_MessageBGSpriteObj = m_MessageUIObj.transform.Find(CHILD_PATH_MESSAGE_BG_SPRITE).gameObject;
		m_MessageLabelObj = m_MessageUIObj.transform.Find(CHILD_PATH_MESSAGE_LABEL).gameObject;

		m_MessageBGSprite = m_MessageBGSpriteObj.GetComponent<UISprite>();
		m_MessageLabel = m_MessageLabelObj.GetComponent<UILabel>();

		// Templates are hidden so that only the clones made by SetContentsType appear.
		m_CorpsUISrcObj.SetActive(false);
		m_ResUISrcObj.SetActive(false);
		m_MessageUIObj.SetActive(false);

		m_CorpsUIObj = null;
		m_ResUIObj = null;
		m_LordUIObj = null;
	}

	private void InitScripts()
	{
	}

	private void DoStretch()
	{
		// With a screen width of 1280, the background is stretched to 1220 and the label to 1160.
		float screenWidth = GL.Inst.UICameraScreenSize.x;

		GL.Inst.StretchUIWidget(m_MessageBGSprite, screenWidth - 60.0f);
		GL.Inst.StretchUIWidget(m_MessageLabel, screenWidth - 120.0f);
	}

	private void DestroyContentUI()
	{
		// Each field is nulled right after Destroy because Unity destroys the object only at the
		// end of the frame, and other methods test these fields to see whether a view exists.
		if (null != m_CorpsUIObj)
		{
			Destroy(m_CorpsUIObj);
			m_CorpsUIObj = null;
		}

		if (null != m_ResUIObj)
		{
			Destroy(m_ResUIObj);
			m_ResUIObj = null;
		}

		if (null != m_LordUIObj)
		{
			Destroy(m_LordUIObj);
			m_LordUIObj = null;
		}
	}
}
