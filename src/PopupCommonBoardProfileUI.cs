using System;
using UnityEngine;

/// <summary>
/// Card of a community board: its title, and a click reported through m_ProfileClickCallBack.
/// m_BoardData must be set before the object wakes; without it the card is hidden.
/// </summary>
[AddComponentMenu("Project/Popup/Common/PopupCommonBoardProfileUI")]
public class PopupCommonBoardProfileUI : MonoBehaviour
{
	public ManageInfoData.BoardData			m_BoardData;
	public Action<ManageInfoData.BoardData>	m_ProfileClickCallBack;

	private GameObject	m_ProfileSpriteObj;
	private UILabel		m_NameLabel;

	void Awake()
	{
		m_ProfileSpriteObj = transform.Find("ProfileSprite").gameObject;
		m_NameLabel = transform.Find("LabelOffset/NameLabel").GetComponent<UILabel>();
		m_ProfileSpriteObj.GetComponent<UISprite>().atlas = GL.Inst.LoadResMgrQuestNBoardProfileAtlas();

		GL.Inst.InstallButtonMsg(m_ProfileSpriteObj, gameObject, "OnProfileClick");

		if (m_BoardData == null)
		{
			gameObject.SetActive(false);
			return;
		}
		m_NameLabel.text = m_BoardData.BoardTitle;
	}

	private void OnProfileClick()
	{
		if (m_ProfileClickCallBack == null)
			return;

		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		m_ProfileClickCallBack(m_BoardData);
	}
}
