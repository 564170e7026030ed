using UnityEngine;

/// <summary>
/// 군주 아이템. The short lord hero row shown over the hero list of the castle and shrine popups;
/// its close button hides it again through m_CloseCallBack.
/// </summary>
[AddComponentMenu("Project/Popup/CastleInfoPopup/CastleLordHeroSimpleItemUI")]
public class CastleLordHeroSimpleItemUI : CastleLordHeroItemUI
{
	public System.Action m_CloseCallBack;

	GameObject m_CloseBtnObj;

	protected override void FindGameObject()
	{
		base.FindGameObject();

		m_CloseBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/CloseBtn").gameObject;
	}

	protected override void InitScripts()
	{
		base.InitScripts();

		GL.Inst.InstallButtonEvent(m_CloseBtnObj, this, "OnCloseBtnClick");
	}

	void OnCloseBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		if (m_CloseCallBack != null)
			m_CloseCallBack();
	}
}
