using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One place of a corps formation (SlotID -1 is the commander's). It shows the arm section and the
/// liked position the place asks for, holds at most one PopupCommonCorpsHeroUI, and can show a
/// preview of a hero being placed; clicking the preview reports ItemSlotSelectCallBack. The
/// properties must be set before the object wakes.
/// </summary>
[AddComponentMenu("Project/Popup/Common/PopupCommonCorpsSlotUI")]
public class PopupCommonCorpsSlotUI : MonoBehaviour
{
	private int							m_SlotID = -1;
	private bool						m_IsCommanderSlot;
	private GLEnum.ArmSectionType		m_ArmSectionType = GLEnum.ArmSectionType.None;
	private GLEnum.HeroLikePosition		m_HeroLikePosition = GLEnum.HeroLikePosition.None;

	public Action<PopupCommonCorpsSlotUI>	ItemSlotDataChangeCallBack;
	public Action<PopupCommonCorpsSlotUI>	ItemSlotSelectCallBack;

	private GameObject					m_EmptyUIObj;
	private GameObject					m_ArmMarkSpriteObj;
	private GameObject					m_GoodnessSpriteObj;
	private UISprite					m_ArmMarkSprite;
	private UILabel						m_PositionLabel;

	private GameObject					m_PreviewItemObj;
	private KeyValuePair<GLEnum.ArmSectionType, float>	m_SectionBuff = new KeyValuePair<GLEnum.ArmSectionType, float>(GLEnum.ArmSectionType.None, 0f);

	#region Properties

	public int SlotID
	{
		get { return m_SlotID; }
		set { m_SlotID = value; }
	}

	public bool IsCommanderSlot
	{
		get { return m_IsCommanderSlot; }
		set { m_IsCommanderSlot = value; }
	}

	public GLEnum.ArmSectionType ArmSectionType
	{
		get { return m_ArmSectionType; }
		set { m_ArmSectionType = value; }
	}

	public GLEnum.HeroLikePosition HeroLikePosition
	{
		get { return m_HeroLikePosition; }
		set { m_HeroLikePosition = value; }
	}

	#endregion

	void Awake()
	{
		m_EmptyUIObj = transform.Find("EmptyUI").gameObject;
		m_ArmMarkSpriteObj = m_EmptyUIObj.transform.Find("ArmMarkSprite").gameObject;
		m_PositionLabel = m_EmptyUIObj.transform.Find("LabelOffset/PositionLabel").GetComponent<UILabel>();
		m_GoodnessSpriteObj = transform.Find("GoodnessSprite").gameObject;
		m_ArmMarkSprite = m_ArmMarkSpriteObj.GetComponent<UISprite>();

		m_GoodnessSpriteObj.SetActive(false);
		UpdateUI();
	}

	#region Public

	/// <summary>
	/// The hero icon in the slot, or null.
	/// </summary>
	public PopupCommonCorpsHeroUI GetItem()
	{
		foreach (Transform child in transform)
		{
			PopupCommonCorpsHeroUI itemUI = child.GetComponent<PopupCommonCorpsHeroUI>();
			if (itemUI != null)
				return itemUI;
		}
		return null;
	}

	public void UpdateUI()
	{
		UpdateUI(GetItem() == null);
	}

	/// <summary>
	/// isEmpty shows what the place asks for; a filled place shows its hero instead.
	/// </summary>
	public void UpdateUI(bool isEmpty)
	{
		if (m_EmptyUIObj == null)
			return;

		m_EmptyUIObj.SetActive(isEmpty);
		if (!isEmpty)
			return;

		bool hasSection = (m_ArmSectionType != GLEnum.ArmSectionType.None) && !m_IsCommanderSlot;
		m_ArmMarkSpriteObj.SetActive(hasSection);
		if (hasSection)
			m_ArmMarkSprite.spriteName = SNConst.GetArmMarkSpriteName(m_ArmSectionType);

		m_PositionLabel.text = m_IsCommanderSlot ?
			GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Commander) :
			((m_HeroLikePosition == GLEnum.HeroLikePosition.None) ? string.Empty : m_HeroLikePosition.ToString());
	}

	/// <summary>
	/// Puts previewItem (a ghost of the hero being placed) in the slot; clicking it selects the slot.
	/// </summary>
	public void InstallPreviewItem(GameObject previewItem)
	{
		DestoryPreviewItem();

		m_PreviewItemObj = previewItem;
		previewItem.transform.parent = transform;
		previewItem.transform.localPosition = Vector3.zero;
		previewItem.transform.localScale = Vector3.one;
		previewItem.layer = gameObject.layer;
		GL.Inst.InstallButtonMsg(previewItem, gameObject, "OnPreviewClick");
	}

	public void DestoryPreviewItem()
	{
		if (m_PreviewItemObj != null)
			Destroy(m_PreviewItemObj);
		m_PreviewItemObj = null;
	}

	/// <summary>
	/// Works out whether the slot's hero suits the place (its liked position, or the arm section
	/// for the commander's own) and the attack buff it gives the place's arm section.
	/// </summary>
	public void CheckHeroGoodness(TerritoryHeroData commanderHeroData, List<TerritoryHeroData> heroDataList)
	{
		PopupCommonCorpsHeroUI itemUI = GetItem();
		TerritoryHeroData heroData = (itemUI == null) ? null : itemUI.m_TerritoryHeroData;
		if (m_IsCommanderSlot)
			heroData = commanderHeroData;

		m_SectionBuff = new KeyValuePair<GLEnum.ArmSectionType, float>(GLEnum.ArmSectionType.None, 0f);
		bool isGood = false;
		if (heroData != null)
		{
			ManageInfoData manageData = DM.Inst.ManageData;
			GLEnum.ArmSectionType sectionType = m_IsCommanderSlot ? heroData.SectionType : m_ArmSectionType;
			float buff = 0f;

			// The commander always counts for its own section; others when their section and liked
			// position match the place.
			if (m_IsCommanderSlot || heroData.SectionType == m_ArmSectionType)
				buff += manageData.SameArmSectionATKBuff;
			if (!m_IsCommanderSlot && heroData.LikePosition == m_HeroLikePosition)
			{
				buff += manageData.SameLikePositionATKBuff;
				isGood = true;
			}

			m_SectionBuff = new KeyValuePair<GLEnum.ArmSectionType, float>(sectionType, buff);
		}

		if (m_GoodnessSpriteObj != null)
			m_GoodnessSpriteObj.SetActive(isGood);
	}

	/// <summary>
	/// The section and buff found by the last CheckHeroGoodness.
	/// </summary>
	public KeyValuePair<GLEnum.ArmSectionType, float> GetSectionBuff()
	{
		return m_SectionBuff;
	}

	#endregion

	private void OnPreviewClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		DestoryPreviewItem();
		if (ItemSlotSelectCallBack != null)
			ItemSlotSelectCallBack(this);
	}
}
