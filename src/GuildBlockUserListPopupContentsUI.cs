/*
 * Builds and runs the body of a guild block-user list popup, which fetches the guild's blocked
 * users over HTTP, shows them as a scrolling list of rows, and lets a member with personnel
 * authority lift one block. Start finds the scene objects, hides them, stretches them to the
 * camera width, then asks for the list; the callback stores the data and SetBlockListUIData
 * rebuilds all rows from it. Each row is a nested item component that reports checkbox toggles
 * through a callback, and ChangeItemState keeps at most one row checked and records it as the
 * delete target. Delete runs through a confirm popup and a server call, then removes the entry and
 * rebuilds the rows.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Project/Popup/GuildBlockUserListPopup/GuildBlockUserListPopupContentsUI")]
public class GuildBlockUserListPopupContentsUI : MonoBehaviour {

    [AddComponentMenu("Project/Popup/GuildBlockUserListPopup/GuildBlockUserListPopupContentsUI/GuildBlockUserItemTitleUI")]
    class GuildBlockUserItemTitleUI : PopupCommonItemUIBase {

        private GameObject m_NickNameLabelObj;
        private GameObject m_GuildNameLabelObj;
        private GameObject m_RepLabelObj;
        private GameObject m_DateLabelObj;
        private GameObject m_RegistererLabelObj;

        private UILabel m_NickNameLabel;

        private UILabel m_GuildNameLabel;

        private UILabel m_RepLabel;

        private UILabel m_DateLabel;

        private UILabel m_RegistererLabel;

        #region Override

        protected override void Awake() {
            base.Awake();
            SetUIData();
        }

        protected override void FindGameObject() {
            base.FindGameObject();
            m_NickNameLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/NickNameLabel").gameObject;
            m_GuildNameLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/GuildNameLabel").gameObject;
            m_RepLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/RepLabel").gameObject;
            m_DateLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/DateLabel").gameObject;
            m_RegistererLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/RegistererLabel").gameObject;

            m_NickNameLabel = m_NickNameLabelObj.GetComponent<UILabel>();
            m_GuildNameLabel = m_GuildNameLabelObj.GetComponent<UILabel>();
            m_RepLabel = m_RepLabelObj.GetComponent<UILabel>();
            m_DateLabel = m_DateLabelObj.GetComponent<UILabel>();
            m_RegistererLabel = m_RegistererLabelObj.GetComponent<UILabel>();
        }

        /// <summary>
        /// Reads the collider size before the base stretch and writes it back afterwards with only
        /// the new x, so the row's click area takes the stretched width while its height stays as
        /// it was.
        /// </summary>
        protected override void DoStretch() {
            BoxCollider _BGBoxCollider = m_BGSpriteObj.GetComponent<BoxCollider>();
            Vector2 _BGColliderSize = _BGBoxCollider.size;
            base.DoStretch();

            _BGColliderSize.x = _BGBoxCollider.size.x;
            _BGBoxCollider.size = _BGColliderSize;
        }
        #endregion Override

        private void SetUIData() {
            m_NickNameLabel.text     = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RankNickName);
            m_GuildNameLabel.text    = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RankGuildName);
            m_RepLabel.text          = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RankReputation);
            m_DateLabel.text         = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildBlockRegDate);
            m_RegistererLabel.text   = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildBlockRegisterer);
        }
    }

    [AddComponentMenu("Project/Popup/GuildBlockUserListPopup/GuildBlockUserListPopupContentsUI/GuildBlockUserItemUI")]
    class GuildBlockUserItemUI : PopupCommonItemUIBase {

        /// <summary>
        /// Called with the new checked state and this row's data whenever the user clicks the row
        /// background.
        /// </summary>
        public System.Action<bool, GuildData.BlockUserData>   m_ChangeItemState;
        public GuildData.BlockUserData   m_BlockUserData;
        /// <summary>
        /// Whether the checkbox is shown; the owner passes in its delete authority.
        /// </summary>
        public bool      m_SelectAuth;
        private GameObject m_CheckBoxObj;
        private GameObject m_CheckBoxFGSpriteObj;
        private GameObject m_NickNameLabelObj;
        private GameObject m_GuildNameLabelObj;
        private GameObject m_RepLabelObj;
        private GameObject m_DateLabelObj;
        private GameObject m_RegistererLabelObj;

        private UILabel m_NickNameLabel;

        private UILabel m_GuildNameLabel;

        private UILabel m_RepLabel;

        private UILabel m_DateLabel;

        private UILabel m_RegistererLabel;

        private bool m_IsSelect;
        #region Function
        /// <summary>
        /// Used by the owner to uncheck this row from outside; it redraws the box but does not call
        /// m_ChangeItemState, so no selection change is echoed back.
        /// </summary>
        public void UpdateItemUI(bool isSelect) {
            m_IsSelect = isSelect;
            SetCheckBoxUIData();
        }
        #endregion Function

        #region Override

        /// <summary>
        /// The unchecked state is set before the base Awake, and the labels are filled only after
        /// the lookups, because SetUIData needs both the found labels and the fields the owner
        /// assigned.
        /// </summary>
        protected override void Awake() {
            m_IsSelect = false;
            base.Awake();
            InitScripts();
            SetUIData();
            SetCheckBoxUIData();
        }

        protected override void FindGameObject() {
            base.FindGameObject();
            m_BGSpriteObj = base.transform.Find("BGSprite").gameObject;   
            m_CheckBoxObj = m_AnchorLOffsetObj.transform.Find("CheckBox").gameObject;
            m_CheckBoxFGSpriteObj = m_AnchorLOffsetObj.transform.Find("CheckBox/FGSprite").gameObject;
            m_NickNameLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/NickNameLabel").gameObject;
            m_GuildNameLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/GuildNameLabel").gameObject;
            m_RepLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/RepLabel").gameObject;
            m_DateLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/DateLabel").gameObject;
            m_RegistererLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/RegistererLabel").gameObject;

            m_NickNameLabel = m_NickNameLabelObj.GetComponent<UILabel>();
            m_GuildNameLabel = m_GuildNameLabelObj.GetComponent<UILabel>();
            m_RepLabel = m_RepLabelObj.GetComponent<UILabel>();
            m_DateLabel = m_DateLabelObj.GetComponent<UILabel>();
            m_RegistererLabel = m_RegistererLabelObj.GetComponent<UILabel>();
        }

        protected override void DoStretch() {
            BoxCollider _BGBoxCollider = m_BGSpriteObj.GetComponent<BoxCollider>();
            Vector2 _BGColliderSize = _BGBoxCollider.size;
            base.DoStretch();

            _BGColliderSize.x = _BGBoxCollider.size.x;
            _BGBoxCollider.size = _BGColliderSize;
        }
        #endregion Override

        #region Script

        private void InitScripts() {
            GL.Inst.InstallButtonMsg(m_BGSpriteObj, gameObject, "OnBGClick");
        }
        #endregion Script

        private void SetUIData() {
            m_NickNameLabel.text     = m_BlockUserData.NickName;
            // An empty or null guild name shows the shared no-info symbol, so the column is never
            // left blank.
            m_GuildNameLabel.text    = string.IsNullOrEmpty(m_BlockUserData.GuildName) ? StringUtil.GetNoInfoSimbol() : m_BlockUserData.GuildName;
            m_RepLabel.text          = m_BlockUserData.ReputationName;
            m_DateLabel.text         = m_BlockUserData.BlockTimeText;
            m_RegistererLabel.text   = m_BlockUserData.MemberNickName;

            m_CheckBoxObj.SetActive(m_SelectAuth);
        }

        private void SetCheckBoxUIData() {
            m_CheckBoxFGSpriteObj.SetActive(m_IsSelect);
        }

        /// <summary>
        /// Flips the check, redraws the box, then tells the owner, which may uncheck the other
        /// rows.
        /// </summary>
        private void OnBGClick() {
            m_IsSelect = !m_IsSelect;
            SetCheckBoxUIData();
            if(m_ChangeItemState != null) {
                m_ChangeItemState(m_IsSelect, m_BlockUserData);
            }
        }
    }
    /// <summary>
    /// Fields from here on belong to the outer popup body; the three public ones must be assigned
    /// before Start runs.
    /// </summary>
    public GuildBlockUserListPopup   m_GuildBlockUserListPopup;
    public UIPanel   m_PopupPanel;
    public GuildData   m_GuildData;
    private GameObject m_BGSpriteObj;
    private GameObject m_ScrollBarUIObj;
    private GameObject m_GuildBlockUserItemTitleUIObj;
    private GameObject m_ItemPanelObj;
    private GameObject m_MessageUIObj;
    private GameObject m_MessageBGSpriteObj;
    private GameObject m_MessageLabelObj;
    private GameObject m_GuildBlockUserItemSrcObj;
    private GameObject m_GuildBlockUserItemBGSpriteObj;
    private GameObject m_ButtonUIObj;
    private GameObject m_DeleteBtnUIObj;
    private GameObject m_DeleteBtnLabelObj;

    private UISprite m_BGSprite;

    private UIPanel m_ItemPanel;

    private UIScrollView m_ItemDraggablePanel;

    private UISprite m_MessageBGSprite;

    private UILabel m_MessageLabel;

    private BoxCollider m_GuildBlockUserItemBGBoxCollider;

    private UILabel m_DeleteBtnLabel;

    /// <summary>
    /// Latest list from the server; it is null until the first response arrives.
    /// </summary>
    private List<GuildData.BlockUserData> m_BlockUserListDataList;
    private List<GuildBlockUserItemUI> m_GuildBlockUserItemUIList;
    private string m_DeleteNickName;
    /// <summary>
    /// Blocked user picked for deletion, with -1 meaning none; OnDeleteClick does nothing while it
    /// is negative.
    /// </summary>
    private long m_DeleteUserID;
    /// <summary>
    /// True when the member holds personnel authority; it controls both the delete button and the
    /// row checkboxes.
    /// </summary>
    private bool m_DeleteAuth;

    #region Function
    /// <summary>
    /// Keeps a single selection: checking a row unchecks every other row and records its ID and
    /// nickname as the delete target. For example, checking user 5 and then user 9 clears row 5's
    /// box and leaves 9 as the target. Unchecking clears the target, but only when one is set.
    /// </summary>
    private void ChangeItemState(bool isSelect, GuildData.BlockUserData userData) {
        if (isSelect) {
            foreach (GuildBlockUserItemUI item in m_GuildBlockUserItemUIList) {
                if (item.m_BlockUserData.UserID != userData.UserID) {
                    item.UpdateItemUI(isSelect:false);
                }
                m_DeleteUserID = userData.UserID;
                m_DeleteNickName = userData.NickName;
            }
        } else {
            if (m_DeleteUserID > -1) {
                m_DeleteNickName = null;
                m_DeleteUserID = -1;
            }
        }
    }
    #endregion Function

    #region Override
    /// <summary>
    /// The order matters: objects must be found before the button handler is installed and before
    /// stretching, and the clip width set in DoStretch is read by InitUIData when it sizes the
    /// header row.
    /// </summary>
    void Start () {
        m_GuildBlockUserItemUIList = new List<GuildBlockUserItemUI>();
        m_BlockUserListDataList = null;
        m_DeleteNickName = null;
        m_DeleteUserID = -1;
        // Read once here; a later change in authority is not picked up while the popup is open.
        m_DeleteAuth = m_GuildData.IsAllowAccess(GLEnum.GuildAuthorityType.Personnel);
        FindGameObjects();
        InitScripts();
        DoStretch();
        InitUIData();
        SetUIData();
    }
    #endregion Override

    #region Script

    private void FindGameObjects() {
        m_BGSpriteObj = transform.Find("Anchor_TL/Offset/BGSprite").gameObject;
        m_ScrollBarUIObj = transform.Find("Anchor_TR/Offset/ScrollBarUI").gameObject;
        m_GuildBlockUserItemTitleUIObj = transform.Find("Anchor_TL/Offset/ItemTitle/GuildBlockUserItemTitleUI").gameObject;
        m_ItemPanelObj                 = transform.Find("Anchor_TL/Offset/ItemPanel").gameObject;
        m_MessageUIObj                 = transform.Find("Anchor_TM/Offset/MessageUI").gameObject;
        m_MessageBGSpriteObj           = m_MessageUIObj.transform.Find("BGSprite").gameObject;
        m_MessageLabelObj              = m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").gameObject;
        m_GuildBlockUserItemSrcObj     = m_ItemPanelObj.transform.Find("GuildBlockUserItemUI").gameObject;
        m_GuildBlockUserItemBGSpriteObj = m_GuildBlockUserItemSrcObj.transform.Find("BGSprite").gameObject;
        m_ButtonUIObj                 = transform.Find("Anchor_TR/Offset/ButtonUI").gameObject;
        m_DeleteBtnUIObj              = m_ButtonUIObj.transform.Find("Delete").gameObject;
        m_DeleteBtnLabelObj           = m_DeleteBtnUIObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_BGSprite               = m_BGSpriteObj.GetComponent<UISprite>();
        m_ItemPanel              = m_ItemPanelObj.GetComponent<UIPanel>();
        m_ItemDraggablePanel     = m_ItemPanelObj.GetComponent<UIScrollView>();
        m_MessageBGSprite        = m_MessageBGSpriteObj.GetComponent<UISprite>();
        m_MessageLabel           = m_MessageLabelObj.GetComponent<UILabel>();
        m_GuildBlockUserItemBGBoxCollider = m_GuildBlockUserItemBGSpriteObj.GetComponent<BoxCollider>();
        m_DeleteBtnLabel         = m_DeleteBtnLabelObj.GetComponent<UILabel>();

        // Puts the list panel one step above the popup panel so its clipped rows draw over the
        // popup.
        m_ItemPanel.depth              = m_PopupPanel.depth + 1;
        // Everything starts hidden; SetBlockListUIData or ShowMessageUI turns on the right parts
        // once the data arrives.
        m_BGSpriteObj.SetActive(false);
        m_ScrollBarUIObj.SetActive(false);
        m_GuildBlockUserItemTitleUIObj.SetActive(false);
        m_GuildBlockUserItemSrcObj.SetActive(false);
        m_MessageUIObj.SetActive(false);
        m_DeleteBtnUIObj.SetActive(false);
    }

    private void InitScripts() {
        GL.Inst.InstallButtonMsg(m_DeleteBtnUIObj, gameObject, "OnDeleteClick");
    }

    /// <summary>
    /// Sizes everything from the UI camera width. With a width of 1280 the clip region is 1170 wide
    /// and centred at 585, so it spans 0 to 1170 from the panel origin, and the delete button sits
    /// at x = -1135.
    /// </summary>
    private void DoStretch() {
        float _XWidth = GL.Inst.UICameraScreenSize.x;

        Vector4 _BaseClipRegion = m_ItemPanel.baseClipRegion;
        _BaseClipRegion.z = _XWidth - 110;
        _BaseClipRegion.x = _BaseClipRegion.z / 2;
        m_ItemPanel.baseClipRegion = _BaseClipRegion;

        //Bg
        GL.Inst.StretchUIWidget(m_BGSprite,_XWidth - 40);
        GL.Inst.StretchUIWidget(m_MessageBGSprite,_XWidth - 60);
        GL.Inst.StretchUIWidget(m_MessageLabel, _XWidth - 100);

        Vector3 _BtnPos = m_DeleteBtnUIObj.transform.localPosition;
        _BtnPos.x = -(_XWidth - 145);
        m_DeleteBtnUIObj.transform.localPosition = _BtnPos;
    }

    private void InitUIData() {
        // The header object is still inactive at this point, so its Awake runs only when the list
        // is shown, after the stretch width has been set here.
        GuildBlockUserItemTitleUI _ItemTitleUI = m_GuildBlockUserItemTitleUIObj.AddComponent<GuildBlockUserItemTitleUI>();
        _ItemTitleUI.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;

        m_DeleteBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildBlockDelete);
    }

    private void SetUIData() {
        SetGuildBlockUserListData();
    }

    /// <summary>
    /// Destroys the row objects, forgets their components, clears any delete target and hides the
    /// list parts, so every rebuild starts with nothing selected.
    /// </summary>
    private void ClearListItem() {
        GL.Inst.DestroyChildren(m_ItemPanelObj.transform);
        m_GuildBlockUserItemUIList.Clear();
        m_DeleteNickName = null;
        m_DeleteUserID = -1;
        m_BGSpriteObj.SetActive(false);
        m_GuildBlockUserItemTitleUIObj.SetActive(false);
        m_ScrollBarUIObj.SetActive(false);
        m_ItemPanelObj.SetActive(false);
        m_MessageUIObj.SetActive(false);
        m_DeleteBtnUIObj.SetActive(false);
    }

    /// <summary>
    /// Removes the entry that matches the ID the server returned; if none matches, the list stays
    /// as it was, but the rows are rebuilt and the selection cleared either way.
    /// </summary>
    private void RemoveItem(long userID) {
        GuildData.BlockUserData _RemoveItem = null;
        foreach (GuildData.BlockUserData item in m_BlockUserListDataList) {
            if(item.UserID == userID) {
                _RemoveItem = item;
            }
        }

        if (_RemoveItem != null) {
            m_BlockUserListDataList.Remove(_RemoveItem);
        }
        SetBlockListUIData();
    }

    /// <summary>
    /// Rebuilds all rows from m_BlockUserListDataList. A null or empty list shows the no-data
    /// message instead.
    /// </summary>
    private void SetBlockListUIData() {
        ClearListItem();

        int _ItemCount = 0;

        if (m_BlockUserListDataList == null || m_BlockUserListDataList.Count <= 0) {
            ShowMessageUI();
            return;
        }

        m_BGSpriteObj.SetActive(true);
        m_GuildBlockUserItemTitleUIObj.SetActive(true);
        m_ScrollBarUIObj.SetActive(true);
        m_ItemPanelObj.SetActive(true);
        // The delete button is shown only with personnel authority, even when rows exist.
        m_DeleteBtnUIObj.SetActive(m_DeleteAuth);

        _ItemCount = m_BlockUserListDataList.Count;

        GameObject _NewItemObj  = null;
        Vector3 _NewItemPos  = Vector3.zero;
        GuildBlockUserItemUI _ItemUI = null;

        // Row pitch is the template background's y scale times its collider height; with scale 1
        // and height 80, row i sits 80 * i below the template, so the third row is 160 lower.
        float _ItemHeight = m_GuildBlockUserItemBGSpriteObj.transform.localScale.y * m_GuildBlockUserItemBGBoxCollider.size.y;

        for (int i = 0; i < _ItemCount; i++) {
            _NewItemObj = Instantiate(m_GuildBlockUserItemSrcObj);
            _NewItemObj.transform.parent = m_GuildBlockUserItemSrcObj.transform.parent;
            // The clone is kept inactive while the item component is added, so its Awake waits
            // until the data, callback and authority below are set and the object is activated.
            _NewItemObj.SetActive(false);

            _NewItemPos = m_GuildBlockUserItemSrcObj.transform.localPosition;
            _NewItemPos.y -= _ItemHeight * i;
            _NewItemObj.transform.localPosition = _NewItemPos;

            _ItemUI = _NewItemObj.AddComponent<GuildBlockUserItemUI>();
            _ItemUI.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;

            _ItemUI.m_BlockUserData = m_BlockUserListDataList[i];
            _ItemUI.m_ChangeItemState = ChangeItemState;
            _ItemUI.m_SelectAuth = m_DeleteAuth;
            m_GuildBlockUserItemUIList.Add(_ItemUI);

            _NewItemObj.SetActive(true);
        }
        // Scrolls the view back to the top after the rows are replaced.
        m_ItemDraggablePanel.ResetPosition();
    }

    /// <summary>
    /// The click sound plays even when no row is selected; the request is only made once a target
    /// exists.
    /// </summary>
    private void OnDeleteClick() {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        if (m_DeleteUserID < 0) {
            return;
        }
        GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.GuildBlockUserDeleteTitle,
            string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildBlockUserDeleteConfirmMessage), m_DeleteNickName), OnDeleteConfirmCallBack);
    }

    /// <summary>
    /// The ID recorded at confirm time is sent; the loading popup stays up until the response
    /// callback hides it.
    /// </summary>
    private void OnDeleteConfirmCallBack(bool isOK) {
        if (!isOK) {
            return;
        }
        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.GuildDeleteBlockUser(m_DeleteUserID, GuildDeleteBlockUserCallBack);
    }

    private void SetGuildBlockUserListData() {
        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.GuildBlockUserList(GuildBlockUserListCallBack);
    }

    /// <summary>
    /// The data is used only when the common check on the response passes, and the loading popup is
    /// hidden only in that case.
    /// </summary>
    private void GuildBlockUserListCallBack(CommonCBData cbData) {
        if (GL.Inst.CheckNTCommonCBData(cbData)) {
            GL.Inst.HideLoadingPopup();

            GuildBlockUserListCBData _CBData = cbData as GuildBlockUserListCBData;
            m_BlockUserListDataList = _CBData.BlockUserList;

            SetBlockListUIData();
        }
    }

    /// <summary>
    /// Result code 0 reports success using the stored nickname and then removes the returned user
    /// ID from the list; codes 1 and 2 show the invalid and authority failure messages. Any other
    /// code shows nothing and leaves the list as it is.
    /// </summary>
    private void GuildDeleteBlockUserCallBack(CommonCBData cbData) {
        if (GL.Inst.CheckNTCommonCBData(cbData)) {
            GL.Inst.HideLoadingPopup();

            GuildDeleteBlockUserCBData _CBData = cbData as GuildDeleteBlockUserCBData;
            switch (_CBData.DeleteResCode) {
                case 0:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBlockUserDeleteTitle,
                        string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildBlockUserDeleteSuccessMessage), m_DeleteNickName));
                    RemoveItem(_CBData.DeleteUserID);
                    break;
                case 1:
                    //無効
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBlockUserDeleteTitle, GLEnum.MessageStringType.GuildBlockUserFailInvalid);
                    break;
                case 2:
                    //権限
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBlockUserDeleteTitle, GLEnum.MessageStringType.GuildBlockUserFailAuth);
                    break;
            }
        }
    }

    /// <summary>
    /// Shown in place of the list when there are no blocked users.
    /// </summary>
    private void ShowMessageUI() {
        m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildBlockUserNoDataMessage);
        m_MessageUIObj.SetActive(true);
    }

    #endregion Script

}
