/*
 * A popup that hosts the military corps contents panel inside a shared mini frame. FindGameObjects
 * instantiates the popup and frame prefabs, and InitScripts attaches and wires the frame and
 * contents components. CurrentTerritoryData and SelectedHeroData must be set before InitScripts,
 * which copies them into the contents component. LateLoadPopup subscribes the contents component
 * to three territory callbacks, and DestroyPopup removes the same three. A close by button or by
 * background click asks whether to save when the contents report changed data.
 */
using UnityEngine;

public class MilitaryCorpsPopup : MovablePopupBase
{
    #region members
    // UI variables
    private GameObject m_CommonFrameUIObj = null;
    PopupCommonMiniFrameUI m_CommonFrameUI = null;

    private GameObject m_ContentsUIObj = null;
    MilitaryCorpsPopupContentsUI m_ContentsUI = null;

    // CachedData
    private TerritoryData m_TerritoryData = null;
    private TerritoryHeroData m_SelectedHeroData = null;
    #endregion

    #region Unity functions
    public MilitaryCorpsPopup()
    {
        m_TerritoryData = null;
        m_SelectedHeroData = null;
    }
    #endregion

    #region override functions
    public override void LoadPopup()
    {
        base.LoadPopup();
    }

    public override void LateLoadPopup()
    {
        m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.MilitaryCorpsPopup);

        // Each handler added here is removed in DestroyPopup; m_TerritoryData must still be the
        // same object then for the removals to match.
        m_TerritoryData.HeroDataUpdatedCallBack += m_ContentsUI.UpdateUIData;
        m_TerritoryData.ArmUnitCountUpdatedCallBack += m_ContentsUI.UpdateUIStates;
        m_TerritoryData.HeroStatResetCallBack += m_ContentsUI.UpdateUIState;

        base.LateLoadPopup();
    }

    public override void DestroyPopup()
    {
        m_TerritoryData.HeroDataUpdatedCallBack -= m_ContentsUI.UpdateUIData;
        m_TerritoryData.ArmUnitCountUpdatedCallBack -= m_ContentsUI.UpdateUIStates;
        m_TerritoryData.HeroStatResetCallBack -= m_ContentsUI.UpdateUIState;

        base.DestroyPopup();
    }
    #endregion

    #region external functions
    public TerritoryData CurrentTerritoryData
    {
        set { m_TerritoryData = value; }
        get { return m_TerritoryData; }
    }

    public TerritoryHeroData SelectedHeroData
    {
        set { m_SelectedHeroData = value; }
        get { return m_SelectedHeroData; }
    }
    #endregion

    #region virtual functions
    protected override void FindGameObjects()
    {
        // The popup root goes under the game UI root, and the mini frame below goes under
        // PopupPanel.
        m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/MilitaryCorpsPopup")) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;

        m_CommonFrameUIObj = Instantiate(Resources.Load("Prefabs/Popup/Common/CommonMiniFrameUI")) as GameObject;
        m_CommonFrameUIObj.transform.parent = m_PopupPanelObj.transform;
        SetObjectZPos(m_CommonFrameUIObj, 0.0f);  // CloseBtn을 선택할 수 있도록 제일 앞 단계로...

        m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

        base.FindGameObjects();
    }

    protected override void InitScripts()
    {
        m_CommonFrameUI = m_CommonFrameUIObj.AddComponent<PopupCommonMiniFrameUI>();
        // The close button routes to OnCloseBtnClick, which a background click also uses through
        // OnBGClick.
        m_CommonFrameUI.m_CloseBtnClickCallBack = OnCloseBtnClick;
        m_CommonFrameUI.m_PopupWidth = GL.Inst.UICameraScreenSize.x;
        m_CommonFrameUI.m_PopupHeight = GL.Inst.UICameraScreenSize.y;

        m_ContentsUI = m_ContentsUIObj.AddComponent<MilitaryCorpsPopupContentsUI>();
        m_ContentsUI.m_MilitaryCorpsPopup = this;
        m_ContentsUI.m_MilitaryCorpsPopupPanel = m_PopupPanel;
        m_ContentsUI.m_TerritoryData = m_TerritoryData;
        m_ContentsUI.m_SelectedHeroData = m_SelectedHeroData;

        base.InitScripts();
    }

    protected override void OnBGClick()
    {
        OnCloseBtnClick();
    }
    #endregion

    #region private functions
    private void OnCloseBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // When there are unsaved changes, a confirmation opens instead of closing, and the answer
        // arrives in IsSaveDataCallBack.
        if (m_ContentsUI != null && m_ContentsUI.IsChangeData())
        {
            GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.DeployMilitaryCorpsTitle, GLEnum.MessageStringType.DeployMilitaryCorpsMessage, IsSaveDataCallBack);
            return;
        }

        HidePopup();
    }

    /// <summary>
    /// Saving keeps the popup open after SaveHeroArmUnitData; declining closes it without saving.
    /// </summary>
    private void IsSaveDataCallBack(bool _isSave)
    {
        if (_isSave && m_ContentsUI != null)
        {
            m_ContentsUI.SaveHeroArmUnitData();
            return;
        }

        HidePopup();
    }
    #endregion
}
