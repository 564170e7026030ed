/*
 * Renders one row of a family request list from m_FamilyReqData and turns its buttons into server
 * calls. Awake wires the buttons and fills the labels, so m_FamilyReqData must already hold the
 * request by then. IsReqFamily chooses which button group shows: Cancel in one case, Approve and
 * Refuse in the other. Each button press plays a click sound and asks for confirmation. Only after
 * the player confirms does the row show a loading popup and send the HTTP call. The reply handler
 * then asks m_FamilyPopupContentsUI to drop this row by the request's UserID.
 */
using UnityEngine;

public class FamilyRegItemUI : PopupCommonItemUIBase
{
    /// <summary>
    /// Owner list that removes this row once the server has answered a request.
    /// </summary>
    public FamilyPopupContentsUI m_FamilyPopupContentsUI;
    /// <summary>
    /// Request shown by this row; read in Awake and again on every server call for its UserID.
    /// </summary>
    public FamilyData.FamilyMgrReqData m_FamilyReqData;

    private GameObject m_VIPIconSpriteObj;
    private GameObject m_LordNameLabelObj;
    private GameObject m_ReputationLabelObj;
    private GameObject m_ActionRequestUIObj;
    private GameObject m_ActionResponseUIObj;
    private GameObject m_CancelBtnObj; 
    private GameObject m_ApproveBtnObj; 
    private GameObject m_RefuseBtnObj; 
    private GameObject m_CancelBtnLabelObj; 
    private GameObject m_ApproveBtnLabelObj; 
    private GameObject m_RefuseBtnLabelObj;

    private UISprite m_VIPIconSprite;
    private UISprite m_LampIconSprite;
    private UILabel m_LordNameLabel; 
    private UILabel m_ReputationLabel;
    private UILabel m_CancelBtnLabel; 
    private UILabel m_ApproveBtnLabel; 
    private UILabel m_RefuseBtnLabel;

    //------------------------------------------------------------------------------------------
    // [Base Functions]

	protected override void Awake()
    {
        base.Awake();

		InitScripts();
        SetUIData();
	}

    protected override void FindGameObject()
    {
        base.FindGameObject();

        // Every lookup below is a path relative to m_AnchorLOffsetObj from the base class. A
        // renamed prefab child makes Find return null, and the following .gameObject then throws.
        m_VIPIconSpriteObj = m_AnchorLOffsetObj.transform.Find("VIPIconSprite").gameObject;
        m_LordNameLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/LordNameLabel").gameObject;
        m_ReputationLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/ReputationLabel").gameObject;
        m_ActionRequestUIObj = m_AnchorLOffsetObj.transform.Find("ActionUI/Request").gameObject;
        m_ActionResponseUIObj = m_AnchorLOffsetObj.transform.Find("ActionUI/Response").gameObject;
        m_CancelBtnObj = m_ActionRequestUIObj.transform.Find("CancelBtn").gameObject;
        m_ApproveBtnObj = m_ActionResponseUIObj.transform.Find("ApproveBtn").gameObject;
        m_RefuseBtnObj = m_ActionResponseUIObj.transform.Find("RefuseBtn").gameObject;
        m_CancelBtnLabelObj = m_CancelBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_ApproveBtnLabelObj = m_ApproveBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_RefuseBtnLabelObj = m_RefuseBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_VIPIconSprite = m_VIPIconSpriteObj.GetComponent<UISprite>();
        // The VIP icon draws from the shop profile atlas, so vipData.IconSprite must name a sprite
        // in that atlas.
        m_VIPIconSprite.atlas = GL.Inst.LoadResMgrShopItemProfileAtlas();
        m_LordNameLabel = m_LordNameLabelObj.GetComponent<UILabel>();
        m_ReputationLabel = m_ReputationLabelObj.GetComponent<UILabel>();
        m_CancelBtnLabel = m_CancelBtnLabelObj.GetComponent<UILabel>();
        m_ApproveBtnLabel = m_ApproveBtnLabelObj.GetComponent<UILabel>();
        m_RefuseBtnLabel = m_RefuseBtnLabelObj.GetComponent<UILabel>();
    }

    protected override void DoStretch()
    {
        // The collider size is captured before base.DoStretch runs, so the original height can be
        // put back afterwards.
        BoxCollider collider = m_BGSpriteObj.GetComponent<BoxCollider>();
        Vector2 colliderSize = collider.size;

        base.DoStretch();

        // Only the stretched width is kept, and the height returns to its pre-stretch value. For
        // example, 100x40 stretched to 300x60 ends as 300x40.
        colliderSize.x = collider.size.x;
        collider.size = colliderSize;
    }

    //------------------------------------------------------------------------------------------
    // [Script & UIData Functions]
    private void InitScripts()
    {
        // The button messages are method names given as strings. Renaming a handler below would
        // silently unhook its button.
        GL.Inst.InstallButtonMsg(m_CancelBtnObj, gameObject, "OnCancelBtnClick");
        GL.Inst.InstallButtonMsg(m_ApproveBtnObj, gameObject, "OnApproveBtnClick");
        GL.Inst.InstallButtonMsg(m_RefuseBtnObj, gameObject, "OnRefuseBtnClick");
    }

    private void SetUIData()
    {
        // When the VIP point matches no VIP entry, the icon object is hidden and its sprite is
        // left unchanged.
        VIPInfoData vipData = DM.Inst.GetVIPInfoDataByPoint(m_FamilyReqData.VIPPoint);

        m_VIPIconSpriteObj.SetActive(vipData != null);
        if (vipData != null)
        {
            m_VIPIconSprite.spriteName = vipData.IconSprite;
        }

        m_LordNameLabel.text = m_FamilyReqData.UserNickName;
        m_ReputationLabel.text = m_FamilyReqData.ReputationName;
        m_CancelBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FamilyRegCancel);
        m_ApproveBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FamilyRegApprove);
        m_RefuseBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FamilyRegRefuse);

        SetUpdateUIData();
    }

    private void SetUpdateUIData()
    {
        // The two groups are always opposites. IsReqFamily true shows Approve and Refuse; false
        // shows only Cancel.
        m_ActionRequestUIObj.SetActive(!m_FamilyReqData.IsReqFamily);
        m_ActionResponseUIObj.SetActive(m_FamilyReqData.IsReqFamily);
    }

    //------------------------------------------------------------------------------------------
    // [Event Functions]     

    private void OnCancelBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        // FamilyRequestCancel runs with the dialog result, and the request is sent only when that
        // result is true.
        GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.FamilyReqTitle, GLEnum.MessageStringType.FamilyReqCancelMessage, FamilyRequestCancel);
    }

    private void OnApproveBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.FamilyReqTitle, GLEnum.MessageStringType.FamilyReqApproveMessage, FamilyApprove);
    }

    private void OnRefuseBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.FamilyReqTitle, GLEnum.MessageStringType.FamilyReqRefuseMessage, FamilyRefuse);
    }

    private void FamilyRequestCancel(bool isOK)
    {
        if (!isOK)
            return;

        GL.Inst.ShowLoadingPopup();
        // The loading popup stays up until FamilyRequestCancelCallBack hides it.
        GL.Inst.HttpNetMgr.FamilyRequestCancel(m_FamilyReqData.UserID, FamilyRequestCancelCallBack);
    }

    private void FamilyApprove(bool isOK)
    {
        if (!isOK)
            return;

        GL.Inst.ShowLoadingPopup();
        // The answer arrives in FamilyApproveCallBack, where result code 0 removes the row with
        // reload set to true.
        GL.Inst.HttpNetMgr.FamilyApprove(m_FamilyReqData.UserID, FamilyApproveCallBack);
    }

    private void FamilyRefuse(bool isOK)
    {
        if (!isOK)
            return;

        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.FamilyRefuse(m_FamilyReqData.UserID, FamilyRefuseCallBack);
    }

    //------------------------------------------------------------------------------------------
    // [CallBack Functions]
    private void FamilyRequestCancelCallBack(CommonCBData cbData)
    {
        // The loading popup is hidden and the result code read only when the common response check
        // passes.
        if(GL.Inst.CheckNTCommonCBData(cbData) == true)
        {
            GL.Inst.HideLoadingPopup();

            FamilyRequestCancelCBData reqCancelCb = cbData as FamilyRequestCancelCBData;
            // Code 0 removes the row without a reload. Code 1 shows a missing-family alert and
            // then removes the row, with the alert's bool result passed as isReload. Any other
            // code leaves the row in place.
            switch (reqCancelCb.CancelResCode)
            {
                case 0: RemoveFamilyMgrReqData(false); break;

                case 1: GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.NoInfoFamilyTitle, GLEnum.MessageStringType.NoInfoFamilyMessage, RemoveFamilyMgrReqData); break;
            }
        }
    }

    private void FamilyApproveCallBack(CommonCBData cbData)
    {
        if(GL.Inst.CheckNTCommonCBData(cbData) == true)
        {
            GL.Inst.HideLoadingPopup();

            FamilyApproveCBData approveCb = cbData as FamilyApproveCBData;
            switch (approveCb.ApproveResCode)
            {
                // Approve is the only success path that asks the owner list to reload, since
                // approving changes membership.
                case 0: RemoveFamilyMgrReqData(true); break;

                case 1: GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.NoInfoFamilyTitle, GLEnum.MessageStringType.NoInfoFamilyMessage, RemoveFamilyMgrReqData); break;
            }
        }
    }

    private void FamilyRefuseCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData) == true)
        {
            GL.Inst.HideLoadingPopup();

            FamilyRefuseCBData refuseCb = cbData as FamilyRefuseCBData;
            switch (refuseCb.RefuseResCode)
            {
                case 0: RemoveFamilyMgrReqData(false); break;

                case 1: GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.NoInfoFamilyTitle, GLEnum.MessageStringType.NoInfoFamilyMessage, RemoveFamilyMgrReqData); break;
            }
        }
    }

    private void RemoveFamilyMgrReqData(bool isReload)
    {
        // The row is identified by UserID alone, and isReload tells the owner whether to refetch
        // afterwards.
        m_FamilyPopupContentsUI.RemoveFamilyMgrReqData(m_FamilyReqData.UserID, isReload);
    }
}
