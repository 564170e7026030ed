/*
 * Loads the coffee-package completion popup prefab under the game UI root and attaches a
 * CoffeeCompletePopupContentsUI to its Anchor_MM/Offset object, passing it the popup and the base
 * class's background sprite. Hiding the popup first removes the content's shine effects.
 */
using UnityEngine;


public class CoffeeCompletePopup : ScalablePopupBase
{
    #region VARIABLES -----------------------------------------

    private CoffeeCompletePopupContentsUI m_ContentsUI;

    private GameObject m_ContentsUIObj;

    #endregion

    #region VIRTUAL MEHTODS -----------------------------------------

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
        base.DestroyPopup();
    }

    protected override void HidePopup()
    {
        // The content component exists only after InitScripts, so a hide before that skips the
        // effect cleanup.
        if(m_ContentsUI != null)
        {
            m_ContentsUI.DestroyEffect();
        }

        base.HidePopup();
    }

    protected override void InitVariables()
    {
        base.InitVariables();
    }

    #endregion

    #region MAIN FUNC -----------------------------------------

    protected override void FindGameObjects()
    {
        m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/CoffeeCompletePopup")) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;

        m_ContentsUIObj = m_PopupPanelObj.transform.Find("Anchor_MM/Offset").gameObject;

        base.FindGameObjects();
    }

    protected override void InitScripts()
    {
        // The content is attached and given its references before base.InitScripts runs.
        m_ContentsUI = m_ContentsUIObj.AddComponent<CoffeeCompletePopupContentsUI>();

        m_ContentsUI.m_CoffeeCompletePopup = this;
        m_ContentsUI.m_PopupBGPlaneSprite = m_PopupBGPlaneSprite;

        base.InitScripts();
    }

    #endregion


}
