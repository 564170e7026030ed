/*
 * Builds the text and icon for one guild quest reward line. The reward type chooses the icon
 * sprite and how the label text is put together in a StringBuilder: some types add a localized
 * name, some add a count, and negative counts are wrapped in colour markup. The icon and label are
 * hidden while this is composed and shown again at the end. The icon is then resized to a fixed
 * height of 26 while keeping the sprite's aspect ratio.
 */
using UnityEngine;
using System.Text;

public class GuildQuestRewardItemUI : QuestRewardItemUI
{
	/// <summary>
	/// Fixed display height for the reward icon; its width comes from the sprite's native aspect
	/// ratio in SetUIData.
	/// </summary>
	const int ICON_HEIGHT	= 26;

	public GuildSubQuestData m_GuildSubQuestData = null;

    protected override void SetUIData()
    {
        // Both objects are hidden while the sprite name and text are changed, and are shown again
        // only after the label text is assigned.
        m_IconSpriteObj.SetActive(false);
        m_TitleLabelObj.SetActive(false);

        StringBuilder sb = new StringBuilder();

        switch (m_RewardData.RewardType)
        {
        case GLEnum.QuestRewardType.PreferPoint:
        {
                // A missing NPC record leaves out the name, but the count is still appended, so
                // the line can show a count alone.
                VisualNovelNPCData npcData = DM.Inst.VNDataMgr.GetNPCData(m_RewardData.RewardTarget);

                m_IconSprite.spriteName = SNConst.GetQuestRewardIconSpriteName(m_RewardData.RewardType);

                if (npcData != null)
                {
                    sb.Append(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.QuestRewardNameFormat, npcData.Name));
                }

                // A negative count is drawn in the lack-of-resources colour by wrapping it in NGUI
                // colour start and end markup; zero and positive counts are appended as plain
                // text.
                if(m_RewardData.RewardCount < 0)
                {
                    sb.Append(StringUtil.NGUIColorStartSimbol(CLConst.LACK_RESOURCES_COLOR));
                    sb.Append(StringUtil.GetCountString(COUNT_MAX, m_RewardData.RewardCount));
                    sb.Append(StringUtil.NGUIColorEndSimbol());
                }
                else
                {
                    sb.Append(StringUtil.GetCountString(COUNT_MAX, m_RewardData.RewardCount));
                }
        }
            break;
        case GLEnum.QuestRewardType.ArmUnit:
            {
                ArmUnitData armUnitData = DM.Inst.GetArmUnitData(m_RewardData.RewardTarget);

                m_IconSprite.spriteName = SNConst.GetQuestRewardIconSpriteName(m_RewardData.RewardType);

                if (armUnitData != null)
                {
                    sb.Append(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.QuestRewardNameFormat, armUnitData.Name));
                }

                if (m_RewardData.RewardCount < 0)
                {
                    sb.Append(StringUtil.NGUIColorStartSimbol(CLConst.LACK_RESOURCES_COLOR));
                    sb.Append(StringUtil.GetCountString(COUNT_MAX, m_RewardData.RewardCount));
                    sb.Append(StringUtil.NGUIColorEndSimbol());
                }
                else
                {
                    sb.Append(StringUtil.GetCountString(COUNT_MAX, m_RewardData.RewardCount));
                }
            }
            break;
        // Both hero card reward types share this branch and show only the hero's name, built with
        // the user's nickname; no count is ever appended, and nothing is appended if the hero
        // record is missing.
        case GLEnum.QuestRewardType.TakeHeroCard:
        case GLEnum.QuestRewardType.ExchangeHeroCard:
            {
                HeroUnitData heroUnitData = DM.Inst.GetHeroUnitData(m_RewardData.RewardTarget);

                m_IconSprite.spriteName = SNConst.GetQuestRewardIconSpriteName(m_RewardData.RewardType);

                if (heroUnitData != null)
                {
                    sb.Append(DM.Inst.GetHeroUnitName(heroUnitData, DM.Inst.UserInfoData.NickName));
                }
            }
            break;
        // The name here comes from a fixed localized button string rather than a data lookup, so
        // the line always has a name followed by a count.
        case GLEnum.QuestRewardType.TempleFreeUpdate:
            {
                m_IconSprite.spriteName = SNConst.GetQuestRewardIconSpriteName(m_RewardData.RewardType);

                sb.Append(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.QuestRewardNameFormat, 
                            GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.TempleFreeUpdate)));

                if (m_RewardData.RewardCount < 0)
                {
                    sb.Append(StringUtil.NGUIColorStartSimbol(CLConst.LACK_RESOURCES_COLOR));
                    sb.Append(StringUtil.GetCountString(COUNT_MAX, m_RewardData.RewardCount));
                    sb.Append(StringUtil.NGUIColorEndSimbol());
                }
                else
                {
                    sb.Append(StringUtil.GetCountString(COUNT_MAX, m_RewardData.RewardCount));
                }
            }
            break;
        case GLEnum.QuestRewardType.HeroDrillCard:
            {
                m_IconSprite.spriteName = SNConst.GetQuestRewardIconSpriteName(m_RewardData.RewardType);

                sb.Append(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.QuestRewardNameFormat, 
                            GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RewardHeroDrillCard)));

                if (m_RewardData.RewardCount < 0)
                {
                    sb.Append(StringUtil.NGUIColorStartSimbol(CLConst.LACK_RESOURCES_COLOR));
                    sb.Append(StringUtil.GetCountString(COUNT_MAX, m_RewardData.RewardCount));
                    sb.Append(StringUtil.NGUIColorEndSimbol());
                }
                else
                {
                    sb.Append(StringUtil.GetCountString(COUNT_MAX, m_RewardData.RewardCount));
                }
            }
            break;
        case GLEnum.QuestRewardType.TradeGoods:
            {
                m_IconSprite.spriteName = SNConst.GetQuestRewardIconSpriteName(m_RewardData.RewardType);

                sb.Append(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.QuestRewardNameFormat, 
                            GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RewardTradeGoods)));

                if (m_RewardData.RewardCount < 0)
                {
                    sb.Append(StringUtil.NGUIColorStartSimbol(CLConst.LACK_RESOURCES_COLOR));
                    sb.Append(StringUtil.GetCountString(COUNT_MAX, m_RewardData.RewardCount));
                    sb.Append(StringUtil.NGUIColorEndSimbol());
                }
                else
                {
                    sb.Append(StringUtil.GetCountString(COUNT_MAX, m_RewardData.RewardCount));
                }
            }
            break;
        case GLEnum.QuestRewardType.VIPPoint:
            {
                m_IconSprite.spriteName = SNConst.GetQuestRewardIconSpriteName(m_RewardData.RewardType);

                sb.Append(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.QuestRewardNameFormat, 
                            GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RewardVIPPoint)));

                if (m_RewardData.RewardCount < 0)
                {
                    sb.Append(StringUtil.NGUIColorStartSimbol(CLConst.LACK_RESOURCES_COLOR));
                    sb.Append(StringUtil.GetCountString(COUNT_MAX, m_RewardData.RewardCount));
                    sb.Append(StringUtil.NGUIColorEndSimbol());
                }
                else
                {
                    sb.Append(StringUtil.GetCountString(COUNT_MAX, m_RewardData.RewardCount));
                }
            }
            break;
        case GLEnum.QuestRewardType.HeroItem:
            {
                HeroItemData heroItemData = DM.Inst.GetHeroItemData(m_RewardData.RewardTarget);

                m_IconSprite.spriteName = SNConst.GetQuestRewardIconSpriteName(m_RewardData.RewardType);

                if(heroItemData != null)
                {
                    sb.Append(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.QuestRewardNameFormat, heroItemData.Name));
                }

                // Hero items show a count only when it is above 1, so a single item shows just its
                // name, and a zero or negative count is never coloured or shown.
                if(m_RewardData.RewardCount > 1 )
                {
                    sb.Append(StringUtil.GetCountString(COUNT_MAX, m_RewardData.RewardCount));
                }
            }
            break;
        case GLEnum.QuestRewardType.GuildMemberContribution:
        {
            m_IconSprite.spriteName = SNConst.GetQuestRewardIconSpriteName(m_RewardData.RewardType);

            // Requires m_GuildSubQuestData to be assigned and its mission to have a
            // GuildMemberContribution end condition, since the condition's fields are read without
            // a null check.
            MissionEndCondition szConditionData = m_GuildSubQuestData.MissionData.GetEndConditionData(GLEnum.QuestEndType.GuildMemberContribution);

            // The condition's ID field is used as the member count passed to GetConditionData, and
            // its result fills the GuildMemberContribution string template that becomes the reward
            // name.
            int memberCount = szConditionData.ID;

            string sSubTitleTemplate = m_GuildSubQuestData.GetConditionData(memberCount);

            string sSubTitle = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildMemberContribution, sSubTitleTemplate);
            
            sb.Append(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.QuestRewardNameFormat, sSubTitle));

            if(m_RewardData.RewardCount < 0)
            {
                sb.Append(StringUtil.NGUIColorStartSimbol(CLConst.LACK_RESOURCES_COLOR));
                sb.Append(StringUtil.GetCountString(COUNT_MAX, m_RewardData.RewardCount));
                sb.Append(StringUtil.NGUIColorEndSimbol());
            }
            else
            {
                sb.Append(StringUtil.GetCountString(COUNT_MAX, m_RewardData.RewardCount));
            }
        }
            break;
        // Togetherness rewards have no name: only the count, built with the extra true flag,
        // followed by a percent sign, with both placed inside the colour markup when the count is
        // negative.
        case GLEnum.QuestRewardType.GuildTogetherness:
        {
            m_IconSprite.spriteName = SNConst.GetQuestRewardIconSpriteName(m_RewardData.RewardType);

            if(m_RewardData.RewardCount < 0)
            {
                sb.Append(StringUtil.NGUIColorStartSimbol(CLConst.LACK_RESOURCES_COLOR));
                sb.Append(StringUtil.GetCountString(COUNT_MAX, m_RewardData.RewardCount, true));
                sb.Append(StringUtil.GetPercentSimbol());
                sb.Append(StringUtil.NGUIColorEndSimbol());
            }
            else
            {
                sb.Append(StringUtil.GetCountString(COUNT_MAX, m_RewardData.RewardCount, true));
                sb.Append(StringUtil.GetPercentSimbol());
            }
        }
            break;
        // Reward types without their own branch still get their type icon, plus a count with no
        // name.
        default:
                m_IconSprite.spriteName = SNConst.GetQuestRewardIconSpriteName(m_RewardData.RewardType);

                if (m_RewardData.RewardCount < 0)
                {
                    sb.Append(StringUtil.NGUIColorStartSimbol(CLConst.LACK_RESOURCES_COLOR));
                    sb.Append(StringUtil.GetCountString(COUNT_MAX, m_RewardData.RewardCount));
                    sb.Append(StringUtil.NGUIColorEndSimbol());
                }
                else
                {
                    sb.Append(StringUtil.GetCountString(COUNT_MAX, m_RewardData.RewardCount));
                }
                break;
        }

        m_TitleLabel.text = sb.ToString();
        m_IconSpriteObj.SetActive(true);
        m_TitleLabelObj.SetActive(true);

        // MakePixelPerfect first resets the sprite to its native pixel size, which the aspect
        // ratio below is measured from.
        m_IconSprite.MakePixelPerfect();

        float fSpriteRatio = (float)m_IconSprite.width / (float)m_IconSprite.height;

        // The cast truncates the scaled width: a 40x20 sprite becomes 52x26, and a 33x20 sprite
        // gives 1.65 × 26 = 42.9, which becomes 42.
        int nWidth = (int)(fSpriteRatio * ICON_HEIGHT);

        m_IconSprite.width = nWidth;
        m_IconSprite.height = ICON_HEIGHT;
    }
}
