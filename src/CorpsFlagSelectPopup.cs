/*
 * Builds the corps flag selection popup. FindGameObjects instantiates the prefab under the game UI
 * root and locates the panel and its ContentsUI child. InitScripts then attaches
 * CorpsFlagSelectPopupContentsUI and gives it this popup. The contents UI reads
 * m_SelectableFlagIDList to build its items, and passes the chosen flag ID to
 * m_SelectCorpFlagCallBack when OK is pressed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CorpsFlagSelectPopup : ScalablePopupBase
{
	/*===========================================================
	 * delegate
	 *=========================================================*/
	public Action<int> m_SelectCorpFlagCallBack;

	/*===========================================================
	 * PUBLIC
	 *=========================================================*/
	public List<int> m_SelectableFlagIDList;

	/*===========================================================
	 * PRIVATE
	 *=========================================================*/
	private GameObject m_ContentsUIObj;
	private CorpsFlagSelectPopupContentsUI m_ContentsUI;

	public override void LoadPopup()
	{
		base.LoadPopup();
	}

	public override void LateLoadPopup()
	{
		base.LateLoadPopup();
	}	

	public override void DestroyPopup()
	{
		base.DestroyPopup();
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/CorpsFlagSelectPopup")) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
        // Kept so InitScripts can attach the contents component to this object.
        m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
        m_ContentsUI = m_ContentsUIObj.AddComponent<CorpsFlagSelectPopupContentsUI>();
        m_ContentsUI.m_SelectPopup = this;

        base.InitScripts();
	}
}
