/*
 * Fills the permission popup's contents when Unity calls Start. It finds the labels, close button
 * and item panel under fixed child paths, wires the close button, sets fixed text and then builds
 * the list in a coroutine. Each list entry is a copy of a hidden template item with a nested
 * ItemUI attached. ItemUI sizes its background in its own Start, so the list waits a frame before
 * reading an item's height to place the next one. Closing plays a button sound and asks the owning
 * popup to close.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 앱 접근 권한 팝업 UI.
/// </summary>
public class AccessConfirmPopupContentsUI : MonoBehaviour
{
	public AccessConfirmPopup	m_AccessConfirmPopup	= null;
	/// <summary>
	/// Must be assigned before Start runs, because FindGameObjects sets the item panel's depth to
	/// one above this panel's depth.
	/// </summary>
	public UIPanel					m_PopupPanel			= null;					// 기준 Popup의 Panel.
	
	private GameObject			m_TitleLabelObj			= null;
	private GameObject			m_MessageLabelObj		= null;
	private GameObject			m_CloseBtnObj			= null;
	private GameObject			m_CloseBtnLabelObj		= null;
	private GameObject			m_ItemPanelObj			= null;
	private GameObject			m_ItemSrcObj			= null;

	private UILabel				m_TitleLabel			= null;
	private UILabel				m_MessageLabel			= null;
	private UIPanel				m_ItemPanel				= null;
	private UILabel				m_CloseBtnLabel			= null;		
	
	// ================================================================================================================
	// UnityFunction.
	// ================================================================================================================
	public AccessConfirmPopupContentsUI()
	{
	}
	
	/// <summary>
	/// The order matters: InitScripts needs the close button object, and SetUIData writes to the
	/// labels, and both are found by FindGameObjects.
	/// </summary>
	void Start()
	{
		FindGameObjects();
		InitScripts();
		SetUIData();
	}

	// ================================================================================================================
	// Private.
	// ================================================================================================================
	/// <summary>
	/// Find할 필요가 있는 GameObject Find.
	/// </summary>
	private void FindGameObjects()
	{
		m_TitleLabelObj =			transform.Find("Anchor_MM/Offset/AccessUI/Title/LabelOffset/" + "TitleLabel").gameObject;
		m_MessageLabelObj =			transform.Find("Anchor_MM/Offset/AccessUI/Title/LabelOffset/" + "MessageLabel").gameObject;
		m_ItemPanelObj =			transform.Find("Anchor_MM/Offset/AccessUI/Contents" + "/ItemPanel").gameObject;
		// The template item stays in the hierarchy but is hidden at the end of this method.
		// SetItemList clones it and activates each copy.
		m_ItemSrcObj =				m_ItemPanelObj.transform.Find("Item").gameObject;
		m_CloseBtnObj =				transform.Find("Anchor_MM/Offset/AccessUI/" + "CloseBtn").gameObject;
		m_CloseBtnLabelObj =		m_CloseBtnObj.transform.Find("LabelOffset" + "/BtnLabel").gameObject;

		m_MessageLabel =			m_MessageLabelObj.GetComponent<UILabel>();
		m_TitleLabel =				m_TitleLabelObj.GetComponent<UILabel>();
		m_ItemPanel =				m_ItemPanelObj.GetComponent<UIPanel>();
		// Drawing the item panel one depth above the popup panel keeps the list items on top of
		// the popup body.
		m_ItemPanel.depth =			m_PopupPanel.depth + 1;
		m_CloseBtnLabel =			m_CloseBtnLabelObj.GetComponent<UILabel>();

		// Obj Active Setting.
		m_ItemSrcObj.SetActive(false);
	}

	/// <summary>
	/// Script Init.
	/// </summary>
	private void InitScripts()
	{		
		// The handler is passed by method name on this object, so the name must match
		// OnCloseBtnClick below.
		GL.Inst.InstallButtonEvent(m_CloseBtnObj, gameObject, "OnCloseBtnClick");
	}

	/// <summary>
	/// Update UI.
	/// </summary>
	private void SetUIData()
	{
		// Title.
		m_TitleLabel.text = "앱 접근 권한 안내";
		
		// Message. 
		m_MessageLabel.text = "게임 이용을 위해 접근 권한을 허용해주세요.\n" + "[FF0000](필수 권한을 허용하지 않으면 게임이 종료 됩니다.)[-]";
		
		// Close Button Lable.
		m_CloseBtnLabel.text = "확인";

		// The list is built in a coroutine because an item's height is only known after that
		// item's own Start has run.
		StartCoroutine(SetItemList());		
	}

	IEnumerator SetItemList()
	{
		// The list holds one fixed entry. Any entries added here are stacked downward in the order
		// they are added.
		List<AccessInfo> dataList = new List<AccessInfo>();
		dataList.Add(new AccessInfo("사진, 미디어, 파일 사용" + "[FF0000](필수)[-]", "게임 설정과 캐시 저장을 위해 해당 접근권한이 필요합니다."));

		// Vertical gap between items, in UI units, added below each item's height.
		float yGap = 5;
		GameObject itemObj = null;
		ItemUI item = null;
		Vector3 localPos = Vector3.zero;

		foreach(AccessInfo infoData in dataList)
		{
			itemObj = Instantiate<GameObject>(m_ItemSrcObj);
			// Setting the parent keeps the world transform, so the scale is reset to one and the
			// position is then set in local space.
			itemObj.transform.parent = m_ItemPanelObj.transform;
			itemObj.transform.localScale = Vector3.one;

			itemObj.transform.localPosition = localPos;
			item = itemObj.AddComponent<ItemUI>();
			item.m_TitleString = infoData.TitleString;
			item.m_SubtitleString = infoData.SubtitleString;

			// The clone of the hidden template starts inactive. Activating it lets Unity call
			// ItemUI.Start, which finds the labels and sizes the background.
			itemObj.SetActive(true);

			// Waiting one frame lets ItemUI.Start run first. Before that, Height returns 0 and the
			// next item would overlap this one. Example: a subtitle 40 units high gives a Height
			// of 105, so the next item goes to y = -110.
			yield return null;
			localPos.y -= item.Height + yGap;
		}
	}

	// ================================================================================================================
	// Event Handler.
	// ================================================================================================================
	/// <summary>
	/// Close 버튼 터치.
	/// </summary>
	private void OnCloseBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		m_AccessConfirmPopup.ClosePopup();
	}

	/// <summary>
	/// 리스트에 노출되는 데이터 
	/// </summary>
	private class AccessInfo
	{
		public string TitleString;
		public string SubtitleString;

		public AccessInfo(string title, string subTitle)
		{
			TitleString = title;
			SubtitleString = subTitle;
		}
	}

	/// <summary>
	/// 리스트 아이템 UI.
	/// </summary>
	private class ItemUI : MonoBehaviour
	{
		/// <summary>
		/// Added to the subtitle label's height to get both the background height and Height. The
		/// two uses must stay in step or items overlap.
		/// </summary>
		private const int				MIN_BG_HEIGHT_OFFSET = 65;	// 최소 높이를 맞추기 위한 Offset.	

		public string					m_TitleString			= null; // Title 스트링.
		public string					m_SubtitleString		= null; // Subtitle 스트링.
		
		private GameObject				m_TitleLabelObj			= null;	// 제목 라벨.
		private GameObject				m_SubTitleLabelObj		= null; // Subtitle 라벨.
		private GameObject				m_BGSpriteObj			= null; // Line 이미지.
		
		private UILabel					m_TitleLabel			= null;
		private UILabel					m_SubTitleLabel			= null;
		private UISprite				m_BGSprite				= null;
			
		public ItemUI()
		{
		}

		/// <summary>
		/// Returns zero until FindGameObjects has run in Start, because the subtitle label has not
		/// been looked up yet.
		/// </summary>
		public float					Height
		{
			get
			{
				if(m_SubTitleLabel == null)
				{
					return 0;
				}

				return m_SubTitleLabel.height + MIN_BG_HEIGHT_OFFSET;
			}
		}

		void Start()
		{
			FindGameObjects();
			SetUIData();
		}

		void FindGameObjects()
		{
			m_TitleLabelObj =		transform.Find("LabelOffset/" + "TitleLabel").gameObject;		
			m_SubTitleLabelObj =	transform.Find("LabelOffset/" + "ContentsLabel").gameObject;
			m_BGSpriteObj =			transform.Find("BGSprite").gameObject;

			m_TitleLabel =			m_TitleLabelObj.GetComponent<UILabel>();
			m_SubTitleLabel =		m_SubTitleLabelObj.GetComponent<UILabel>();
			m_BGSprite =			m_BGSpriteObj.GetComponent<UISprite>();
		}

		/// <summary>
		/// Update Data.		
		/// </summary>
		private void SetUIData()
		{
			// A null or empty string shows an empty label.
			m_TitleLabel.text = string.IsNullOrEmpty(m_TitleString) ? string.Empty: m_TitleString;
			m_SubTitleLabel.text = string.IsNullOrEmpty(m_SubtitleString) ? string.Empty: m_SubtitleString;

			// Keeps the background's current width and sets its height to the subtitle height plus
			// the offset, the same value Height reports.
			GL.Inst.StretchUIWidget(m_BGSprite, m_BGSprite.width, m_SubTitleLabel.height + MIN_BG_HEIGHT_OFFSET);
		}
	}
}
