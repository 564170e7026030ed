using UnityEngine;

/// <summary>
/// Base of the guild contents UIs that show a diplomacy state block and its history button. The
/// subclasses find their own objects, then call base; the state block gets its
/// PopupCommonDiplomacyUI from the subclass once the list has arrived.
/// </summary>
[AddComponentMenu("Project/Popup/Common/PopupCommonDiplomacyStateUI")]
public class PopupCommonDiplomacyStateUI : MonoBehaviour
{
	protected GameObject	m_DiplomacyStateUIObj;
	protected GameObject	m_DiplomacyHistoryBtnObj;

	private UILabel			m_DiplomacyHistoryBtnLabel;

	protected virtual void FindGameObjects()
	{
		m_DiplomacyStateUIObj = transform.Find("Anchor_TL/Offset/DiplomacyStateUI").gameObject;
		m_DiplomacyHistoryBtnObj = transform.Find("Anchor_TR/Offset/DiplomacyHistoryBtn").gameObject;
		m_DiplomacyHistoryBtnLabel = m_DiplomacyHistoryBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();

		// Both stay hidden until the diplomacy list has been received.
		m_DiplomacyStateUIObj.SetActive(false);
		m_DiplomacyHistoryBtnObj.SetActive(false);
	}

	/// <summary>
	/// The history button calls the subclass's OnHistoryClick by name.
	/// </summary>
	protected virtual void InitScripts()
	{
		GL.Inst.InstallButtonMsg(m_DiplomacyHistoryBtnObj, gameObject, "OnHistoryClick");
	}

	protected virtual void DoStretch()
	{
	}

	protected virtual void SetUIData()
	{
		m_DiplomacyHistoryBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildHistory);
	}
}
