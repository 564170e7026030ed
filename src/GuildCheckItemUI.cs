using System;
using UnityEngine;

/// <summary>
/// One check box of the guild manager's appoint / diplomacy panels: icon, text and a check mark.
/// A click toggles the mark and reports it through m_CheckClickCallBack; a checked item also calls
/// m_CheckOptionCallBack so the panel can uncheck the others. A blocked item (m_IsBlock) does not
/// toggle and calls m_BlockClickCallBack instead.
/// </summary>
public class GuildCheckItemUI : MonoBehaviour
{
	public GLEnum.PopupIconType			m_IconType;
	public GLEnum.ButtonStringType		m_Text;
	public bool							m_IsCheck;
	public bool							m_IsBlock;
	public Action<bool>					m_CheckClickCallBack;
	public Action						m_BlockClickCallBack;
	public Action<GuildCheckItemUI>		m_CheckOptionCallBack;

	private GameObject	m_BGSpriteObj;
	private GameObject	m_CheckSpriteObj;
	private GameObject	m_BlockSpriteObj;
	private UISprite	m_IconSprite;
	private UILabel		m_TextLabel;

	void Awake()
	{
		m_BGSpriteObj = transform.Find("BGSprite").gameObject;
		m_CheckSpriteObj = transform.Find("CheckSprite").gameObject;
		m_BlockSpriteObj = transform.Find("BlockSprite").gameObject;
		m_IconSprite = transform.Find("IconSprite").GetComponent<UISprite>();
		m_TextLabel = transform.Find("LabelOffset/TextLabel").GetComponent<UILabel>();

		GL.Inst.InstallButtonMsg(m_BGSpriteObj, gameObject, "OnCheckClick");
	}

	void Start()
	{
		m_IconSprite.spriteName = SNConst.GetPopupIconSpriteName(m_IconType);
		m_TextLabel.text = GL.Inst.LocalStringMgr.GetButtonString(m_Text);
		m_BlockSpriteObj.SetActive(m_IsBlock);
		SetCheck(m_IsCheck);
	}

	public void SetCheck(bool isCheck)
	{
		m_IsCheck = isCheck;
		m_CheckSpriteObj.SetActive(isCheck);
	}

	void OnCheckClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		if (m_IsBlock)
		{
			if (m_BlockClickCallBack != null)
				m_BlockClickCallBack();
			return;
		}

		SetCheck(!m_IsCheck);

		if (m_CheckClickCallBack != null)
			m_CheckClickCallBack(m_IsCheck);

		if (m_IsCheck && m_CheckOptionCallBack != null)
			m_CheckOptionCallBack(this);
	}
}
