/*
 * Shows a message together with a hero's profile card in an alert popup. Start finds the children
 * and loads the shared hero profile UI under HeroProfileUI. UpdateUIData then attaches
 * PopupCommonHeroProfileUI to it and fills it from m_HeroUnitData and the user's current
 * territory.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/AlertPopup/AlertPopupWithHeroUI")]
public class AlertPopupWithHeroUI : MonoBehaviour {

    // Inspector Values
    public      string          m_MsgText;
    public      HeroUnitData    m_HeroUnitData;

    // Private Vars
    private     GameObject                  m_HeroProfileParentObj;
    private     GameObject                  m_HeroProfileUIObj;
    private     GameObject                  m_SimpleMsgLabelObj;

    private     PopupCommonHeroProfileUI    m_HeroProfileUI;
    private     UILabel                     m_SimpleMsgLabel;

    private void Start() {

		FindGameObjects();
        UpdateUIData();
	}

	private void FindGameObjects() {

        m_HeroProfileParentObj      =   this.transform.Find("HeroProfileUI").gameObject;
        m_HeroProfileUIObj          =   GL.Inst.LoadCommonHeroProfileUI(m_HeroProfileParentObj);

        m_SimpleMsgLabelObj         =   this.transform.Find("LabelOffset/MsgLabel").gameObject;
        m_SimpleMsgLabel            =   m_SimpleMsgLabelObj.GetComponent<UILabel>();
	}

	private void UpdateUIData() {

        // The profile object stays inactive while its component is added and filled, and is
        // activated only once every field is set.
        m_HeroProfileUIObj.SetActive(false);

        var territoryData       =   DM.Inst.UserInfoData.CurrTerritoryData;

        m_HeroProfileUI         =   m_HeroProfileUIObj.AddComponent<PopupCommonHeroProfileUI>();
        m_HeroProfileUI.m_TerritoryData =   territoryData;
        m_HeroProfileUI.m_HeroUnitData  =   m_HeroUnitData;
        // m_HeroUnitData must be assigned before Start runs, because its Level is read here.
        m_HeroProfileUI.m_HeroLevel     =   m_HeroUnitData.Level;
        m_HeroProfileUI.m_UserNickName  =   territoryData.UserInfoData.NickName;

        m_HeroProfileUIObj.SetActive(true);

        m_SimpleMsgLabel.text       =   m_MsgText;
	}
}
