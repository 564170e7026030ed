using System;
using UnityEngine;

/// <summary>
/// Card with an arm unit's portrait, name and count (the count in m_ArmCorpsData plus
/// m_AdditionalCount). The fields must be set before the object wakes; it hides itself without a
/// unit and reports clicks through m_ProfileClickCallBack.
/// </summary>
[AddComponentMenu("Project/Popup/Common/PopupCommonArmUnitProfileUI")]
public class PopupCommonArmUnitProfileUI : MonoBehaviour
{
	private const long MAX_UNIT_COUNT = 9999999;

	public TerritoryData	m_TerritoryData;
	public ArmUnitData		m_ArmUnitData;
	public IArmCorpsData	m_ArmCorpsData;
	/// <summary>
	/// Added to the shown count; negative to leave units out.
	/// </summary>
	public long				m_AdditionalCount;
	/// <summary>
	/// Which units the profile popup dismisses.
	/// </summary>
	public GLEnum.ArmUnitDeleteType	m_ArmUnitDeleteType;

	public Action<TerritoryData, ArmUnitData, IArmCorpsData, long> m_ProfileClickCallBack;

	private GameObject		m_ProfileSpriteObj;
	private GameObject		m_NameLabelObj;
	private GameObject		m_CountLabelObj;

	private UISprite		m_ProfileSprite;
	private UILabel			m_NameLabel;
	private UILabel			m_CountLabel;

	void Awake()
	{
		FindGameObject();
		InitScripts();
		SetUIData();
	}

	/// <summary>
	/// Redraws the count; ignored before the card wakes.
	/// </summary>
	public void UpdateUIData()
	{
		if (m_ProfileSprite != null)
			SetUIData();
	}

	public void ShowProfilePopup(TerritoryData territoryData, ArmUnitData armUnitData, IArmCorpsData armCorpsData, long additionalCount)
	{
		ArmUnitProfilePopup popup = GL.Inst.PopupMgr.ShowPopup<ArmUnitProfilePopup>();
		popup.CurrentTerritoryData = territoryData;
		popup.SelectedArmUnitData = armUnitData;
		popup.ArmCorpsData = armCorpsData;
		popup.AdditionalCount = additionalCount;
		popup.ArmUnitDeleteType = m_ArmUnitDeleteType;
	}

	private void FindGameObject()
	{
		m_ProfileSpriteObj = transform.Find("ProfileSprite").gameObject;
		m_NameLabelObj = transform.Find("LabelOffset/NameLabel").gameObject;
		m_CountLabelObj = transform.Find("LabelOffset/CountLabel").gameObject;

		m_ProfileSprite = m_ProfileSpriteObj.GetComponent<UISprite>();
		m_NameLabel = m_NameLabelObj.GetComponent<UILabel>();
		m_CountLabel = m_CountLabelObj.GetComponent<UILabel>();

		m_ProfileSprite.atlas = GL.Inst.LoadResMgrArmUnitProfileAtlas();
	}

	private void InitScripts()
	{
		// Children take the parent's layer so the card is drawn and clicked with its host popup.
		if (transform.parent != null && gameObject.layer != transform.parent.gameObject.layer)
		{
			foreach (Transform tr in GetComponentsInChildren<Transform>())
			{
				tr.gameObject.layer = transform.parent.gameObject.layer;
			}
		}

		GL.Inst.InstallButtonMsg(m_ProfileSpriteObj, gameObject, "OnProfileClick");
	}

	private void SetUIData()
	{
		if (m_ArmUnitData == null)
		{
			gameObject.SetActive(false);
			return;
		}

		gameObject.SetActive(true);
		m_ProfileSprite.spriteName = m_ArmUnitData.ProfileSpriteName;
		m_NameLabel.text = m_ArmUnitData.Name;

		long count = m_AdditionalCount;
		if (m_ArmCorpsData != null)
			count += m_ArmCorpsData.GetArmUnitCount(m_ArmUnitData.UnitType);
		m_CountLabel.text = StringUtil.GetCountString(MAX_UNIT_COUNT, Math.Max(0L, count));
	}

	/// <summary>
	/// Without a callback the card does nothing when clicked.
	/// </summary>
	private void OnProfileClick()
	{
		if (m_ProfileClickCallBack == null)
			return;

		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		m_ProfileClickCallBack(m_TerritoryData, m_ArmUnitData, m_ArmCorpsData, m_AdditionalCount);
	}
}
