/*
 * Builds the popup that shows a hero collection's result. FindGameObjects instantiates the
 * CollectionResultPopup prefab under the game UI root and finds its panel and content object.
 * InitScripts then attaches the content script and hands it the popup, the panel and the
 * collection data, so m_HeroCollectionData must be set before InitScripts runs. A background click
 * plays the normal button sound and hides the popup.
 */
using UnityEngine;

public class CollectionResultPopup : ScalablePopupBase
{
    public HeroCollectionData m_HeroCollectionData;


    //-------------------------------------------------------------
    // Implements Methods
    //-------------------------------------------------------------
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


    protected override void OnBGClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound( GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		HidePopup();
	}


    //-------------------------------------------------------------
    // Override Methods
    //-------------------------------------------------------------
    protected override void FindGameObjects()
    {
        m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/CollectionResultPopup")) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
        m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

        base.FindGameObjects();
    }


    protected override void InitScripts()
    {
        m_ContentsUI = m_ContentsUIObj.AddComponent<CollectionResultPopupContentsUI>();
        m_ContentsUI.m_CollectionResultPopup = this;
        m_ContentsUI.m_PopupPanel = m_PopupPanel;
        // The content script reads this reference only in its own Start, so assigning it right
        // after AddComponent is in time.
        m_ContentsUI.m_HeroCollectionData = m_HeroCollectionData;
        base.InitScripts();
    }


    //-------------------------------------------------------------
    // Save
    //-------------------------------------------------------------
    private GameObject m_ContentsUIObj;
    private CollectionResultPopupContentsUI m_ContentsUI;   
}
