/*
 * Builds the body of a unit deployment popup, where the player picks how many units of one type to
 * deploy and sees the combined stats for that count. Start must run its steps in order: the counts
 * come first, then the UI lookups, then the profile component, and the layout pass runs last
 * because it reads the name label's printed width. Every change to the count, whether typed,
 * clicked on a digit item or set by the min/max buttons, goes through SetDeployCount.
 * SetDeployCount clamps the value to the range from 0 to m_DeployCountMax and then refreshes the
 * labels and profile. OK and Cancel hand the result back to m_DeployPopup.OnDeployClick.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/ArmUnitDeployPopup/ArmUnitDeployPopupContentsUI")]
public class ArmUnitDeployPopupContentsUI : MonoBehaviour
{
	/// <summary>
	/// Passed to StringUtil.GetCountString with every stat value shown in the properties panel.
	/// </summary>
	private const long COUNT_MAX_PROP = 9999999999;

	private const long DEPLOY_COUNT_MIN = 0;
	private const float SPACE_GAP = 3f;
	private const float ITEM_OFFSET = 10.0f;

	/// <summary>
	/// The public fields are assigned by the owning popup before Start runs, and every init step
	/// dereferences them.
	/// </summary>
	public ArmUnitDeployPopup m_DeployPopup = null;
	public UIPanel m_ArmUnitDeployPopupPanel = null;
	public TerritoryData m_TerritoryData = null;
	public ArmUnitData m_ArmUnitData = null;
	public ArmCorpsTempData m_TempArmCorpsData = null;
	public TerritoryHeroData m_HeroData = null;

	private GameObject m_AnchorMObj = null;
	private GameObject m_ArmUnitProfileParentObj = null;
	private GameObject m_ArmUnitProfileUIObj = null;
	private GameObject m_AttackCountLabelObj = null;
	private GameObject m_ArmorCountLabelObj = null;
	private GameObject m_HPCountLabelObj = null;
	private GameObject m_MovingCountLabelObj = null;
	private GameObject m_ConvoyCountLabelObj = null;
	private GameObject m_ReqFoodCountLabelObj = null;
	private GameObject m_CountInputObj = null;
	private GameObject m_NameIconObj = null;
	private GameObject m_NameLabelObj = null;
	private GameObject m_MsgLabelObj = null;
	private GameObject m_CountMinBtnObj = null;
	private GameObject m_CountMaxBtnObj = null;
	private GameObject m_OKBtnObj = null;
	private GameObject m_OKBtnLabelObj = null;
	private GameObject m_CancelBtnObj = null;
	private GameObject m_CancelBtnLabelObj = null;

	private UILabel m_AttackCountLabel = null;
	private UILabel m_ArmorCountLabel = null;
	private UILabel m_HPCountLabel = null;
	private UILabel m_MovingCountLabel = null;
	private UILabel m_ConvoyCountLabel = null;
	private UILabel m_ReqFoodCountLabel = null;

	private GameObject m_UnitPanelUIObj = null;
	private GameObject m_UnitPanelObj = null;
	private GameObject m_UnitPanelBGSpriteObj = null;
	private GameObject m_UnitItemUISrcObj = null;
	private GameObject m_UnitItemBGSpriteObj = null;

	private UISprite m_UnitPanelBGSprite = null;
	private UIPanel m_UnitPanel = null;
	private UIScrollView m_UnitDraggablePanel = null;
	private BoxCollider m_UnitItemBGBoxCollider = null;

	private UIInput m_CountInput = null;
	private UISprite m_NameIcon = null;
	private UILabel m_NameLabel = null;
	private UILabel m_MsgLabel = null;
	private UILabel m_OKBtnLabel = null;
	private UILabel m_CancelBtnLabel = null;

	private PopupCommonArmUnitProfileUI m_ArmUnitProfileUI = null;

	/// <summary>
	/// Number of units currently selected, kept inside the range from DEPLOY_COUNT_MIN to
	/// m_DeployCountMax by SetDeployCount.
	/// </summary>
	private long m_DeployCount;
 	/// <summary>
 	/// Units available to deploy: the territory's stock plus what the hero already holds.
 	/// </summary>
 	private long m_DeployCountMax;

	private void Start()
	{
		InitVariables();
		FindGameObjects();
		InitScripts();
		SetUIData();
		DoStretch();
	}

 	public void UpdateUIData()
	{
		// 다른 창 조작 시 최대 가능량 변화 될 수 있어 갱신
		if (m_ArmUnitProfileUI != null)
		{
			m_DeployCountMax = m_TerritoryData.GetArmUnitCount(m_ArmUnitData.UnitType) + m_HeroData.GetArmUnitCount(m_ArmUnitData.UnitType);
			// Feeding the current count back through the input path re-clamps it to the new
			// maximum and redraws every label. For example, 60 selected with the maximum dropping
			// to 40 becomes 40.
			OnCountInput(m_DeployCount.ToString());
		}
	}

	#region 변수 초기화	: InitVariables
	private void InitVariables()
	{
		// Example: territory holds 50 and hero holds 20, so the maximum is 70.
		m_DeployCountMax = m_TerritoryData.GetArmUnitCount(m_ArmUnitData.UnitType) + m_HeroData.GetArmUnitCount(m_ArmUnitData.UnitType);
		// The starting count is what the hero already carries plus the pending temp corps amount.
		// With hero 20 and temp 5 it starts at 25. It is not clamped until the first input passes
		// through SetDeployCount.
		m_DeployCount = m_HeroData.GetArmUnitCount(m_ArmUnitData.UnitType) + m_TempArmCorpsData.GetArmUnitCount(m_ArmUnitData.UnitType);
	}
	#endregion	// InitVariables

	#region UI 연결	: FindGameObjects
	private void FindGameObjects()
	{
		// Each Find path must match the prefab hierarchy exactly, otherwise Find returns null and
		// the .gameObject access throws.
		m_AnchorMObj = transform.Find("Anchor_MM/Offset/Anchor_M").gameObject;
		m_ArmUnitProfileParentObj = m_AnchorMObj.transform.Find("ProfileUI").gameObject;
		m_ArmUnitProfileUIObj = GL.Inst.LoadCommonArmUnitProfileUI(m_ArmUnitProfileParentObj);
		m_AttackCountLabelObj = m_AnchorMObj.transform.Find("PropertiesUI/Attack/LabelOffset/CountLabel").gameObject;
		m_ArmorCountLabelObj = m_AnchorMObj.transform.Find("PropertiesUI/Armor/LabelOffset/CountLabel").gameObject;
		m_HPCountLabelObj = m_AnchorMObj.transform.Find("PropertiesUI/HP/LabelOffset/CountLabel").gameObject;
		m_MovingCountLabelObj = m_AnchorMObj.transform.Find("PropertiesUI/Moving/LabelOffset/CountLabel").gameObject;
		m_ConvoyCountLabelObj = m_AnchorMObj.transform.Find("PropertiesUI/Convoy/LabelOffset/CountLabel").gameObject;
		m_ReqFoodCountLabelObj = m_AnchorMObj.transform.Find("PropertiesUI/ReqFood/LabelOffset/CountLabel").gameObject;
		m_UnitPanelUIObj = m_AnchorMObj.transform.Find("InputUI/UnitPanelUI").gameObject;
		m_UnitPanelBGSpriteObj = m_UnitPanelUIObj.transform.Find("UnitPanelBGSprite").gameObject;
		m_UnitPanelObj = m_UnitPanelUIObj.transform.Find("UnitPanel").gameObject;
		m_UnitItemUISrcObj = m_UnitPanelObj.transform.Find("UnitItem/UnitItemUI").gameObject;
		m_UnitItemBGSpriteObj = m_UnitItemUISrcObj.transform.Find("ProfileSprite").gameObject;
		m_CountInputObj = m_AnchorMObj.transform.Find("InputUI/CountInput").gameObject;
		m_NameIconObj = m_AnchorMObj.transform.Find("InputUI/IconSprite").gameObject;
		m_NameLabelObj = m_AnchorMObj.transform.Find("InputUI/LabelOffset/NameLabel").gameObject;
		m_MsgLabelObj = m_AnchorMObj.transform.Find("InputUI/LabelOffset/MessageLabel").gameObject;
		m_CountMinBtnObj= m_AnchorMObj.transform.Find("InputUI/CountMinBtn").gameObject;
		m_CountMaxBtnObj = m_AnchorMObj.transform.Find("InputUI/CountMaxBtn").gameObject;
		m_OKBtnObj = m_AnchorMObj.transform.Find("ButtonUI/OK").gameObject;
		m_OKBtnLabelObj = m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_CancelBtnObj = m_AnchorMObj.transform.Find("ButtonUI/Cancel").gameObject;
		m_CancelBtnLabelObj = m_CancelBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		m_AttackCountLabel = m_AttackCountLabelObj.GetComponent<UILabel>();
		m_ArmorCountLabel = m_ArmorCountLabelObj.GetComponent<UILabel>();
		m_HPCountLabel = m_HPCountLabelObj.GetComponent<UILabel>();
		m_MovingCountLabel = m_MovingCountLabelObj.GetComponent<UILabel>();
		m_ConvoyCountLabel = m_ConvoyCountLabelObj.GetComponent<UILabel>();
		m_ReqFoodCountLabel = m_ReqFoodCountLabelObj.GetComponent<UILabel>();

		m_UnitPanelBGSprite = m_UnitPanelBGSpriteObj.GetComponent<UISprite>();
		m_UnitPanel = m_UnitPanelObj.GetComponent<UIPanel>();
		m_UnitDraggablePanel = m_UnitPanelObj.GetComponent<UIScrollView>();
		m_UnitItemBGBoxCollider = m_UnitItemBGSpriteObj.GetComponent<BoxCollider>();

		m_CountInput = m_CountInputObj.GetComponent<UIInput>();
		m_NameIcon = m_NameIconObj.GetComponent<UISprite>();
		m_NameLabel = m_NameLabelObj.GetComponent<UILabel>();
		m_MsgLabel = m_MsgLabelObj.GetComponent<UILabel>();
		m_OKBtnLabel = m_OKBtnLabelObj.GetComponent<UILabel>();
		m_CancelBtnLabel = m_CancelBtnLabelObj.GetComponent<UILabel>();

		// One depth above the popup panel, so the scrolling unit strip draws over the popup body.
		m_UnitPanel.depth = m_ArmUnitDeployPopupPanel.depth + 1;
		// The template item stays hidden, and SetArmyUnitList clones it for each digit item.
		m_UnitItemUISrcObj.SetActive(false);
	}
	#endregion	// FindGameObjects

	#region UI 스크립트 설정	: InitScripts
	private void InitScripts()
	{
		// The object is deactivated while the component is added, so the fields below are set
		// before its Awake runs when it is reactivated.
		m_ArmUnitProfileUIObj.SetActive(false);
		m_ArmUnitProfileUI = m_ArmUnitProfileUIObj.AddComponent<PopupCommonArmUnitProfileUI>();
		m_ArmUnitProfileUI.m_TerritoryData = m_TerritoryData;
		m_ArmUnitProfileUI.m_ArmUnitData = m_ArmUnitData;
		m_ArmUnitProfileUI.m_ArmCorpsData = m_TerritoryData;
		// Offsets the profile's displayed count by the pending temp corps amount. SetUpdateUIData
		// later overwrites this value.
		m_ArmUnitProfileUI.m_AdditionalCount = -m_TempArmCorpsData.GetArmUnitCount(m_ArmUnitData.UnitType);
		m_ArmUnitProfileUI.m_ProfileClickCallBack = m_ArmUnitProfileUI.ShowProfilePopup;
		m_ArmUnitProfileUIObj.SetActive(true);

		// Handlers are bound by method name, so renaming any On... method silently breaks its
		// button.
		GL.Inst.InstallButtonMsg(m_CountMinBtnObj,		gameObject, "OnCountMinClick");
		GL.Inst.InstallButtonMsg(m_CountMaxBtnObj,		gameObject, "OnCountMaxClick");
		GL.Inst.InstallButtonMsg(m_OKBtnObj,			gameObject, "OnOKClick");
		GL.Inst.InstallButtonMsg(m_CancelBtnObj,		gameObject, "OnCancelClick");

		GL.Inst.InstallInputMsg(m_CountInputObj,		gameObject, "OnCountInput");
		m_CountInput.onSubmit	= GL.Inst.GetEventDelegateList(this, "OnInputSubmit");
		// Submit and every change both re-clamp the count, so typing past the maximum snaps back
		// right away.
		m_CountInput.onChange	= GL.Inst.GetEventDelegateList(this, "OnInputSubmit");
	}
	#endregion	// InitScripts

	#region 위치,간격 등 변경 - 번역 문자열에 따라서 조절할 오프셋	: DoStretch
	private void DoStretch()
	{
		Vector2 npos = m_NameLabelObj.transform.localPosition;
		// Puts the icon left of the name text by the label's rendered width times its scale plus a
		// gap. For example, a label at x 0 with printed width 100 and scale 1 puts the icon at x
		// -103, raised 3 on y.
		npos.x -= m_NameLabel.printedSize.x * m_NameLabelObj.transform.localScale.x + SPACE_GAP;
		npos.y += SPACE_GAP;
		m_NameIcon.transform.localPosition = npos;
	}
	#endregion	// DoStretch

	#region 정적인 UI의 데이터 설정	: SetUIData
	private void SetUIData()
	{
		m_NameLabel.text = m_ArmUnitData.Name;
		m_MsgLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.DoDeployment);
		m_OKBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Deployment);
		m_CancelBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.DeploymentCancel);
		m_CountInput.keyboardType = UIInput.KeyboardType.NumberPad;

		// This is the first fill of the count-dependent labels. m_ArmUnitProfileUI must already
		// exist here.
		SetUpdateUIData();
		SetArmyUnitList();
	}

	// UpdateUIData 에서 호출
	private void SetUpdateUIData()
	{
		// Writes the clamped count back into the input, so the field shows the clamped value and
		// not the raw text.
		m_CountInput.value = m_DeployCount.ToString();
		m_CountInput.defaultText = string.Empty;

		// Attack, armor, HP and convoy scale linearly with the count of per-unit buffed values.
		m_AttackCountLabel.text		= StringUtil.GetCountString(COUNT_MAX_PROP, m_TerritoryData.GetUnitBuffAttackPoint(m_ArmUnitData, false) * m_DeployCount);
		m_ArmorCountLabel.text		= StringUtil.GetCountString(COUNT_MAX_PROP, m_TerritoryData.GetUnitBuffArmorPoint(m_ArmUnitData, false) * m_DeployCount);
		m_HPCountLabel.text			= StringUtil.GetCountString(COUNT_MAX_PROP, m_TerritoryData.GetUnitBuffHitPoint(m_ArmUnitData, false) * m_DeployCount);
		// Movement does not add up: Min(1, count) shows the per-unit value once at least one unit
		// is selected and 0 for none.
		m_MovingCountLabel.text		= StringUtil.GetCountString(COUNT_MAX_PROP, m_TerritoryData.GetUnitBuffMovingPoint(m_ArmUnitData) * System.Math.Min(1L, m_DeployCount));
		m_ConvoyCountLabel.text		= StringUtil.GetCountString(COUNT_MAX_PROP, m_TerritoryData.GetUnitBuffConvoyPoint(m_ArmUnitData) * m_DeployCount);
		// Food shown is at least 1 even when the count is 0.
		m_ReqFoodCountLabel.text	= StringUtil.GetCountString(COUNT_MAX_PROP, System.Math.Max(1L, m_TerritoryData.GetUnitBuffBattleReqFood(m_ArmUnitData) * m_DeployCount));

		// Tells the profile how the hero's holding changes. With hero 20 and 25 selected, it gets
		// -5.
		m_ArmUnitProfileUI.m_AdditionalCount = m_HeroData.GetArmUnitCount(m_ArmUnitData.UnitType) - m_DeployCount;
		m_ArmUnitProfileUI.UpdateUIData();
	}

	// SetUIData 에서 호출
	private void SetArmyUnitList()
	{
		// One item per decimal digit of the maximum: floor(log10(max)+1). A maximum of 70 gives 2
		// items with packs 1 and 10. A maximum of 1000 gives 4 items, with packs from 1 to 1000.
		int UnitItemCount = (int)System.Math.Floor(System.Math.Log10((double)m_DeployCountMax) + 1d);

		GameObject ArmUnitItemUIObj = null;
		Vector3 pos = Vector3.zero;
		ArmUnitItemUI ArmUnitItemUI = null;

		float PanelUpos = m_UnitPanelBGSprite.transform.localPosition.x;
		// Width of one item: the template sprite's x scale times its collider width. This width is
		// both the spacing between items and the size used for the content width.
		float SizeXGap = m_UnitItemBGSpriteObj.transform.localScale.x * m_UnitItemBGBoxCollider.size.x;

		// The first item is centred half an item right of the background's x. With background at
		// -200 and width 80, items sit at -160, -80, and so on.
		float FirstUIPos = PanelUpos + SizeXGap * 0.5f;
		long ArmUnitPack = 1;

		for (int index = 0; index < UnitItemCount; index++)
		{
			// 부대 유닛 아이템 UI 생성 및 연결
			ArmUnitItemUIObj = (GameObject)Instantiate(m_UnitItemUISrcObj);
			ArmUnitItemUIObj.transform.parent = m_UnitItemUISrcObj.transform.parent;
			ArmUnitItemUIObj.transform.localScale = Vector3.one;
			// The clone is hidden before positioning and adding its component, for the same reason
			// as the profile UI.
			ArmUnitItemUIObj.SetActive(false);		// Active 상태에서 스크립트 컴포넌트 설정시 Awake(게임 오브젝트 초기화) 호출

			pos.x = FirstUIPos + SizeXGap * index;
			ArmUnitItemUIObj.transform.localPosition = pos;

			ArmUnitItemUI = ArmUnitItemUIObj.AddComponent<ArmUnitItemUI>();
			ArmUnitItemUI.m_UnitPack = ArmUnitPack;
			ArmUnitItemUI.m_DrillArmUnitClickCallBack = ArmUnitItemClickCallBack;
			// Each next item adds ten times more per click: 1, 10, 100, and so on.
			ArmUnitPack *= 10;

			ArmUnitItemUIObj.SetActive(true);
		}

		// The scroll view is reset after all items exist, so the offset below starts from a known
		// position.
		m_UnitDraggablePanel.ResetPosition();

		// 드래그 가능한 아이템 수량
		float ContentSizeX = m_UnitItemBGSpriteObj.transform.localScale.x * m_UnitItemBGBoxCollider.size.x * UnitItemCount + ITEM_OFFSET;
		float PanelSizeX = m_UnitPanel.baseClipRegion.z;

		// When the items plus a margin overflow the clip width, the strip is shifted left by the
		// overflow so its right end, the largest pack, is in view.
		if (ContentSizeX > PanelSizeX)
		{
			m_UnitDraggablePanel.MoveRelative(new Vector3(PanelSizeX - ContentSizeX,0,0));
		}
	}
	#endregion	// SetUIData

	#region 게임 이벤트		: Event
	// 유닛 아이템 추가 버튼 클릭 시
	private void ArmUnitItemClickCallBack(long unitPack)
	{
		// Adds the clicked pack to the current count, and the clamp caps it. With 65 selected, max
		// 70 and a click on 10, the count becomes 70.
		long deployCount = m_DeployCount + unitPack;
		SetDeployCount(deployCount, DEPLOY_COUNT_MIN, m_DeployCountMax);
	}

	// 주둔 - 수량 인풋 확인
	private void SetDeployCount(string countValue, long clampMin, long clampMax)
	{
		long tmpDeployCount = 0;
		// Text that does not parse, including empty, non-numeric or too large for a long, falls
		// back to clampMin.
		if (!long.TryParse(countValue, out tmpDeployCount))
		{
			tmpDeployCount = clampMin;
		}

		SetDeployCount(tmpDeployCount, clampMin, clampMax);

		// This check runs after SetDeployCount has written the count into the input. For empty
		// text it clears the field again and shows the minimum as placeholder, so the user can
		// keep editing an empty box.
		if (string.IsNullOrEmpty(countValue))
		{
			// 빈 문자열 입력 시 마지막으로 입력 값 유지 방안
			// 빈 문자열로 value 설정 후 defaultText = DeployCount 설정으로 대응
			m_CountInput.value = string.Empty;
			m_CountInput.defaultText = clampMin.ToString();
		}
	}
	private void SetDeployCount(long countValue, long clampMin, long clampMax)
	{
		// Max is applied before Min, so if clampMax were below clampMin the result would be
		// clampMax.
		countValue = System.Math.Max(clampMin, countValue);
		countValue = System.Math.Min(clampMax, countValue);
		m_DeployCount = countValue;
		SetUpdateUIData();
	}

	private void OnCountInput(string text)
	{
		SetDeployCount(text, DEPLOY_COUNT_MIN, m_DeployCountMax);
	}

	private void OnInputSubmit()
	{
		SetDeployCount(m_CountInput.value, DEPLOY_COUNT_MIN, m_DeployCountMax);
	}

	// 주둔 수량 - 최소 버튼 클릭 시
	private void OnCountMinClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		SetDeployCount(DEPLOY_COUNT_MIN, DEPLOY_COUNT_MIN, m_DeployCountMax);
	}

	// 주둔 수량 - 최대 버튼 클릭 시
	private void OnCountMaxClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		SetDeployCount(m_DeployCountMax, DEPLOY_COUNT_MIN, m_DeployCountMax);
	}

	// 주둔 수량 - 확인 버튼 클릭 시
	private void OnOKClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// If the count is out of range, the input is re-clamped and deploying is skipped, so a
		// second OK press is needed.
		if (m_DeployCount < DEPLOY_COUNT_MIN || m_DeployCount > m_DeployCountMax)
		{
			OnInputSubmit();
		}
		else
		{
			m_DeployPopup.OnDeployClick(true, m_DeployCount);
		}
	}

	// 주둔 수량 - 취소 버튼 클릭 시
	private void OnCancelClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// Cancel reports true with a count of 0, not false.
		m_DeployPopup.OnDeployClick(true, 0);
	}
 	#endregion	// Event
}
