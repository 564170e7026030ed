/*
 * Loads the coffee-ad popup prefab under the game UI root, finds its panel and ContentsUI object,
 * and attaches a CoffeeAdPopupContentsUI that fills the labels and handles the buttons.
 * InitScripts hands the content component the same m_InfoDataList reference, so the caller must
 * fill the list before InitScripts runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class CoffeeAdPopup : ScalablePopupBase
{
    public List<InfoData> m_InfoDataList;

    private GameObject m_ContentsUIObj;

    private CoffeeAdPopupContentsUI m_ContentsUI;


    public class InfoData
    {
        public InfoData(string title, string price)
        {
            m_Title = title;
            m_Price = price;
        }

        #region PROPERTIES ------------------------------------

        private string m_Title;
        public string Title
        {
            set { m_Title = value; }
            get { return m_Title; }
        }


        private string m_Price;
        public string Price
        {
            set { m_Price = value; }
            get { return m_Price; }
        }

        #endregion
    }

    #region VIRTUAL METHODS ------------------------------------

    public override void LateLoadPopup()
    {
        base.LateLoadPopup();
    }
    
    public override void DestroyPopup()
    {
        base.DestroyPopup();
    }

    #endregion

    #region MAIN METHODS ------------------------------------

    protected override void FindGameObjects()
    {
        m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/CoffeeAdPopup")) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;

        m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;


        // Root and panel are assigned before base.FindGameObjects runs, so the base method already
        // sees them set.
        base.FindGameObjects();
    }


    protected override void InitScripts()
    {
        base.InitScripts();

        // The content component's Start runs later, before its first frame, so the two fields set
        // just below are in place when it reads them.
        m_ContentsUI = m_ContentsUIObj.AddComponent<CoffeeAdPopupContentsUI>();
        m_ContentsUI.m_CoffeeAdPopup = this;
        m_ContentsUI.m_InfoDataList = m_InfoDataList;
    }

    #endregion
}
