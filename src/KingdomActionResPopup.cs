/// <summary>
/// Hosts the resource-dispatch popup: it loads its prefab under the game UI root, attaches the
/// contents component and gives it this popup and the request data, which the contents edit in
/// place. The contents' OK and Cancel buttons both come back through OnDeployClick, which plays the
/// click sound and hides the popup. ActionReqData has to be set before InitScripts runs, because
/// that is where it is handed over.
/// </summary>
public class KingdomActionResPopup : MiniFramePopupBase
{
    const float POPUP_WIDTH = 780.0f;
    const float POPUP_HEIGHT = 580.0f;

    UnityEngine.GameObject m_ContentsUIObj = null;

    KingdomActionResPopupContentsUI m_ContentsUI = null;
    KingdomActionData.ReqData m_ActionReqData = null;

    //------------------------------------------------------------------------
    public KingdomActionResPopup()
        : base()
    {
        m_ActionReqData = null;
    }

    //------------------------------------------------------------------------
    public KingdomActionData.ReqData ActionReqData
    {
        get { return m_ActionReqData; }
        set { m_ActionReqData = value; }
    }

    //------------------------------------------------------------------------
    public override void LoadPopup()
    {
        base.LoadPopup();
    }
    
    public override void LateLoadPopup()
    {
        base.LateLoadPopup();
    }

    //------------------------------------------------------------------------
    public override void DestroyPopup()
    {
        base.DestroyPopup();
    }

    //////////////////////////////////////////////////////////////////////////
    // Public.
    //////////////////////////////////////////////////////////////////////////
    public void OnDeployClick(bool isDeploy)
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // By the time OK reaches here the contents have already written the counts into the
        // request data, so only closing remains.
        HidePopup();
    }

    //////////////////////////////////////////////////////////////////////////
    // Override.
    //////////////////////////////////////////////////////////////////////////
    protected override void InitVariables()
    {
        base.InitVariables();

        m_PopupWidth = POPUP_WIDTH;
        m_PopupHeight = POPUP_HEIGHT;
    }

    protected override void FindGameObjects()
    {
        // The root and panel must exist before base.FindGameObjects, so the base call comes last.
        m_PopupRootObj = Instantiate(UnityEngine.Resources.Load("Prefabs/Popup/KingdomActionResPopup")) as UnityEngine.GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
        m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;
        
        base.FindGameObjects();
    }

    //------------------------------------------------------------------------
    protected override void InitScripts()
    {
		// The component's Start runs after this returns, so the popup and request data set on the
		// next lines are in place when it reads them.
		m_ContentsUI = m_ContentsUIObj.AddComponent<KingdomActionResPopupContentsUI>();
        m_ContentsUI.m_ActionResPopup = this;
		m_ContentsUI.m_ActionReqData = m_ActionReqData;

        base.InitScripts();
    }

    //------------------------------------------------------------------------
    protected override void SetCommonFrameUIData()
    {
        m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.KingdomActionResPopup);
    }
}
