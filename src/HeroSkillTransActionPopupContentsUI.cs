/*
 * Runs a popup that moves a skill from one hero's slot to another hero's slot, paid in gold or
 * diamonds. Start wires up the prefab's children, fills both profile cards and skill icons, and
 * shows the Ready cost text. The caller must assign the public fields before Start runs. OK runs
 * local checks, then sends the request. Its callback stores m_ResultType and plays a merge
 * animation. When that finishes, ShowEffectPhaseTwo branches to the Perfect, Success or Fail
 * ending. Whether the owning popup may close is held in its m_CanClose and m_CanParentClose flags,
 * which this code clears for the request and sets again on each outcome.
 */
using UnityEngine;
using System.Collections;
public class HeroSkillTransActionPopupContentsUI : MonoBehaviour {
	/// <summary>
	/// Passed as the first argument to StringUtil.GetCountString, together with the gold or diamond
	/// cost, when the Ready text is built.
	/// </summary>
	private const int COUNT_MAX = 9999999;
	/// <summary>
	/// SetUIData reads m_TerritoryData.UserInfoData.NickName with no null check, so these public
	/// fields must be set before Start.
	/// </summary>
	public TerritoryData m_TerritoryData;
	/// <summary>
	/// Source hero and its skill. In the Perfect ending its icon is copied onto the target's slot,
	/// and it is the hero whose delete lock, corps membership and held item OK checks.
	/// </summary>
	public TerritoryHeroData m_TransHeroData;
	public TerritoryHeroData m_TargetHeroData;
	public HeroSkillData m_TransSkillData;
	public HeroSkillData m_TargetSkillData;
	/// <summary>
	/// Slot indexes sent to the server with each hero's HiredID. m_TransSlotID is also used to
	/// re-read the source hero's skill after a Perfect result.
	/// </summary>
	public int m_TransSlotID;
	public int m_TargetSlotID;
	public ManageInfoData.SkillTransPaymentData m_SelectedPaymentData;
	/// <summary>
	/// Gold or Diamond decides the Ready text and icon, the spent-resource effect, and whether OK
	/// skips the corps and item checks. Diamond skips both.
	/// </summary>
	public GLEnum.SkillTransPayType m_SelectedPaymentType;
	/// <summary>
	/// Owning popup: this code closes it and toggles its m_CanClose and m_CanParentClose flags.
	/// </summary>
	public HeroSkillTransActionPopup m_HeroSkillTransActionPopup;

	private GameObject m_AnchorMObj;
	private GameObject m_TitleLabelObj;
	private GameObject m_PopupUIObj;
	private GameObject m_HeroUIObj;
	private GameObject m_TransProfileUIParentObj;
	private GameObject m_TransProfileUIObj;
	private GameObject m_TransHeroRibbonLabelObj;
	private GameObject m_TargetProfileUIParentObj;
	private GameObject m_TargetProfileUIObj;
	private GameObject m_SkillUIObj;
	private GameObject m_TransSkillObj;
	private GameObject m_TransSkillSpriteObj;
	private GameObject m_TargetSkillObj;
	private GameObject m_TargetSkillSpriteObj;
	private GameObject m_SkillUIArrowUIObj;
	private GameObject m_SkillUIArrowUISprite1Obj;
	private GameObject m_SkillUIArrowUISprite2Obj;
	private GameObject m_SkillUIArrowUISprite3Obj;
	private GameObject m_SkillUIArrowUISprite4Obj;
	private GameObject m_SkillUIArrowUISprite5Obj;
	private GameObject m_SkillUIMainLabelObj;
	private GameObject m_SkillUISuccessSpriteObj;
	private GameObject m_SkillUIFailSpriteObj;
	private GameObject m_TextUIObj;
	private GameObject m_TextUIMainTextObj;
	private GameObject m_TextUIResultTextObj;
	private GameObject m_TextUIGoldIconObj;
	private GameObject m_TextUIDiaIconObj;
	private GameObject m_OKBtnObj;
	private GameObject m_OKBtnLabelObj;
	private GameObject m_CancelBtnObj;
	private GameObject m_CancelBtnLabelObj;
	private GameObject m_ResetBtnObj;
	private GameObject m_ResetBtnLabelObj;
	private GameObject m_EndBtnObj;
	private GameObject m_EndBtnLabelObj;
	private GameObject m_EffectUIObj;
	private GameObject m_EffectUIElecticSrcObj;
	private GameObject m_EffectUISmokeSrcObj;
	private GameObject m_EffectUIFireworkSrcObj;
	private GameObject m_EffectUIFailSrcObj;

	private PopupCommonHeroProfileUI m_TransProfileUI;
	private PopupCommonHeroProfileUI m_TargetProfileUI;
	private UISprite m_TransSkillSprite;
	private UISprite m_TargetSkillSprite;
	private UISprite m_SkillUIArrowUISprite1;
	private UISprite m_SkillUIArrowUISprite2;
	private UISprite m_SkillUIArrowUISprite3;
	private UISprite m_SkillUIArrowUISprite4;
	private UISprite m_SkillUIArrowUISprite5;
	private UILabel m_TitleLabel;
	private UILabel m_TransHeroRibbonLabel;
	private UILabel m_TextUIMainText;
	private UILabel m_TextUIResultText;
	private UILabel m_SkillUIMainLabel;
	private UILabel m_OKBtnLabel;
	private UILabel m_CancelBtnLabel;
	private UILabel m_EndBtnLabel;
	private UILabel m_ResetBtnLabel;

	private UIAtlas m_SkillIconAtlas;

	/// <summary>
	/// Layout positions captured once in FindGameObjects, before any tween moves the objects.
	/// ResetUIData and the return tweens of the Perfect and Fail endings move the cards and icons
	/// back to these.
	/// </summary>
	private Vector3 m_TransCardPosition;
	private Vector3 m_TargetCardPosition;
	private Vector3 m_TransSkillPosition;
	private Vector3 m_TargetSkillPosition;

	/// <summary>
	/// Half of this, 0.25s, is the base length of most tweens; the target card's spin uses the full
	/// 0.5s.
	/// </summary>
	private float m_AniDuration = 0.5f;
	/// <summary>
	/// Cleared to None before each request and set by the server callback before ShowEffect.
	/// ShowEffectPhaseTwo reads it, and any value other than Perfect or Success plays the fail
	/// ending.
	/// </summary>
	private GLEnum.HeroSkillTransState m_ResultType;

	// Use this for initialization
	void Start () {
		m_ResultType = GLEnum.HeroSkillTransState.None;
		// The order matters: SetUIData and SetTextUIData use the labels, sprites and objects that
		// FindGameObjects looks up.
		FindGameObjects ();
		InitScripts ();
		SetUIData ();
		SetTextUIData (GLEnum.HeroSkillTransState.Ready);
	}

	/// <summary>
	/// Every path must exist in the prefab. Transform.Find returns null for a missing child, and
	/// reading .gameObject on it then throws.
	/// </summary>
	private void FindGameObjects() {
		m_AnchorMObj = transform.Find ("Anchor_MM/Offset/Anchor_M").gameObject;
		m_TitleLabelObj = m_AnchorMObj.transform.Find ("TitleUI/LabelOffset/TitleLabel").gameObject;
		m_PopupUIObj = m_AnchorMObj.transform.Find ("PopupUI").gameObject;
		m_HeroUIObj = m_PopupUIObj.transform.Find ("HeroUI").gameObject;
		m_TransProfileUIParentObj = m_HeroUIObj.transform.Find ("TransProfileUI").gameObject;
		// The profile UI object returned here is the one SetUIData later adds the
		// PopupCommonHeroProfileUI component to. Its sibling RibbonLabel is found under the same
		// parent.
		m_TransProfileUIObj = GL.Inst.LoadCommonHeroProfileUI (m_TransProfileUIParentObj);
		m_TransHeroRibbonLabelObj = m_TransProfileUIParentObj.transform.Find ("LabelOffset/RibbonLabel").gameObject;
		m_TargetProfileUIParentObj = m_HeroUIObj.transform.Find ("TargetProfileUI").gameObject;
		m_TargetProfileUIObj = GL.Inst.LoadCommonHeroProfileUI (m_TargetProfileUIParentObj);
		m_SkillUIObj = m_PopupUIObj.transform.Find ("SkillUI").gameObject;
		m_TransSkillObj = m_SkillUIObj.transform.Find ("TransSkill").gameObject;
		m_TransSkillSpriteObj = m_SkillUIObj.transform.Find ("TransSkill/Slot00").gameObject;
		m_TargetSkillObj = m_SkillUIObj.transform.Find ("TargetSkill").gameObject;
		m_TargetSkillSpriteObj = m_SkillUIObj.transform.Find ("TargetSkill/Slot00").gameObject;
		m_SkillUIArrowUIObj = m_SkillUIObj.transform.Find ("ArrowUI").gameObject;
		m_SkillUIArrowUISprite1Obj = m_SkillUIArrowUIObj.transform.Find ("ArrowSprite01").gameObject;
		m_SkillUIArrowUISprite2Obj = m_SkillUIArrowUIObj.transform.Find ("ArrowSprite02").gameObject;
		m_SkillUIArrowUISprite3Obj = m_SkillUIArrowUIObj.transform.Find ("ArrowSprite03").gameObject;
		m_SkillUIArrowUISprite4Obj = m_SkillUIArrowUIObj.transform.Find ("ArrowSprite04").gameObject;
		m_SkillUIArrowUISprite5Obj = m_SkillUIArrowUIObj.transform.Find ("ArrowSprite05").gameObject;
		m_SkillUIMainLabelObj = m_SkillUIObj.transform.Find ("LabelOffset/MainLabel").gameObject;
		m_SkillUISuccessSpriteObj = m_SkillUIObj.transform.Find ("ResultUI/SuccessSprite").gameObject;
		m_SkillUIFailSpriteObj = m_SkillUIObj.transform.Find ("ResultUI/FailSprite").gameObject;
		m_TextUIObj = m_PopupUIObj.transform.Find ("TextUI").gameObject;
		m_TextUIMainTextObj = m_TextUIObj.transform.Find ("LabelOffset/MainLabel").gameObject;
		m_TextUIResultTextObj = m_TextUIObj.transform.Find ("LabelOffset/ResultLabel").gameObject;
		m_TextUIGoldIconObj = m_TextUIObj.transform.Find ("GoldIconSprite").gameObject;
		m_TextUIDiaIconObj = m_TextUIObj.transform.Find ("DiaIconSprite").gameObject;
		m_OKBtnObj = m_PopupUIObj.transform.Find ("ButtonUI/OKBtn").gameObject;
		m_OKBtnLabelObj = m_OKBtnObj.transform.Find ("LabelOffset/BtnLabel").gameObject;
		m_CancelBtnObj = m_PopupUIObj.transform.Find ("ButtonUI/CancelBtn").gameObject;
		m_CancelBtnLabelObj = m_CancelBtnObj.transform.Find ("LabelOffset/BtnLabel").gameObject;
		m_EndBtnObj = m_PopupUIObj.transform.Find ("ButtonUI/EndBtn").gameObject;
		m_EndBtnLabelObj = m_EndBtnObj.transform.Find ("LabelOffset/BtnLabel").gameObject;
		m_ResetBtnObj = m_PopupUIObj.transform.Find ("ButtonUI/ResetBtn").gameObject;
		m_ResetBtnLabelObj = m_ResetBtnObj.transform.Find ("LabelOffset/BtnLabel").gameObject;
		m_EffectUIObj = m_PopupUIObj.transform.Find ("EffectUI").gameObject;
		m_EffectUIElecticSrcObj = m_EffectUIObj.transform.Find ("ElectricticyBallEffect").gameObject;
		m_EffectUISmokeSrcObj = m_EffectUIObj.transform.Find ("SmokeEffect").gameObject;
		m_EffectUIFireworkSrcObj = m_EffectUIObj.transform.Find ("FireworkEffect").gameObject;
		m_EffectUIFailSrcObj = m_EffectUIObj.transform.Find ("FailEffect").gameObject;

		m_TitleLabel = m_TitleLabelObj.GetComponent<UILabel> ();
		m_TransHeroRibbonLabel = m_TransHeroRibbonLabelObj.GetComponent<UILabel> ();
		m_SkillUIMainLabel = m_SkillUIMainLabelObj.GetComponent<UILabel> ();
		m_TextUIMainText = m_TextUIMainTextObj.GetComponent<UILabel> ();
		m_TextUIResultText = m_TextUIResultTextObj.GetComponent<UILabel> ();
		m_OKBtnLabel = m_OKBtnLabelObj.GetComponent<UILabel> ();
		m_CancelBtnLabel = m_CancelBtnLabelObj.GetComponent<UILabel> ();
		m_EndBtnLabel = m_EndBtnLabelObj.GetComponent<UILabel> ();
		m_ResetBtnLabel = m_ResetBtnLabelObj.GetComponent<UILabel> ();

		m_SkillIconAtlas = GL.Inst.LoadResMgrHeroSkillIconAtlas ();
		m_TransSkillSprite = m_TransSkillSpriteObj.GetComponent<UISprite> ();
		m_TargetSkillSprite = m_TargetSkillSpriteObj.GetComponent<UISprite> ();
		m_SkillUIArrowUISprite1 = m_SkillUIArrowUISprite1Obj.GetComponent<UISprite> ();
		m_SkillUIArrowUISprite2 = m_SkillUIArrowUISprite2Obj.GetComponent<UISprite> ();
		m_SkillUIArrowUISprite3 = m_SkillUIArrowUISprite3Obj.GetComponent<UISprite> ();
		m_SkillUIArrowUISprite4 = m_SkillUIArrowUISprite4Obj.GetComponent<UISprite> ();
		m_SkillUIArrowUISprite5 = m_SkillUIArrowUISprite5Obj.GetComponent<UISprite> ();
		// The icon atlas is assigned only when it loaded; otherwise both skill sprites keep
		// whatever atlas the prefab gave them.
		if (m_SkillIconAtlas != null) {
			m_TransSkillSprite.atlas = m_SkillIconAtlas;
			m_TargetSkillSprite.atlas = m_SkillIconAtlas;
		}

		// Result sprites, the End and Reset buttons and the currency icons stay hidden until a
		// state needs them. The effect sources stay inactive because the coroutines clone them and
		// activate only the clones.
		m_TextUIGoldIconObj.SetActive (false);
		m_TextUIDiaIconObj.SetActive (false);
		m_SkillUISuccessSpriteObj.SetActive (false);
		m_SkillUIFailSpriteObj.SetActive (false);
		m_EndBtnObj.SetActive (false);
		m_ResetBtnObj.SetActive (false);
		m_EffectUIElecticSrcObj.SetActive(false);
		m_EffectUISmokeSrcObj.SetActive(false);
		m_EffectUIFireworkSrcObj.SetActive(false);
		m_EffectUIFailSrcObj.SetActive(false);

		// The source icon is drawn one depth above the target icon, so it covers the target when
		// both slide inward. ShowPerfectEffect swaps this order once the target holds the moved
		// skill.
		m_TransSkillSprite.depth = m_TargetSkillSprite.depth + 1;
		m_TransCardPosition = m_TransProfileUIParentObj.transform.localPosition;
		m_TargetCardPosition = m_TargetProfileUIParentObj.transform.localPosition;
		m_TransSkillPosition = m_TransSkillObj.transform.localPosition;
		m_TargetSkillPosition = m_TargetSkillObj.transform.localPosition;
	}

	private void InitScripts() {
		// Clicks are routed by method name, so these strings must stay in step with the handler
		// names below.
		GL.Inst.InstallButtonMsg (m_OKBtnObj, gameObject, "OnOKBtnClick");
		GL.Inst.InstallButtonMsg (m_CancelBtnObj, gameObject, "OnCancelBtnClick");
		GL.Inst.InstallButtonMsg (m_EndBtnObj, gameObject, "OnEndBtnClick");
		GL.Inst.InstallButtonMsg (m_ResetBtnObj, gameObject, "OnResetBtnClick");
	}

	private void SetUIData() {
		m_TransHeroRibbonLabel.text = GL.Inst.LocalStringMgr.GetButtonString (GLEnum.ButtonStringType.HeroSkillTransSelectHero);
		m_OKBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString (GLEnum.ButtonStringType.OK);
		m_CancelBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString (GLEnum.ButtonStringType.Cancel);
		// The End and Reset buttons both use the OK caption.
		m_EndBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString (GLEnum.ButtonStringType.OK);
		m_ResetBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString (GLEnum.ButtonStringType.OK);

		// The card is deactivated while the component is added and configured. Unity defers Awake
		// and OnEnable on inactive objects, so they run only after these fields are set.
		m_TransProfileUIObj.SetActive (false);
		m_TransProfileUI = m_TransProfileUIObj.AddComponent<PopupCommonHeroProfileUI> ();
		m_TransProfileUI.m_TerritoryData = m_TerritoryData;
		m_TransProfileUI.m_HeroUnitData = m_TransHeroData;
		m_TransProfileUI.m_UserNickName = m_TerritoryData.UserInfoData.NickName;
		// m_IsStarSpace is set only on the source card; the target card keeps the component's
		// default.
		m_TransProfileUI.m_IsStarSpace = true;
		m_TransProfileUI.m_ProfileClickCallBack = m_TransProfileUI.ShowProfilePopup;
		m_TransProfileUIObj.SetActive (true);

		m_TargetProfileUIObj.SetActive (false);
		m_TargetProfileUI = m_TargetProfileUIObj.AddComponent<PopupCommonHeroProfileUI> ();
		m_TargetProfileUI.m_TerritoryData = m_TerritoryData;
		m_TargetProfileUI.m_HeroUnitData = m_TargetHeroData;
		m_TargetProfileUI.m_UserNickName = m_TerritoryData.UserInfoData.NickName;
		m_TargetProfileUI.m_ProfileClickCallBack = m_TargetProfileUI.ShowProfilePopup;
		m_TargetProfileUIObj.SetActive (true);

		// A missing skill, or a sprite name the atlas doesn't contain, falls back to the
		// "Skill_None" sprite.
		if (m_TransSkillData == null) {
			m_TransSkillSprite.spriteName = "Skill_None";
		} else {
			m_TransSkillSprite.spriteName = GL.Inst.HasAtlasSprite (m_SkillIconAtlas, m_TransSkillData.ProfileSpriteName) ? m_TransSkillData.ProfileSpriteName : "Skill_None";
		}
		if (m_TargetSkillData == null) {
			m_TargetSkillSprite.spriteName = "Skill_None";
		} else {
			m_TargetSkillSprite.spriteName = GL.Inst.HasAtlasSprite (m_SkillIconAtlas, m_TargetSkillData.ProfileSpriteName) ? m_TargetSkillData.ProfileSpriteName : "Skill_None";
		}
	}

	/// <summary>
	/// Profile clicks are turned off while a request and its animation run. Every result ending and
	/// the error callback turn them back on with true.
	/// </summary>
	private void ChangeProfileClickState(bool ok) {
		if (ok) {
			m_TransProfileUI.m_ProfileClickCallBack = m_TransProfileUI.ShowProfilePopup;
			m_TargetProfileUI.m_ProfileClickCallBack = m_TargetProfileUI.ShowProfilePopup;
		} else {
			m_TransProfileUI.m_ProfileClickCallBack = null;
			m_TargetProfileUI.m_ProfileClickCallBack = null;
		}
	}

	/// <summary>
	/// Both currency icons are hidden and the result text is shown first, so an icon from an
	/// earlier state never lingers. Only Ready reshows an icon. The Perfect, Success and Fail
	/// branches leave the skill main label as ShowEffect left it, which is hidden.
	/// </summary>
	private void SetTextUIData(GLEnum.HeroSkillTransState state) {
		m_TextUIGoldIconObj.SetActive (false);
		m_TextUIDiaIconObj.SetActive (false);
		m_TextUIResultTextObj.SetActive (true);

		switch (state) {
		case GLEnum.HeroSkillTransState.Ready:
			m_TitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString (GLEnum.ButtonStringType.SkillTrans);
			m_SkillUIMainLabelObj.SetActive (true);
			// Only the Gold and Diamond payment types fill the Ready text. Any other type sets
			// just the title and main label visibility.
			if (m_SelectedPaymentType == GLEnum.SkillTransPayType.Gold) {
				// The server's success probability is shown as a whole percent rounded down. For
				// example, 0.357 becomes 35.7, which floors to 35, giving "35%".
				m_SkillUIMainLabel.text = string.Format ("{0}{1}", (Mathf.Floor (DM.Inst.ManageData.SkillTransSuccessProb * 100)).ToString (), StringUtil.GetPercentSimbol ());
				m_TextUIMainText.text = string.Format (GL.Inst.LocalStringMgr.GetMessageString (GLEnum.MessageStringType.HeroSkillTransUseGoldMessage), StringUtil.GetCountString (COUNT_MAX, m_SelectedPaymentData.GoldCount));
				m_TextUIResultText.text = string.Format (GL.Inst.LocalStringMgr.GetMessageString (GLEnum.MessageStringType.HeroSkillTransGoldMessage), DM.Inst.GetHeroUnitName (m_TransHeroData, m_TerritoryData.UserInfoData.NickName));
				Vector2 goldIconPos = Vector2.zero;
				// The icon's x is minus half the label's scaled printed width, minus another 20.
				// For example, a printed width of 200 at scale 1 gives -(100 + 20) = -120, which
				// puts the icon 20 units left of the half-width mark.
				goldIconPos.x -= ((m_TextUIMainText.printedSize.x * m_TextUIMainText.transform.localScale.x) / 2) + 20f;
				m_TextUIGoldIconObj.transform.localPosition = goldIconPos;
				m_TextUIGoldIconObj.SetActive (true);
			} else if (m_SelectedPaymentType == GLEnum.SkillTransPayType.Diamond) {
				// Diamond payment always shows a fixed 100% instead of the server probability.
				m_SkillUIMainLabel.text = string.Format ("100{0}", StringUtil.GetPercentSimbol ());
				m_TextUIMainText.text = string.Format (GL.Inst.LocalStringMgr.GetMessageString (GLEnum.MessageStringType.HeroSkillTransUseDiaMessage), StringUtil.GetCountString (COUNT_MAX, m_SelectedPaymentData.DiamondCount));
				m_TextUIResultText.text = string.Format (GL.Inst.LocalStringMgr.GetMessageString (GLEnum.MessageStringType.HeroSkillTransDiaMessage), DM.Inst.GetHeroUnitName (m_TransHeroData, m_TerritoryData.UserInfoData.NickName));
				Vector2 dia = Vector2.zero;
				dia.x -= ((m_TextUIMainText.printedSize.x * m_TextUIMainText.transform.localScale.x) / 2) + 20f;
				m_TextUIDiaIconObj.transform.localPosition = dia;
				m_TextUIDiaIconObj.SetActive (true);
			}
			break;
		case GLEnum.HeroSkillTransState.Perfect:
			m_TitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString (GLEnum.ButtonStringType.HeroSkillTransPerfect);
			m_TextUIMainText.text = GL.Inst.LocalStringMgr.GetMessageString (GLEnum.MessageStringType.HeroSkillTransPerfectMessage);
			m_TextUIResultText.text = GL.Inst.LocalStringMgr.GetMessageString (GLEnum.MessageStringType.HeroSkillTransHeroCardRemainMessage);
			break;
		case GLEnum.HeroSkillTransState.Success:
			m_TitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString (GLEnum.ButtonStringType.HeroSkillTransSuccess);
			m_TextUIMainText.text = GL.Inst.LocalStringMgr.GetMessageString (GLEnum.MessageStringType.HeroSkillTransSuccessMessage);
			m_TextUIResultText.text = GL.Inst.LocalStringMgr.GetMessageString (GLEnum.MessageStringType.HeroSkillTransHeroCardRemoveMessage);
			break;
		case GLEnum.HeroSkillTransState.Fail:
			m_TitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString (GLEnum.ButtonStringType.HeroSkillTransFail);
			m_TextUIMainText.text = string.Empty;
			m_TextUIResultText.text = GL.Inst.LocalStringMgr.GetMessageString (GLEnum.MessageStringType.HeroSkillTransFailMessage);
			break;
		}
	}

	/// <summary>
	/// Checks run in this order and each stops the request. A delete-locked source hero is refused.
	/// A corps hero is refused unless paying in diamonds. A hero holding an item needs
	/// confirmation, again unless paying in diamonds.
	/// </summary>
	private void OnOKBtnClick() {
		if (m_TransHeroData.IsDeleteLock) {
			GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.CantLockHeroTitle, GLEnum.MessageStringType.CantLockHeroMessage);
			return;
		}

		if (m_TerritoryData.IsHeroCorpsData (m_TransHeroData.HiredID) == true && m_SelectedPaymentType != GLEnum.SkillTransPayType.Diamond) {
			GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.CorpsHeroTitle, GLEnum.MessageStringType.CorpsHeroSkillTransErrorMessage);
			return;
		}

		if (m_TransHeroData.HaveItem && (m_SelectedPaymentType != GLEnum.SkillTransPayType.Diamond)) {
			// OnOKBtnClick returns at once here; the request is sent later from this callback, and
			// only if the player confirms.
			GL.Inst.ShowConfirmPopup (GLEnum.MessageStringType.ItemWarningTitle, GLEnum.MessageStringType.ItemWarningHeroItem, (isOK) => {
				if (isOK) {
					CallHeroSkillTrans ();
				}
			});
			return;
		}
		CallHeroSkillTrans ();
	}

	/// <summary>
	/// Closing is blocked, profile clicks are disabled and the old result is cleared before the
	/// request goes out. The reply arrives in HeroSkillTransmissionCallBack. The target hero's
	/// HiredID and slot are sent before the source's.
	/// </summary>
	private void CallHeroSkillTrans() {
		m_HeroSkillTransActionPopup.m_CanClose = false;
		ChangeProfileClickState (false);
		m_ResultType = GLEnum.HeroSkillTransState.None;
		GL.Inst.ShowLoadingPopup ();
		GL.Inst.HttpNetMgr.HeroSkillTransmission (
			m_TargetHeroData.HiredID, m_TargetSlotID, 
			m_TransHeroData.HiredID, m_TransSlotID,
			m_SelectedPaymentType, 
			HeroSkillTransmissionCallBack
		);
	}

	private void OnCancelBtnClick() {
		m_HeroSkillTransActionPopup.ClosePopup ();
	}

	private void OnEndBtnClick() {
		m_HeroSkillTransActionPopup.ClosePopup ();
	}

	/// <summary>
	/// Reset is shown only after a failed attempt; it restores the Ready layout so OK can be
	/// pressed again.
	/// </summary>
	private void OnResetBtnClick() {
		ResetUIData ();
	}

	/// <summary>
	/// Phase one of the result animation, played the same way for every outcome. The source card
	/// spins 360 degrees and slides to x 0 in 0.25s, then hides. The target card slides in the same
	/// 0.25s but spins -720 degrees over 0.5s. That spin's finish calls ShowEffectPhaseTwo.
	/// </summary>
	private void ShowEffect() {
		m_OKBtnObj.SetActive (false);
		m_CancelBtnObj.SetActive (false);
		m_SkillUIMainLabelObj.SetActive (false);
		// This uses the currency icon's world position, which is set by the Ready text state.
		ShowResourceUseEffect (m_SelectedPaymentType);
		float parallelDuration = m_AniDuration / 2;

		TweenRotation transRotation = m_TransProfileUIParentObj.AddComponent<TweenRotation> ();
		transRotation.from = Vector3.zero;
		transRotation.to = new Vector3 (0f, 360f, 0f);
		transRotation.style = UITweener.Style.Once;
		transRotation.duration = parallelDuration;

		// Vector3 is a value type, so `from` keeps the current position and only the later copy,
		// with x set to 0, becomes `to`.
		Vector3 transTargetManagePos = m_TransProfileUIParentObj.transform.localPosition;
		TweenPosition transCardMove = m_TransProfileUIParentObj.AddComponent<TweenPosition> ();
		transCardMove.from = transTargetManagePos;
		transTargetManagePos.x = 0;
		transCardMove.to = transTargetManagePos;
		transCardMove.duration = parallelDuration;
		transCardMove.eventReceiver = gameObject;
		transCardMove.callWhenFinished = "HideTransHeroUI";

		Vector3 targetTargetManagePos = m_TargetProfileUIParentObj.transform.localPosition;
		TweenPosition targetCardMove = m_TargetProfileUIParentObj.AddComponent<TweenPosition> ();
		targetCardMove.from = targetTargetManagePos;
		targetTargetManagePos.x = 0;
		targetCardMove.to = targetTargetManagePos;
		targetCardMove.duration = parallelDuration;

		TweenRotation targetRotation = m_TargetProfileUIParentObj.AddComponent<TweenRotation> ();
		targetRotation.from = Vector3.zero;
		targetRotation.to = new Vector3 (0f, -720f, 0f);
		targetRotation.style = UITweener.Style.Once;
		targetRotation.duration = parallelDuration * 2;

		// The electric effect is shown for parallelDuration, which is 0.25s, and then destroyed.
		StartCoroutine (SkillTransHeroFXEffect(parallelDuration));

		Vector3 transSkillPos = m_TransSkillObj.transform.localPosition;
		TweenPosition transSkillMove = m_TransSkillObj.AddComponent<TweenPosition> ();
		transSkillMove.from = transSkillPos;
		transSkillPos.x = 0;
		transSkillMove.to = transTargetManagePos;
		transSkillMove.duration = parallelDuration;

		Vector3 targetSkillPos= m_TargetSkillObj.transform.localPosition;
		TweenPosition targetSkillMove = m_TargetSkillObj.AddComponent<TweenPosition> ();
		targetSkillMove.from = targetSkillPos;
		targetSkillPos.x = 0;
		targetSkillMove.to = targetTargetManagePos;
		targetSkillMove.duration = parallelDuration;

		// With parallelDuration at 0.25, aniScale is 150 / 0.25 = 600. The delays are 33/600 ≈
		// 0.055s, 65/600 ≈ 0.108s and 97/600 ≈ 0.162s, and each fade lasts 46/600 ≈ 0.077s.
		float aniScale = 150f / parallelDuration;
		float startDelay01 = 33f / aniScale;
		float startDelay02= 65f / aniScale;
		float startDelay03 = 97f / aniScale;
		float fadeDuration = 46f / aniScale;

		// The arrows fade out from the outside in: sprites 1 and 5 first, then 2 and 4, then 3.
		TweenAlpha skillArrowAlpha01 = m_SkillUIArrowUISprite1Obj.AddComponent<TweenAlpha> ();
		skillArrowAlpha01.delay = startDelay01;
		skillArrowAlpha01.duration = fadeDuration;
		skillArrowAlpha01.from = 1f;
		skillArrowAlpha01.to = 0f;
		TweenAlpha skillArrowAlpha02 = m_SkillUIArrowUISprite5Obj.AddComponent<TweenAlpha> ();
		skillArrowAlpha02.delay = startDelay01;
		skillArrowAlpha02.duration = fadeDuration;
		skillArrowAlpha02.from = 1f;
		skillArrowAlpha02.to = 0f;

		TweenAlpha skillArrowAlpha03 = m_SkillUIArrowUISprite2Obj.AddComponent<TweenAlpha> ();
		skillArrowAlpha03.delay = startDelay02;
		skillArrowAlpha03.duration = fadeDuration;
		skillArrowAlpha03.from = 1f;
		skillArrowAlpha03.to = 0f;
		TweenAlpha skillArrowAlpha04 = m_SkillUIArrowUISprite4Obj.AddComponent<TweenAlpha> ();
		skillArrowAlpha04.delay = startDelay02;
		skillArrowAlpha04.duration = fadeDuration;
		skillArrowAlpha04.from = 1f;
		skillArrowAlpha04.to = 0f;

		TweenAlpha skillArrowAlpha05 = m_SkillUIArrowUISprite3Obj.AddComponent<TweenAlpha> ();
		skillArrowAlpha05.delay = startDelay03;
		skillArrowAlpha05.duration = fadeDuration;
		skillArrowAlpha05.from = 1f;
		skillArrowAlpha05.to = 0f;

		// The smoke effect starts with the last arrow fade, about 0.162s in.
		StartCoroutine (SkillTransSkillFXEffect(startDelay03));

		// The callback sits on the target spin because it is the longest phase-one tween at 0.5s.
		// The other tweens end by 0.25s; the last arrow finishes at 0.162 + 0.077 ≈ 0.239s.
		targetRotation.eventReceiver = gameObject;
		targetRotation.callWhenFinished = "ShowEffectPhaseTwo";
	}

	/// <summary>
	/// Hiding the source card once it reaches the centre leaves only the spinning target card
	/// visible.
	/// </summary>
	private void HideTransHeroUI() {
		m_TransProfileUIParentObj.SetActive (false);
	}

	private void ShowEffectPhaseTwo() {
		GL.Inst.DestroyChildren (m_EffectUIObj.transform);
		// Phase-one tweens are stripped before the ending adds new ones. AddComponent creates a
		// new TweenPosition or TweenAlpha rather than reusing one, so leftover tweens would
		// otherwise stay attached alongside the new ones.
		RemoveAnimationScript ();
		switch (m_ResultType) {
		case GLEnum.HeroSkillTransState.Perfect:
			ShowPerfectEffect ();
			break;
		case GLEnum.HeroSkillTransState.Success:
			ShowSuccessEffect ();
			break;
		default:
			ShowFailEffect ();
			break;
		}
	}

	/// <summary>
	/// The target icon takes the source icon's sprite and the depths swap so it draws on top. The
	/// source icon is then refreshed from the hero's learned-skill data for m_TransSlotID.
	/// </summary>
	private void ShowPerfectEffect() {
		m_TargetSkillSprite.spriteName = m_TransSkillSprite.spriteName;
		int depth = m_TargetSkillSprite.depth;
		m_TargetSkillSprite.depth = depth + 1;
		m_TransSkillSprite.depth = depth;

		HeroSkillData skillData = m_TransHeroData.GetLearnedSkillDataBySlot (m_TransSlotID, true).HeroSkillData;
		if (skillData == null) {
			m_TransSkillSprite.spriteName = "Skill_None";
		} else {
			m_TransSkillSprite.spriteName = GL.Inst.HasAtlasSprite (m_SkillIconAtlas, skillData.ProfileSpriteName) ? skillData.ProfileSpriteName : "Skill_None";
		}

		float parallelDuration = m_AniDuration / 2;

		m_TransProfileUIParentObj.SetActive (true);

		// These tweens replay phase one in reverse: `to` is set from the stored layout position
		// first, and the copy with x 0 becomes `from`.
		Vector3 transPosOrigin = m_TransCardPosition;
		TweenPosition transCardMove = m_TransProfileUIParentObj.AddComponent<TweenPosition> ();
		transCardMove.to = transPosOrigin;
		transPosOrigin.x = 0;
		transCardMove.from = transPosOrigin;
		transCardMove.duration = parallelDuration;

		Vector3 targetPosOrigin = m_TargetCardPosition;
		TweenPosition targetCardMove = m_TargetProfileUIParentObj.AddComponent<TweenPosition> ();
		targetCardMove.to = targetPosOrigin;
		targetPosOrigin.x = 0;
		targetCardMove.from = targetPosOrigin;
		targetCardMove.duration = parallelDuration;

		Vector3 transSkillPos = m_TransSkillPosition;
		TweenPosition transSkillMove = m_TransSkillObj.AddComponent<TweenPosition> ();
		transSkillMove.to = transSkillPos;
		transSkillPos.x = 0;
		transSkillMove.from = transSkillPos;
		transSkillMove.duration = parallelDuration;

		Vector3 targetSkillPos = m_TargetSkillPosition;
		TweenPosition targetSkillMove = m_TargetSkillObj.AddComponent<TweenPosition> ();
		targetSkillMove.to = targetSkillPos;
		targetSkillPos.x = 0;
		targetSkillMove.from = targetSkillPos;
		targetSkillMove.duration = parallelDuration;

		// The arrows return from the inside out. Sprite 3 starts at 53/600 ≈ 0.088s, sprites 2 and
		// 4 at 85/600 ≈ 0.142s, and sprites 1 and 5 at 117/600 = 0.195s. Each fades in over about
		// 0.077s.
		float aniScale = 150f / parallelDuration;
		float startDelay01 = 53f / aniScale;
		float startDelay02= 85f / aniScale;
		float startDelay03 = 117f / aniScale;
		float fadeDuration = 46f / aniScale;

		TweenAlpha skillArrowAlpha01 = m_SkillUIArrowUISprite3Obj.AddComponent<TweenAlpha> ();
		skillArrowAlpha01.delay = startDelay01;
		skillArrowAlpha01.duration = fadeDuration;
		skillArrowAlpha01.from = 0f;
		skillArrowAlpha01.to = 1f;

		TweenAlpha skillArrowAlpha02 = m_SkillUIArrowUISprite2Obj.AddComponent<TweenAlpha> ();
		skillArrowAlpha02.delay = startDelay02;
		skillArrowAlpha02.duration = fadeDuration;
		skillArrowAlpha02.from = 0f;
		skillArrowAlpha02.to = 1f;

		TweenAlpha skillArrowAlpha03 = m_SkillUIArrowUISprite4Obj.AddComponent<TweenAlpha> ();
		skillArrowAlpha03.delay = startDelay02;
		skillArrowAlpha03.duration = fadeDuration;
		skillArrowAlpha03.from = 0f;
		skillArrowAlpha03.to = 1f;

		TweenAlpha skillArrowAlpha04 = m_SkillUIArrowUISprite1Obj.AddComponent<TweenAlpha> ();
		skillArrowAlpha04.delay = startDelay03;
		skillArrowAlpha04.duration = fadeDuration;
		skillArrowAlpha04.from = 0f;
		skillArrowAlpha04.to = 1f;

		TweenAlpha skillArrowAlpha05 = m_SkillUIArrowUISprite5Obj.AddComponent<TweenAlpha> ();
		skillArrowAlpha05.delay = startDelay03;
		skillArrowAlpha05.duration = fadeDuration;
		skillArrowAlpha05.from = 0f;
		skillArrowAlpha05.to = 1f;

		StartCoroutine (SkillTransSuccessFXEffect (0));

		m_SkillUISuccessSpriteObj.SetActive (true);
		TweenScale resultSuccess = m_SkillUISuccessSpriteObj.AddComponent<TweenScale> ();
		resultSuccess.from = Vector3.zero;
		resultSuccess.to = Vector3.one;
		resultSuccess.duration = parallelDuration;
		SetTextUIData (GLEnum.HeroSkillTransState.Perfect);
		// Both the popup and its parent may close now, and only End is offered. Reset is not shown
		// in this ending.
		m_HeroSkillTransActionPopup.m_CanParentClose = true;
		m_HeroSkillTransActionPopup.m_CanClose = true;
		ChangeProfileClickState (true);

		m_EndBtnObj.SetActive (true);
	}

	/// <summary>
	/// No return tweens run here. The source card stays hidden, as HideTransHeroUI left it, and the
	/// target card stays at x 0.
	/// </summary>
	private void ShowSuccessEffect() {
		float parallelDuration = m_AniDuration / 2;

		m_SkillUISuccessSpriteObj.SetActive (true);
		TweenScale resultSuccess = m_SkillUISuccessSpriteObj.AddComponent<TweenScale> ();
		resultSuccess.from = Vector3.zero;
		resultSuccess.to = Vector3.one;
		resultSuccess.duration = parallelDuration;

		// The success sprite scales in over 0.25s, waits 5s, then fades out over 1.5s.
		TweenAlpha fadeout = m_SkillUISuccessSpriteObj.AddComponent<TweenAlpha>();
		fadeout.from = 1f;
		fadeout.to = 0f;
		fadeout.delay = 5f;
		fadeout.duration = 1.5f;

		StartCoroutine (SkillTransSuccessFXEffect (0));
		SetTextUIData (GLEnum.HeroSkillTransState.Success);
		m_HeroSkillTransActionPopup.m_CanParentClose = true;
		m_HeroSkillTransActionPopup.m_CanClose = true;
		ChangeProfileClickState (true);

		m_EndBtnObj.SetActive (true);
	}

	/// <summary>
	/// The cost is shown as a negative reward that rises from the currency icon. For example, a
	/// GoldCount of 3000 becomes -3000, starting at the icon's world position and ending 50 units
	/// higher at scale 0.7 over 0.5s. Any type other than Gold is treated as Diamond.
	/// </summary>
	private void ShowResourceUseEffect(GLEnum.SkillTransPayType type) {
		Vector3 sourcePosition = Vector3.zero;
		CommonRewardBase m_CommonReward = new CommonRewardBase ();
		if (type == GLEnum.SkillTransPayType.Gold) {
			m_CommonReward.RewardType = GLEnum.QuestRewardType.Gold;
			m_CommonReward.RewardCount = m_SelectedPaymentData.GoldCount * (-1);
			sourcePosition = m_TextUIGoldIconObj.transform.position;
		} else {
			m_CommonReward.RewardType = GLEnum.QuestRewardType.Diamond;
			m_CommonReward.RewardCount = m_SelectedPaymentData.DiamondCount * (-1);
			sourcePosition = m_TextUIDiaIconObj.transform.position;
		}
		float parallelDuration = 0.5f;
		Vector3 yMove = new Vector3 (sourcePosition.x, sourcePosition.y + 50F, sourcePosition.z);
		Vector3 iconScale = new Vector3 (0.7F, 0.7F, 0.7F);
		// The values travel as an untyped object array, so the compiler checks neither their order
		// nor their types.
		object[] tmp = { m_CommonReward, sourcePosition, yMove, iconScale, iconScale, parallelDuration };
		GL.Inst.EffectMgr.ShowEffect (null, GLEnum.EffectType.CommonRewardEffect, tmp);
	}

	/// <summary>
	/// The cards, icons and arrows go back the same way as in the Perfect ending. The source icon
	/// is not changed, and the fail sprite grows to 1.2 times its size.
	/// </summary>
	private void ShowFailEffect() {
		float parallelDuration = m_AniDuration / 2;

		m_TransProfileUIParentObj.SetActive (true);

		Vector3 transPosOrigin = m_TransCardPosition;
		TweenPosition transCardMove = m_TransProfileUIParentObj.AddComponent<TweenPosition> ();
		transCardMove.to = transPosOrigin;
		transPosOrigin.x = 0;
		transCardMove.from = transPosOrigin;
		transCardMove.duration = parallelDuration;

		Vector3 targetPosOrigin = m_TargetCardPosition;
		TweenPosition targetCardMove = m_TargetProfileUIParentObj.AddComponent<TweenPosition> ();
		targetCardMove.to = targetPosOrigin;
		targetPosOrigin.x = 0;
		targetCardMove.from = targetPosOrigin;
		targetCardMove.duration = parallelDuration;

		Vector3 transSkillPos = m_TransSkillPosition;
		TweenPosition transSkillMove = m_TransSkillObj.AddComponent<TweenPosition> ();
		transSkillMove.to = transSkillPos;
		transSkillPos.x = 0;
		transSkillMove.from = transSkillPos;
		transSkillMove.duration = parallelDuration;

		Vector3 targetSkillPos = m_TargetSkillPosition;
		TweenPosition targetSkillMove = m_TargetSkillObj.AddComponent<TweenPosition> ();
		targetSkillMove.to = targetSkillPos;
		targetSkillPos.x = 0;
		targetSkillMove.from = targetSkillPos;
		targetSkillMove.duration = parallelDuration;

		float aniScale = 150f / parallelDuration;
		float startDelay01 = 53f / aniScale;
		float startDelay02= 85f / aniScale;
		float startDelay03 = 117f / aniScale;
		float fadeDuration = 46f / aniScale;

		TweenAlpha skillArrowAlpha01 = m_SkillUIArrowUISprite3Obj.AddComponent<TweenAlpha> ();
		skillArrowAlpha01.delay = startDelay01;
		skillArrowAlpha01.duration = fadeDuration;
		skillArrowAlpha01.from = 0f;
		skillArrowAlpha01.to = 1f;

		TweenAlpha skillArrowAlpha02 = m_SkillUIArrowUISprite2Obj.AddComponent<TweenAlpha> ();
		skillArrowAlpha02.delay = startDelay02;
		skillArrowAlpha02.duration = fadeDuration;
		skillArrowAlpha02.from = 0f;
		skillArrowAlpha02.to = 1f;

		TweenAlpha skillArrowAlpha03 = m_SkillUIArrowUISprite4Obj.AddComponent<TweenAlpha> ();
		skillArrowAlpha03.delay = startDelay02;
		skillArrowAlpha03.duration = fadeDuration;
		skillArrowAlpha03.from = 0f;
		skillArrowAlpha03.to = 1f;

		TweenAlpha skillArrowAlpha04 = m_SkillUIArrowUISprite1Obj.AddComponent<TweenAlpha> ();
		skillArrowAlpha04.delay = startDelay03;
		skillArrowAlpha04.duration = fadeDuration;
		skillArrowAlpha04.from = 0f;
		skillArrowAlpha04.to = 1f;

		TweenAlpha skillArrowAlpha05 = m_SkillUIArrowUISprite5Obj.AddComponent<TweenAlpha> ();
		skillArrowAlpha05.delay = startDelay03;
		skillArrowAlpha05.duration = fadeDuration;
		skillArrowAlpha05.from = 0f;
		skillArrowAlpha05.to = 1f;

		m_SkillUIFailSpriteObj.SetActive (true);
		TweenScale resultFail = m_SkillUIFailSpriteObj.AddComponent<TweenScale> ();
		resultFail.from = Vector3.zero;
		resultFail.to = new Vector3 (1.2f, 1.2f, 1.2f);
		resultFail.duration = parallelDuration;

		StartCoroutine (SkillTransFailFXEffect (0));

		SetTextUIData (GLEnum.HeroSkillTransState.Fail);
		// m_CanParentClose is left untouched on failure. Reset and Cancel are offered, and OK
		// stays hidden until Reset restores it.
		m_HeroSkillTransActionPopup.m_CanClose = true;
		ChangeProfileClickState (true);

		m_ResetBtnObj.SetActive (true);
		m_CancelBtnObj.SetActive (true);
	}

	/// <summary>
	/// The clone is shown immediately, then destroyed after removeDelay seconds.
	/// </summary>
	IEnumerator SkillTransHeroFXEffect(float removeDelay) {
		GameObject heroEffect = Instantiate (m_EffectUIElecticSrcObj) as GameObject;
		// Clones are parented beside the inactive source objects under m_EffectUIObj, so
		// DestroyChildren on that transform clears them and keeps the sources.
		heroEffect.transform.parent = m_EffectUIElecticSrcObj.transform.parent;
		heroEffect.transform.localPosition = m_EffectUIElecticSrcObj.transform.localPosition;
		heroEffect.transform.localScale = m_EffectUIElecticSrcObj.transform.localScale;
		heroEffect.SetActive(true);
		yield return new WaitForSeconds(removeDelay);
		Destroy (heroEffect);
	}

	/// <summary>
	/// This waits startDelay seconds, then spawns a clone of the effect source. The clone is not
	/// destroyed here, and the success and fail versions below work the same way.
	/// </summary>
	IEnumerator SkillTransSkillFXEffect(float startDelay) {
		yield return new WaitForSeconds(startDelay);

		GameObject skillEffect = Instantiate (m_EffectUISmokeSrcObj) as GameObject;
		skillEffect.transform.parent = m_EffectUISmokeSrcObj.transform.parent;
		skillEffect.transform.localPosition = m_EffectUISmokeSrcObj.transform.localPosition;
		skillEffect.transform.localScale = m_EffectUISmokeSrcObj.transform.localScale;
		skillEffect.SetActive(true);

		yield return null;
	}

	IEnumerator SkillTransSuccessFXEffect(float startDelay) {
		yield return new WaitForSeconds(startDelay);

		GameObject successEffect = Instantiate (m_EffectUIFireworkSrcObj) as GameObject;
		successEffect.transform.parent = m_EffectUIFireworkSrcObj.transform.parent;
		successEffect.transform.localPosition = m_EffectUIFireworkSrcObj.transform.localPosition;
		successEffect.transform.localScale = m_EffectUIFireworkSrcObj.transform.localScale;
		successEffect.SetActive(true);

		yield return null;
	}

	IEnumerator SkillTransFailFXEffect(float startDelay) {
		yield return new WaitForSeconds(startDelay);

		GameObject failEffect = Instantiate (m_EffectUIFailSrcObj) as GameObject;
		failEffect.transform.parent = m_EffectUIFailSrcObj.transform.parent;
		failEffect.transform.localPosition = m_EffectUIFailSrcObj.transform.localPosition;
		failEffect.transform.localScale = m_EffectUIFailSrcObj.transform.localScale;
		failEffect.SetActive(true);

		yield return null;
	}

	/// <summary>
	/// GetComponentsInChildren also returns components on the object itself, so the tweens on the
	/// cards and skill roots are removed too. Each arrow loses only the first TweenAlpha returned
	/// by GetComponent.
	/// </summary>
	private void RemoveAnimationScript() {
		UITweener[] tmp = m_TransProfileUIParentObj.GetComponentsInChildren<UITweener> ();
		if (tmp != null) {
			foreach (UITweener item in tmp) {
				Destroy (item);
			}
		}

		tmp = null;
		tmp = m_TargetProfileUIParentObj.GetComponentsInChildren<UITweener> ();
		if (tmp != null) {
			foreach (UITweener item in tmp) {
				Destroy (item);
			}
		}

		tmp = null;
		tmp = m_TransSkillObj.GetComponentsInChildren<UITweener> ();
		if (tmp != null) {
			foreach (UITweener item in tmp) {
				Destroy (item);
			}
		}

		tmp = null;
		tmp = m_TargetSkillObj.GetComponentsInChildren<UITweener> ();
		if (tmp != null) {
			foreach (UITweener item in tmp) {
				Destroy (item);
			}
		}
		
		TweenAlpha skillArrowAlhpa = m_SkillUIArrowUISprite1Obj.GetComponent<TweenAlpha> ();
		Destroy (skillArrowAlhpa);

		skillArrowAlhpa = m_SkillUIArrowUISprite2Obj.GetComponent<TweenAlpha> ();
		Destroy (skillArrowAlhpa);

		skillArrowAlhpa = m_SkillUIArrowUISprite3Obj.GetComponent<TweenAlpha> ();
		Destroy (skillArrowAlhpa);

		skillArrowAlhpa = m_SkillUIArrowUISprite4Obj.GetComponent<TweenAlpha> ();
		Destroy (skillArrowAlhpa);

		skillArrowAlhpa = m_SkillUIArrowUISprite5Obj.GetComponent<TweenAlpha> ();
		Destroy (skillArrowAlhpa);
		

		TweenScale tmpS = m_SkillUISuccessSpriteObj.GetComponent<TweenScale> ();
		Destroy (tmpS);
	}

	/// <summary>
	/// Restores the Ready layout after a failure. Effect clones and tweens are removed, positions
	/// come from the values captured in FindGameObjects, card rotations return to identity, arrows
	/// become fully opaque, and the buttons go back to OK and Cancel.
	/// </summary>
	private void ResetUIData() {
		GL.Inst.DestroyChildren (m_EffectUIObj.transform);
		
		m_ResultType = GLEnum.HeroSkillTransState.None;
		m_EndBtnObj.SetActive (false);
		m_ResetBtnObj.SetActive (false);
		m_OKBtnObj.SetActive (true);
		m_CancelBtnObj.SetActive (true);
		m_TransProfileUIParentObj.SetActive (true);
		m_SkillUIMainLabelObj.SetActive (true);
		m_SkillUISuccessSpriteObj.SetActive (false);
		m_SkillUIFailSpriteObj.SetActive (false);

		RemoveAnimationScript ();

		m_TransProfileUIParentObj.transform.localPosition = m_TransCardPosition;
		m_TargetProfileUIParentObj.transform.localPosition = m_TargetCardPosition;
		m_TransProfileUIParentObj.transform.localRotation = Quaternion.identity;
		m_TargetProfileUIParentObj.transform.localRotation = Quaternion.identity;

		m_TransSkillObj.transform.localPosition = m_TransSkillPosition;
		m_TargetSkillObj.transform.localPosition = m_TargetSkillPosition;

		m_SkillUIArrowUISprite1.alpha = 1f;
		m_SkillUIArrowUISprite2.alpha = 1f;
		m_SkillUIArrowUISprite3.alpha = 1f;
		m_SkillUIArrowUISprite4.alpha = 1f;
		m_SkillUIArrowUISprite5.alpha = 1f;

		SetTextUIData (GLEnum.HeroSkillTransState.Ready);
	}

	/// <summary>
	/// Nothing happens unless CheckNTCommonCBData accepts the reply. Codes 0, 1 and 2 map to
	/// Perfect, Success and Fail and start the animation. Codes 11 to 17 show an alert that closes
	/// this popup when dismissed. Any other code shows the generic alert and closes at once.
	/// </summary>
	private void HeroSkillTransmissionCallBack(CommonCBData cbData) {
		if (GL.Inst.CheckNTCommonCBData (cbData)) {
			GL.Inst.HideLoadingPopup ();
			HeroSkillTransmissionCBData cb = cbData as HeroSkillTransmissionCBData;
			switch (cb.TransResCode) {
			case 0:
				// A gold payment is deducted from the local territory for every outcome, including
				// failure. For example, 12000 gold minus a cost of 3000 leaves 9000. Diamonds are
				// not deducted locally here.
				if (cb.PayType == GLEnum.SkillTransPayType.Gold) {
					m_TerritoryData.GoldCount -= m_SelectedPaymentData.GoldCount;
				}
				m_ResultType = GLEnum.HeroSkillTransState.Perfect;
				ShowEffect ();
				break;
			case 1:
				if (cb.PayType == GLEnum.SkillTransPayType.Gold) {
					m_TerritoryData.GoldCount -= m_SelectedPaymentData.GoldCount;
				}
				m_ResultType = GLEnum.HeroSkillTransState.Success;
				ShowEffect ();
				break;
			case 2:
				if (cb.PayType == GLEnum.SkillTransPayType.Gold) {
					m_TerritoryData.GoldCount -= m_SelectedPaymentData.GoldCount;
				}
				m_ResultType = GLEnum.HeroSkillTransState.Fail;
				ShowEffect ();
				break;
			case 11:
				GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.CantUnhireLordHeroTitle, GLEnum.MessageStringType.CantUnhireLordHeroMessage, HeroSkillTransErrorAlertCallBack);
				break;
			case 12:
				GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage, HeroSkillTransErrorAlertCallBack);
				break;
			case 13:
				GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.CantUnhireDefaultHeroTitle, GLEnum.MessageStringType.CantUnhireDefaultHeroMessage, HeroSkillTransErrorAlertCallBack);
				break;
			case 14:
				GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.CantLockHeroTitle, GLEnum.MessageStringType.CantLockHeroMessage, HeroSkillTransErrorAlertCallBack);
				break;
			case 15:
				GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage, HeroSkillTransErrorAlertCallBack);
				break;
			case 16:
				GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.HeroSkillInvalidTransTypeTitle, GLEnum.MessageStringType.HeroSkillInvalidTransTypeMessage, HeroSkillTransErrorAlertCallBack);
				break;
			case 17:
				// Code 17 picks its message by the payment type the server reports: the diamond
				// shortage message for diamonds, otherwise the general resource message.
				if (cb.PayType == GLEnum.SkillTransPayType.Diamond) {
					GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.LackDiamondTitle, GLEnum.MessageStringType.LackDiamondMessage, HeroSkillTransErrorAlertCallBack);
				} else {
					GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.LackResourcesTitle, GLEnum.MessageStringType.LackResourcesMessage, HeroSkillTransErrorAlertCallBack);
				}
				break;
			default:
				GL.Inst.ShowNoResCodeAlertPopup ();
				HeroSkillTransErrorAlertCallBack (true);
				break;
			}
		}
	}

	/// <summary>
	/// The isOK argument is ignored. The popup is allowed to close, but its parent is not, before
	/// it closes.
	/// </summary>
	private void HeroSkillTransErrorAlertCallBack(bool isOK) {
		m_HeroSkillTransActionPopup.m_CanParentClose = false;
		m_HeroSkillTransActionPopup.m_CanClose = true;
		ChangeProfileClickState (true);
		m_HeroSkillTransActionPopup.ClosePopup ();
	}
}
