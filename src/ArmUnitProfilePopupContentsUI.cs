/*
 * Fills a popup that shows one army unit's profile: stat counts, weapon icons, attack type,
 * defence values and the buildings and techs it requires. For injured units it also offers a
 * delete panel, where a slider and a number input both edit one shared count (m_Count), limited to
 * 0..m_CountMax. The public fields must be set before Start runs. Start then finds the scene
 * objects, attaches the shared profile widget, sizes the panels to the popup width, fills labels
 * and wires handlers. Deleting goes click, then confirm popup, then HTTP request, then a response
 * switch on the result code.
 */
using UnityEngine;
using System.Text;

[AddComponentMenu("Project/Popup/ArmUnitProfilePopup/ArmUnitProfilePopupContentsUI")]
public class ArmUnitProfilePopupContentsUI : MonoBehaviour {

	// 부대 최대수  =  999,999,999 명(가정)

	private const long UNIT_COUNT_MAX						= 999999999L;		// 유닛 최대갯수
	/// <summary>
	/// Passed as the first argument to StringUtil.GetCountString for every stat and defence value
	/// shown in the popup.
	/// </summary>
	private const long COUNT_MAX							= 999999L;			// 3자리,4자리,5자리,6자리는 같은자릿수 숫자들의 폭의 합이 모두 동일
	/// <summary>
	/// Lower bound for typed counts; SetResCount also falls back to it when the text does not
	/// parse.
	/// </summary>
	private const int COUNT_MIN								= 0;				// 가장 낮은값


	/// <summary>
	/// Owning popup; it is closed only after a successful deletion response.
	/// </summary>
	public ArmUnitProfilePopup m_ArmUnitProfilePopup;
	/// <summary>
	/// Territory whose buff calculations supply every stat shown, and whose shrine flag decides the
	/// result-code 2 follow-up.
	/// </summary>
	public TerritoryData m_TerritoryData;
	/// <summary>
	/// Unit whose stats, weapons, requirements, name and type are shown and sent with the delete
	/// request.
	/// </summary>
	public ArmUnitData m_UnitData;
	/// <summary>
	/// Corps whose count of this unit type, plus m_AdditionalCount, becomes the delete limit.
	/// </summary>
	public IArmCorpsData m_ArmCorpsData;
	/// <summary>
	/// Added to the corps count to form m_CountMax, and also handed to the shared profile widget.
	/// </summary>
	public long m_AdditionalCount;
	/// <summary>
	/// Only InjuredUnit reveals the delete button; the value is also sent as-is with the delete
	/// request.
	/// </summary>
	public GLEnum.ArmUnitDeleteType m_ArmUnitDeleteType;
	/// <summary>
	/// Drives every width and the left anchor position computed in DoStretch.
	/// </summary>
	public float m_PopupWidth;
	public float m_PopupHeight;

	/// <summary>
	/// Root of almost every lookup in FindGameObjects; DoStretch moves it to the popup's left edge.
	/// </summary>
	private GameObject m_AnchorLObj;
	private GameObject m_ArmUnitProfileParentObj;
	/// <summary>
	/// Instance returned by GL.Inst.LoadCommonArmUnitProfileUI under the ProfileUI parent;
	/// InitScripts attaches the profile component to it.
	/// </summary>
	private GameObject m_ArmUnitProfileUIObj;

	private GameObject m_PropertiesUIObj;
	private GameObject m_PropertiesBGSpriteObj;
	private GameObject m_AttackCountLabelObj;
	private GameObject m_ArmorCountLabelObj;
	private GameObject m_HPCountLabelObj;
	private GameObject m_MovingCountLabelObj;
	private GameObject m_ConvoyCountLabelObj;
	private GameObject m_ReqFoodCountLabelObj;

	private GameObject m_DescUIObj;
	private GameObject m_DescBGSpriteObj;
	private GameObject m_DescContentsBGSpriteObj;
	private GameObject m_DescTitleLabelObj;
	private GameObject m_DescWeaponLabelObj;
	private GameObject m_DescAttackLabelObj;
	private GameObject m_DescHeavyDefLabelObj;
	private GameObject m_DescMagicDefLabelObj;
	private GameObject m_DescWeaponIconUIObj;
	/// <summary>
	/// Hidden template that is cloned once per weapon; only its clones are ever shown.
	/// </summary>
	private GameObject m_DescWeaponItemSrcObj;

	private GameObject m_ConditionUIObj;
	private GameObject m_ConditionBGSpriteObj;
	private GameObject m_ConditionContentsBGSpriteObj;
	private GameObject m_ConditionLabelObj;
	private GameObject m_ConditionTitleLabelObj;

	private GameObject m_DeleteArmBtnUIObj;
	private GameObject m_DeleteArmBtnObj;
	private GameObject m_DeleteArmLabelObj;

	private GameObject m_DeleteArmUIObj;
	private GameObject m_DeleteArmBGSpriteObj;
	private GameObject m_DeleteArmContentsBGSpriteObj;
	private GameObject m_DeleteArmTipLabelObj;
	private GameObject m_DeleteArmTitleLabelObj;
	private GameObject m_DeleteArmSliderObj;
	private GameObject m_DeleteArmInputObj;
	private GameObject m_DeleteArmOKBtnObj;
	private GameObject m_DeleteArmOKLabelObj;
	private GameObject m_DeleteArmCancelBtnObj;
	private GameObject m_DeleteArmCancelLabelObj;

	private UISprite m_PropertiesBGSprite;
	private UILabel m_PropertiesLabel;
	private UILabel m_AttackCountLabel;
	private UILabel m_ArmorCountLabel;
	private UILabel m_HPCountLabel;
	private UILabel m_MovingCountLabel;
	private UILabel m_ConvoyCountLabel;
	private UILabel m_ReqFoodCountLabel;
	private UILabel m_DeleteArmLabel;

	private UISprite m_DescBGSprite;
	private UISprite m_DescContentsBGSprite;
	private UILabel m_DescTitleLabel;
	private UILabel m_DescWeaponLabel;
	private UILabel m_DescAttackLabel;
	private UILabel m_DescHeavyDefLabel;
	private UILabel m_DescMagicDefLabel;

	private UISprite m_ConditionBGSprite;
	private UISprite m_ConditionContentsBGSprite;
	private UILabel m_ConditionLabel;						
	private UILabel m_ConditionTitleLabel;						

	private UISprite m_DeleteArmBGSprite;
	private UISprite m_DeleteArmContentsBGSprite;
	private UILabel m_DeleteArmTipLabel;
	private UILabel m_DeleteArmTitleLabel;
	private UISlider m_DeleteArmSlider;
	private UIInput m_DeleteArmInput;
	private UILabel m_DeleteArmOKLabel;
	private UILabel m_DeleteArmCancelLabel;

	/// <summary>
	/// Added at runtime in InitScripts, so it stays null until Start runs; UpdateUIData uses that
	/// null as its guard.
	/// </summary>
	private PopupCommonArmUnitProfileUI m_ArmUnitProfileUI;
	private long m_Count;									// 선택한 수량(처리할 수)
	public long m_CountMax;									// 선택할수 있는 수량(최대)

	/// <summary>
	/// The call order matters. FindGameObjects fills the fields that every later step dereferences.
	/// InitScripts needs the public inputs already assigned. SetSliderUIData comes last because it
	/// computes the delete limit.
	/// </summary>
	private void Start()
	{
		m_Count     = 0;
		m_CountMax  = 0;

		// Must run first; every method below reads the objects and components it stores.
		FindGameObjects();
		InitScripts();
		DoStretch();
		SetUIData();
		SetDetailInfoUIData();
		// The delete panel is still hidden here, and opening it calls SetSliderUIData again, so
		// the limit is recomputed on each open.
		SetSliderUIData();
	}

	/// <summary>
	/// Public refresh for callers after Start. It redraws the shared profile, rebuilds the weapon
	/// icons and defence texts, and rewrites the requirement text. The stat labels and the delete
	/// limit set in Start are not refreshed here.
	/// </summary>
	public void UpdateUIData()
	{
		if ( m_ArmUnitProfileUI != null )
		{
			m_ArmUnitProfileUI.UpdateUIData();

			SetDetailInfoUIData();
			m_ConditionLabel.text = GetConditionText();
		}
	}

	/// <summary>
	/// Looks up a fixed child hierarchy by path. A renamed or moved child makes Find return null,
	/// and the following .gameObject access throws during Start.
	/// </summary>
	private void FindGameObjects()
	{
		m_AnchorLObj                        = transform.Find("Anchor_MM/Offset/Anchor_L").gameObject;

		m_ArmUnitProfileParentObj           = m_AnchorLObj.transform.Find("ProfileUI").gameObject;
		// The shared profile widget is created under the ProfileUI parent, and the object it
		// returns is kept for InitScripts.
		m_ArmUnitProfileUIObj               = GL.Inst.LoadCommonArmUnitProfileUI(m_ArmUnitProfileParentObj);

		m_PropertiesUIObj                   = m_AnchorLObj.transform.Find("PropertiesUI").gameObject;
		m_PropertiesBGSpriteObj             = m_AnchorLObj.transform.Find("PropertiesUI/BGSprite").gameObject;
		m_AttackCountLabelObj               = m_AnchorLObj.transform.Find("PropertiesUI/Attack/LabelOffset/CountLabel").gameObject;
		m_ArmorCountLabelObj                = m_AnchorLObj.transform.Find("PropertiesUI/Armor/LabelOffset/CountLabel").gameObject;
		m_HPCountLabelObj                   = m_AnchorLObj.transform.Find("PropertiesUI/HP/LabelOffset/CountLabel").gameObject;
		m_MovingCountLabelObj               = m_AnchorLObj.transform.Find("PropertiesUI/Moving/LabelOffset/CountLabel").gameObject;
		m_ConvoyCountLabelObj               = m_AnchorLObj.transform.Find("PropertiesUI/Convoy/LabelOffset/CountLabel").gameObject;
		m_ReqFoodCountLabelObj              = m_AnchorLObj.transform.Find("PropertiesUI/ReqFood/LabelOffset/CountLabel").gameObject;

		m_DeleteArmBtnUIObj                 = m_AnchorLObj.transform.Find("ButtonUI").gameObject;
		m_DeleteArmBtnObj                   = m_AnchorLObj.transform.Find("ButtonUI/DeleteArmBtn").gameObject;
		m_DeleteArmLabelObj                 = m_AnchorLObj.transform.Find("ButtonUI/DeleteArmBtn/LabelOffset/BtnLabel").gameObject;

		m_DescUIObj                         = m_AnchorLObj.transform.Find("DescriptionUI").gameObject;
		m_DescBGSpriteObj                   = m_AnchorLObj.transform.Find("DescriptionUI/BGSprite").gameObject;
		m_DescContentsBGSpriteObj           = m_AnchorLObj.transform.Find("DescriptionUI/Desc/BGSprite").gameObject;
		m_DescTitleLabelObj                 = m_AnchorLObj.transform.Find("DescriptionUI/Title/LabelOffset/TitleLabel").gameObject;
		m_DescWeaponLabelObj                = m_AnchorLObj.transform.Find("DescriptionUI/Desc/WeaponUI/LabelOffset/TitleLabel").gameObject;
		m_DescAttackLabelObj                = m_AnchorLObj.transform.Find("DescriptionUI/Desc/AttackTypeUI/LabelOffset/TitleLabel").gameObject;
		m_DescHeavyDefLabelObj              = m_AnchorLObj.transform.Find("DescriptionUI/Desc/HeavyDefUI/LabelOffset/TitleLabel").gameObject;
		m_DescMagicDefLabelObj              = m_AnchorLObj.transform.Find("DescriptionUI/Desc/MagicDefUI/LabelOffset/TitleLabel").gameObject;
		m_DescWeaponIconUIObj               = m_AnchorLObj.transform.Find("DescriptionUI/Desc/WeaponUI/WeaponIconUI").gameObject;
		m_DescWeaponItemSrcObj              = m_DescWeaponIconUIObj.transform.Find("WeaponItem").gameObject;		// Temp Obj

		m_ConditionUIObj                   	= m_AnchorLObj.transform.Find("ConditionUI").gameObject;
		m_ConditionBGSpriteObj              = m_AnchorLObj.transform.Find("ConditionUI/BGSprite").gameObject;
		m_ConditionContentsBGSpriteObj      = m_AnchorLObj.transform.Find("ConditionUI/Condition/BGSprite").gameObject;
		m_ConditionLabelObj                 = m_AnchorLObj.transform.Find("ConditionUI/Condition/LabelOffset/ConditionLabel").gameObject;
		m_ConditionTitleLabelObj            = m_AnchorLObj.transform.Find("ConditionUI/Title/LabelOffset/TitleLabel").gameObject;

		m_DeleteArmUIObj                    = m_AnchorLObj.transform.Find("DeleteArmUI").gameObject;
		// Delete-panel paths are relative to m_DeleteArmUIObj rather than the anchor.
		m_DeleteArmBGSpriteObj              = m_DeleteArmUIObj.transform.Find("BGSprite").gameObject;
		m_DeleteArmContentsBGSpriteObj      = m_DeleteArmUIObj.transform.Find("Contents/BGSprite").gameObject;
		m_DeleteArmTipLabelObj              = m_DeleteArmUIObj.transform.Find("TipUI/LabelOffset/TipLabel").gameObject;
		m_DeleteArmTitleLabelObj            = m_DeleteArmUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
		m_DeleteArmSliderObj                = m_DeleteArmUIObj.transform.Find("Contents/CountSlider").gameObject;
		m_DeleteArmInputObj                 = m_DeleteArmUIObj.transform.Find("Contents/CountInput").gameObject;
		m_DeleteArmOKBtnObj                 = m_DeleteArmUIObj.transform.Find("DeleteArmBtn").gameObject;
		m_DeleteArmOKLabelObj               = m_DeleteArmOKBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_DeleteArmCancelBtnObj             = m_DeleteArmUIObj.transform.Find("CancelBtn").gameObject;
		m_DeleteArmCancelLabelObj           = m_DeleteArmCancelBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		m_PropertiesBGSprite               	= m_PropertiesBGSpriteObj.GetComponent<UISprite>();
		m_AttackCountLabel                 	= m_AttackCountLabelObj.GetComponent<UILabel>();
		m_ArmorCountLabel                  	= m_ArmorCountLabelObj.GetComponent<UILabel>();
		m_HPCountLabel                     	= m_HPCountLabelObj.GetComponent<UILabel>();
		m_MovingCountLabel                 	= m_MovingCountLabelObj.GetComponent<UILabel>();
		m_ConvoyCountLabel                 	= m_ConvoyCountLabelObj.GetComponent<UILabel>();
		m_ReqFoodCountLabel                	= m_ReqFoodCountLabelObj.GetComponent<UILabel>();
		m_DeleteArmLabel                   	= m_DeleteArmLabelObj.GetComponent<UILabel>();

		m_DescBGSprite                      = m_DescBGSpriteObj          .GetComponent<UISprite>();
		m_DescContentsBGSprite              = m_DescContentsBGSpriteObj  .GetComponent<UISprite>();
		m_DescTitleLabel                    = m_DescTitleLabelObj        .GetComponent<UILabel>();
		m_DescWeaponLabel                   = m_DescWeaponLabelObj       .GetComponent<UILabel>();
		m_DescAttackLabel                   = m_DescAttackLabelObj       .GetComponent<UILabel>();
		m_DescHeavyDefLabel                 = m_DescHeavyDefLabelObj     .GetComponent<UILabel>();
		m_DescMagicDefLabel                 = m_DescMagicDefLabelObj     .GetComponent<UILabel>();
		
		m_ConditionBGSprite                 = m_ConditionBGSpriteObj         .GetComponent<UISprite>();
		m_ConditionContentsBGSprite         = m_ConditionContentsBGSpriteObj .GetComponent<UISprite>();
		m_ConditionLabel                    = m_ConditionLabelObj            .GetComponent<UILabel>();
		m_ConditionTitleLabel               = m_ConditionTitleLabelObj       .GetComponent<UILabel>();

		m_DeleteArmBGSprite                 = m_DeleteArmBGSpriteObj         .GetComponent<UISprite>();
		m_DeleteArmContentsBGSprite         = m_DeleteArmContentsBGSpriteObj .GetComponent<UISprite>();
		m_DeleteArmTipLabel                 = m_DeleteArmTipLabelObj         .GetComponent<UILabel>();
		m_DeleteArmTitleLabel               = m_DeleteArmTitleLabelObj       .GetComponent<UILabel>();
		m_DeleteArmSlider                   = m_DeleteArmSliderObj           .GetComponent<UISlider>();
		m_DeleteArmInput                    = m_DeleteArmInputObj            .GetComponent<UIInput>();
		m_DeleteArmOKLabel                  = m_DeleteArmOKLabelObj          .GetComponent<UILabel>();
		m_DeleteArmCancelLabel              = m_DeleteArmCancelLabelObj      .GetComponent<UILabel>();

		// Starting visibility: the delete button row and the delete panel are hidden. SetUIData
		// shows the button row again only for injured units.
		m_DeleteArmBtnUIObj.SetActive(false);
		m_DeleteArmUIObj.SetActive(false);
		m_DescWeaponItemSrcObj.SetActive(false);
	}

	/// <summary>
	/// The object is deactivated before the component is added and its inputs are assigned, and
	/// reactivated afterwards. This way the component's Unity callbacks run only after every field
	/// below is set.
	/// </summary>
	private void InitScripts()
	{
		m_ArmUnitProfileUIObj.SetActive(false);
		m_ArmUnitProfileUI                  = m_ArmUnitProfileUIObj.AddComponent<PopupCommonArmUnitProfileUI>();
		m_ArmUnitProfileUI.m_TerritoryData  = m_TerritoryData;
		m_ArmUnitProfileUI.m_ArmUnitData    = m_UnitData;
		m_ArmUnitProfileUI.m_ArmCorpsData   = m_ArmCorpsData;
		m_ArmUnitProfileUI.m_AdditionalCount = m_AdditionalCount;
		m_ArmUnitProfileUI.m_ProfileClickCallBack = null;
		m_ArmUnitProfileUIObj.SetActive(true);
	}

	/// <summary>
	/// Example with m_PopupWidth 800: the anchor moves to x -400, the property bar gets 580, the
	/// description and condition backgrounds get 760, their content backgrounds 730, and the
	/// condition label 700.
	/// </summary>
	private void DoStretch()
	{
		Vector3 p = m_AnchorLObj.transform.localPosition;
		p.x = -(m_PopupWidth / 2.0f);
		m_AnchorLObj.transform.localPosition = p;

		float barW = m_PopupWidth - 160.0f - 60.0f;		// Margin: (160 + 60) for Button
		// The properties block starts at a fixed x of 200 from the left anchor whatever the popup
		// width.
		float startX = 200.0f;
		p = m_PropertiesUIObj.transform.localPosition;
		p.x = startX;
		m_PropertiesUIObj.transform.localPosition = p;

		GL.Inst.StretchUIWidget(m_PropertiesBGSprite, barW);
		GL.Inst.StretchUIWidget(m_DescBGSprite, m_PopupWidth - 40.0f);
		GL.Inst.StretchUIWidget(m_DescContentsBGSprite, m_PopupWidth - (40.0f + 30.0f));
		GL.Inst.StretchUIWidget(m_ConditionBGSprite, m_PopupWidth - 40.0f);
		GL.Inst.StretchUIWidget(m_ConditionContentsBGSprite, m_PopupWidth - (40.0f + 30.0f));
		GL.Inst.StretchUIWidget(m_ConditionLabel, m_PopupWidth - 100.0f);
		GL.Inst.StretchUIWidget(m_DeleteArmBGSprite, m_PopupWidth - 40.0f);
		GL.Inst.StretchUIWidget(m_DeleteArmContentsBGSprite, m_PopupWidth - (40.0f + 30.0f));
	}
	
	private void SetUIData()
	{
		// Other delete types leave the button row hidden, so the delete panel can never be opened
		// for them.
		if ( m_ArmUnitDeleteType == GLEnum.ArmUnitDeleteType.InjuredUnit )
		{
			m_DeleteArmBtnUIObj.SetActive(true);
		}
		
		m_AttackCountLabel                  .text = StringUtil.GetCountString(COUNT_MAX, m_TerritoryData.GetUnitBuffAttackPoint(m_UnitData, false));
		m_ArmorCountLabel                   .text = StringUtil.GetCountString(COUNT_MAX, m_TerritoryData.GetUnitBuffArmorPoint(m_UnitData, false));
		m_HPCountLabel                      .text = StringUtil.GetCountString(COUNT_MAX, m_TerritoryData.GetUnitBuffHitPoint(m_UnitData, false));
		m_MovingCountLabel                  .text = StringUtil.GetCountString(COUNT_MAX, m_TerritoryData.GetUnitBuffMovingPoint(m_UnitData));
		m_ConvoyCountLabel                  .text = StringUtil.GetCountString(COUNT_MAX, m_TerritoryData.GetUnitBuffConvoyPoint(m_UnitData));
		// The food requirement is shown as at least 1, even when the buff calculation returns 0 or
		// less.
		m_ReqFoodCountLabel                 .text = StringUtil.GetCountString(COUNT_MAX, System.Math.Max(1L, m_TerritoryData.GetUnitBuffBattleReqFood(m_UnitData)));
		m_DeleteArmLabel                    .text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ArmUnitDelete);

		// Index 0 selects this popup's first tip string.
		m_DeleteArmTipLabel                 .text = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.ArmUnitProfilePopup, 0);
		m_DescTitleLabel                    .text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ArmUnitDetail);
		m_ConditionTitleLabel               .text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ArmUnitCondition);
		m_ConditionLabel                    .text = GetConditionText();
		m_DeleteArmTitleLabel               .text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ArmUnitDelete);
		m_DeleteArmOKLabel                  .text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ArmUnitDelete);
		m_DeleteArmCancelLabel              .text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Cancel);

		// These strings name the handler methods below, so renaming a handler means changing its
		// string here as well.
		GL.Inst.InstallButtonMsg(m_DeleteArmBtnObj, gameObject, "OnDeleteArmBtnClick");
		GL.Inst.InstallButtonMsg(m_DeleteArmOKBtnObj, gameObject, "OnDeleteArmOKBtnClick");
		GL.Inst.InstallButtonMsg(m_DeleteArmCancelBtnObj, gameObject, "OnDeleteArmCancelBtnClick");
		GL.Inst.InstallInputMsg(m_DeleteArmInputObj, gameObject, "OnCountInput");

		// Slider changes recompute the count from the slider position. Both submit and every input
		// change go through OnInputSubmit, which clamps the typed count again.
		m_DeleteArmSlider                   .onChange   = GL.Inst.GetEventDelegateList(this, "OnSliderValueChange");
		m_DeleteArmInput                    .onSubmit   = GL.Inst.GetEventDelegateList(this, "OnInputSubmit");
		m_DeleteArmInput                    .onChange   = GL.Inst.GetEventDelegateList(this, "OnInputSubmit");
	}
	
	/// <summary>
	/// Called from Start and from UpdateUIData, so each step here must be repeatable.
	/// </summary>
	private void SetDetailInfoUIData()
	{
		// Weapon
		m_DescWeaponLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ArmUnitWeapon);
		// The icon row starts where the printed label ends. Example: printed width 60 at scale 0.5
		// puts it 30 units right of the label's x.
		float labelW = m_DescWeaponLabel.printedSize.x * m_DescWeaponLabelObj.transform.localScale.x;
		Vector3 p = m_DescWeaponIconUIObj.transform.localPosition;
		p.x = m_DescWeaponLabelObj.transform.localPosition.x + labelW;
		m_DescWeaponIconUIObj.transform.localPosition = p;

		// This removes earlier icons; the hidden template is inactive, so GL.DestroyChildren keeps
		// it. UpdateUIData calls this method again, so without this step icons would pile up.
		GL.Inst.DestroyChildren(m_DescWeaponIconUIObj.transform);

		int iconCount = 0;

		// Each weapon clones the template and places it 25 units after the previous one, so the
		// third icon sits at x 50. The clone stays inactive while it is parented, scaled and given
		// its sprite, and is shown only at the end.
		foreach ( GLEnum.WeaponType weaponType in m_UnitData.GetWeaponDataList() )
		{
			GameObject item = Object.Instantiate<GameObject>(m_DescWeaponItemSrcObj);
			item.SetActive(false);
			item.transform.parent = m_DescWeaponIconUIObj.transform;
			item.transform.localScale = Vector3.one;
			Vector3 pos = Vector3.zero;
			pos.x = iconCount * 25.0f;
			item.transform.localPosition = pos;

			// The weapon data is used without a null check, so every listed weapon type needs a
			// matching entry.
			WeaponData weaponData = DM.Inst.GetWeaponData(weaponType);
			GameObject iconObj = item.transform.Find("IconSprite").gameObject;
			UISprite iconSprite  = iconObj.GetComponent<UISprite>();
			iconSprite.spriteName = weaponData.ProfileSpriteName;
			item.SetActive(true);
			iconCount ++;
		}

		// A unit whose attack type has no attack data shows the no-info symbol in place of a type
		// name.
		ArmAttackData attackData = DM.Inst.GetArmAttackData(m_UnitData.AttackType);
		string attackTypeName;

		if ( attackData != null )
		{
			attackTypeName = attackData.AttackTypeName;
		}
		else
		{
			attackTypeName = StringUtil.GetNoInfoSimbol();
		}

		// Attack Type
		m_DescAttackLabel           .text = string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ArmUnitAtkType),
			attackTypeName);
		// HeavyDef
		m_DescHeavyDefLabel         .text = string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ArmUnitHeavyDef),
			StringUtil.GetCountString(COUNT_MAX, m_TerritoryData.GetUnitBuffHeavyArmorPoint (null, m_UnitData, false, null, false)));
		// MagicDef
		m_DescMagicDefLabel         .text = string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ArmUnitMagicDef),
			StringUtil.GetCountString(COUNT_MAX, m_TerritoryData.GetUnitBuffMagicArmorPoint (null, m_UnitData, false, null, false)));
	}
	
	/// <summary>
	/// Resets the count to 0 and sets the limit to this unit type's count in the corps plus
	/// m_AdditionalCount. Example: 40 in the corps plus 5 additional gives 45. Because opening the
	/// delete panel calls this, every opening starts again from 0.
	/// </summary>
	private void SetSliderUIData()
	{
		m_Count				= 0;
		m_CountMax          = m_ArmCorpsData.GetArmUnitCount(m_UnitData.UnitType) + m_AdditionalCount;

		m_DeleteArmSlider.value = 0.0f;
		m_DeleteArmInput.keyboardType = UIInput.KeyboardType.NumberPad;	
		m_DeleteArmInput.value = m_Count.ToString();
		// An empty placeholder keeps the field showing the real value "0".
		m_DeleteArmInput.defaultText = string.Empty;
	}
	
	/// <summary>
	/// Joins the building and tech requirement texts, adding a line feed only when both are
	/// non-empty. Example: building "A" with empty tech gives "A"; both present gives A, a line
	/// feed, then the tech text.
	/// </summary>
	private string GetConditionText()
	{
		string buildingText = StringUtil.GetReqBuildingString(m_TerritoryData, m_UnitData.ReqBuildingDict);
		string techText = StringUtil.GetReqTechString(m_TerritoryData, m_UnitData.ReqTechDict, true);
		
		StringBuilder builder = new StringBuilder();
		builder.Append(buildingText);
		
		if (builder.ToString().Length > 0 && techText.Length > 0)
			builder.Append(StringUtil.GetLineFeedSimbol());
		
		builder.Append(techText);
		
		return builder.ToString();
	}

	/// <summary>
	/// 선택한 수량값에 대한 최소값과 최대값을 비교해 설정값을 구하고 각 UI에 표시한다.
	/// </summary>
	/// <param name="countValue">Count value.</param>
	/// <param name="clampMin">Clamp minimum.</param>
	/// <param name="clampMax">Clamp max.</param>
	private void SetResCount(string countValue, long clampMin, long clampMax)
	{
		// Examples with a limit of 45: "abc" becomes 0; "100" is clamped to 45 with the slider at
		// 1.0; "-5" is raised to 0; "20" gives a slider value of about 0.444. When the limit is 0
		// or less the slider is set straight to 0, which avoids dividing by zero.
		long tempValue = 0;

		if (!long.TryParse(countValue, out tempValue))
		{
			// Any text TryParse rejects, such as null, empty, non-digits or values beyond the long
			// range, falls back to the minimum.
			tempValue = clampMin;
		}

		// 주어진 범위에 맞게 안쪽값을 구한다.
		tempValue = System.Math.Max(clampMin, tempValue);
		// Max runs before Min, so if the minimum ever exceeded the maximum, the maximum would win.
		tempValue = System.Math.Min(clampMax, tempValue);
		
		// UI Slider 를 갱신한다.
		m_DeleteArmSlider.value = clampMax <= 0 ? 0.0f : (float)tempValue / (float)clampMax;

		// 수량을 변경했다.
		m_Count = tempValue;
		
		// UI Input 도 갱신한다.
		m_DeleteArmInput.value = m_Count.ToString();
		m_DeleteArmInput.defaultText = string.Empty;
		
		// 만일 입력값이 없을경우도 처리해준다.
		if (string.IsNullOrEmpty(countValue))
		{
			// For empty input the field stays blank instead of being filled with "0". The minimum
			// appears as placeholder text while m_Count holds the minimum.
			m_DeleteArmInput.value = string.Empty;
			m_DeleteArmInput.defaultText = clampMin.ToString();
		}
	}
	
	/// <summary>
	/// Maps the slider fraction onto the limit. Math.Round rounds halves to even, so 0.5 of 45
	/// (22.5) gives 22, while 0.7 of 45 (31.5) gives 32. Max keeps the result from going below
	/// zero.
	/// </summary>
	private void OnSliderValueChange()
	{
		float sliderValue = m_DeleteArmSlider.value;
		
		// 슬라이더가 크기만큼 최대 수량중 몇%인지 계산후 
		m_Count = System.Math.Max(0L, (long)System.Math.Round((double)sliderValue * (double)m_CountMax));
		m_DeleteArmInput.value = m_Count.ToString();
		m_DeleteArmInput.defaultText = string.Empty;
	}
	
	/// <summary>
	/// Receives the typed text directly from the input message installed in SetUIData, and applies
	/// the same clamping as a submit.
	/// </summary>
	private void OnCountInput(string text)
	{
		SetResCount(text, COUNT_MIN, m_CountMax);
	}
	
	/// <summary>
	/// Reads the input's current text, because the event delegate passes no argument.
	/// </summary>
	private void OnInputSubmit()
	{
		SetResCount(m_DeleteArmInput.value, COUNT_MIN, m_CountMax);
	}

	/// <summary>
	/// Swaps the description and requirement views for the delete panel. SetSliderUIData then
	/// resets the count to 0 and recomputes the limit.
	/// </summary>
	private void OnDeleteArmBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		m_DeleteArmUIObj.SetActive(true);
		m_DeleteArmBtnUIObj.SetActive(false);
		m_DescUIObj.SetActive(false);
		m_ConditionUIObj.SetActive(false);
		SetSliderUIData();
	}

	private void OnDeleteArmOKBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		
		// A count of zero only plays the click sound; no confirmation is shown and nothing is
		// sent.
		if ( m_Count < 1L )
		{
			return;
		}

		string	format      = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ArmUnitDeleteMessage);
		// The name and formatted count fill the localized message's two placeholders.
		string msg          = string.Format(format, m_UnitData.Name, StringUtil.GetCountString(UNIT_COUNT_MAX, m_Count));
		GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.ArmUnitDeleteTitle, msg, OnDeleteArmOKBtnClickCallBack);
	}

	/// <summary>
	/// Cancelling the confirmation only plays the sound. Confirming shows the loading popup and
	/// sends the count held at that moment.
	/// </summary>
	private void OnDeleteArmOKBtnClickCallBack(bool isOK)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		
		if ( isOK == false )
		{
			return;
		}
		
		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.DeleteArmUnit(m_ArmUnitDeleteType, m_UnitData.UnitType, m_Count, DeleteArmUnitCallBack);
	}

	/// <summary>
	/// Restores the views hidden by OnDeleteArmBtnClick. The count is not cleared here, because the
	/// next opening resets it anyway.
	/// </summary>
	private void OnDeleteArmCancelBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		m_DeleteArmUIObj.SetActive(false);
		m_DeleteArmBtnUIObj.SetActive(true);
		m_DescUIObj.SetActive(true);
		m_ConditionUIObj.SetActive(true);
	}
	
	/// <summary>
	/// The loading popup is hidden only inside the branch taken when CheckNTCommonCBData returns
	/// true. Result code 0 reports success and closes the owning popup. Code 1 shows an
	/// invalid-target alert. Code 2 shows the same alert but continues in
	/// InvalidShrineAlertCallBack. Any other code shows the generic no-result-code alert.
	/// </summary>
	private void DeleteArmUnitCallBack(CommonCBData cbData)			
	{
		if ( GL.Inst.CheckNTCommonCBData(cbData) )
		{
			GL.Inst.HideLoadingPopup();
			DeleteArmUnitCBData netResponse = cbData as DeleteArmUnitCBData;
			
			switch ( netResponse.DeleteResCode )
			{
				case 0:	// 유닛삭제에 성공했을 경우
				{
					string	format      = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ArmUnitDeleteSucceedMessage);
					// Here the count is passed as a raw number, whereas the confirmation text
					// formats it through GetCountString.
					string	msg         = string.Format(format, m_UnitData.Name, m_Count);
					GL.Inst.ShowInstantMessage(msg);
					m_ArmUnitProfilePopup.ClosePopup();
				}
				break;

				case 1:
				{
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
				}
				break;
				
				case 2:	// 내도시가 더이상 내도시가 아닐경우->내 영지 목록으로 돌아가야한다.
				{
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage, InvalidShrineAlertCallBack);
				}
				break;
				
				default:
				{
					GL.Inst.ShowNoResCodeAlertPopup();
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// The ok argument is not read, so the same follow-up runs however the alert is closed. Only a
	/// shrine territory makes the user's primary territory current again.
	/// </summary>
	private void InvalidShrineAlertCallBack(bool ok)
	{
		if (m_TerritoryData.IsShrine)
			GL.Inst.RequestSetCurrentTerritory(m_TerritoryData.UserInfoData.PrimaryTerritoryID);
	}
}
