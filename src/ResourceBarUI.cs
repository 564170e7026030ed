using UnityEngine;

/// <summary>
/// The main UI's resource bar: gold, food, wood and iron of the shown territory, and the storage
/// cap of the stored resources. The scenes push the values through the setters; a click on the bar
/// opens the resource info popup.
/// </summary>
[AddComponentMenu("Project/Scenes/MainUI/ResourceBarUI")]
public class ResourceBarUI : MonoBehaviour
{
	private GameObject	m_BGSpriteObj;

	private UILabel		m_GoldCountLabel;
	private UILabel		m_FoodCountLabel;
	private UILabel		m_WoodCountLabel;
	private UILabel		m_IronCountLabel;
	private UILabel		m_StorageCountLabel;

	// The scenes may set values before Start; the labels are found on first use.
	private void Awake()
	{
		FindGameObjects();
	}

	private void Start()
	{
		GL.Inst.InstallButtonMsg(m_BGSpriteObj, gameObject, "OnBGClick");
	}

	public long ResStorageCount
	{
		set { SetCount(m_StorageCountLabel, value); }
	}

	public long GoldCount
	{
		set { SetCount(m_GoldCountLabel, value); }
	}

	public long FoodCount
	{
		set { SetCount(m_FoodCountLabel, value); }
	}

	public long WoodCount
	{
		set { SetCount(m_WoodCountLabel, value); }
	}

	public long IronCount
	{
		set { SetCount(m_IronCountLabel, value); }
	}

	private void FindGameObjects()
	{
		if (m_BGSpriteObj != null)
			return;

		m_BGSpriteObj		= transform.Find("BGSprite").gameObject;

		m_GoldCountLabel	= transform.Find("Gold/LabelOffset/CountLabel").GetComponent<UILabel>();
		m_FoodCountLabel	= transform.Find("Food/LabelOffset/CountLabel").GetComponent<UILabel>();
		m_WoodCountLabel	= transform.Find("Wood/LabelOffset/CountLabel").GetComponent<UILabel>();
		m_IronCountLabel	= transform.Find("Iron/LabelOffset/CountLabel").GetComponent<UILabel>();
		m_StorageCountLabel	= transform.Find("Storage/LabelOffset/CountLabel").GetComponent<UILabel>();
	}

	private void SetCount(UILabel label, long count)
	{
		FindGameObjects();
		label.text = StringUtil.GetCountString(count);
	}

	private void OnBGClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		GL.Inst.PopupMgr.ShowPopup<ResourceInfoPopup>();
	}
}
