/*
 * Shows one land tile on the world map for the kingdom in m_KingdomData: building sprite, lord
 * hero portrait, flag and mark, a shrine or enemy name plate, crack counts, guild name coloured by
 * diplomacy, guild or bankruptcy marks and a notice. Start caches child objects and components by
 * fixed paths, then draws. WorldUI reassigns m_KingdomData and calls ResetUI to redraw the same
 * tile for another page, so every draw begins by resetting visibility. A tile with no kingdom data
 * is deactivated. Clicking a tile requests that kingdom's info and, once the reply passes the
 * check, loads the kingdom scene.
 */
using UnityEngine;

[AddComponentMenu("Project/Scenes/WorldScene/UI/WorldLandUI")]
public class WorldLandUI : MonoBehaviour
{
    /// <summary>
    /// These public fields are set by WorldUI right after AddComponent, before Start runs;
    /// m_KingdomData may be null for an empty slot.
    /// </summary>
    public WorldScene m_WorldScene;
    public WorldUI m_WorldUI;
    public WorldData.KingdomData m_KingdomData;
    public GuildData m_GuildData;
    public GuildData.GuildCodeData m_GuildCodeData;

    private GameObject m_BuildingSpriteObj;
    private GameObject m_EmptySpriteObj;
    private GameObject m_HeroProfileSpriteObj;
    private GameObject m_HeroProfileFGSpriteObj;

    private GameObject m_NameUIObj;
    private GameObject m_GuildIconSpriteObj;
    private GameObject m_BankruptcySpriteObj;
    private GameObject m_Bankruptcy2SpriteObj;
    private GameObject m_NameLabelObj;
    private GameObject m_WorldLabelObj;
    private GameObject m_ShrineLabelObj;

    private GameObject m_EnemyShrineUIObj;
    private GameObject m_EnemyWorldLabelObj;

    private GameObject m_NoticeUIObj;
    private GameObject m_NoticeLabelObj;

    private GameObject m_CrackUIObj;
    private GameObject m_BigCreakLabelObj;
    private GameObject m_CreakLabelObj;
    private GameObject m_AbanTerrLabelObj;

    private GameObject m_FlagUIObj;
    private GameObject m_MarkSpriteObj;
    private GameObject m_FlagSpriteObj;

    private UISprite m_BuildingSprite;
    private UISprite m_HeroProfileSprite;
    private UISprite m_HeroProfileFGSprite;
    
    private UISprite m_GuildIconSprite;
    private UILabel m_NameLabel;
    private UILabel m_WorldLabel;
    private UILabel m_ShrineLabel;

    private UILabel m_EnemyWorldLabel;

    private UILabel m_NoticeLabel;

    private UILabel m_BigCreakLabel;
    private UILabel m_CreakLabel;
    private UILabel m_AbanTerrLabel;

    private UISprite m_MarkSprite;
    private UISprite m_FlagSprite;

    private UIAtlas m_HeroProfileAtlas;
    private UIAtlas m_GuildMarkAtlas;

    // MonoBehaviour's member functions
    //-------------------------------------
    private void Start()
    {
        FindGameObjects();
        InitLandUI();
    }
    
    // onClick event.
    private void OnClick()
    {
        // Empty slots ignore clicks.
        if (m_KingdomData == null)
        {
            return;
        }

        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        
        GL.Inst.ShowLoadingPopup();
        // The request uses this tile's kingdom ID; KingdomInfoCallBack switches scenes when the
        // reply passes the check.
        GL.Inst.HttpNetMgr.KingdomInfo(m_KingdomData.KingdomID, KingdomInfoCallBack);
    }
    //-------------------------------------

    // Reset UI.
    public void ResetUI()
    {
        // Expects Start to have cached the child references through FindGameObjects.
        InitLandUI();
    }

    // Find GameObjects.
    private void FindGameObjects()
    {
        // Every path below is fixed by the land prefab; a missing child makes the .gameObject
        // access throw, so the hierarchy and these names must change together.
        m_BuildingSpriteObj = transform.Find("BuildingSprite").gameObject;
        m_EmptySpriteObj = transform.Find("EmptySprite").gameObject;
        m_HeroProfileSpriteObj = transform.Find("HeroProfileSprite").gameObject;
        m_HeroProfileFGSpriteObj = m_HeroProfileSpriteObj.transform.Find("HeroProfileFGSprite").gameObject;
        m_NameUIObj = transform.Find("NameUI").gameObject;
        m_GuildIconSpriteObj = m_NameUIObj.transform.Find("GuildMarkSprite").gameObject;
        m_BankruptcySpriteObj = transform.Find("NameUI/BankruptcySprite").gameObject;
        m_Bankruptcy2SpriteObj = transform.Find("NameUI/Bankruptcy2Sprite").gameObject;
        m_NameLabelObj = m_NameUIObj.transform.Find("LabelOffset/NameLabel").gameObject;
        m_WorldLabelObj = m_NameUIObj.transform.Find("LabelOffset/WorldLabel").gameObject;
        m_ShrineLabelObj = m_NameUIObj.transform.Find("LabelOffset/ShrineLabel").gameObject;

        m_EnemyShrineUIObj = transform.Find("EnemyShrineUI").gameObject;
        m_EnemyWorldLabelObj = m_EnemyShrineUIObj.transform.Find("LabelOffset/WorldLabel").gameObject;

        m_NoticeUIObj = transform.Find("NoticeUI").gameObject;
        m_NoticeLabelObj = m_NoticeUIObj.transform.Find("LabelOffset/NoticeLabel").gameObject;

        m_CrackUIObj = transform.Find("CrackUI").gameObject;
        m_BigCreakLabelObj = m_CrackUIObj.transform.Find("LabelOffset/BigCrackLabel").gameObject;
        m_CreakLabelObj = m_CrackUIObj.transform.Find("LabelOffset/CrackLabel").gameObject;
        m_AbanTerrLabelObj = m_CrackUIObj.transform.Find("LabelOffset/AbanTerrLabel").gameObject;

        m_FlagUIObj = transform.Find("FlagUI").gameObject;
        m_MarkSpriteObj = m_FlagUIObj.transform.Find("MarkSprite").gameObject;
        m_FlagSpriteObj = m_FlagUIObj.transform.Find("FlagSprite").gameObject;

        m_BuildingSprite = m_BuildingSpriteObj.GetComponent<UISprite>();
        m_HeroProfileSprite = m_HeroProfileSpriteObj.GetComponent<UISprite>();
        m_HeroProfileFGSprite = m_HeroProfileFGSpriteObj.GetComponent<UISprite>();
        m_GuildIconSprite = m_GuildIconSpriteObj.GetComponent<UISprite>();
        m_NameLabel = m_NameLabelObj.GetComponent<UILabel>();
        m_WorldLabel = m_WorldLabelObj.GetComponent<UILabel>();
        m_ShrineLabel = m_ShrineLabelObj.GetComponent<UILabel>();

        m_EnemyWorldLabel = m_EnemyWorldLabelObj.GetComponent<UILabel>();

        m_NoticeLabel = m_NoticeLabelObj.GetComponent<UILabel>();

        m_BigCreakLabel = m_BigCreakLabelObj.GetComponent<UILabel>();
        m_CreakLabel = m_CreakLabelObj.GetComponent<UILabel>();
        m_AbanTerrLabel = m_AbanTerrLabelObj.GetComponent<UILabel>();

        m_MarkSprite = m_MarkSpriteObj.GetComponent<UISprite>();
        m_FlagSprite = m_FlagSpriteObj.GetComponent<UISprite>();

        // Flag and mark share the user symbol atlas; the guild mark atlas is assigned only when it
        // loads, otherwise the sprite keeps the atlas it already had.
        m_MarkSprite.atlas = GL.Inst.LoadResMgrUserSymbolAtlas();
        m_FlagSprite.atlas = GL.Inst.LoadResMgrUserSymbolAtlas();

        m_GuildMarkAtlas = GL.Inst.LoadResMgrGuildMarkAtlas();

        if (m_GuildMarkAtlas != null)
        {
            m_GuildIconSprite.atlas = m_GuildMarkAtlas;
        }

        // Bankruptcy sprites start hidden; InitLandUI then sets them per kingdom.
        m_BankruptcySpriteObj.SetActive(false);
        m_Bankruptcy2SpriteObj.SetActive(false);
    }

    // Init LandUI.
    private void InitLandUI()
    {
        // Each draw starts from hidden, so a reused tile keeps nothing of the previous kingdom's
        // plates; without data the tile stays inactive.
        gameObject.SetActive(false);

        m_NameUIObj.SetActive(false);
        m_EnemyShrineUIObj.SetActive(false);

        if (m_KingdomData != null)
        {
            gameObject.SetActive(true);

            // The world and kingdom addresses are combined once and shown on whichever plate is
            // chosen below.
            string worldKingdomAddress = StringUtil.GetWorldKingdomLandAddressString(
                m_KingdomData.WorldData.WorldAddress, m_KingdomData.KingdomAddress);

            // Name.
            if (string.IsNullOrEmpty(m_KingdomData.ShrineNickName) == false)
            {
                // A shrine nickname selects the named plate with nickname and address; without one
                // the enemy plate shows only the address.
                m_NameLabel.text = m_KingdomData.ShrineNickName;
                m_WorldLabel.text = worldKingdomAddress;
                m_NameUIObj.SetActive(true);
            }
            else
            {
                m_EnemyWorldLabel.text = worldKingdomAddress;
                m_EnemyShrineUIObj.SetActive(true);
            }

            // Cleared first so a reused tile whose kingdom has no guild name shows no leftover
            // text.
            m_ShrineLabel.text = string.Empty;

            // Creaks.
            m_BigCreakLabel.text = m_KingdomData.BigCrackCount.ToString();
            m_CreakLabel.text = m_KingdomData.CrackCount.ToString();
            m_AbanTerrLabel.text = m_KingdomData.AbanTerrCount.ToString();

            // BuildingSprite.
            m_BuildingSprite.spriteName = string.Format("Land_Kingdom_{0:00}",
                (int)m_KingdomData.KingdomType);

            // HeroProfileSprite.
            HeroUnitData heroUnitData = DM.Inst.GetHeroUnitData(m_KingdomData.ShrineLordHeroID);
            // The building sprite above is picked by kingdom type padded to two digits, e.g. type
            // 3 gives Land_Kingdom_03. The empty placeholder shows exactly when no hero matches
            // ShrineLordHeroID, and portrait and flag stay hidden until the hero path turns them
            // on.
            m_EmptySpriteObj.SetActive(heroUnitData == null);
            m_HeroProfileSpriteObj.SetActive(false);
            m_FlagUIObj.SetActive(false);

            if (heroUnitData != null)
            {
                string heroProfileSpriteName = heroUnitData.ProfileSpriteName;
                // The portrait atlas is looked up by the hero's sprite name and kept in a field.
                m_HeroProfileAtlas = GL.Inst.LoadResMgrHeroProfileAtlas(heroProfileSpriteName);

                m_HeroProfileSprite.atlas = m_HeroProfileAtlas;
                m_HeroProfileSprite.spriteName = heroProfileSpriteName;
                // Depth is 10 plus the atlas number, e.g. atlas 2 gives 12, and the foreground
                // frame sits one above at 13 so it always draws over the portrait.
                m_HeroProfileSprite.depth = 10 + GL.Inst.GetAtlasNumber(m_HeroProfileAtlas);

                m_HeroProfileFGSprite.depth = m_HeroProfileSprite.depth + 1;

                m_HeroProfileSpriteObj.SetActive(true);

                // If any flag or mark ID is -1, the flag stays hidden.
                if (m_KingdomData.ShrineFlagID != -1 && m_KingdomData.ShrineMarkID != -1 &&
                    m_KingdomData.ShrineFlagColorID != -1 && m_KingdomData.ShrineMarkColorID != -1)
                {

                // Flag and mark take the same four IDs and differ only in the symbol type passed,
                // Flag or Mark.
                m_FlagSprite.spriteName = SNConst.GetFlagSpriteName(GLEnum.UserSymbolType.Flag,
                    m_KingdomData.ShrineFlagID, m_KingdomData.ShrineMarkID);
                m_FlagSprite.color = SNConst.GetFlagColor( GLEnum.UserSymbolType.Flag, 
                    m_KingdomData.ShrineFlagColorID, m_KingdomData.ShrineMarkColorID );

                m_MarkSprite.spriteName = SNConst.GetFlagSpriteName(GLEnum.UserSymbolType.Mark,
                    m_KingdomData.ShrineFlagID, m_KingdomData.ShrineMarkID);
                m_MarkSprite.color = SNConst.GetFlagColor( GLEnum.UserSymbolType.Mark, 
                    m_KingdomData.ShrineFlagColorID, m_KingdomData.ShrineMarkColorID );

                // Because this block is nested in the hero branch, the flag can only show when a
                // lord hero is present.
                m_FlagUIObj.SetActive(true);
                }
            }

            // Guild name.
            if (string.IsNullOrEmpty(m_KingdomData.ShrineGuildName) == false)
            {
                m_ShrineLabel.text = m_KingdomData.ShrineGuildName;
            }

            // Diplomacy stays None, and gets None's colour, when the user has no guild or the
            // shrine's guild ID is -1.
            GLEnum.GuildDiplomacyStatus guildDiplomacyStatus = GLEnum.GuildDiplomacyStatus.None;

            if (m_GuildData.MyGuild != null && m_KingdomData.ShrineGuildID != -1)
            {
                guildDiplomacyStatus = m_GuildData.MyGuild.GetGuildDiplomacy(m_KingdomData.ShrineGuildID);
            }

            m_ShrineLabel.color = CLConst.GetDiplomacyStatusColor(guildDiplomacyStatus);

            // Guild mark.
            m_GuildIconSprite.spriteName = m_GuildCodeData.GetGuildMarkSpriteName(
                m_KingdomData.ShrineGuildMarkID);

            // GuildMark, BankruptcyMark Position.
            if (m_KingdomData.ShrineGuildMarkID > 0)
            {
                // Spreads the marks to either side of the guild label: half its printed width in
                // local units plus a 15 unit gap. E.g. a printed width of 120 at scale 1 gives 75,
                // so the guild icon and first bankruptcy sprite go to x = -75 and the second to x
                // = 75. With a mark ID of 0 or less the positions keep their earlier values.
                float offset = m_ShrineLabel.printedSize.x * m_ShrineLabelObj.transform.localScale.x / 2f + 15f;

                Vector2 localPos = m_GuildIconSpriteObj.transform.localPosition;
                localPos.x = -offset;

                m_GuildIconSpriteObj.transform.localPosition = localPos;
                m_BankruptcySpriteObj.transform.localPosition = localPos;

                Vector2 localPos2 = m_Bankruptcy2SpriteObj.transform.localPosition;
                localPos2.x = offset;
                m_Bankruptcy2SpriteObj.transform.localPosition = localPos2;
            }

            // Notice.
            m_NoticeUIObj.SetActive(m_KingdomData.HasNotice);
            // Bankruptcy replaces the guild icon: both bankruptcy sprites show and the icon hides,
            // and the reverse when not bankrupt.
            m_BankruptcySpriteObj.SetActive(m_KingdomData.IsBankruptcy);
            m_Bankruptcy2SpriteObj.SetActive(m_KingdomData.IsBankruptcy);
            m_GuildIconSpriteObj.SetActive(!m_KingdomData.IsBankruptcy);

            if (m_KingdomData.HasNotice == true)
            {
                // Notice text is written only when the notice is shown, so a hidden notice may
                // still hold old text.
                m_NoticeLabel.text = m_KingdomData.KingdomNotice;
            }
        }
    }

    private void KingdomInfoCallBack(CommonCBData cbData)                                       // ■ 서버: KingdomInfo
    {
        if (GL.Inst.CheckNTCommonCBData(cbData) == true)
        {
            GL.Inst.HideLoadingPopup();
            // Loads the kingdom scene with isReload true from whichever scene is current.
            GL.Inst.SceneMgr.CurrScene.LaunchNextScene(GLEnum.SceneType.KingdomScene, true);
        }
    }
}
