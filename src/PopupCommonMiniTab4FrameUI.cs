/*
 * Start finds four tab buttons, the tip and the close button by fixed child paths, and sends every
 * tab click to OnTabBtnClick, which passes the tab's index (0 to 3) to m_TabBtnClickCallBack.
 * TabTitles decides how many tabs are shown, and ActiveTab then marks one of the shown tabs. Until
 * TabTitles is set, all four tabs count as shown. The setters use the objects found in Start, so
 * they work only after Start has run.
 */
using System;
using UnityEngine;

/// <summary>
/// Small frame with up to four tabs, a tip and a close button.
/// </summary>
[AddComponentMenu("Project/Popup/Common/PopupCommonMiniTab4FrameUI")]
public class PopupCommonMiniTab4FrameUI : MonoBehaviour
{
	private const int	TABBUTTON_MAX_COUNT = 4;

	public Action		m_CloseBtnClickCallBack;
	public Action<int>	m_TabBtnClickCallBack;

	private GameObject[]	m_TabBtnObjs;
	private UILabel[]		m_TabBtnLabels;
	private UISprite[]		m_TabBtnBGSprites;
	private GameObject		m_TipUIObj;
	private GameObject		m_CloseBtnObj;

	private int				m_ActivatedTabCount;

	void Start()
	{
		m_ActivatedTabCount = TABBUTTON_MAX_COUNT;
		FindGameObjects();
		InitScripts();
	}

	public string[] TabTitles
	{
		set
		{
			// Extra titles are ignored: five titles show four tabs, and two titles show Btn00 and
			// Btn01 and hide Btn02 and Btn03.
			m_ActivatedTabCount = Mathf.Min(value.Length, TABBUTTON_MAX_COUNT);
			for (int i = 0; i < TABBUTTON_MAX_COUNT; i++)
			{
				m_TabBtnObjs[i].SetActive(i < m_ActivatedTabCount);
				if (i < m_ActivatedTabCount)
					m_TabBtnLabels[i].text = value[i];
			}
		}
	}

	public int ActiveTab
	{
		set
		{
			// Only the shown tabs are redrawn, so an index outside 0 to m_ActivatedTabCount - 1
			// leaves every shown tab on the back sprite.
			for (int i = 0; i < m_ActivatedTabCount; i++)
				m_TabBtnBGSprites[i].spriteName = i == value ? "TabBtnActive" : "TabBtnBack";
		}
	}

	public bool ActiveTip
	{
		set { m_TipUIObj.SetActive(value); }
	}

	public bool ActiveCloseBtn
	{
		set { m_CloseBtnObj.SetActive(value); }
	}

	private void FindGameObjects()
	{
		m_TabBtnObjs = new GameObject[TABBUTTON_MAX_COUNT];
		m_TabBtnLabels = new UILabel[TABBUTTON_MAX_COUNT];
		m_TabBtnBGSprites = new UISprite[TABBUTTON_MAX_COUNT];
		for (int i = 0; i < TABBUTTON_MAX_COUNT; i++)
		{
			// {0:00} pads the index to two digits, so the paths end in Btn00 to Btn03.
			Transform btn = transform.Find(string.Format("Anchor_MM/Offset/TabUI/TabButtons/Btn{0:00}", i));
			m_TabBtnObjs[i] = btn.gameObject;
			m_TabBtnLabels[i] = btn.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
			m_TabBtnBGSprites[i] = btn.Find("BGSprite").GetComponent<UISprite>();
		}
		m_TipUIObj = transform.Find("Anchor_MM/Offset/TipUI").gameObject;
		m_CloseBtnObj = transform.Find("Anchor_MM/Offset/CloseBtn").gameObject;
	}

	private void InitScripts()
	{
		DestroyImmediate(GetComponent<UIPanel>());
		for (int i = 0; i < TABBUTTON_MAX_COUNT; i++)
			GL.Inst.InstallButtonMsg(m_TabBtnObjs[i], gameObject, "OnTabBtnClick");
		GL.Inst.InstallButtonMsg(m_CloseBtnObj, gameObject, "OnCloseBtnClick");
	}

	// The clicked button is passed in by InstallButtonMsg.
	private void OnTabBtnClick(GameObject btnObj)
	{
		// An object that is not one of the tab buttons gives -1 and is ignored.
		int index = Array.IndexOf(m_TabBtnObjs, btnObj);
		if (index >= 0 && m_TabBtnClickCallBack != null)
			m_TabBtnClickCallBack(index);
	}

	private void OnCloseBtnClick()
	{
		if (m_CloseBtnClickCallBack != null)
			m_CloseBtnClickCallBack();
	}
}
