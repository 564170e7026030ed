using UnityEngine;

/// <summary>
/// The main UI's name bar: the shown territory's name and the lord's nickname, the diamond count
/// and the VIP level, decorated for the running weekly event season. The scenes push diamonds, VIP
/// points and season through the setters; a click on the diamonds opens the cash shop.
/// </summary>
[AddComponentMenu("Project/Scenes/MainUI/UserNameBarUI")]
public class UserNameBarUI : MonoBehaviour
{
	private GameObject	m_DiamondObj;
	private GameObject	m_DecoUIObj;

	private UILabel		m_NameLabel;
	private UILabel		m_UserNameLabel;
	private UILabel		m_DiamondCountLabel;
	private UILabel		m_VIPLabel;

	// The scenes may set values before Start; the labels are found on first use.
	private void Awake()
	{
		FindGameObjects();
	}

	private void Start()
	{
		GL.Inst.InstallButtonMsg(m_DiamondObj, gameObject, "OnDiamondClick");
		UpdateNameData();
	}

	/// <summary>
	/// Every map scene sets the diamonds when it loads, so the names follow the current territory
	/// from here too.
	/// </summary>
	public int DiamonCount
	{
		set
		{
			FindGameObjects();
			m_DiamondCountLabel.text = StringUtil.GetCountString(value);
			UpdateNameData();
		}
	}

	public int VIPPoint
	{
		set
		{
			FindGameObjects();
			VIPInfoData vipInfoData = DM.Inst.GetVIPInfoDataByPoint(value);
			m_VIPLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.VIP_Title) + " " + ((vipInfoData == null) ? 0 : vipInfoData.VIPLevel).ToString();
		}
	}

	/// <summary>
	/// Shows the decoration named after the season under DecoUI; None shows none.
	/// </summary>
	public GLEnum.EventSeasonType EventSeasonType
	{
		set
		{
			FindGameObjects();
			foreach (Transform child in m_DecoUIObj.transform)
				child.gameObject.SetActive(child.name == value.ToString());
		}
	}

	private void FindGameObjects()
	{
		if (m_DiamondObj != null)
			return;

		m_DiamondObj		= transform.Find("Diamond").gameObject;
		m_DecoUIObj			= transform.Find("DecoUI").gameObject;

		m_NameLabel			= transform.Find("LabelOffset/NameLabel").GetComponent<UILabel>();
		m_UserNameLabel		= transform.Find("LabelOffset/UserNameLabel").GetComponent<UILabel>();
		m_DiamondCountLabel	= m_DiamondObj.transform.Find("LabelOffset/CountLabel").GetComponent<UILabel>();
		m_VIPLabel			= transform.Find("VIP/LabelOffset/VIPLabel").GetComponent<UILabel>();
	}

	public void UpdateNameData()
	{
		UserInfoData userInfoData = DM.Inst.UserInfoData;
		TerritoryData territoryData = userInfoData.CurrTerritoryData;

		m_NameLabel.text = (territoryData == null) ? string.Empty : territoryData.Name;
		m_UserNameLabel.text = userInfoData.NickName;
	}

	private void OnDiamondClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		var popup = GL.Inst.PopupMgr.ShowPopup<ShopItemListPopup>();
		popup.ActiveTab = GLEnum.ShopItemTabType.Cash;
	}
}
