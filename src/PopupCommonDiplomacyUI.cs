using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Diplomacy state block: for each relation (alliance, peace, war, armistice, dependency) its name
/// and the guilds in it, from the diplomacy list last received into DM's GuildData. The fields
/// must be set before the object wakes; UpdateUIData redraws after a new list.
/// </summary>
[AddComponentMenu("Project/Popup/Common/PopupCommonDiplomacyUI")]
public class PopupCommonDiplomacyUI : MonoBehaviour
{
	private static readonly GLEnum.GuildDiplomacyStatus[] STATUS_LIST =
	{
		GLEnum.GuildDiplomacyStatus.Alliance,
		GLEnum.GuildDiplomacyStatus.Peace,
		GLEnum.GuildDiplomacyStatus.War,
		GLEnum.GuildDiplomacyStatus.Armistice,
		GLEnum.GuildDiplomacyStatus.Dependency,
	};

	public UIPanel					m_PopupPanel;
	public float					m_StretchXWidth;
	/// <summary>
	/// Set when shown from the guild's own diplomacy menu; the block reads the same either way.
	/// </summary>
	public bool						m_DiplomacyMenu;
	/// <summary>
	/// The guild looked at, when it is not the player's own.
	/// </summary>
	public GuildData.GuildInfoData	m_GuildInfoData;

	private UISprite				m_BGSprite;
	private UILabel[]				m_TitleLabels;
	private UILabel[]				m_ListLabels;

	void Awake()
	{
		m_BGSprite = transform.Find("BGSprite").GetComponent<UISprite>();
		m_TitleLabels = new UILabel[STATUS_LIST.Length];
		m_ListLabels = new UILabel[STATUS_LIST.Length];
		for (int i = 0; i < STATUS_LIST.Length; ++i)
		{
			Transform statusTf = transform.Find(STATUS_LIST[i].ToString());
			m_TitleLabels[i] = statusTf.Find("LabelOffset/TitleLabel").GetComponent<UILabel>();
			m_ListLabels[i] = statusTf.Find("LabelOffset/ListLabel").GetComponent<UILabel>();
		}

		GL.Inst.StretchUIWidget(m_BGSprite, m_StretchXWidth);
		SetUIData();
	}

	public void UpdateUIData()
	{
		if (m_TitleLabels != null)
			SetUIData();
	}

	private void SetUIData()
	{
		GuildData guildData = DM.Inst.GuildData;
		string nullMark = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.NullTextMark);

		for (int i = 0; i < STATUS_LIST.Length; ++i)
		{
			m_TitleLabels[i].text = GL.Inst.LocalStringMgr.GetButtonString(guildData.GetDiplomacyStatus(STATUS_LIST[i]));

			// A relation with no entry ever received gives null.
			List<GuildData.DiplomacyStateData> stateList = guildData.GetDiplomacyStateDataList(STATUS_LIST[i]);
			List<string> guildNameList = new List<string>();
			if (stateList != null)
			{
				stateList.Sort();
				foreach (GuildData.DiplomacyStateData stateData in stateList)
				{
					guildNameList.Add(stateData.GuildName);
				}
			}
			m_ListLabels[i].text = (guildNameList.Count == 0) ? nullMark : string.Join(", ", guildNameList.ToArray());
		}
	}
}
