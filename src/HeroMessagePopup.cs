/*
 * Opens a fixed 620 by 360 message popup: it loads the prefab under the game UI root, adds the
 * contents component, copies the three public fields into it and sets the frame title.
 */
using UnityEngine;

/// <summary>
/// A hero's message: the hero's card beside a text, with one OK button. Set the public fields
/// before the popup loads.
/// </summary>
public class HeroMessagePopup : MiniFramePopupBase
{
	private const float POPUP_WIDTH = 620f;
	private const float POPUP_HEIGHT = 360f;

	public TerritoryData m_TerritoryData;
	public HeroUnitData m_HeroUnitData;
	public string m_MsgText;

	private GameObject m_ContentsUIObj;
	private HeroMessagePopupContentsUI m_ContentsUI;

	protected override void InitVariables()
	{
		base.InitVariables();

		// These are set after base.InitVariables, so they replace the base size.
		m_PopupWidth = POPUP_WIDTH;
		m_PopupHeight = POPUP_HEIGHT;
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/HeroMessagePopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		// The fields are copied once here, so changes made to the popup's fields after this point
		// do not reach the contents.
		m_ContentsUI = m_ContentsUIObj.AddComponent<HeroMessagePopupContentsUI>();
		m_ContentsUI.m_HeroMessagePopup = this;
		m_ContentsUI.m_TerritoryData = m_TerritoryData;
		m_ContentsUI.m_HeroUnitData = m_HeroUnitData;
		m_ContentsUI.m_MsgText = m_MsgText;

		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.HeroMessagePopup);
	}
}
