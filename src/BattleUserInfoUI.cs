/*
 * Drives one side's battle summary panel: commander portrait and name, formation icon and name, a
 * total unit bar with a count, a bar per arm section tinted by remaining ratio, and stacked skill
 * icons per section. Awake first caches every child widget and then fills in the portrait and
 * formation from the public fields. For that reason m_MasterHeroID, m_MasterUserNickName,
 * m_AttackFlag and m_BattleLogInfoData must be set before the object is activated. Afterwards
 * callers push values through SetTotalArmUIData, SetArmProgressUIData and the strategy icon
 * methods. ClearStrategyIconData removes every added icon and restarts per-section stacking.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleUserInfoUI : MonoBehaviour {
	private const int COUNT_MAX = 999999999;
	private const float DEFAULT_DURATION = 1.0f;

	public long	m_UserID;
	public int	m_MasterHeroID;
	public string	m_MasterUserNickName;
	public GLEnum.BattleAttackFlag m_AttackFlag;
	public BattleLogInfoData m_BattleLogInfoData;

	public bool m_IgnoreTimeScale = false;

	private GameObject m_ProfileSpriteObj				= null;
	private GameObject m_ProfileNameLabelObj			= null;
	private GameObject m_InfoUIObj						= null;
	private GameObject m_AllUIObj						= null;
	private GameObject m_AllUIProgressObj				= null;
	private GameObject m_AllCountLabelObj				= null;
	private GameObject m_InfantryProgressObj			= null;
	private GameObject m_InfantryBarFGSpriteObj			= null;
	private GameObject m_InfantrySkillUIObj				= null;
	private GameObject m_InfantrySkillObj				= null;
	private GameObject m_CavalryProgressObj				= null;
	private GameObject m_CavalryBarFGSpriteObj			= null;
	private GameObject m_CavalrySkillUIObj				= null;
	private GameObject m_CavalrySkillObj				= null;
	private GameObject m_ArcheryProgressObj				= null;
	private GameObject m_ArcheryBarFGSpriteObj			= null;
	private GameObject m_ArcherySkillUIObj				= null;
	private GameObject m_ArcherySkillObj				= null;
	private GameObject m_WizardryProgressObj			= null;
	private GameObject m_WizardryBarFGSpriteObj			= null;
	private GameObject m_WizardrySkillUIObj				= null;
	private GameObject m_WizardrySkillObj				= null;
	private GameObject m_SiegeUnitProgressObj			= null;
	private GameObject m_SiegeUnitBarFGSpriteObj		= null;
	private GameObject m_SiegeUnitSkillUIObj			= null;
	private GameObject m_SiegeUnitSkillObj				= null;
	private GameObject m_SpecialUnitProgressObj			= null;
	private GameObject m_SpecialUnitBarFGSpriteObj		= null;
	private GameObject m_TransportProgressObj			= null;
	private GameObject m_TransportBarFGSpriteObj		= null;
	private GameObject m_FormationObj					= null;
	private GameObject m_FormationSpriteObj				= null;
	private GameObject m_FormationNameLabelObj			= null;

	private UILabel m_AllCountLabel;
	private UISprite m_ProfileSprite;
	private UILabel m_ProfileNameLabel;
	private UISprite m_InfantryBarFGSprite;
	private UISprite m_CavalryBarFGSprite;
	private UISprite m_ArcheryBarFGSprite;
	private UISprite m_WizardryBarFGSprite;
	private UISprite m_SiegeUnitBarFGSprite;
	private UISprite m_SpecialUnitBarFGSprite;
	private UISprite m_TransportBarFGSprite;
	private UISprite m_SkillIconSprite;

	public UISlider m_AllUIProgress;
	public UISlider m_InfantryProgress;
	private UISlider m_CavalryProgress;
	private UISlider m_ArcheryProgress;
	private UISlider m_WizardryProgress;
	private UISlider m_SiegeUnitProgress;
	private UISlider m_SpecialUnitProgress;
	private UISlider m_TransportProgress;

	private UISprite m_FormationSprite;
	private UILabel m_FormationNameLabel;

	private int m_AllbarMaxSize = 0;
	private int m_UnitMaxSize = 0;

	private UIAtlas m_HeroProfileAtlas = null;					// 프로필 아틀라스
	/// <summary>
	/// Portrait depth as authored, captured before SetUIData raises it, so the atlas offset is
	/// always added to the original value.
	/// </summary>
	private int m_DefaultProfileDepth = 0;

	/// <summary>
	/// Every section passed to AddStrategyIconData since the last clear, in call order; it is used
	/// only to count earlier entries of the same section.
	/// </summary>
	private List<GLEnum.ArmSectionType> m_ArmSectionStrategyList = null;
	/// <summary>
	/// Cloned icon objects owned by this panel and destroyed by ClearStrategyIconData.
	/// </summary>
	private List<GameObject> m_ArmStrategyIconList = null;

	#region 업데이트
	public void UpdateUIData() {

	}
	#endregion

	#region 연걸된 컨트롤에서 호출합니다.
	// 전체 로스 데이터를 셋팅
	public void SetTotalArmUIData(float slideValue, long totalUnitCnt) {
		m_AllUIProgress.value = slideValue;
		// The text comes from StringUtil, with COUNT_MAX passed as the cap.
		m_AllCountLabel.text = StringUtil.GetCountString(COUNT_MAX, totalUnitCnt);
	}

	// 스킬이 적용되는 순서로 셋팅
	public void ClearStrategyIconData() {
		// Destroys the clones and then empties both lists, so the next AddStrategyIconData call
		// for any section gets index 0 again.
		foreach( var tempObj in m_ArmStrategyIconList) {
			Destroy(tempObj);
		}
		m_ArmStrategyIconList.Clear();
		m_ArmSectionStrategyList.Clear();
	}

	public void AddStrategyIconData(GLEnum.ArmSectionType armSection) {
		// The index is how many times this section was already added: Infantry, Cavalry, Infantry
		// gives 0, 0, 1, so the second infantry icon sits one icon height below the first.
		int addIndex = 0;
		foreach(GLEnum.ArmSectionType tempType in m_ArmSectionStrategyList) {
			if (armSection == tempType) {
				++addIndex;
			}
		}
		// The icon is placed before the section is appended, so the count excludes this call;
		// sections with no icon object, such as SpecialForces and Transport, are still recorded.
		SetSkillIcon(armSection, addIndex);
		m_ArmSectionStrategyList.Add(armSection);
	}

	// 유닛별 로스데이터를 셋팅
	public void SetArmProgressUIData(GLEnum.ArmSectionType section, float slideValue) {
		UISlider tempProgress = null;
		UISprite tempBarSprite = null;
		switch (section) {
		case GLEnum.ArmSectionType.Infantry:
			tempProgress = m_InfantryProgress;
			tempBarSprite = m_InfantryBarFGSprite;
			break;
		case GLEnum.ArmSectionType.Cavalry:
			tempProgress = m_CavalryProgress;
			tempBarSprite = m_CavalryBarFGSprite;
			break;
		case GLEnum.ArmSectionType.Archery:
			tempProgress = m_ArcheryProgress;
			tempBarSprite = m_ArcheryBarFGSprite;
			break;
		case GLEnum.ArmSectionType.Wizardry:
			tempProgress = m_WizardryProgress;
			tempBarSprite = m_WizardryBarFGSprite;
			break;
		case GLEnum.ArmSectionType.SiegeUnit:
			tempProgress = m_SiegeUnitProgress;
			tempBarSprite = m_SiegeUnitBarFGSprite;
			break;
		case GLEnum.ArmSectionType.SpecialForces:
			tempProgress = m_SpecialUnitProgress;
			tempBarSprite = m_SpecialUnitBarFGSprite;
			break;
		case GLEnum.ArmSectionType.Transport:
			tempProgress = m_TransportProgress;
			tempBarSprite = m_TransportBarFGSprite;
			break;
		// An unlisted section leaves both null, so nothing changes.
		default:
			break;
		}

		if (tempProgress != null) {
			tempProgress.value = slideValue;
		}
		if (tempBarSprite != null) {
			// Comparisons are strict: 0.8 keeps the normal sprite, 0.75 gets the brown one, and
			// 0.5 or less, including 0, gets the red one.
			if (slideValue > 0.75f) {
				tempBarSprite.spriteName = "Unit_Normal_Bar";
			}
			else if (slideValue > 0.5f) {
				tempBarSprite.spriteName = "Unit_Brown_Bar";
			}
			else {
				tempBarSprite.spriteName = "Unit_Red_Bar";
			}
		}
	}
	#endregion

	#region 내부 함수
	private void Awake() {
		// The lists are created before the lookups so the icon methods work on any call after
		// Awake.
		m_ArmSectionStrategyList = new List<GLEnum.ArmSectionType>();
		m_ArmStrategyIconList = new List<GameObject>();
		// The order matters because SetUIData writes to widgets and reads m_DefaultProfileDepth,
		// both filled by FindGameObjects.
		FindGameObjects();
		SetUIData();
	}

	// 게임 오브젝트를 찾는 부분
	private void FindGameObjects() {
		// Every path is required: a missing child makes Find return null, and the .gameObject
		// access throws, aborting Awake.
		m_ProfileSpriteObj				= transform.Find("ProfileUI/ProfileSprite").gameObject;
		m_ProfileNameLabelObj			= transform.Find("ProfileUI/LabelOffset/NameLabel").gameObject;
		m_InfoUIObj						= transform.Find("InfoUI").gameObject;
		m_AllUIObj						= m_InfoUIObj.transform.Find("AllUI").gameObject;
		m_AllUIProgressObj				= m_AllUIObj.transform.Find("ProgressBar").gameObject;
		m_AllCountLabelObj				= m_AllUIObj.transform.Find("LabelOffset/CountLabel").gameObject;
		m_InfantryProgressObj			= m_InfoUIObj.transform.Find("Infantry/ProgressBar").gameObject;
		m_InfantryBarFGSpriteObj		= m_InfoUIObj.transform.Find("Infantry/ProgressBar/BarFGSprite").gameObject;
		m_InfantrySkillUIObj			= m_InfoUIObj.transform.Find("Infantry/SkillUI").gameObject;
		m_InfantrySkillObj				= m_InfantrySkillUIObj.transform.Find("SkillSprite").gameObject;
		m_CavalryProgressObj			= m_InfoUIObj.transform.Find("Cavalry/ProgressBar").gameObject;
		m_CavalryBarFGSpriteObj			= m_InfoUIObj.transform.Find("Cavalry/ProgressBar/BarFGSprite").gameObject;
		m_CavalrySkillUIObj				= m_InfoUIObj.transform.Find("Cavalry/SkillUI").gameObject;
		m_CavalrySkillObj				= m_CavalrySkillUIObj.transform.Find("SkillSprite").gameObject;
		m_ArcheryProgressObj			= m_InfoUIObj.transform.Find("Archery/ProgressBar").gameObject;
		m_ArcheryBarFGSpriteObj			= m_InfoUIObj.transform.Find("Archery/ProgressBar/BarFGSprite").gameObject;
		m_ArcherySkillUIObj				= m_InfoUIObj.transform.Find("Archery/SkillUI").gameObject;
		m_ArcherySkillObj				= m_ArcherySkillUIObj.transform.Find("SkillSprite").gameObject;
		m_WizardryProgressObj			= m_InfoUIObj.transform.Find("Wizardry/ProgressBar").gameObject;
		m_WizardryBarFGSpriteObj		= m_InfoUIObj.transform.Find("Wizardry/ProgressBar/BarFGSprite").gameObject;
		m_WizardrySkillUIObj			= m_InfoUIObj.transform.Find("Wizardry/SkillUI").gameObject;
		m_WizardrySkillObj				= m_WizardrySkillUIObj.transform.Find("SkillSprite").gameObject;
		m_SiegeUnitProgressObj			= m_InfoUIObj.transform.Find("SiegeUnit/ProgressBar").gameObject;
		m_SiegeUnitBarFGSpriteObj		= m_InfoUIObj.transform.Find("SiegeUnit/ProgressBar/BarFGSprite").gameObject;
		m_SiegeUnitSkillUIObj			= m_InfoUIObj.transform.Find("SiegeUnit/SkillUI").gameObject;
		m_SiegeUnitSkillObj				= m_SiegeUnitSkillUIObj.transform.Find("SkillSprite").gameObject;
		m_SpecialUnitProgressObj		= m_InfoUIObj.transform.Find("SpecialUnit/ProgressBar").gameObject;
		m_SpecialUnitBarFGSpriteObj		= m_InfoUIObj.transform.Find("SpecialUnit/ProgressBar/BarFGSprite").gameObject;
		m_TransportProgressObj			= m_InfoUIObj.transform.Find("Transport/ProgressBar").gameObject;
		m_TransportBarFGSpriteObj		= m_InfoUIObj.transform.Find("Transport/ProgressBar/BarFGSprite").gameObject;
		m_FormationObj					= m_InfoUIObj.transform.Find("Formation").gameObject;
		m_FormationSpriteObj			= m_FormationObj.transform.Find("FormationSprite").gameObject;
		m_FormationNameLabelObj			= m_FormationObj.transform.Find("NameLabel").gameObject;
		
		m_ProfileSprite					=  m_ProfileSpriteObj.GetComponent<UISprite>();
		m_ProfileNameLabel				=  m_ProfileNameLabelObj.GetComponent<UILabel>();
		m_InfantryBarFGSprite			=  m_InfantryBarFGSpriteObj.GetComponent<UISprite>();
		m_CavalryBarFGSprite			=  m_CavalryBarFGSpriteObj.GetComponent<UISprite>();
		m_ArcheryBarFGSprite			=  m_ArcheryBarFGSpriteObj.GetComponent<UISprite>();
		m_WizardryBarFGSprite			=  m_WizardryBarFGSpriteObj.GetComponent<UISprite>();
		m_SiegeUnitBarFGSprite			=  m_SiegeUnitBarFGSpriteObj.GetComponent<UISprite>();
		m_SpecialUnitBarFGSprite		=  m_SpecialUnitBarFGSpriteObj.GetComponent<UISprite>();
		m_TransportBarFGSprite			=  m_TransportBarFGSpriteObj.GetComponent<UISprite>();
		// The infantry skill sprite's height is used as the stacking step for icons of every
		// section.
		m_SkillIconSprite				=  m_InfantrySkillObj.GetComponent<UISprite>();
		
		m_AllUIProgress					= m_AllUIProgressObj.GetComponent<UISlider>();
		m_InfantryProgress				= m_InfantryProgressObj.GetComponent<UISlider>();
		m_CavalryProgress				= m_CavalryProgressObj.GetComponent<UISlider>();
		m_ArcheryProgress				= m_ArcheryProgressObj.GetComponent<UISlider>();
		m_WizardryProgress				= m_WizardryProgressObj.GetComponent<UISlider>();
		m_SiegeUnitProgress				= m_SiegeUnitProgressObj.GetComponent<UISlider>();
		m_SpecialUnitProgress			= m_SpecialUnitProgressObj.GetComponent<UISlider>();
		m_SpecialUnitProgress			= m_SpecialUnitProgressObj.GetComponent<UISlider>();
		m_TransportProgress				= m_TransportProgressObj.GetComponent<UISlider>();

		m_AllCountLabel					= m_AllCountLabelObj.GetComponent<UILabel>();

		m_FormationSprite				= m_FormationSpriteObj.GetComponent<UISprite>();
		m_FormationNameLabel			= m_FormationNameLabelObj.GetComponent<UILabel>();

		// 아틀라스 셋팅..
		m_FormationSprite.atlas			= GL.Inst.LoadResMgrArmUnitProfileAtlas();

		// These are the objects SetSkillIcon clones, hidden so the templates stay off screen; for
		// wizardry the whole SkillUI container is hidden instead of the sprite.
		m_InfantrySkillObj.SetActive(false);
		m_CavalrySkillObj.SetActive(false);
		m_ArcherySkillObj.SetActive(false);
		m_SiegeUnitSkillObj.SetActive(false);
		m_WizardrySkillUIObj.SetActive(false);


		m_DefaultProfileDepth = m_ProfileSprite.depth;
	}

	// UI 오브젝트에 데이터를 출력
	private void SetUIData() {
		// An ID of -1 or lower means no commander: the name shows the localized empty-commander
		// text and the portrait keeps its authored sprite and depth.
		if (m_MasterHeroID > -1) {
			HeroUnitData tempHeroData = DM.Inst.GetHeroUnitData(m_MasterHeroID);
			string profileName = tempHeroData.ProfileSpriteName;
			m_HeroProfileAtlas = 
				GL.Inst.LoadResMgrHeroProfileAtlas(tempHeroData.ProfileSpriteName);
			m_ProfileSprite.atlas = m_HeroProfileAtlas;

			// Falls back to "TransParent" when the loaded atlas lacks the hero's sprite.
			m_ProfileSprite.spriteName =
				GL.Inst.HasAtlasSprite(m_HeroProfileAtlas, profileName) ? profileName : "TransParent";
			// Example: authored depth 10 with atlas number 3 gives depth 13.
			m_ProfileSprite.depth = m_DefaultProfileDepth + GL.Inst.GetAtlasNumber(m_HeroProfileAtlas);

			m_ProfileNameLabel.text = DM.Inst.GetHeroUnitName(tempHeroData, m_MasterUserNickName);
		}
		else {
			m_ProfileNameLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleCommanderEmpty);
		}

		// 지형이 없을 경우에는 예외 처리, 은둔, 매복
		if (m_BattleLogInfoData.TerrainType == GLEnum.BattleTerrainType.None) {
			if (m_BattleLogInfoData.IsExceptionFormation()) {
				m_FormationNameLabel.text = GL.Inst.LocalStringMgr.GetButtonString(
					m_AttackFlag == GLEnum.BattleAttackFlag.Attacker ?
					GLEnum.ButtonStringType.FormationAmbushAttack : GLEnum.ButtonStringType.FormationAmbushDefence);
			}
			else {
				m_FormationNameLabel.text = GL.Inst.LocalStringMgr.GetButtonString(
					m_AttackFlag == GLEnum.BattleAttackFlag.Attacker ?
					GLEnum.ButtonStringType.FormationHiddenAttack : GLEnum.ButtonStringType.FormationHiddenDefence);
			}
			
			m_FormationSprite.spriteName = SNConst.GetFormationExceptionType(false);
		}
		else {
			// Any flag other than Attacker reads the defence formation.
			GLEnum.HeroFormation tempFormation = (m_AttackFlag == GLEnum.BattleAttackFlag.Attacker) ?
				m_BattleLogInfoData.AttackFormationID : m_BattleLogInfoData.DefenseFormationID;
			// A side without a formation shows the destroyed text and the exception sprite for
			// true.
			if (tempFormation == GLEnum.HeroFormation.None) {
				m_FormationNameLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FormationDestroy);
				m_FormationSprite.spriteName = SNConst.GetFormationExceptionType(true);
			}
			else {
				FormationData tempFormationData = DM.Inst.GetFormationData(tempFormation);
				m_FormationNameLabel.text = tempFormationData.Title;
				m_FormationSprite.spriteName = tempFormationData.ProfileSpriteName;
			}
		}
	}

	// 스킬 이콘을 아이콘 리스트에 추가하고 셋팅한다.
	private void SetSkillIcon(GLEnum.ArmSectionType section, int index) {
		// Only Infantry, Cavalry, Archery, SiegeUnit and Wizardry have templates; other sections
		// add no icon.
		GameObject iconGameObject = null;
		switch (section) {
		case GLEnum.ArmSectionType.Infantry:
			iconGameObject = m_InfantrySkillObj;
			break;
		case GLEnum.ArmSectionType.Cavalry:
			iconGameObject = m_CavalrySkillObj;
			break;
		case GLEnum.ArmSectionType.Archery:
			iconGameObject = m_ArcherySkillObj;
			break;
		case GLEnum.ArmSectionType.SiegeUnit:
			iconGameObject = m_SiegeUnitSkillObj;
			break;
		case GLEnum.ArmSectionType.Wizardry:
			iconGameObject = m_WizardrySkillObj;
			break;
		default:
			break;
		}


		if (iconGameObject != null) {
			GameObject newIconGameObject = Instantiate(iconGameObject);
			// The clone stays inactive until it has the template's parent, scale and shifted
			// position, then it is shown.
			newIconGameObject.SetActive(false);
			newIconGameObject.transform.parent = iconGameObject.transform.parent;
			newIconGameObject.transform.localScale = iconGameObject.transform.localScale;
			
			Vector3 targetVector = iconGameObject.transform.localPosition;
			// Example: a template at y = 0 with sprite height 40 and index 2 puts the clone at y =
			// -80.
			targetVector.y -= m_SkillIconSprite.height * index;
			newIconGameObject.transform.localPosition = targetVector;
			newIconGameObject.SetActive(true);
			// Recorded so that ClearStrategyIconData can destroy it later.
			m_ArmStrategyIconList.Add(newIconGameObject);
		}
	}
	#endregion
}
