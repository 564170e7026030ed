/*
 * On Start, finds the close button and routes its click to ClosePopup on the owning popup, so
 * m_ThanksPopup must be set before then.
 */
using UnityEngine;

public class ThanksPopupContentsUI : MonoBehaviour
{
	public ThanksPopup m_ThanksPopup;
	
	GameObject m_CloseBtnObj;
	
	void Start()
	{
		FindGameObjects();
		InitScripts();
	}
	
	void FindGameObjects()
	{
		m_CloseBtnObj = transform.Find("CloseBtn").gameObject;
	}
	
	void InitScripts()
	{
		GL.Inst.InstallButtonMsg(m_CloseBtnObj, this.gameObject, "OnCloseBtnClick");
	}
	
	void OnCloseBtnClick()
	{
		m_ThanksPopup.ClosePopup();
	}
}
