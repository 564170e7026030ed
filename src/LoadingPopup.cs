using UnityEngine;

/// <summary>
/// The wait indicator GL shows over everything while a request runs; not one of PopupManager's
/// popups, so it never blocks the escape key's popup handling.
/// </summary>
public class LoadingPopup : MonoBehaviour
{
	private GameObject	m_BGSpriteObj;
	private UILabel		m_MessageLabel;

	private void Awake()
	{
		m_BGSpriteObj = transform.Find("LoadingPanel/BGSprite").gameObject;
		m_MessageLabel = transform.Find("LoadingPanel/MessageLabel").GetComponent<UILabel>();
	}

	/// <summary>
	/// A quick loading shows no dimmed background.
	/// </summary>
	public void Show(bool isQuick)
	{
		m_MessageLabel.text = string.Empty;
		m_BGSpriteObj.SetActive(isQuick == false);
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public bool IsShow
	{
		get { return gameObject.activeSelf; }
	}

	public string Message
	{
		set { m_MessageLabel.text = value; }
	}

	public override string ToString()
	{
		return GetType().Name;
	}
}
