using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Base of every popup. PopupManager.ShowPopup adds the popup to an object of its own and
/// returns it, so the caller fills its fields first; the popup loads in its Start (InitVariables,
/// FindGameObjects, InitScripts), and LateLoadPopup follows at the end of that frame, after the Start
/// of the parts InitScripts added and before any reply to their requests (a reply is delivered in a
/// later frame). HidePopup removes it from the manager, which then runs DestroyPopup.
/// </summary>
public class PopupBase : MonoBehaviour
{
	protected GameObject	m_PopupRootObj;
	protected GameObject	m_PopupPanelObj;
	protected UIPanel		m_PopupPanel;

	/// <summary>
	/// Called once, from DestroyPopup.
	/// </summary>
	public Action			DestroyCallBack;

	private bool			m_IsHiding;
	private bool			m_IsDestroyed;

	public PopupBase()
	{
	}

	private void Start()
	{
		LoadPopup();
		StartCoroutine(DoLateLoadPopup());
	}

	private IEnumerator DoLateLoadPopup()
	{
		yield return new WaitForEndOfFrame();
		if (m_IsHiding == false)
			LateLoadPopup();
	}

	public bool IsHiding
	{
		get { return m_IsHiding; }
	}

	public virtual void LoadPopup()
	{
		InitVariables();
		FindGameObjects();
		InitScripts();
	}

	public virtual void LateLoadPopup()
	{
	}

	/// <summary>
	/// Runs once when the popup goes away; the manager destroys its objects afterwards.
	/// </summary>
	public virtual void DestroyPopup()
	{
		if (m_IsDestroyed)
			return;
		m_IsDestroyed = true;

		Action callBack = DestroyCallBack;
		DestroyCallBack = null;
		if (callBack != null)
			callBack();
	}

	protected virtual void InitVariables()
	{
	}

	protected virtual void FindGameObjects()
	{
		if (m_PopupPanelObj != null)
		{
			m_PopupPanel = m_PopupPanelObj.GetComponent<UIPanel>();
			// Each popup draws above the ones opened before it.
			if (m_PopupPanel != null)
				m_PopupPanel.depth = GL.Inst.PopupMgr.GetPopupDepth(this);
		}
	}

	protected virtual void InitScripts()
	{
	}

	public virtual void ClosePopup()
	{
		HidePopup();
	}

	protected virtual void HidePopup()
	{
		if (m_IsHiding)
			return;
		m_IsHiding = true;

		if (m_PopupRootObj != null)
			m_PopupRootObj.SetActive(false);
		GL.Inst.PopupMgr.RemovePopup(this);
	}

	protected virtual void OnBGClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		ClosePopup();
	}

	/// <summary>
	/// Called by the manager: DestroyPopup, then the popup's objects go.
	/// </summary>
	public void DestroyPopupObjects()
	{
		m_IsHiding = true;
		DestroyPopup();
		if (m_PopupRootObj != null)
			Destroy(m_PopupRootObj);
		Destroy(gameObject);
	}

	protected void SetObjectZPos(GameObject obj, float zPos)
	{
		if (obj == null)
			return;
		Vector3 pos = obj.transform.localPosition;
		pos.z = zPos;
		obj.transform.localPosition = pos;
	}

	// The screen dump shows a popup by its type.
	public override string ToString()
	{
		return GetType().Name;
	}
}
