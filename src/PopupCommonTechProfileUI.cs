/*
 * Shows one technology's profile card, with its sprite, its name and the territory's level for
 * that technology, and passes clicks on the sprite to a callback the caller supplies. Awake finds
 * the child widgets by path, points the sprite at the tech profile atlas, merges the object into
 * its parent's layer and panel, then draws the data. Callers set m_TerritoryData and m_TechData
 * and call UpdateUIData to redraw.
 */
using System;
using UnityEngine;

[AddComponentMenu("Project/Popup/Common/PopupCommonTechProfileUI")]
public class PopupCommonTechProfileUI : MonoBehaviour
{
    public TerritoryData m_TerritoryData;
    public TechnologyData m_TechData;

    /// <summary>
    /// Called with the current territory and technology when the sprite is clicked; while it is
    /// null, clicks do nothing and no sound plays.
    /// </summary>
    public Action<TerritoryData, TechnologyData> m_ProfileClickCallBack;

    GameObject m_ProfileSpriteObj;
    GameObject m_ProfileLevelLabelObj;
    GameObject m_ProfileNameLabelObj;

    UISprite m_ProfileSprite;
    UILabel m_ProfileLevelLabel;
    UILabel m_ProfileNameLabel;

    UIAtlas m_TechProfileAtlas;
    //------------------------------------------------------------
    void Awake()
    {
        // Order matters: the later steps use the objects and components this call finds.
        this.FindGameObject();
        this.InitScripts();
        this.SetUIData();
    }
    //------------------------------------------------------------
    // 외부에서 UI를 갱신할때 사용하는 함수 
    public void UpdateUIData()
    {
        // m_ProfileSprite stays null until Awake has run, so an earlier call does nothing; Awake
        // draws the data itself once it runs.
        if (m_ProfileSprite != null)
        {
            this.SetUIData();
        }
    }
    //------------------------------------------------------------
    public void ShowProfilePopup(TerritoryData territoryData, TechnologyData techData)
    {
        TechProfilePopup popup = GL.Inst.PopupMgr.ShowPopup<TechProfilePopup>();
        popup.CurrentTerritoryData = m_TerritoryData;
        popup.SelectedTechnologyData = m_TechData;
    }
    //------------------------------------------------------------
    // Private Methods 
    //------------------------------------------------------------
    // Init Methods 
    //------------------------------------------------------------
    void FindGameObject()
    {
        // Paths are relative to this object; if a child is missing, Find returns null and
        // .gameObject throws.
        m_ProfileSpriteObj = transform.Find("ProfileSprite").gameObject;
        m_ProfileLevelLabelObj = transform.Find("LabelOffset/LevelLabel").gameObject;
        m_ProfileNameLabelObj = transform.Find("LabelOffset/NameLabel").gameObject;

        m_ProfileSprite = m_ProfileSpriteObj.GetComponent<UISprite>();
        m_ProfileLevelLabel = m_ProfileLevelLabelObj.GetComponent<UILabel>();
        m_ProfileNameLabel = m_ProfileNameLabelObj.GetComponent<UILabel>();

        m_TechProfileAtlas = GL.Inst.LoadResMgrTechProfileAtlas();

        m_ProfileSprite.atlas = m_TechProfileAtlas;
    }
    //------------------------------------------------------------
    void InitScripts()
    {
        if (transform.parent != null)
        {
            // Copies the parent's layer onto every transform in this subtree, this one included,
            // so the card renders with its parent.
            if (gameObject.layer != transform.parent.gameObject.layer)
            {
                Transform[] childTransformList = gameObject.GetComponentsInChildren<Transform>();
                for (int i = 0; i < childTransformList.Length; ++i)
                {
                    childTransformList[i].gameObject.layer = transform.parent.gameObject.layer;
                }
            }
        }

        // Removing this object's own UIPanel lets a panel higher in the hierarchy draw its
        // widgets.
        UnityEngine.Object.DestroyImmediate(this.GetComponent<UIPanel>());

        // The handler is reached by name, so this string must match the OnProfileClick method
        // below.
        GL.Inst.InstallButtonMsg(m_ProfileSpriteObj, gameObject, "OnProfileClick");
    }
    //------------------------------------------------------------
    void SetUIData()
    {
        // A null technology hides the whole card instead of drawing empty fields.
        if (m_TechData == null)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
            m_ProfileSprite.spriteName = m_TechData.ProfileSpriteName;
            m_ProfileNameLabel.text = m_TechData.Name;
            // m_TerritoryData must be set whenever m_TechData is, because the level is looked up
            // by the technology's type.
            m_ProfileLevelLabel.text = m_TerritoryData.GetTechnologyLevel(m_TechData.TechType).ToString();
        }
    }
    //------------------------------------------------------------
    // UI Event callback 
    //------------------------------------------------------------
    void OnProfileClick()
    {
        if (m_ProfileClickCallBack != null)
        {
            GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
            m_ProfileClickCallBack(m_TerritoryData, m_TechData);
        }
    }
}
