/*
 * Builds the contents of a kingdom action detail popup from the request data in its public fields:
 * the lead hero's profile, a row of the other hired heroes, a grid of the unit types the heroes
 * carry, and unit totals per section. Start runs a fixed chain: look up child objects and
 * components, wire the close button, size clip regions and backgrounds to the screen width, fill
 * the static labels, then gather the hero data and build the lists. The gathering step fills
 * m_ActionHeroDataList, m_TotalArmCorpData and m_ArmSectionUnitDict, and the three list builders
 * only read them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Project/Popup/MilitaryDetailPopup/KingdomActionDetailPopupContentsUI")]
public class KingdomActionDetailPopupContentsUI : MonoBehaviour
{
	/// <summary>
	/// Extra horizontal spacing between hero items only; the arm unit grid places its cells edge to
	/// edge.
	/// </summary>
	private const float ITEM_GAP = 5.0f;
	/// <summary>
	/// Passed as the first argument of StringUtil.GetCountString for each section total label.
	/// </summary>
	private const long MAX_UNIT_COUNT = 999999;
	
	/// <summary>
	/// These three must be assigned before Start runs. m_MainPopup is closed on bad data and by the
	/// close button, m_PopupPanel's depth is the base for both scroll panels, and m_ActionReqData
	/// supplies the heroes and the territory.
	/// </summary>
	public KingdomActionDetailPopup m_MainPopup;
	public UIPanel m_PopupPanel;
	public KingdomActionData.ReqData m_ActionReqData;

	private GameObject m_InfoUIObj;
	private GameObject m_HeroListUIObj;
	private GameObject m_HeroListTitleLabelObj;
	private GameObject m_HeroListBGSpriteObj;
	private GameObject m_HeroProfileUIParnetObj;
	private GameObject m_HeroProfileUIObj;
	private GameObject m_HeroItemListUIObj;
	private GameObject m_HeroItemListBGSpriteObj;
	private GameObject m_HeroItemPanelObj;
	private GameObject m_HeroItemUISrcObj;
	private GameObject m_HeroItemBGSpriteObj;
	private GameObject m_UnitInfoUIObj;
	private GameObject m_UnitInfoBGSpriteObj;
	private GameObject m_ArmItemPanelObj;
	private GameObject m_ArmItemUISrcObj;
	private GameObject m_ArmItemBGSpriteObj;
	private GameObject m_ArmScrollBarUIObj;
	private GameObject m_MessageUIObj;
	private GameObject m_MessageBGSpriteObj;
	private GameObject m_MessageLabelObj;

	private GameObject m_UnitSummaryUIObj;
	private GameObject m_UnitSummaryTitleLabelObj;
	private GameObject m_InfantryTitleLabelObj;
	private GameObject m_ArcheryTitleLabelObj;
	private GameObject m_CavalryTitleLabelObj;
	private GameObject m_WizardTitleLabelObj;
	private GameObject m_SiegeUnitTitleLabelObj;
	private GameObject m_InfantryLabelObj;
	private GameObject m_ArcheryLabelObj;
	private GameObject m_CavalryLabelObj;
	private GameObject m_WizardLabelObj;
	private GameObject m_SiegeUnitLabelObj;
	private GameObject m_SpecialForceTitleLabelObj;
	private GameObject m_SpecialForceLabelObj;
	private GameObject m_TransportTitleLabelObj;
	private GameObject m_TransportLabelObj;
	private GameObject m_CloseBtnObj;
	private GameObject m_CloseBtnLabelObj;

	private UILabel m_HeroListTitleLabel;
	private UIPanel m_HeroItemPanel;
	private UIScrollView m_HeroItemDraggablePanel;
	private BoxCollider m_HeroItemBGBoxCollider;
	private UIPanel m_ArmItemPanel;
	private UIScrollView m_ArmItemDraggablePanel;
	private BoxCollider m_ArmItemBGBoxCollider;
	private UILabel m_MessageLabel;

	private UILabel m_UnitSummaryTitleLabel;
	private UILabel m_InfantryTitleLabel;
	private UILabel m_ArcheryTitleLabel;
	private UILabel m_CavalryTitleLabel;
	private UILabel m_WizardTitleLabel;
	private UILabel m_SiegeUnitTitleLabel;
	private UILabel m_InfantryLabel;
	private UILabel m_ArcheryLabel;
	private UILabel m_CavalryLabel;
	private UILabel m_WizardLabel;
	private UILabel m_SiegeUnitLabel;
	private UILabel m_SpecialForceTitleLabel;
	private UILabel m_SpecialForceLabel;
	private UILabel m_TransportTitleLabel;
	private UILabel m_TransportLabel;
	private UILabel m_CloseBtnLabel;

	private UISprite m_HeroListBGSprite;
	private UISprite m_HeroItemListBGSprite;
	private UISprite m_UnitInfoBGSprite;
	private UISprite m_MessageBGSprite;

	private PopupCommonHeroProfileUI m_HeroProfileUI;

	/// <summary>
	/// Position of the lead hero in both HeroHiredIDList and m_ActionHeroDataList. It stays 0 when
	/// no hired hero matches MasterHero's ID.
	/// </summary>
	private int m_MasterHeroIndex;
	/// <summary>
	/// Filled in HeroHiredIDList order, so an index here matches the same index in that list.
	/// </summary>
	private List<TerritoryHeroData> m_ActionHeroDataList;
	/// <summary>
	/// Unit counts per arm type, summed over all hired heroes and handed to every arm grid cell.
	/// </summary>
	private ArmCorpsData m_TotalArmCorpData;
	/// <summary>
	/// Unit counts summed per section type; only SetArmUnitSummaryUIData reads them.
	/// </summary>
	private Dictionary<GLEnum.ArmSectionType, long> m_ArmSectionUnitDict;

	/// <summary>
	/// The order matters. DoStretch sets the arm panel clip width that SetArmListUIData divides
	/// into columns, and every later step uses references gathered by FindGameObjects.
	/// </summary>
	void Start()
	{
		m_TotalArmCorpData = new ArmCorpsData();
		m_ArmSectionUnitDict = new Dictionary<GLEnum.ArmSectionType, long>();

		FindGameObjects();
		InitScripts();
		DoStretch();
		SetUIData();
		SetMilitaryUIData();
	}
	
	void FindGameObjects()
	{
		// Transform.Find returns null for a path the prefab lacks, so a renamed child makes the
		// .gameObject access throw here.
		m_InfoUIObj = transform.Find("Anchor_TL/Offset/InfoUI").gameObject;
		m_HeroListUIObj = m_InfoUIObj.transform.Find("HeroListUI").gameObject;
		m_HeroListBGSpriteObj = m_HeroListUIObj.transform.Find("BGSprite").gameObject;
		m_HeroListTitleLabelObj = m_HeroListUIObj.transform.Find("TitleUI/LabelOffset/TitleLabel").gameObject;
		m_HeroProfileUIParnetObj = m_HeroListUIObj.transform.Find("HeroProfileUI/ProfileUI").gameObject;
		// The lead hero profile is loaded under this parent during lookup. SetHeroListUIData later
		// attaches the script that fills it.
		m_HeroProfileUIObj = GL.Inst.LoadCommonHeroProfileUI(m_HeroProfileUIParnetObj);
		m_HeroItemListUIObj = m_HeroListUIObj.transform.Find("HeroItemListUI").gameObject;
		m_HeroItemListBGSpriteObj = m_HeroItemListUIObj.transform.Find("HeroItemPanelBGSprite").gameObject;
		m_HeroItemPanelObj = m_HeroItemListUIObj.transform.Find("HeroItemPanel").gameObject;
		m_HeroItemUISrcObj = m_HeroItemPanelObj.transform.Find("HeroItemUI").gameObject;
		m_HeroItemBGSpriteObj = m_HeroItemUISrcObj.transform.Find("BGSprite").gameObject;
		m_UnitInfoUIObj = m_InfoUIObj.transform.Find("UnitInfoUI").gameObject;
		m_UnitInfoBGSpriteObj = m_UnitInfoUIObj.transform.Find("BGSprite").gameObject;
		m_ArmItemPanelObj = m_UnitInfoUIObj.transform.Find("ArmItemListUI/ArmItemPanel").gameObject;
		m_ArmItemUISrcObj = m_ArmItemPanelObj.transform.Find("ArmItemUI").gameObject;
		m_ArmItemBGSpriteObj = m_ArmItemUISrcObj.transform.Find("BGSprite").gameObject;
		m_ArmScrollBarUIObj = transform.Find("Anchor_TR/Offset/ArmScrollBarUI").gameObject;
		m_MessageUIObj = transform.Find("Anchor_TM/Offset/MessageUI").gameObject;
		m_MessageBGSpriteObj = m_MessageUIObj.transform.Find("BGSprite").gameObject;
		m_MessageLabelObj = m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").gameObject;

		m_UnitSummaryUIObj = transform.Find("Anchor_TR/Offset/UnitSummaryUI").gameObject;
		m_UnitSummaryTitleLabelObj = m_UnitSummaryUIObj.transform.Find("LabelOffset/TitleLabel").gameObject;
		m_InfantryTitleLabelObj = m_UnitSummaryUIObj.transform.Find("LabelOffset/InfantryTitleLabel").gameObject;
		m_ArcheryTitleLabelObj = m_UnitSummaryUIObj.transform.Find("LabelOffset/ArcheryTitleLabel").gameObject;
		m_CavalryTitleLabelObj = m_UnitSummaryUIObj.transform.Find("LabelOffset/CavalryTitleLabel").gameObject;
		m_WizardTitleLabelObj = m_UnitSummaryUIObj.transform.Find("LabelOffset/WizardTitleLabel").gameObject;
		m_SiegeUnitTitleLabelObj = m_UnitSummaryUIObj.transform.Find("LabelOffset/SiegeUnitTitleLabel").gameObject;
		m_InfantryLabelObj = m_UnitSummaryUIObj.transform.Find("LabelOffset/InfantryLabel").gameObject;
		m_ArcheryLabelObj = m_UnitSummaryUIObj.transform.Find("LabelOffset/ArcheryLabel").gameObject;
		m_CavalryLabelObj = m_UnitSummaryUIObj.transform.Find("LabelOffset/CavalryLabel").gameObject;
		m_WizardLabelObj = m_UnitSummaryUIObj.transform.Find("LabelOffset/WizardLabel").gameObject;
		m_SiegeUnitLabelObj = m_UnitSummaryUIObj.transform.Find("LabelOffset/SiegeUnitLabel").gameObject;
		m_SpecialForceTitleLabelObj = m_UnitSummaryUIObj.transform.Find("LabelOffset/SpecialForceTitleLabel").gameObject;
		m_SpecialForceLabelObj = m_UnitSummaryUIObj.transform.Find("LabelOffset/SpecialForceLabel").gameObject;
		m_TransportTitleLabelObj = m_UnitSummaryUIObj.transform.Find("LabelOffset/TransportTitleLabel").gameObject;
		m_TransportLabelObj = m_UnitSummaryUIObj.transform.Find("LabelOffset/TransportLabel").gameObject;
		m_CloseBtnObj = transform.Find("Anchor_TR/Offset/ButtonUI/CloseBtn").gameObject;
		m_CloseBtnLabelObj = m_CloseBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		m_HeroItemPanel = m_HeroItemPanelObj.GetComponent<UIPanel>();
		m_HeroItemDraggablePanel = m_HeroItemPanelObj.GetComponent<UIScrollView>();
		m_HeroItemBGBoxCollider = m_HeroItemBGSpriteObj.GetComponent<BoxCollider>();
		m_ArmItemPanel = m_ArmItemPanelObj.GetComponent<UIPanel>();
		m_ArmItemDraggablePanel = m_ArmItemPanelObj.GetComponent<UIScrollView>();
		m_ArmItemBGBoxCollider = m_ArmItemBGSpriteObj.GetComponent<BoxCollider>();
		m_MessageLabel = m_MessageLabelObj.GetComponent<UILabel>();

		m_UnitSummaryTitleLabel = m_UnitSummaryTitleLabelObj.GetComponent<UILabel>();
		m_InfantryTitleLabel = m_InfantryTitleLabelObj.GetComponent<UILabel>();
		m_ArcheryTitleLabel = m_ArcheryTitleLabelObj.GetComponent<UILabel>();
		m_CavalryTitleLabel = m_CavalryTitleLabelObj.GetComponent<UILabel>();
		m_WizardTitleLabel = m_WizardTitleLabelObj.GetComponent<UILabel>();
		m_SiegeUnitTitleLabel = m_SiegeUnitTitleLabelObj.GetComponent<UILabel>();
		m_InfantryLabel = m_InfantryLabelObj.GetComponent<UILabel>();
		m_ArcheryLabel = m_ArcheryLabelObj.GetComponent<UILabel>();
		m_CavalryLabel = m_CavalryLabelObj.GetComponent<UILabel>();
		m_WizardLabel = m_WizardLabelObj.GetComponent<UILabel>();
		m_SiegeUnitLabel = m_SiegeUnitLabelObj.GetComponent<UILabel>();
		m_SpecialForceTitleLabel = m_SpecialForceTitleLabelObj.GetComponent<UILabel>();
		m_SpecialForceLabel = m_SpecialForceLabelObj.GetComponent<UILabel>();
		m_TransportTitleLabel = m_TransportTitleLabelObj.GetComponent<UILabel>();
		m_TransportLabel = m_TransportLabelObj.GetComponent<UILabel>();

		m_HeroListTitleLabel = m_HeroListTitleLabelObj.GetComponent<UILabel>();
		m_CloseBtnLabel = m_CloseBtnLabelObj.GetComponent<UILabel>();

		m_HeroListBGSprite = m_HeroListBGSpriteObj.GetComponent<UISprite>();
		m_HeroItemListBGSprite = m_HeroItemListBGSpriteObj.GetComponent<UISprite>();
		m_UnitInfoBGSprite = m_UnitInfoBGSpriteObj.GetComponent<UISprite>();
		m_MessageBGSprite = m_MessageBGSpriteObj.GetComponent<UISprite>();

		// 순서 변경
		m_HeroItemPanel.depth = m_PopupPanel.depth + 1;
		// The arm panel draws one level above the hero panel, and both draw above the popup's own
		// panel.
		m_ArmItemPanel.depth = m_PopupPanel.depth + 2;

		// 데이터로 만들 것은 비활성화 시킴
		m_HeroItemUISrcObj.SetActive(false);
		m_ArmItemUISrcObj.SetActive(false);
		// The message stays hidden until SetArmListUIData finds there are no units to list.
		m_MessageUIObj.SetActive(false);
	}

	void InitScripts()
	{
		// The handler is bound by its method name as a string, so renaming OnCloseBtnClick breaks
		// the button.
		GL.Inst.InstallButtonMsg(m_CloseBtnObj, gameObject, "OnCloseBtnClick");
	}

	void DoStretch()
	{
		float stretchWitdh = GL.Inst.UICameraScreenSize.x;
		Vector4 clipRegion = m_HeroItemPanel.baseClipRegion;
		// Clip region z is the width and x is the centre offset, so setting x to half the width
		// keeps the left edge at the panel origin. On a 1280 wide screen, the hero region is 1020
		// wide and centred at 510, and the arm region is 920 wide and centred at 460.
		clipRegion.z = stretchWitdh - 260;
		clipRegion.x = clipRegion.z / 2;
		m_HeroItemPanel.baseClipRegion = clipRegion;

		clipRegion = m_ArmItemPanel.baseClipRegion;
		clipRegion.z = stretchWitdh - 360;
		clipRegion.x = clipRegion.z / 2;
		m_ArmItemPanel.baseClipRegion = clipRegion;

		// Each background takes its own margin from the same screen width.
		GL.Inst.StretchUIWidget(m_HeroListBGSprite, stretchWitdh - 30);
		GL.Inst.StretchUIWidget(m_HeroItemListBGSprite, stretchWitdh - 255);
		GL.Inst.StretchUIWidget(m_UnitInfoBGSprite, stretchWitdh - 280);
		GL.Inst.StretchUIWidget(m_MessageBGSprite, stretchWitdh - 30);
		GL.Inst.StretchUIWidget(m_MessageLabel, stretchWitdh - 70);
	}

	void SetUIData()
	{
		m_HeroListTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MilitaryBatchHero); // 일괄 출정 영웅
		m_CloseBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Close); // 닫기
		m_UnitSummaryTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MilitarySummaryUnit); // 유닛 요약
		m_InfantryTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MilitaryInfantry); // 보병
		m_ArcheryTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MilitaryArchery); // 궁병
		m_CavalryTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MilitaryCavalry); // 기마병
		m_WizardTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MilitaryWizardry); // 술사
		m_SiegeUnitTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MilitarySiegeUnit); // 전쟁 병기
		m_SpecialForceTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MilitarySpecialForces); // 특수부대
		m_TransportTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MilitaryTransport); // 수송
		m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.KingdomActionNoArmUnitMessage);
	}

	/// <summary>
	/// Checks the request, then walks the hired hero IDs once to collect hero data, find the lead
	/// hero and total the units, before handing off to the three builders. A null request or a null
	/// lead hero closes the popup and builds nothing.
	/// </summary>
	void SetMilitaryUIData()
	{
		if (m_ActionReqData == null)
		{
			GL.Inst.DebugLogWarning("KingdomActionDetailPopupContentsUI::SetMilitaryUIData:: m_ActionReqData null");
			m_MainPopup.ClosePopup();
			return;
		}

		if (m_ActionReqData.MasterHero == null)
		{
			GL.Inst.DebugLogWarning("KingdomActionDetailPopupContentsUI::SetMilitaryUIData:: m_ActionReqData:MasterHero null");
			m_MainPopup.ClosePopup();
			return;
		}

		int masterHeroID = m_ActionReqData.MasterHero.ID;
		m_ActionHeroDataList = new List<TerritoryHeroData>();
		long heroCount = m_ActionReqData.HeroHiredIDList.Count;
		for (int i = 0; i < heroCount; ++i)
		{
			long heroID = m_ActionReqData.HeroHiredIDList[i];
			TerritoryHeroData heroData = m_ActionReqData.StartTerritory.GetHeroData(heroID);
			m_ActionHeroDataList.Add(heroData);
			// If several hired IDs match, the last one wins. If none match, the index keeps 0 and
			// the first hired hero is shown as the lead.
			if (heroData.ID == masterHeroID) // 대표장군(메인) 인덱스 찾기
			{
				m_MasterHeroIndex = i;
			}

			// Each hero lists only the arm types it carries, and the count for each type comes
			// from that same hero.
			List<int> armTypeList = heroData.GetArmUnitTypeList();
			foreach (int armType in armTypeList)
			{
				ArmUnitData armUnitData = DM.Inst.GetArmUnitData(armType);
				long armUnitCount = heroData.GetArmUnitCount(armType);
				// Example: two heroes that each carry 100 of one infantry type give that type 200
				// here and Infantry 200 in the section dictionary. A second infantry type adds to
				// that same Infantry entry.
				m_TotalArmCorpData.AddArmUnitCount(armType, armUnitCount);
				// 병종별 유닛수 계산
				if (!m_ArmSectionUnitDict.ContainsKey(armUnitData.SectionType))
				{
					m_ArmSectionUnitDict.Add(armUnitData.SectionType, armUnitCount);
				}
				else
				{
					m_ArmSectionUnitDict[armUnitData.SectionType] += armUnitCount;
				}
			}
		}

		SetHeroListUIData();
		SetArmListUIData();
		SetArmUnitSummaryUIData();
	}

	/// <summary>
	/// Shows the lead hero in the large profile slot, then lays out the other heroes left to right
	/// in one row.
	/// </summary>
	void SetHeroListUIData()
	{
		long heroCount = m_ActionReqData.HeroHiredIDList.Count;
		TerritoryHeroData mainHeroData = m_ActionHeroDataList[m_MasterHeroIndex];

		// 프로필 세팅
		{
			// Deactivating first makes the added component's Unity callbacks, such as Awake and
			// Start, wait for SetActive(true), after its fields are set.
			m_HeroProfileUIObj.SetActive(false);
			m_HeroProfileUI = m_HeroProfileUIObj.AddComponent<PopupCommonHeroProfileUI>();
			m_HeroProfileUI.m_HeroUnitData = mainHeroData;
			m_HeroProfileUI.m_HeroLevel = mainHeroData.Level;
			m_HeroProfileUI.m_TerritoryData = m_ActionReqData.StartTerritory;
			m_HeroProfileUI.m_UserNickName = m_ActionReqData.StartTerritory.UserInfoData.NickName;
			m_HeroProfileUIObj.SetActive(true);
		}

		// 현재 메인 영웅만 있으면 여기서 끝냄
		if (heroCount <= 1)
			return;

		// 영웅 아이템 리스트
		GameObject heroItemObj = null;
		Vector3 posV3 = Vector3.zero;
		// Spacing is the template's scaled collider size, plus ITEM_GAP horizontally. Example: a
		// 100 wide collider at scale 1 gives gapX 105, so item centres sit at x 52.5, 157.5, 262.5
		// and so on.
		float gapX = m_HeroItemBGSpriteObj.transform.localScale.x * m_HeroItemBGBoxCollider.size.x + ITEM_GAP;
		float gapY = m_HeroItemBGSpriteObj.transform.localScale.y * m_HeroItemBGBoxCollider.size.y;
		float baseLeftX = gapX / 2;
		// Items hang half their height below the top edge, plus 8 more.
		float baseTopY = -gapY / 2 - 8;
		int renderCount = 0;

		for (int i = 0; i < heroCount; ++i)
		{
			if (m_MasterHeroIndex == i) // 메인 영웅 제외
				continue;

			TerritoryHeroData heroData = m_ActionHeroDataList[i];
			heroItemObj = Instantiate(m_HeroItemUISrcObj) as GameObject;
			// The clone stays inactive until its profile script is filled, for the same reason as
			// the lead profile.
			heroItemObj.SetActive(false);
			heroItemObj.transform.parent = m_HeroItemUISrcObj.transform.parent;

			// 프로필 UI 로딩
			GameObject profileParentObj = heroItemObj.transform.Find("ProfileUI").gameObject;
			GameObject profileObj = GL.Inst.LoadCommonHeroProfileUI(profileParentObj);
			PopupCommonHeroProfileUI profileScript = profileObj.AddComponent<PopupCommonHeroProfileUI>();
			profileScript.m_HeroUnitData = heroData;
			profileScript.m_HeroLevel = heroData.Level;
			profileScript.m_TerritoryData = m_ActionReqData.StartTerritory;
			profileScript.m_UserNickName = m_ActionReqData.StartTerritory.UserInfoData.NickName;

			// 위치 조정
			posV3 = Vector3.zero;
			// renderCount advances only for placed items, so skipping the lead hero leaves no gap
			// in the row.
			posV3.x = baseLeftX + gapX * renderCount;
			posV3.y = baseTopY;
			heroItemObj.transform.localPosition = posV3;
			++renderCount;

			heroItemObj.SetActive(true);
		}

		// Resets the scroll position once every item is placed.
		m_HeroItemDraggablePanel.ResetPosition();
	}

	/// <summary>
	/// Sorts the distinct unit types, then either shows only the no-unit message or builds a grid
	/// of unit cells centred in the arm panel's clip width.
	/// </summary>
	void SetArmListUIData()
	{
		List<int> armTypeList = m_TotalArmCorpData.GetArmUnitTypeList();
		// Sorting puts the cells in arm type ID order.
		armTypeList.Sort();
		bool isItemExist = armTypeList.Count > 0;

		m_MessageUIObj.SetActive(!isItemExist);
		m_UnitInfoUIObj.SetActive(isItemExist);
		m_UnitSummaryUIObj.SetActive(isItemExist);
		m_ArmScrollBarUIObj.SetActive(isItemExist);

		if (!isItemExist)
			return;

		GameObject itemObj = null;
		Vector3 posV3 = Vector3.zero;
		MilitaryArmUnitItemUI itemScript = null;
		float gapX = m_ArmItemBGSpriteObj.transform.localScale.x * m_ArmItemBGBoxCollider.size.x;
		float gapY = m_ArmItemBGSpriteObj.transform.localScale.y * m_ArmItemBGBoxCollider.size.y;
		float xPos = gapX / 2;
		float yPos = -gapY / 2;
		// colCount is how many whole cells fit the clip width set by DoStretch, and fillX splits
		// the leftover evenly on both sides. Example: width 920 and gapX 200 give 4 columns and
		// fillX 60, so the first cell centre is at x 160.
		int colCount = (int)(m_ArmItemPanel.baseClipRegion.z / gapX);
		float fillX = (m_ArmItemPanel.baseClipRegion.z - gapX * colCount) / 2;
		xPos += fillX;
		// After the last type, the loop keeps going until i reaches a multiple of colCount, which
		// fills the last row with empty cells. Example: 7 types in 4 columns make cells 0 to 7,
		// and cell 7 is empty; 8 types add no padding.
		for (int i = 0, max = armTypeList.Count; i < max || (i >= max && i % colCount > 0); ++i) // 마지막 라인도 다 채움
		{
			itemObj = Instantiate(m_ArmItemUISrcObj) as GameObject;
			itemObj.transform.parent = m_ArmItemUISrcObj.transform.parent;
			itemObj.SetActive(true);
			posV3 = Vector3.zero;
			posV3.x = xPos + gapX * (i % colCount);
			// Integer division of i by colCount picks the row, and each row steps down by gapY.
			posV3.y = yPos - gapY * (i / colCount);
			itemObj.transform.localPosition = posV3;
			itemScript = itemObj.AddComponent<MilitaryArmUnitItemUI>();
			itemScript.m_TerritoryData = m_ActionReqData.StartTerritory;
			// Padding cells get a null ArmUnitData but share the same territory, totals and
			// callback.
			itemScript.m_ArmUnitData = i < max ? DM.Inst.GetArmUnitData(armTypeList[i]) : null;
			itemScript.m_ArmCorpsData = m_TotalArmCorpData;
			itemScript.m_ArmUnitProfileClickCallBack = ArmUnitProfileClickCallBack;
		}

		m_ArmItemDraggablePanel.ResetPosition();
	}

	/// <summary>
	/// TryGetValue yields 0 for a section that no hero carries, so every label shows a number.
	/// </summary>
	void SetArmUnitSummaryUIData()
	{
		long unitCount = 0;
		m_ArmSectionUnitDict.TryGetValue(GLEnum.ArmSectionType.Infantry, out unitCount);
		m_InfantryLabel.text = StringUtil.GetCountString(MAX_UNIT_COUNT, unitCount);
		
		unitCount = 0;
		m_ArmSectionUnitDict.TryGetValue(GLEnum.ArmSectionType.Archery, out unitCount);
		m_ArcheryLabel.text = StringUtil.GetCountString(MAX_UNIT_COUNT, unitCount);

		unitCount = 0;
		m_ArmSectionUnitDict.TryGetValue(GLEnum.ArmSectionType.Cavalry, out unitCount);
		m_CavalryLabel.text = StringUtil.GetCountString(MAX_UNIT_COUNT, unitCount);

		unitCount = 0;
		m_ArmSectionUnitDict.TryGetValue(GLEnum.ArmSectionType.Wizardry, out unitCount);
		m_WizardLabel.text = StringUtil.GetCountString(MAX_UNIT_COUNT, unitCount);

		unitCount = 0;
		m_ArmSectionUnitDict.TryGetValue(GLEnum.ArmSectionType.SiegeUnit, out unitCount);
		m_SiegeUnitLabel.text = StringUtil.GetCountString(MAX_UNIT_COUNT, unitCount);

		unitCount = 0;
		m_ArmSectionUnitDict.TryGetValue(GLEnum.ArmSectionType.SpecialForces, out unitCount);
		m_SpecialForceLabel.text = StringUtil.GetCountString(MAX_UNIT_COUNT, unitCount);

		unitCount = 0;
		m_ArmSectionUnitDict.TryGetValue(GLEnum.ArmSectionType.Transport, out unitCount);
		m_TransportLabel.text = StringUtil.GetCountString(MAX_UNIT_COUNT, unitCount);
	}

	void ArmUnitProfileClickCallBack(TerritoryData territoryData, ArmUnitData armUnitdata, IArmCorpsData armCorpsData, long additionalCount)
	{
	}

	/// <summary>
	/// Reached only through the binding made in InitScripts. It plays the button sound, then closes
	/// through the main popup.
	/// </summary>
	void OnCloseBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		m_MainPopup.ClosePopup();
	}
}
