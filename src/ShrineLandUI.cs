/*
 * Drives one land slot of the shrine territory view. When the slot's land data holds a building,
 * it clones the matching building template from ShrineUI under itself and wires up its name label,
 * effects, pop-info badge and animated sprite. ShrineUI assigns the public fields before Start
 * runs InitLandUI. Territory callbacks then call TerritoryBuildingStatusChanged, which refreshes
 * the label, badge position, badge visibility and animation in a fixed order, and clicks open the
 * building menu.
 */
using UnityEngine;

[AddComponentMenu("Project/Scenes/ShrineScene/UI/ShrineLandUI")]
public class ShrineLandUI : MonoBehaviour 
{
	public ShrineScene m_ShrineScene = null;
	public ShrineUI m_ShrineUI = null;
	public TerritoryData.LandData m_LandData = null;
	public TerritoryData m_TerritoryData = null;
	
	private GameObject m_LandDecoSpriteObj = null;
	private GameObject m_NameLabelObj = null;
	private GameObject m_EffectUIObj = null;
	private GameObject m_PopInfoUIObj = null;
	private GameObject m_AniSpriteObj = null;

	private UILabel m_NameLabel = null;
	private bool m_BuildingAnimation = false;

	// Use this for initialization
	void Start() 
	{
		// Cleared before InitLandUI so CheckBuildingAnimation shows nothing unless
		// CheckBuildingPopInfo turns the flag on for an animated building type.
		m_BuildingAnimation = false;

		InitLandUI();
	}
	
	/// <summary>
	/// Received as a click message on this land object; an empty land plays no sound and opens
	/// nothing.
	/// </summary>
	private void OnClick()
	{
		if(m_LandData.Building != null)
		{
			GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
			ShowBuildingInfoPopup();
		}
	}

	// 건물별 Particle 효과 켜기
	public void EnableBuildingEffects()
	{
		// Activated first because GetComponentsInChildren skips inactive children by default, so
		// particles under a hidden EffectUI would not be found or played.
		m_EffectUIObj.SetActive(true);

		ParticleSystem[] particles = m_EffectUIObj.GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem particle in particles)
		{
			particle.Play();
		}
	}

	// 건물별 Particle 효과 끄기
	public void DisableBuildingEffects()
	{
		ParticleSystem[] particles = m_EffectUIObj.GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem particle in particles)
		{
			// Clear drops particles already alive so none linger or reappear when the effects are
			// enabled again.
			particle.Clear();
			particle.Stop();
		}

		m_EffectUIObj.SetActive(false);
	}

	public void TerritoryBuildingStatusChanged()
	{
		// Null when the land had no building, or no matching template, at initialization, so there
		// is nothing to refresh.
		if(m_PopInfoUIObj == null)
			return;

		if(m_LandData.Building.BuildingType == GLEnum.BuildingType.HellGate && m_LandData.BuildingLevel > 0)
		{
			// A HellGate above level zero shows its name, two spaces, then the level wrapped in
			// NGUI colour start and end markup; other types keep the label set at initialization.
			m_NameLabel.text = string.Format("{0}  {1}{2}{3}",
				m_LandData.Building.Name,
				StringUtil.NGUIColorStartSimbol(CLConst.BNAMELABEL_LEVELTEXT_COLOR),
				m_LandData.BuildingLevel,
				StringUtil.NGUIColorEndSimbol());
		}
		
		// Order matters: CheckBuildingPopInfo sets m_BuildingAnimation, which
		// CheckBuildingAnimation then applies.
		CheckTopExistBuilding();
		CheckBuildingPopInfo();
		CheckBuildingAnimation();
	}

#region Private Methods
	// UI 처음 초기화
	private void InitLandUI()
	{
		m_LandDecoSpriteObj = transform.Find("DecoSprite").gameObject;
		// The decoration sprite only shows on empty land, because a building takes its place.
		m_LandDecoSpriteObj.SetActive(m_LandData.Building == null);

		if(m_LandData.Building != null)
		{
			GameObject buildingObjSource = m_ShrineUI.GetBuildingObject(m_LandData.Building.BuildingType);
			// Without a template the child references stay null, which later makes
			// TerritoryBuildingStatusChanged return early.
			if(buildingObjSource == null)
				return;

			GameObject buildingObj = GameObject.Instantiate(buildingObjSource) as GameObject;
			buildingObj.transform.parent = transform;
			// The clone sits where the decoration sprite is, in this land's local space.
			buildingObj.transform.localPosition = m_LandDecoSpriteObj.transform.localPosition;
			buildingObj.SetActive(true);

			m_NameLabelObj = buildingObj.transform.Find("NameUI/LabelOffset/NameLabel").gameObject;
			m_EffectUIObj = buildingObj.transform.Find("EffectUI").gameObject;
			m_PopInfoUIObj = buildingObj.transform.Find("PopInfoUI").gameObject;
			m_AniSpriteObj = buildingObj.transform.Find("AniSprite").gameObject;

			m_NameLabel = m_NameLabelObj.GetComponent<UILabel>();

			if(m_LandData.Building.BuildingType == GLEnum.BuildingType.HellGate && m_LandData.BuildingLevel > 0)
			{
				m_NameLabel.text = string.Format("{0}  {1}{2}{3}",
					m_LandData.Building.Name,
					StringUtil.NGUIColorStartSimbol(CLConst.BNAMELABEL_LEVELTEXT_COLOR),
					m_LandData.BuildingLevel,
					StringUtil.NGUIColorEndSimbol());
			}
			else
			{
				m_NameLabel.text = string.Format("{0}",
					m_LandData.Building.Name);
			}

			// Both start hidden, and the checks below decide whether to show them.
			m_PopInfoUIObj.SetActive(false);
			m_AniSpriteObj.SetActive(false);

			EnableBuildingEffects();

			CheckTopExistBuilding();
			CheckBuildingPopInfo();
			CheckBuildingAnimation();
		}
	}
	
	// 건물정보 메뉴업 띄우기
	private void ShowBuildingInfoPopup()
	{
		MainUIManager.Inst.BuildingMenuUI.ShowMenu(m_LandData);
	}

	private void CheckBuildingPopInfo()
	{
		if(m_LandData.Building != null)
		{
			bool popInfo = m_TerritoryData.IsShowBuildingPopInfo(m_LandData.Building.BuildingType);
			m_PopInfoUIObj.SetActive(popInfo);	

			switch(m_LandData.Building.BuildingType)
			{
				case GLEnum.BuildingType.BarracksPrimary:
				case GLEnum.BuildingType.BarracksSecondary:
				case GLEnum.BuildingType.AngelHoly:
					// For these types the animated sprite plays only while the pop-info badge is
					// hidden; for example, popInfo true gives no animation. All other types never
					// animate.
					m_BuildingAnimation = !popInfo;
					break;

				default:
					m_BuildingAnimation = false;
					break;
			}
		}
	}

	private void CheckBuildingAnimation()
	{
		m_AniSpriteObj.SetActive(m_BuildingAnimation);
	}

	// 위쪽 위치에 건물이 있으면 PopInfo 위치 조정
	private void CheckTopExistBuilding()
	{
		bool topBuildingExist = m_ShrineUI.CheckBuildingExistAtTopPosition(m_LandData);

		Vector3 resultPos = Vector3.zero;

		switch(m_LandData.LandIndex)
		{
			case GLEnum.TerritoryLandIndex.Land06:
				// Land06 shifts its badge 40 units left when ShrineUI reports a building on the
				// land above it, and Land07 shifts 70. Other lands keep their badge position
				// unchanged.
				resultPos.x = topBuildingExist ? -40f : 0f;
				m_PopInfoUIObj.transform.localPosition = resultPos;
				break;

			case GLEnum.TerritoryLandIndex.Land07:
				resultPos.x = topBuildingExist ? -70f : 0f;
				m_PopInfoUIObj.transform.localPosition = resultPos;
				break;
		}
	}
#endregion Private Methods
}
