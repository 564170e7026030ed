/*
 * Builds a guild choice popup from a prefab and reports a yes/no result. The constructor reads the
 * guild code data, FindGameObjects creates the prefab under the game UI root, and InitScripts
 * attaches the contents script and passes it this popup, that data and the alliance info.
 * DestroyPopup then passes m_IsOK to the result callback.
 */
using System;
using UnityEngine;

public class GuildChoicePopup : ScalablePopupBase
{
    // 길드 얼라이언스 정보
    public GuildData.GuildAllianceInfo m_AllianceInfo;

    // 선택 결과 콜벡
    public Action<bool> m_ResultCallBack = null;

    private GuildData.GuildCodeData m_GuildCodeData;
    private GameObject m_ContentsUIObj;
    private GuildChoicePopupContentsUI m_ContentsUI;

    public bool m_IsOK;

    public GuildChoicePopup()
    {
        // Starts false, so the callback receives false unless something sets it before
        // DestroyPopup.
        m_IsOK = false;

        m_GuildCodeData = DM.Inst.GuildCodeData;
    }

    public override void LoadPopup()
    {
        base.LoadPopup();
    }

    public override void LateLoadPopup()
    {
        base.LateLoadPopup();
    }

    public override void DestroyPopup()
    {
        // The callback runs before base teardown, and only if one was assigned.
        if (m_ResultCallBack != null)
        {
            m_ResultCallBack(m_IsOK);
        }

        base.DestroyPopup();
    }

    protected override void FindGameObjects()
    {
        m_PopupRootObj = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Popup/GuildChoicePopup")) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
        m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

        base.FindGameObjects();
    }

    protected override void InitScripts()
    {
        m_ContentsUI = m_ContentsUIObj.AddComponent<GuildChoicePopupContentsUI>();
        m_ContentsUI.m_GuildChoicePopup = this;
        m_ContentsUI.m_GuildCodeData = m_GuildCodeData;
        // Assign m_AllianceInfo before InitScripts runs; reassigning the field afterwards does not
        // reach the contents UI.
        m_ContentsUI.m_AllianceInfo = m_AllianceInfo;

        base.InitScripts();
    }
}
