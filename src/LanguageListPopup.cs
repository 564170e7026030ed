/*
 * Clones a hidden template row once for each language in SupportLangData.LangList and maps each
 * clone to its language, so one shared click handler can tell which row was pressed. The popup
 * follows the base load order: FindGameObjects finds the grid and the template, InitScripts fills
 * the rows, and SetCommonFrameUIData sets the title after loading. Picking a language writes it to
 * ConfigData and sets m_IsChanged, and DestroyPopup reads that flag to decide whether to run the
 * ending callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lists the languages the server offers; the current one is marked. Choosing another language
/// saves it, and LanguageListEndingCallBack runs when the popup goes so the caller can reload the
/// game in that language. Closing without a change calls nothing.
/// </summary>
public class LanguageListPopup : MiniFramePopupBase
{
	private const float POPUP_WIDTH = 560f;
	private const float POPUP_HEIGHT = 420f;

	private GameObject m_ContentsUIObj;
	private GameObject m_ItemGridObj;
	private GameObject m_LangItemSrcObj;

	private SupportLangData m_SupportLangData;
	private Action m_LanguageListEndingCallBack;
	private bool m_IsChanged;
	/// <summary>
	/// Keyed by the cloned row objects, so OnLangItemClick can find the picked language from
	/// UICamera.selectedObject.
	/// </summary>
	private Dictionary<GameObject, SystemLanguage> m_LangItemDict;

	public LanguageListPopup()
	{
		m_SupportLangData = null;
		m_LanguageListEndingCallBack = null;
		m_IsChanged = false;
		m_LangItemDict = new Dictionary<GameObject, SystemLanguage>();
	}

	public SupportLangData SupportLangData
	{
		set { m_SupportLangData = value; }
	}

	public Action LanguageListEndingCallBack
	{
		set { m_LanguageListEndingCallBack = value; }
	}

	public override void DestroyPopup()
	{
		// The callback is cleared before it runs, so a second DestroyPopup cannot call it again.
		Action callBack = m_LanguageListEndingCallBack;
		m_LanguageListEndingCallBack = null;
		if (m_IsChanged && callBack != null)
			callBack();

		base.DestroyPopup();
	}

	protected override void InitVariables()
	{
		base.InitVariables();

		m_PopupWidth = POPUP_WIDTH;
		m_PopupHeight = POPUP_HEIGHT;
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/LanguageListPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;
		m_ItemGridObj = m_ContentsUIObj.transform.Find("Anchor_MM/Offset/LangGrid").gameObject;
		m_LangItemSrcObj = m_ItemGridObj.transform.Find("LangItem").gameObject;
		m_LangItemSrcObj.SetActive(false);

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		SetLangItems();

		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Lang_TitleSelect);
	}

	private void SetLangItems()
	{
		// SupportLangData must be set before the popup starts; without it the grid stays empty and
		// only the title shows.
		if (m_SupportLangData == null)
			return;

		SystemLanguage currLang = DM.Inst.ConfigData.LanguageCode;
		// The items are named by order so the grid keeps the server's order.
		int index = 0;
		foreach (SystemLanguage lang in m_SupportLangData.LangList)
		{
			GameObject itemObj = Instantiate(m_LangItemSrcObj) as GameObject;
			// Two digits keep name order the same as list order up to 100 rows, e.g. index 9 gives
			// LangItem09, which sorts before LangItem10.
			itemObj.name = string.Format("LangItem{0:00}", index++);
			itemObj.transform.parent = m_ItemGridObj.transform;
			itemObj.transform.localScale = m_LangItemSrcObj.transform.localScale;
			itemObj.SetActive(true);

			itemObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>().text = lang.ToString();
			itemObj.transform.Find("CheckSprite").gameObject.SetActive(lang == currLang);

			m_LangItemDict.Add(itemObj, lang);
			GL.Inst.InstallButtonMsg(itemObj, gameObject, "OnLangItemClick");
		}

		UIGrid grid = m_ItemGridObj.GetComponent<UIGrid>();
		if (grid != null)
			grid.Reposition();
	}

	private void OnLangItemClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		SystemLanguage lang;
		// A click that matches no row does nothing and leaves the popup open.
		if (UICamera.selectedObject == null || m_LangItemDict.TryGetValue(UICamera.selectedObject, out lang) == false)
			return;

		ConfigData configData = DM.Inst.ConfigData;
		// Picking the current language only closes the popup; m_IsChanged stays false, so no
		// reload follows.
		if (lang != configData.LanguageCode)
		{
			// A new language loads its own built-in table and language file on the next start.
			configData.LanguageCode = lang;
			configData.LanguageVer = 0;
			m_IsChanged = true;
		}
		HidePopup();
	}
}
