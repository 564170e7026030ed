/*
 * Shows and edits the member list of a shrine exploration party. Start creates the selection set,
 * binds the buttons, sizes widgets to the UI camera width, sets the labels and builds the rows. A
 * set of hired IDs is shared by the rows, the delete button and the server callback.
 * SelectHeroData toggles IDs in it, row rebuilds restore the selected state from it, and a
 * successful delete removes those IDs from the exploration data, rebuilds the list and flags the
 * owning popup. The invite button checks party capacity and a cooldown before opening the invite
 * popup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//==================================================================================================
/// <summary>
/// 성역탐험 파티 관리 팝업 콘텐츠 UI.
/// </summary>
//==================================================================================================
[AddComponentMenu("Project/Popup/HellgateUserMngPopup/HellgateUserMngPopupContentsUI")]
public class HellgateUserMngPopupContentsUI : MonoBehaviour 
{
	public HellgateUserMngPopup m_HellgateUserMngPopup;
	public UIPanel 	            m_PopupPanel;

	public ShrineExplorationInfoData  m_ShrineExplorationInfoData;
	public ShrineExplorationData	  m_ShrineExplorationData;

	GameObject m_BGSpriteObj;

	//정보타이틀
	GameObject m_ItemTitleObj;
	GameObject m_PartyTitleUIObj;

	//아이템
	GameObject m_ItemPanelObj;
	GameObject m_PartyItemUISrcObj;
	GameObject m_PartyItemUIBGSpriteObj;

	//버튼
	GameObject m_SelectedDeleteBtnObj;
	GameObject m_SelectedDeleteBtnLabelObj;
	GameObject m_InviteBtnObj;
	GameObject m_InviteBtnLabelObj;

	//메시지
	GameObject m_MessageUIObj;
	GameObject m_MessageBGSpriteObj;
	GameObject m_MessageLabelObj;

	//파티인원
	GameObject m_MemberUIObj;
	GameObject m_MemberLabelObj;

	//스크롤바
	GameObject m_ScrollBarUIObj;


	UISprite                     m_BGSprite;
	UIPanel			             m_ItemPanel;
	UIScrollView                 m_ItemDraggablePanel;
	BoxCollider		             m_PartyItemUIBoxCollider;
	UISprite			         m_MessageBGSprite;

	UILabel			             m_MessageLabel;
	
	UILabel			             m_MemberLabel;

	UILabel			             m_SelectedDeleteBtnLabel;
	UILabel			             m_InviteBtnLabel;

	/// <summary>
	/// Hired IDs picked for removal; as a set, each ID is held once. It is read when rows are
	/// rebuilt, copied into the delete request, and cleared only after a successful delete.
	/// </summary>
	HashSet<long>				 m_SelectHiredIDHashSet;
	
	void Start()
	{
		// Created before any list is built, because SetListItem reads it for each row's selected
		// state.
		m_SelectHiredIDHashSet = new HashSet<long>();

		FindGameObjects();	
		InitScripts();	
		// Must run before SetListItem, because the title and the rows take their width from the
		// item panel clip region set here.
		DoStretch();

		SetUIData();
		SetListItem();	
	}

	/// <summary>
	/// Toggles an ID and returns false when it was selected and is now removed, or true when it is
	/// newly added. For example, two calls with 42 return true and then false, leaving the set as
	/// it was.
	/// </summary>
	public bool SelectHeroData(long selectHiredID)
	{
		if(m_SelectHiredIDHashSet.Contains(selectHiredID))
		{
			m_SelectHiredIDHashSet.Remove(selectHiredID);
			return false;
		}

		m_SelectHiredIDHashSet.Add(selectHiredID);
		return true;
	}

	void FindGameObjects()
	{
		//배경
		m_BGSpriteObj = this.transform.Find("Anchor_TL/Offset/BGSprite").gameObject;

		//정보타이틀
		m_ItemTitleObj = this.transform.Find("Anchor_TL/Offset/ItemTitle").gameObject;
		m_PartyTitleUIObj = m_ItemTitleObj.transform.Find("PartyTitleUI").gameObject;

		//아이템
		m_ItemPanelObj = this.transform.Find("Anchor_TL/Offset/ItemPanel").gameObject;
		m_PartyItemUISrcObj = m_ItemPanelObj.transform.Find("PartyItemUI").gameObject;
		m_PartyItemUIBGSpriteObj = m_PartyItemUISrcObj.transform.Find("BGSprite").gameObject;

		//버튼
		m_SelectedDeleteBtnObj = this.transform.Find("Anchor_TL/Offset/ButtonUI/SelectedDelete").gameObject;
		m_SelectedDeleteBtnLabelObj = m_SelectedDeleteBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		m_InviteBtnObj = this.transform.Find("Anchor_TR/Offset/ButtonUI/Invite").gameObject;
		m_InviteBtnLabelObj = m_InviteBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		//메시지
		m_MessageUIObj = this.transform.Find("Anchor_TM/Offset/MessageUI").gameObject;
		m_MessageBGSpriteObj = m_MessageUIObj.transform.Find("BGSprite").gameObject;
		m_MessageLabelObj = m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").gameObject;

		//파티인원
		m_MemberUIObj = this.transform.Find("Anchor_TR/Offset/InfoUI/Member").gameObject;
		m_MemberLabelObj = m_MemberUIObj.transform.Find("MemberLabel").gameObject;

		//스크롤바
		m_ScrollBarUIObj = this.transform.Find("Anchor_TR/Offset/ScrollBarUI").gameObject;

		m_ItemPanelObj = this.transform.Find("Anchor_TL/Offset/ItemPanel").gameObject;

		m_MessageBGSprite = m_MessageBGSpriteObj.GetComponent<UISprite>();

		m_BGSprite  = m_BGSpriteObj.GetComponent<UISprite>();		
		m_ItemPanel = m_ItemPanelObj.GetComponent<UIPanel>();	
		// Puts the scrolling list one depth above the popup panel so it draws on top.
		m_ItemPanel.depth = m_PopupPanel.depth + 1;
		m_ItemDraggablePanel = m_ItemPanelObj.GetComponent<UIScrollView>();		
		m_PartyItemUIBoxCollider = m_PartyItemUIBGSpriteObj.GetComponent<BoxCollider>();
		m_MessageLabel = m_MessageLabelObj.GetComponent<UILabel>();

		m_MemberLabel = m_MemberLabelObj.GetComponent<UILabel>();

		m_SelectedDeleteBtnLabel    = m_SelectedDeleteBtnLabelObj.GetComponent<UILabel>();
		m_InviteBtnLabel = m_InviteBtnLabelObj.GetComponent<UILabel>();
		
		//처음에는 꺼놓는다
		m_PartyTitleUIObj.SetActive(false);
		m_PartyItemUISrcObj.SetActive(false);
	}

	void InitScripts()
	{
		//버튼 이벤트 초기화.
		GL.Inst.InstallButtonEvent(m_SelectedDeleteBtnObj, this, "OnSelectedDeleteBtnClick");
		GL.Inst.InstallButtonEvent(m_InviteBtnObj, this, "OnInviteBtnClick");
	}

	void DoStretch()
	{
		//UICamera의 Screen사이즈에 따른 변경.
		float uiScreenX = GL.Inst.UICameraScreenSize.x;

		// Widths are inset from the screen width by fixed margins. With a screen 1280 wide, the
		// background is 1240, the message box 1220 and the message label 1180.
		GL.Inst.StretchUIWidget(m_BGSprite, uiScreenX - 40);
		GL.Inst.StretchUIWidget(m_MessageBGSprite, uiScreenX - 60);
		GL.Inst.StretchUIWidget(m_MessageLabel, uiScreenX - 100);
		// The clip region holds center x, center y, width and height, so setting x to half the
		// width keeps the left edge at the panel origin. At 1280 the width is 1180 and center x is
		// 590.
		Vector4 widgetRange = m_ItemPanel.baseClipRegion;
		widgetRange.z = uiScreenX - 100;
		widgetRange.x = widgetRange.z / 2f;
		m_ItemPanel.baseClipRegion = widgetRange;
	}

	void SetUIData()
	{
		m_MessageLabel.text       = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NoPartyMemeber);
		m_SelectedDeleteBtnLabel.text    = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RemoveSelectMember);
		m_InviteBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.SendExploreInvitation);

		// While the exploration is running, both buttons are hidden, so members can be neither
		// removed nor invited.
		if(m_ShrineExplorationInfoData.ExplorationStatus == GLEnum.ExplorationStatus.Exploring)
		{
			m_SelectedDeleteBtnObj.SetActive(false);
			m_InviteBtnObj.SetActive(false);
		}
		
		//파티원
		m_MemberLabel.text = GL.Inst.LocalStringMgr.GetButtonString(
		GLEnum.ButtonStringType.ExploreMembers
		, m_ShrineExplorationInfoData.GetExploreHeroCount(false).ToString()
		, m_ShrineExplorationData.MemberMaxCount.ToString());

	}

	/// <summary>
	/// Hides the whole list area by destroying the rows and turning off the title, background,
	/// scrollbar, panel and message. SetHellgateUserList then decides what reappears.
	/// </summary>
	void ClearListItem()
	{
		// Destroys the rows; the template row is inactive, so GL.DestroyChildren keeps it.
		GL.Inst.DestroyChildren(m_ItemPanel.transform);
		m_PartyTitleUIObj.SetActive(false);

		m_BGSpriteObj.SetActive(false);
		m_ScrollBarUIObj.SetActive(false);
		m_ItemPanelObj.SetActive(false);
		m_MessageUIObj.SetActive(false);
	}

	/// <summary>
	/// Called after a successful delete to refresh the member count with the shortened list and
	/// rebuild the rows.
	/// </summary>
	void UpdateUIData()
	{
		//파티원
		m_MemberLabel.text = GL.Inst.LocalStringMgr.GetButtonString(
		GLEnum.ButtonStringType.ExploreMembers
		, m_ShrineExplorationInfoData.GetExploreHeroCount(false).ToString()
		, m_ShrineExplorationData.MemberMaxCount.ToString());

		SetListItem();
	}

	void SetListItem()
	{
		ClearListItem();					
		//파티원
		SetHellgateUserList();

		return;		
	}

	void SetHellgateUserList()
	{
		List<ShrineExplorationInfoData.ExploreHeroData> exploreHeroList = m_ShrineExplorationInfoData.ExploreHeroList(false);

		// An empty list shows only the no-member message; the list area stays hidden from
		// ClearListItem.
		if(exploreHeroList.Count == 0)
		{
			ShowMessageUI();
			return;
		}		

		m_ScrollBarUIObj.SetActive(true);
		m_ItemPanelObj.SetActive(true);
		m_BGSpriteObj.SetActive(true);

        //타이틀
        PartyTitleUI createHeroTitleUI = m_PartyTitleUIObj.GetComponent<PartyTitleUI>();

        // The title component is added once and reused on later rebuilds. The object is
        // deactivated before AddComponent and only reactivated after the width is set, so the
        // component already has its stretch width when it initializes.
        if(createHeroTitleUI == null)
        {
            m_PartyTitleUIObj.SetActive(false);
            createHeroTitleUI = m_PartyTitleUIObj.AddComponent<PartyTitleUI>();
            createHeroTitleUI.m_StretchXWidth  = m_ItemPanel.baseClipRegion.z;
        }

        m_PartyTitleUIObj.SetActive(true);

        GameObject partyItemObj    = null;
        HellgateUserMngItemUI partyItemUI = null;

        Vector3 itemLocalPosition = Vector3.zero;

        // Row pitch is the template background's collider height times its y scale. With scale 1
        // and height 60, row 0 sits at the template's y and row 2 sits 120 below it.
        float itemHeight = m_PartyItemUIBGSpriteObj.transform.localScale.y * m_PartyItemUIBoxCollider.size.y;

        for(int i = 0, count = exploreHeroList.Count ; i < count ; i++)
        {
            // Each clone is placed beside the template and kept inactive until its fields are
            // filled, so its components start with the data already set.
            partyItemObj = (GameObject)UnityEngine.Object.Instantiate(m_PartyItemUISrcObj);              
            partyItemObj.transform.parent =m_PartyItemUISrcObj.transform.parent;
            partyItemObj.SetActive(false);
         
            itemLocalPosition = m_PartyItemUISrcObj.transform.localPosition;
            itemLocalPosition.y -= (itemHeight * i);
            partyItemObj.transform.localPosition = itemLocalPosition;

            
            partyItemUI       = partyItemObj.AddComponent <HellgateUserMngItemUI>();
  
            partyItemUI.m_StretchXWidth   = m_ItemPanel.baseClipRegion.z;
            partyItemUI.m_ExploreHeroData = exploreHeroList[i];
            partyItemUI.m_ContentsUI    = this;
			// Rows can be selected only in Ready status, and earlier selections are restored from
			// the set.
			partyItemUI.m_CanSelect = m_ShrineExplorationInfoData.ExplorationStatus == GLEnum.ExplorationStatus.Ready;
			partyItemUI.m_IsSelected = m_SelectHiredIDHashSet.Contains(exploreHeroList[i].HiredID);            
                      
            partyItemObj.SetActive(true);
        }

        // Scrolls the rebuilt list back to its start position.
        m_ItemDraggablePanel.ResetPosition();
	}

    void OnSelectedDeleteBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// With nothing selected, only the click sound plays.
		if(m_SelectHiredIDHashSet.Count == 0)
			return;
		
		GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.DeleteExplorationMemberTitle
								 , GLEnum.MessageStringType.DeleteExplorationMemberTitleConfirm
								 ,(bool isOK)=>{
								 
								 if(isOK == false) 
								 	return;
								 
								 // Snapshot of the selection at confirm time, which is what the
								 // server request carries.
								 List<long> deleteHiredIDList  = new List<long>(m_SelectHiredIDHashSet);

								 GL.Inst.ShowQLoadingPopup();
								 GL.Inst.HttpNetMgr.ShrineExpMemberDelete( m_ShrineExplorationInfoData.ExplorationID
                          											       , true 
               														       , deleteHiredIDList
               														       , ShrineExpMemberDeleteCallBack);
								 
								 
								 });
		
    }

    void OnInviteBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// Blocks invites once the party is full. For example, a maximum of 5 with 5 members shows
		// the full-party alert.
		if(m_ShrineExplorationData.MemberMaxCount <= m_ShrineExplorationInfoData.GetExploreHeroCount(false))
		{
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroInviteTitle
								 , GLEnum.MessageStringType.HeroInviteFailFullMemeber);
			return;
		}
		
		// A progress value below 1 means the invite interval since InviteTime has not yet passed.
		// The alert then shows the time remaining until the completion time derived from
		// InviteTime and that interval.
		if(GL.Inst.TimeMgr.GetTimeProgressValue(m_ShrineExplorationInfoData.InviteTime, DM.Inst.ManageData.ShrineExpInviteInterval) < 1.0f)
		{
			TimeSpan subTime = GL.Inst.TimeMgr.GetRemainTime(GL.Inst.TimeMgr.GetCompleteTime(m_ShrineExplorationInfoData.InviteTime, DM.Inst.ManageData.ShrineExpInviteInterval));
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroInviteTitle, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroInviteCoolTime , StringUtil.GetTextTime(subTime)));
			return;
		}

		// The invite popup receives the same data objects, so its changes apply to the data shown
		// here.
		HellgateUserInvitePopup popUp = GL.Inst.PopupMgr.ShowPopup<HellgateUserInvitePopup>();
		popUp.m_ShrineExplorationInfoData = m_ShrineExplorationInfoData;
		popUp.m_ShrineExplorationData = m_ShrineExplorationData;

    }

    void ShowMessageUI()
    {
        m_MessageUIObj.SetActive(true);                               
    }

    //========================================================================
	/**
	 * @brief  성역탐험파티원 삭제 CallBack.  
	 */
	//========================================================================
	void ShrineExpMemberDeleteCallBack(CommonCBData cbData)
	{
		if(GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();
		
			ShrineExpMemberDeleteCBData realCBData = cbData as ShrineExpMemberDeleteCBData;
			
			// Code 0 is success. Code 1 alerts and may then leave a shrine territory, codes 2 to 4
			// only alert, and any other code does nothing.
			switch(realCBData.DeleteResCode)
			{
			case 0:
				// Local removal uses the selection as it is now, not the list that was sent with
				// the request.
				List<long> deleteHiredIDList  = new List<long>(m_SelectHiredIDHashSet);
				
				m_SelectHiredIDHashSet.Clear();
				
				foreach(long deleteHiredID in deleteHiredIDList)
				{
					m_ShrineExplorationInfoData.RemoveExploreHeroData(deleteHiredID);
				}	

				UpdateUIData();

				// Flags the owning popup so its update callback runs when the popup closes.
				m_HellgateUserMngPopup.m_IsExplorationDataUpdate = true;
				break;
			case 1:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage, InvalidShrineAlertCallBack );
				break;
			case 2:
			case 3:
			case 4:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
				break;
			}
		}
	}

	/// <summary>
	/// Runs whichever alert button is pressed, and moves the user to the primary territory only
	/// when the current territory is a shrine.
	/// </summary>
	void InvalidShrineAlertCallBack(bool isOk)
	{
		if(DM.Inst.UserInfoData.CurrTerritoryData.IsShrine)
		{
			GL.Inst.RequestSetCurrentTerritory(DM.Inst.UserInfoData.PrimaryTerritoryID);
		}
	}
	
	//=====================================================================
	//파티원 타이틀 UI.
	//=====================================================================
	class PartyTitleUI : PopupCommonItemUIBase
	{
		GameObject m_HeroNameLabelObj;
		GameObject m_LevelLabelObj;
		GameObject m_LordNameLabelObj;
		GameObject m_AtkLabelObj;
		GameObject m_ArmorLabelObj;
		GameObject m_HpLabelObj;

		UILabel m_HeroNameLabel;
		UILabel m_LevelLabel;
		UILabel m_LordNameLabel;
		UILabel m_AtkLabel;
		UILabel m_ArmorLabel;
		UILabel m_HpLabel;
		
		/// <summary>
		/// SetUIData needs the label fields filled by FindGameObject, so it runs after base.Awake.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();
			
			SetUIData();
		}
		
		protected override void FindGameObject()
		{
			base.FindGameObject();
			
			m_HeroNameLabelObj = m_AnchorLOffsetObj.transform.Find("HeroNameLabel").gameObject;
			
			m_LevelLabelObj = m_AnchorLOffsetObj.transform.Find("LevelLabel").gameObject;

			m_LordNameLabelObj = m_AnchorLOffsetObj.transform.Find("LordNameLabel").gameObject;
			m_AtkLabelObj = m_AnchorLOffsetObj.transform.Find("AtkLabel").gameObject;
			m_ArmorLabelObj = m_AnchorLOffsetObj.transform.Find("ArmorLabel").gameObject;
			m_HpLabelObj = m_AnchorLOffsetObj.transform.Find("HpLabel").gameObject;

			m_HeroNameLabel = m_HeroNameLabelObj.GetComponent<UILabel>();			
			m_LevelLabel = m_LevelLabelObj.GetComponent<UILabel>();			
			m_LordNameLabel = m_LordNameLabelObj.GetComponent<UILabel>();
			m_AtkLabel = m_AtkLabelObj.GetComponent<UILabel>();
			m_ArmorLabel = m_ArmorLabelObj.GetComponent<UILabel>();
			m_HpLabel = m_HpLabelObj.GetComponent<UILabel>();
		}
		
		/// <summary>
		/// Keeps the width that the base stretch gives the collider but restores its original
		/// height. For example, a 100 by 40 collider stretched to 1180 by 50 ends as 1180 by 40.
		/// </summary>
		protected override void DoStretch()
		{
			BoxCollider bgBoxCollider = m_BGSpriteObj.GetComponent<BoxCollider>();
			Vector2 newBoxColliderSize = bgBoxCollider.size;
			
			base.DoStretch();
			
			newBoxColliderSize.x = bgBoxCollider.size.x;
			bgBoxCollider.size = newBoxColliderSize;
		}
		
		void SetUIData()
		{
			// Header texts are fixed localized strings, not data from any member.
			m_HeroNameLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.SendHero);
			m_LevelLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildBuildingLevelMark); 
			m_LordNameLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FamilyTitleLordName);
			m_AtkLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroAtk);
			m_ArmorLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroArmor);
			m_HpLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroHitPoint);
		}
	}
}
