/*
 * Shows a visual novel profile card with a sprite, a subtitle and an optional quest-type ribbon
 * and label, and can start a replay of the visual novel. Awake finds the children, sets the
 * profile atlas with a "Disable" placeholder sprite and merges the object into its parent's layer
 * and panel. It then draws the fields the owner set beforehand. OnReplayBtnClick asks the server
 * for the log list of m_VisualNovelID. Once the callback confirms the current log has ended, it
 * hands the ID list to the visual novel data manager and loads the visual novel scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PopupCommonVNCategoryProfileUI : MonoBehaviour
{
    public GLEnum.QuestType m_QuestType;         // 퀘스트 타입
    public string           m_SubTitle;                 // 프로필 서브 타이틀
    public string           m_ProfileSpriiteName;       // 프로필에 표시할 스프라이트 이름
    public int              m_VisualNovelID;            // Visual Novel ID
    /// <summary>
    /// Passed with m_VisualNovelID to the replay setup when a replay starts.
    /// </summary>
    public List<int>        m_VisualNovelIDList;        // 해당 보상을 주는 VisualNovel ID 리스트
    public Action           m_ProfileClickCallBack;     // 프로필 클릭시 이벤트

    GameObject m_ProfileSpriteObj;
    GameObject m_NameBGSpriteObj;
    GameObject m_TimeIconSpriteObj;
    GameObject m_RibbonSpriteObj;
    GameObject m_ProfileNameLabelObj;
    GameObject m_TypeNameLabelObj;
    GameObject m_MovieIconSpriteObj;

    UISprite m_ProfileSprite;
    UISprite m_TimeIconSprite;
    UISprite m_RibbonSprite;
    UILabel m_ProfileNameLabel;
    UILabel m_TypeNameLabel;

    UIAtlas m_ProfileAtlas;
    //------------------------------------------------------------
    public void UpdateProfileUI()
    {
        // Refreshes only the subtitle and the sprite; the ribbon, the type label and the name
        // background keep the state Awake gave them.
        UpdateUIData();
    }
    //------------------------------------------------------------
    void Awake()
    {
        // Order matters: InitScripts and SetUIData use the objects FindGameObject finds, and
        // SetUIData reads fields the owner must set before Awake runs.
        this.FindGameObject();
        this.InitScripts();
        this.SetUIData();
    }
    //------------------------------------------------------------
    // private methods 
    //------------------------------------------------------------
    // Init Methods 
    //------------------------------------------------------------
    void FindGameObject()
    {
        m_ProfileSpriteObj = transform.Find("ProfileSprite").gameObject;
        m_NameBGSpriteObj = transform.Find("NameBGSprite").gameObject;
        m_TimeIconSpriteObj = transform.Find("TimeIconSprite").gameObject;
        m_RibbonSpriteObj = transform.Find("RibbonSprite").gameObject;
        m_ProfileNameLabelObj = transform.Find("LabelOffset/NameLabel").gameObject;
        m_TypeNameLabelObj = transform.Find("LabelOffset/TypeLabel").gameObject;
        m_MovieIconSpriteObj = transform.Find("MovieIconSprite").gameObject;

        m_ProfileSprite = m_ProfileSpriteObj.GetComponent<UISprite>();
        m_RibbonSprite = m_RibbonSpriteObj.GetComponent<UISprite>();
        m_ProfileNameLabel = m_ProfileNameLabelObj.GetComponent<UILabel>();
        m_TypeNameLabel = m_TypeNameLabelObj.GetComponent<UILabel>();

        m_ProfileAtlas = GL.Inst.LoadResMgrQuestNBoardProfileAtlas();
        m_ProfileSprite.atlas = m_ProfileAtlas;
        // This placeholder stays whenever m_ProfileSpriiteName is empty, because UpdateUIData only
        // replaces it with a non-empty name.
        m_ProfileSprite.spriteName = "Disable";
    }
    //------------------------------------------------------------
    void InitScripts()
    {
        if (transform.parent != null)
        {
            if (gameObject.layer != transform.parent.gameObject.layer)
            {
                Transform[] childTransformList = gameObject.GetComponentsInChildren<Transform>();
                for (int i = 0; i < childTransformList.Length; ++i)
                {
                    // Copies the parent's layer onto the whole subtree, this object included, so
                    // the card renders with its parent.
                    childTransformList[i].gameObject.layer = transform.parent.gameObject.layer;
                }
            }
        }

        UnityEngine.Object.DestroyImmediate(this.GetComponent<UIPanel>());

        // The handler is reached by name, so this string must match OnProfileClick below.
        GL.Inst.InstallButtonMsg(m_ProfileSpriteObj, gameObject, "OnProfileClick");
    }
    //------------------------------------------------------------
    void SetUIData()
    {
        m_TimeIconSpriteObj.SetActive(false); // HideMe
        m_MovieIconSpriteObj.SetActive(false); // HideMe

        // The name background shows only when there is a subtitle to sit behind.
        m_NameBGSpriteObj.SetActive(!string.IsNullOrEmpty(m_SubTitle));

        this.UpdateUIData();

        // QuestType.None hides the ribbon and the type label instead of styling them. For example,
        // Daily takes its ribbon sprite from SNConst, sets the label to the QuestDaily button
        // string and uses that type's outline colour.
        if (m_QuestType != GLEnum.QuestType.None)
        {
            m_RibbonSprite.spriteName = SNConst.GetQuestProfileRibbonSpriteName(m_QuestType);
            m_TypeNameLabel.text = this.SetQuestTypeName(m_QuestType);
            m_TypeNameLabel.effectStyle = UILabel.Effect.Outline;
            m_TypeNameLabel.effectColor = CLConst.GetQuestTypeStringOutlineColor(m_QuestType);
        }
        else
        {
            m_RibbonSpriteObj.SetActive(false);
            m_TypeNameLabelObj.SetActive(false);
        }
    }
    //------------------------------------------------------------
    void UpdateUIData()
    {
        m_ProfileNameLabel.text = m_SubTitle;

        if (!string.IsNullOrEmpty(m_ProfileSpriiteName))
        {
            m_ProfileSprite.spriteName = m_ProfileSpriiteName;
        }
    }
    //------------------------------------------------------------
    string SetQuestTypeName(GLEnum.QuestType questType)
    {
        string questTypeString = string.Empty;
        switch (questType)
        {
            case GLEnum.QuestType.Main:
                questTypeString = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.QuestMain);
                break;
            case GLEnum.QuestType.Daily:
                questTypeString = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.QuestDaily);
                break;
            case GLEnum.QuestType.CondNormal:
                questTypeString = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.QuestCondNormal);
                break;
            case GLEnum.QuestType.CondSocial:
                questTypeString = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.QuestCondSocial);
                break;
            case GLEnum.QuestType.CondCheck:
                questTypeString = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.QuestCondCheck);
                break;
            // Any type without its own case falls back to the CondNormal label.
            default:
                questTypeString = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.QuestCondNormal);
                break;
        }
        return questTypeString;
    }
    //------------------------------------------------------------
    void OnProfileClick()
    {
        if (m_ProfileClickCallBack != null)
        {
            m_ProfileClickCallBack();
        }
    }
    //------------------------------------------------------------
    public void OnReplayBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);


        // http callback 처리.
        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.VisualNovelLogList(m_VisualNovelID, VisualNovelLogListCallBack);
    }
    //------------------------------------------------------------
    void VisualNovelLogListCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            if (DM.Inst.VNDataMgr.HasCurrVisualNovelLogEnd())
            {
                // Passes the current scene type along with the IDs before switching to the visual
                // novel scene.
                DM.Inst.VNDataMgr.SetReplayVisualNovel(m_VisualNovelID, m_VisualNovelIDList, GL.Inst.SceneMgr.CurrSceneType);
                GL.Inst.SceneMgr.CurrScene.LaunchNextScene(GLEnum.SceneType.VisualNovelScene, false);
            }
            else
            {
                // If the log has not ended, no replay starts and the loading popup shown by
                // OnReplayBtnClick is taken down.
                GL.Inst.HideLoadingPopup();
            }
        }
    }
}
