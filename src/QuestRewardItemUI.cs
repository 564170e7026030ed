/*
 * Shows one quest reward as an icon plus a text line, built from m_RewardData during Awake.
 * m_RewardData must already be set when Awake runs, because SetUIData reads it at once. The text
 * depends on the reward type: a localized name through QuestRewardNameFormat when the target's
 * data is found, then a count from StringUtil.GetCountString. The count is wrapped in
 * LACK_RESOURCES_COLOR tags when negative. RewardWidth lets callers lay rewards out in a row, and
 * ShowRewardEffect starts a rising reward effect at this item's position.
 */
using UnityEngine;
using System;
using System.Text;

// 보상 UI
[AddComponentMenu("Project/Popup/QuestListPopup/QuestRewardItemUI")]
public class QuestRewardItemUI : MonoBehaviour
{
    /* Const Value */
    protected const long COUNT_MAX = 999999L;
    /// <summary>
    /// RewardWidth uses these values. Content narrower than 110 still takes 110, and 5 is added as
    /// spacing.
    /// </summary>
    protected const float MIN_WIDTH_SIZE = 110f;
    protected const float DEFAULT_GAP_SIZE = 5f;
    /* Public Var */
    // 보상 데이터
    public MissionRewardData m_RewardData = null;

    // Content UI Object
    protected GameObject m_IconSpriteObj = null;
    /// <summary>
    /// Both objects are found in Awake, hidden while SetUIData builds the text, then shown again.
    /// </summary>
    protected GameObject m_TitleLabelObj = null;

    // Content UI Component
    protected UISprite m_IconSprite = null;
    protected UILabel m_TitleLabel = null;

    /// <summary>
    /// Awake runs when the component is added or its object first becomes active, so the UI text
    /// reflects m_RewardData at that moment. A later change to the field is not redrawn here.
    /// </summary>
    void Awake()
    {
        FindGameObjects();
        SetUIData();
    }

    // UI Width
    public float RewardWidth
    {
        get
        {
            // NGUI measures all widgets under this transform in its local space, including the
            // icon and the label.
            Bounds boundsX = NGUIMath.CalculateRelativeWidgetBounds(transform);
            // Example: measured width 80 gives max(110, 80) + 5 = 115; measured width 150 gives
            // 155.
            return Mathf.Max(MIN_WIDTH_SIZE, boundsX.size.x) + DEFAULT_GAP_SIZE;
        }
    }

    /* UI Effect Function */
    public void ShowRewardEffect(float duration, float delay)
    {
        Vector3 startPos = gameObject.transform.position;
        // Depth is flattened to 0 so the effect starts on the UI plane whatever z the item has.
        startPos.z = 0f;
        // The effect rises 70 units straight up while its scale grows from 0.6 to 0.7.
        Vector3 endPos = new Vector3(startPos.x, startPos.y + 70f, startPos.z);
        Vector3 startScale = new Vector3(0.6f, 0.6f, 0.6f);
        Vector3 endScale = new Vector3(0.7f, 0.7f, 0.7f);
        // EffectMgr receives these six values as an untyped array, so the order (data, start and
        // end position, start and end scale, duration) must match what CommonRewardEffect reads.
        object[] sendData = new object[6]
        {
            m_RewardData, startPos, endPos, startScale, endScale, duration,
        };
        // The delay is handed to EffectMgr, so callers can stagger several rewards.
        GL.Inst.EffectMgr.ShowEffect(null, GLEnum.EffectType.CommonRewardEffect, sendData, delay);
    }

    /* Protected Function */
    // Find GameObject
    void FindGameObjects()
    {
        // Contents UI
        m_IconSpriteObj = transform.Find("IconSprite").gameObject;
        // The label sits under a LabelOffset child, so the path must include it.
        m_TitleLabelObj = transform.Find("LabelOffset/TitleLabel").gameObject;

        // Contents UI
        m_IconSprite = m_IconSpriteObj.GetComponent<UISprite>();
        m_TitleLabel = m_TitleLabelObj.GetComponent<UILabel>();
    }

    // Set Data UI
    protected virtual void SetUIData()
    {
        // Both parts stay hidden while the text is assembled and are shown together at the end.
        m_IconSpriteObj.SetActive(false);
        m_TitleLabelObj.SetActive(false);

        StringBuilder messageBuilder = new StringBuilder();
        // Every branch sets the icon from the reward type. The branches differ in where the name
        // comes from and whether a count is appended.
        switch (m_RewardData.RewardType)
        {
            case GLEnum.QuestRewardType.PreferPoint:
                {
                    // The NPC is looked up by RewardTarget. With no matching data the name is
                    // omitted and only the count is written.
                    VisualNovelNPCData npcData = DM.Inst.VNDataMgr.GetNPCData(m_RewardData.RewardTarget);

                    // Reward Sprite 선호 포인트 스프라이트로 교체
                    m_IconSprite.spriteName = SNConst.GetQuestRewardIconSpriteName(m_RewardData.RewardType);

                    if (npcData != null)
                    {
                        messageBuilder.Append(
                            GL.Inst.LocalStringMgr.GetButtonString(
                                GLEnum.ButtonStringType.QuestRewardNameFormat,
                                npcData.Name));
                    }

                    // A negative count is rendered in LACK_RESOURCES_COLOR between the start and
                    // end color symbols. A zero or positive count is appended plain.
                    if (m_RewardData.RewardCount < 0L)
                    {
                        messageBuilder.Append(StringUtil.NGUIColorStartSimbol(CLConst.LACK_RESOURCES_COLOR));
                        messageBuilder.Append(StringUtil.GetCountString(COUNT_MAX, m_RewardData.RewardCount));
                        messageBuilder.Append(StringUtil.NGUIColorEndSimbol());
                    }
                    else
                    {
                        messageBuilder.Append(StringUtil.GetCountString(COUNT_MAX, m_RewardData.RewardCount));
                    }
                }
                break;

            case GLEnum.QuestRewardType.ArmUnit:
                {
                    // Army rewards follow the same name-then-count pattern, with the name taken
                    // from ArmUnitData for RewardTarget.
                    ArmUnitData armUnitData = DM.Inst.GetArmUnitData(m_RewardData.RewardTarget);

                    // Reward Sprite 군대 스프라이트로 교체
                    m_IconSprite.spriteName = SNConst.GetQuestRewardIconSpriteName(m_RewardData.RewardType);

                    if (armUnitData != null)
                    {
                        messageBuilder.Append(
                            GL.Inst.LocalStringMgr.GetButtonString(
                                GLEnum.ButtonStringType.QuestRewardNameFormat,
                                armUnitData.Name));
                    }

                    if (m_RewardData.RewardCount < 0L)
                    {
                        messageBuilder.Append(StringUtil.NGUIColorStartSimbol(CLConst.LACK_RESOURCES_COLOR));
                        messageBuilder.Append(StringUtil.GetCountString(COUNT_MAX, m_RewardData.RewardCount));
                        messageBuilder.Append(StringUtil.NGUIColorEndSimbol());
                    }
                    else
                    {
                        messageBuilder.Append(StringUtil.GetCountString(COUNT_MAX, m_RewardData.RewardCount));
                    }
                }
                break;

            // Both hero card reward types share one branch that writes only the hero name; no
            // count is appended.
            case GLEnum.QuestRewardType.TakeHeroCard:
            case GLEnum.QuestRewardType.ExchangeHeroCard:
                {
                    HeroUnitData heroUnitData = DM.Inst.GetHeroUnitData(m_RewardData.RewardTarget);

                    // Reward Sprite 영웅 스프라이트로 교체
                    m_IconSprite.spriteName = SNConst.GetQuestRewardIconSpriteName(m_RewardData.RewardType);

                    if (heroUnitData != null)
                    {
                        // The name comes from DM.Inst.GetHeroUnitName, which also receives the
                        // player's NickName.
                        messageBuilder.Append(DM.Inst.GetHeroUnitName(heroUnitData, DM.Inst.UserInfoData.NickName));
                    }
                }
                break;

            // This and the next three branches take the name from a fixed localized button string
            // instead of looked-up data, and then append the count.
            case GLEnum.QuestRewardType.TempleFreeUpdate:
                {
                    m_IconSprite.spriteName = SNConst.GetQuestRewardIconSpriteName(m_RewardData.RewardType);
                    messageBuilder.Append(
                        GL.Inst.LocalStringMgr.GetButtonString(
                            GLEnum.ButtonStringType.QuestRewardNameFormat,
                            GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.TempleFreeUpdate)));
                    if (m_RewardData.RewardCount < 0L)
                    {
                        messageBuilder.Append(StringUtil.NGUIColorStartSimbol(CLConst.LACK_RESOURCES_COLOR));
                        messageBuilder.Append(StringUtil.GetCountString(COUNT_MAX, m_RewardData.RewardCount));
                        messageBuilder.Append(StringUtil.NGUIColorEndSimbol());
                    }
                    else
                    {
                        messageBuilder.Append(StringUtil.GetCountString(COUNT_MAX, m_RewardData.RewardCount));
                    }
                }
                break;

            case GLEnum.QuestRewardType.HeroDrillCard:
                {
                    m_IconSprite.spriteName = SNConst.GetQuestRewardIconSpriteName(m_RewardData.RewardType);
                    messageBuilder.Append(
                        GL.Inst.LocalStringMgr.GetButtonString(
                            GLEnum.ButtonStringType.QuestRewardNameFormat,
                            GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RewardHeroDrillCard)));

                    if (m_RewardData.RewardCount < 0L)
                    {
                        messageBuilder.Append(StringUtil.NGUIColorStartSimbol(CLConst.LACK_RESOURCES_COLOR));
                        messageBuilder.Append(StringUtil.GetCountString(COUNT_MAX, m_RewardData.RewardCount));
                        messageBuilder.Append(StringUtil.NGUIColorEndSimbol());
                    }
                    else
                    {
                        messageBuilder.Append(StringUtil.GetCountString(COUNT_MAX, m_RewardData.RewardCount));
                    }
                }
                break;

            // Trade goods use the RewardTradeGoods string as the name inside
            // QuestRewardNameFormat.
            case GLEnum.QuestRewardType.TradeGoods:
                {
                    m_IconSprite.spriteName = SNConst.GetQuestRewardIconSpriteName(m_RewardData.RewardType);
                    messageBuilder.Append(
                        GL.Inst.LocalStringMgr.GetButtonString(
                            GLEnum.ButtonStringType.QuestRewardNameFormat,
                            GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RewardTradeGoods)));

                    if (m_RewardData.RewardCount < 0L)
                    {
                        messageBuilder.Append(StringUtil.NGUIColorStartSimbol(CLConst.LACK_RESOURCES_COLOR));
                        messageBuilder.Append(StringUtil.GetCountString(COUNT_MAX, m_RewardData.RewardCount));
                        messageBuilder.Append(StringUtil.NGUIColorEndSimbol());
                    }
                    else
                    {
                        messageBuilder.Append(StringUtil.GetCountString(COUNT_MAX, m_RewardData.RewardCount));
                    }
                }
                break;

            // VIP points use the RewardVIPPoint string as the name inside QuestRewardNameFormat.
            case GLEnum.QuestRewardType.VIPPoint:
                {
                    m_IconSprite.spriteName = SNConst.GetQuestRewardIconSpriteName(m_RewardData.RewardType);
                    messageBuilder.Append(
                        GL.Inst.LocalStringMgr.GetButtonString(
                            GLEnum.ButtonStringType.QuestRewardNameFormat,
                            GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RewardVIPPoint)));

                    if (m_RewardData.RewardCount < 0L)
                    {
                        messageBuilder.Append(StringUtil.NGUIColorStartSimbol(CLConst.LACK_RESOURCES_COLOR));
                        messageBuilder.Append(StringUtil.GetCountString(COUNT_MAX, m_RewardData.RewardCount));
                        messageBuilder.Append(StringUtil.NGUIColorEndSimbol());
                    }
                    else
                    {
                        messageBuilder.Append(StringUtil.GetCountString(COUNT_MAX, m_RewardData.RewardCount));
                    }
                }
                break;

            // Item rewards write the item's name and append a count only when it exceeds 1. Zero
            // and negative counts, and the common count of 1, show the name alone and never take
            // the shortage color.
            case GLEnum.QuestRewardType.HeroItem:
                {
                    HeroItemData itemData = DM.Inst.GetHeroItemData(m_RewardData.RewardTarget);

                    // Reward Sprite 아이템 스프라이트로 교체
                    m_IconSprite.spriteName = SNConst.GetQuestRewardIconSpriteName(m_RewardData.RewardType);

                    if (itemData != null)
                    {
                        messageBuilder.Append(
                            GL.Inst.LocalStringMgr.GetButtonString(
                                GLEnum.ButtonStringType.QuestRewardNameFormat,
                                itemData.Name));
                    }

                    // 예외 케이스이나... 1보다 많은 아이템일 경우 갯수 기입
                    if (m_RewardData.RewardCount > 1L)
                    {
                        messageBuilder.Append(StringUtil.GetCountString(COUNT_MAX, m_RewardData.RewardCount));
                    }
                }
                break;

            // Unlisted reward types show only the icon and the count, with no name.
            default:
                {
                    m_IconSprite.spriteName = SNConst.GetQuestRewardIconSpriteName(m_RewardData.RewardType);
                    if (m_RewardData.RewardCount < 0L)
                    {
                        messageBuilder.Append(StringUtil.NGUIColorStartSimbol(CLConst.LACK_RESOURCES_COLOR));
                        messageBuilder.Append(StringUtil.GetCountString(COUNT_MAX, m_RewardData.RewardCount));
                        messageBuilder.Append(StringUtil.NGUIColorEndSimbol());
                    }
                    else
                    {
                        messageBuilder.Append(StringUtil.GetCountString(COUNT_MAX, m_RewardData.RewardCount));
                    }
                }
                break;
        }
        // The whole text is assigned once, so the label is not rebuilt for each appended part.
        m_TitleLabel.text = messageBuilder.ToString();

        // Both objects are switched on even when the text is empty, for example for a hero card
        // whose data was not found.
        m_IconSpriteObj.SetActive(true);
        m_TitleLabelObj.SetActive(true);
    }
}
